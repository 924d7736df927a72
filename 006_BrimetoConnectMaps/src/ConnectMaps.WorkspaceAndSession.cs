/*
 * Downloads a spatial workspace image to disk, fetches workspace details, builds a client bound to
 * one region's maps endpoint, and clears the REST client to reset the session. Each request is
 * built by GetRequestAsync, and the region list is kept in regions after the first fetch.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using Brimeto.Connect.Maps.Model;

namespace Brimeto.Connect.Maps
{
    public partial class ConnectMaps : IConnectMaps
    {
        public async Task<bool> GetWorkspaceImage(string projectId, string spatialWorkSpaceId, string filePath)
        {

            try
            {
                RestRequest request = await GetRequestAsync($"projects/{projectId}/spatialworkspaces/{spatialWorkSpaceId}/image");
                // DownloadData is synchronous, so the download and file writes run inside
                // Task.Run.
                await Task.Run(() =>
                {
                    var fileBytes = _restClient.DownloadData(request);
                    //Make sure the folder where the file will be store exists
                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(filePath);
                    // Directory is null for a root path, hence the null check.
                    fileInfo.Directory?.Create();
                    System.IO.File.WriteAllBytes(filePath, fileBytes);
                });
            }
            catch (System.Exception ex)
            {
                // Errors are reported, not thrown, so the caller learns of failure only through
                // the returned flag.
                diagnostics.LaunchpadDiagnostics(ex, Client);
            }
            // True also when an earlier call left a file at filePath, even if this download
            // failed.
            return System.IO.File.Exists(filePath);
        }

        public async Task<SpatialWorkSpaceItem?> GetWorkspaceDetails(string projectId, string spatialWorkSpaceId)
        {
            RestRequest request = await GetRequestAsync($"projects/{projectId}/spatialworkspaces/{spatialWorkSpaceId}");
            return await ExecuteGetAsync<SpatialWorkSpaceItem>(request);
        }

        public async Task<IConnectMaps?> GetRegionConnectMaps(string location)
        {
            if (regions == null)
            {
                regions = await GetRegions();
            }

            // An unknown location, or a null region list, gives null.
            RegionModel? region = regions?.FirstOrDefault(regionModel => regionModel.LocationId == location);
            if (region == null)
            {
                return null;
            }

            // The new instance shares the authentication handler but targets the region's API URI.
            return new ConnectMaps(authenticationHandler)
            {
                BrimetoConnectMapsServiceUri = region.MapsApiUri,
                locationId = region.LocationId
            };
        }

        public async Task<bool> ResetSession()
        {
            // The method returns true in every case, after a one-second pause.
            restClient = null;
            await Task.Delay(1000);
            return true;
        }

    }
}
