using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Newtonsoft.Json;

namespace Brimeto.Solvarix.CoordinateSystem
{
    /// <summary>
    /// Client of the coordinate system web service: version of its coordinate system database,
    /// the database itself, sizes of the geodata (grid) files it serves under
    /// "coordinatesystems/geodataFiles?filename=", and the coordinate system record (with its id)
    /// of a zone, datum and geoid. ServiceUrl is the base address, ending with '/'. A call that
    /// fails (no address, no connection, error status, unreadable reply) gives null, or -1 for a
    /// size, and is logged.
    /// </summary>
    public class CoordinateSystemService
    {
        private static CoordinateSystemService _instance;
        private static readonly object SyncRoot = new object();

        private readonly HttpClient _httpClient = new HttpClient();
        private readonly bool _cacheResults;
        private readonly Dictionary<string, csmCoordinateSystem> _coordinateSystems = new Dictionary<string, csmCoordinateSystem>();
        private csmVersionInfo _versionInfo;

        private CoordinateSystemService(bool cacheResults)
        {
            _cacheResults = cacheResults;
        }

        /// <summary>
        /// The shared client; renew replaces it with a new one (keeping its address), cacheResults
        /// keeps version info and coordinate systems once fetched.
        /// </summary>
        public static CoordinateSystemService Instance(bool renew, bool cacheResults)
        {
            lock (SyncRoot)
            {
                if (_instance == null || renew)
                {
                    var serviceUrl = _instance?.ServiceUrl ?? string.Empty;
                    _instance = new CoordinateSystemService(cacheResults) { ServiceUrl = serviceUrl };
                }
                return _instance;
            }
        }

        public string ServiceUrl { get; set; } = string.Empty;

        public async Task<csmVersionInfo> GetVersionInfo()
        {
            if (_cacheResults && _versionInfo != null)
                return _versionInfo;
            var json = await GetString("coordinatesystems/versionInfo");
            var versionInfo = Deserialize<csmVersionInfo>(json);
            if (_cacheResults && versionInfo != null)
                _versionInfo = versionInfo;
            return versionInfo;
        }

        public async Task<string> GetCoordSystemDatabaseString()
        {
            return await GetString("coordinatesystems/database");
        }

        /// <summary>Size in bytes of a geodata file on the service; -1 when it has none.</summary>
        public async Task<long> GetFileSize(string fileName)
        {
            if (string.IsNullOrEmpty(ServiceUrl) || string.IsNullOrEmpty(fileName))
                return -1;
            try
            {
                using (var request = new HttpRequestMessage(HttpMethod.Head, ServiceUrl + "coordinatesystems/geodataFiles?filename=" + Uri.EscapeDataString(fileName)))
                using (var response = await _httpClient.SendAsync(request).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode)
                        return -1;
                    return response.Content.Headers.ContentLength ?? -1;
                }
            }
            catch (Exception e)
            {
                Log(e, "GetFileSize " + fileName);
                return -1;
            }
        }

        /// <summary>The coordinate system of a zone, datum and geoid (system ids); null when unknown.</summary>
        public async Task<csmCoordinateSystem> GetCoordinateSystem(string zoneSystemId, string datumSystemId, string geoidSystemId)
        {
            var query = "coordinatesystems?zoneSystemId=" + Uri.EscapeDataString(zoneSystemId ?? string.Empty) +
                        "&datumSystemId=" + Uri.EscapeDataString(datumSystemId ?? string.Empty) +
                        "&geoidSystemId=" + Uri.EscapeDataString(geoidSystemId ?? string.Empty);
            if (_cacheResults && _coordinateSystems.TryGetValue(query, out var cached))
                return cached;
            var root = Deserialize<csmCoordinateSystemRoot>(await GetString(query));
            var coordinateSystem = root?.coordinateSystem;
            if (_cacheResults && coordinateSystem != null)
                _coordinateSystems[query] = coordinateSystem;
            return coordinateSystem;
        }

        private async Task<string> GetString(string path)
        {
            if (string.IsNullOrEmpty(ServiceUrl))
            {
                Log(null, "no service address for " + path);
                return null;
            }
            try
            {
                using (var response = await _httpClient.GetAsync(ServiceUrl + path).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        Log(null, path + ": " + (int)response.StatusCode);
                        return null;
                    }
                    return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
            }
            catch (Exception e)
            {
                Log(e, path);
                return null;
            }
        }

        private T Deserialize<T>(string text) where T : class
        {
            if (string.IsNullOrEmpty(text))
                return null;
            try
            {
                return JsonConvert.DeserializeObject<T>(text);
            }
            catch (JsonException e)
            {
                Log(e, "reply of the coordinate system service");
                return null;
            }
        }

        private static void Log(Exception e, string message)
        {
            try
            {
                var diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
                if (e != null)
                    diagnostics?.CommonDiagnostics(e, "CoordinateSystemService: " + message, DiagnosticsLevel.Error);
                else
                    diagnostics?.CommonDiagnostics("CoordinateSystemService", message, DiagnosticsLevel.Error);
            }
            catch (Exception)
            {
                // No diagnostics registered: nothing to log to.
            }
        }
    }
}
