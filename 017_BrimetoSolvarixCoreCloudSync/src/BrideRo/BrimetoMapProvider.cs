/*
 * Fetches map tile service descriptions from a web service and caches them in the shared
 * application model. Reading BrimetoMapData returns the cached list. When that list is still null,
 * the read starts LoadMapDataAsync without waiting for it, so the read that starts a load can
 * return null and later reads see the list once the load has finished. The load runs only for an
 * online license with an active or trial subscription and an internet connection. It authenticates
 * with a bearer token and an API token header, deserializes the JSON reply and stores a copied
 * list of items. Failures are logged through the diagnostics service rather than thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;

using Newtonsoft.Json;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Core.Cloud.Sync.BrideRo
{
    public class BrimetoMapProvider
    {
        /// <summary>
        /// Sent unchanged as the X-API-TOKEN header of each map request, next to the bearer token.
        /// </summary>
        private const string MapApiToken = "<MAP_API_TOKEN>";
        /// <summary>
        /// These are resolved once in the constructor: licensing drives the gate,
        /// serviceUrlProvider supplies the endpoint and client id, and authenticationHandler
        /// supplies the access token.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics diagnostics;
        private readonly IBrimetoLicensingV2 licensing;
        private readonly IServiceUrlProvider serviceUrlProvider;
        private readonly IAuthenticationHandler authenticationHandler;

        /// <summary>
        /// The list lives on the shared ApplicationManager, not in this instance, so every provider
        /// sees the same cached data and a load started by one provider fills it for all.
        /// </summary>
        public System.Collections.Generic.List<MapURLItemData> BrimetoMapData
        {
            get
            {
                if (Core.Model.Model.Instance.ApplicationManager.BrimetoMapData == null)
                    _ = LoadMapDataAsync();
                return Core.Model.Model.Instance.ApplicationManager.BrimetoMapData;
            }
        }

        /// <summary>
        /// Dependencies are resolved at construction, so DependencyManager must already have them
        /// registered when a provider is created.
        /// </summary>
        public BrimetoMapProvider()
        {
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            licensing = DependencyManager.Get<IBrimetoLicensingV2>();
            authenticationHandler = DependencyManager.Get<IAuthenticationHandler>();
            serviceUrlProvider = DependencyManager.Get<IServiceUrlProvider>();
        }

        private async Task LoadMapDataAsync()
        {

            // Every check must pass: license info exists, is of the Online type, has an Active or
            // TrialActive subscription, and the device reports internet access. If any check
            // fails, the method returns without a request and the cached value stays as it was.
            if (licensing.SolvarixLicenseInfo != null && licensing.SolvarixLicenseInfo.Type == LicenseTypes.Online && (licensing.SolvarixLicenseInfo.SubscriptionState == SubscriptionStates.Active || licensing.SolvarixLicenseInfo.SubscriptionState == SubscriptionStates.TrialActive) && Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                try
                {
                    string url = serviceUrlProvider.MapTileSystemServiceUri;
                    ClientCredentials ClientCred = serviceUrlProvider.BrimetoConnectClientCredential;
                    // The token is fetched before the request is built, and a failure here is
                    // caught and logged like any other.
                    string accessToken = await authenticationHandler.GetAccessToken();

                    // The client id is placed inside braces as the client_id query value, so an id
                    // of abc gives a URL ending in ?client_id={abc}.
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url + "?client_id={" + ClientCred.Id + "}");
                    httpWebRequest.Method = "GET";
                    httpWebRequest.CookieContainer = new CookieContainer();
                    httpWebRequest.Headers.Add("Authorization", "Bearer " + accessToken);
                    httpWebRequest.Headers.Add("X-API-TOKEN", MapApiToken);
                    // The response is awaited, so the calling thread is not held while the server
                    // replies. A non-success HTTP status throws a WebException, which is logged in
                    // the catch below.
                    HttpWebResponse response = await httpWebRequest.GetResponseAsync() as HttpWebResponse;

                    // Parsing happens only on status 200, so any other status that does not throw
                    // ends the load without storing data.
                    if (response != null && response.StatusCode == HttpStatusCode.OK)
                    {
                        // A null response stream becomes an InvalidOperationException, which the
                        // catch below logs.
                        using (var stream = new StreamReader(response.GetResponseStream() ?? throw new InvalidOperationException(), Encoding.UTF8))
                        {
                            var text = stream.ReadToEnd();
                            // An empty body leaves the cache untouched.
                            if (!string.IsNullOrEmpty(text))
                            {
                                BrimetoMapData mapURLData = JsonConvert.DeserializeObject<BrimetoMapData>(text);
                                // An empty items collection also leaves the cache unchanged, so if
                                // it was null the next read of BrimetoMapData starts another load.
                                if (mapURLData.items.Any())
                                {
                                    // Each item is copied field by field into a new object, and
                                    // its arrays are copied into new arrays, so the cached list
                                    // shares no array instances with the deserialized result. A
                                    // null array or layer in any item throws, which ends the whole
                                    // load and stores nothing.
                                    System.Collections.Generic.List<MapURLItemData> list_mapURLItemData = new System.Collections.Generic.List<MapURLItemData>();

                                    foreach (MapURLItemData mapURLItemData in mapURLData.items)
                                    {
                                        MapURLItemData _mapURLItemData = new MapURLItemData();
                                        _mapURLItemData.attribution = mapURLItemData.attribution;
                                        _mapURLItemData.name = mapURLItemData.name;
                                        _mapURLItemData.north = mapURLItemData.north;
                                        _mapURLItemData.tile_url_templates = new string[mapURLItemData.tile_url_templates.Length];
                                        mapURLItemData.tile_url_templates.CopyTo(_mapURLItemData.tile_url_templates, 0);
                                        _mapURLItemData.start_zoom = mapURLItemData.start_zoom;
                                        _mapURLItemData.tile_url_template = mapURLItemData.tile_url_template;
                                        _mapURLItemData.display_size = mapURLItemData.display_size;
                                        _mapURLItemData.east = mapURLItemData.east;
                                        _mapURLItemData.end_zoom = mapURLItemData.end_zoom;
                                        _mapURLItemData.epsg = mapURLItemData.epsg;
                                        _mapURLItemData.url_template_expires_at = mapURLItemData.url_template_expires_at;
                                        _mapURLItemData.west = mapURLItemData.west;
                                        // A fresh LayerData is built; any of its fields not set
                                        // below keep their default values.
                                        _mapURLItemData.layer = new LayerData();
                                        _mapURLItemData.layer.maxExtent = new double[mapURLItemData.layer.maxExtent.Length];
                                        mapURLItemData.layer.maxExtent.CopyTo(_mapURLItemData.layer.maxExtent, 0);
                                        _mapURLItemData.layer.numZoomLevels = mapURLItemData.layer.numZoomLevels;
                                        _mapURLItemData.layer.spherical_mercator = mapURLItemData.layer.spherical_mercator;
                                        _mapURLItemData.layer.urls = new string[mapURLItemData.layer.urls.Length];
                                        mapURLItemData.layer.urls.CopyTo(_mapURLItemData.layer.urls, 0);
                                        _mapURLItemData.layer.zoomOffset = mapURLItemData.layer.zoomOffset;
                                        _mapURLItemData.south = mapURLItemData.south;
                                        _mapURLItemData.spherical_mercator = mapURLItemData.spherical_mercator;
                                        _mapURLItemData.wrap_dateline = mapURLItemData.wrap_dateline;
                                        _mapURLItemData.zoom_offset = mapURLItemData.zoom_offset;
                                        _mapURLItemData.attribution_text = mapURLItemData.attribution_text;
                                        _mapURLItemData.content_type = mapURLItemData.content_type;
                                        _mapURLItemData.num_zooms = mapURLItemData.num_zooms;
                                        _mapURLItemData.protocol = mapURLItemData.protocol;
                                        _mapURLItemData.image_format = mapURLItemData.image_format;
                                        _mapURLItemData.image_size = mapURLItemData.image_size;
                                        _mapURLItemData.token = mapURLItemData.token;
                                        _mapURLItemData.usage_url = mapURLItemData.usage_url;

                                        list_mapURLItemData.Add(_mapURLItemData);
                                    }
                                    // The shared value is replaced in one assignment after all
                                    // items are copied, so readers never see a partly filled list.
                                    Core.Model.Model.Instance.ApplicationManager.BrimetoMapData = list_mapURLItemData;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The entry is tagged with the property name and joins the message and stack
                    // trace with a pipe. The exception is not rethrown, so the cache stays as it
                    // was.
                    diagnostics.CommonDiagnostics(nameof(BrimetoMapData), ex.Message + "|" + ex.StackTrace, DiagnosticsLevel.Error);
                }
            }
        }
    }
}
