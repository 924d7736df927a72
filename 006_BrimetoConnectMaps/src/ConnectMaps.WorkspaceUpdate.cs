/*
 * Updates and uploads spatial workspaces. UpdateWorkspace sends a PATCH that sets a workspace
 * item's update time and returns the checked response. UploadToSpatialWorkspace PUTs a local file
 * to a given SAS URL. Both methods log exceptions from their try blocks through diagnostics and
 * return null or false instead of throwing.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using RestSharp;
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Connect.Maps
{
    public partial class ConnectMaps : IConnectMaps
    {

        public async Task<SpatialWorkSpaceItem> UpdateWorkspace(string projectId, string item, DateTimeOffset createdUtc)
        {
            RestRequest result = await GetRequestAsync("projects/" + projectId + "/spatialworkspaces/" + item);
            // Only UpdatedUtc is set, holding the given time converted to UTC; for example, 14:00
            // at offset +02:00 becomes 12:00.
            SpatialWorkSpaceItem workSpaceItem = new SpatialWorkSpaceItem()
            {
                UpdatedUtc = createdUtc.UtcDateTime
            };
            result.AddJsonBody(workSpaceItem);
            try
            {
                IRestResponse<SpatialWorkSpaceItem> response = _restClient.Patch<SpatialWorkSpaceItem>(result);
                return CheckResponse<SpatialWorkSpaceItem>(response);
            }
            catch (Exception ex)
            {
                // A failure in the PATCH or in CheckResponse ends here, so callers get null rather
                // than an exception.
                diagnostics.CommonDiagnostics(ex, string.Empty, DiagnosticsLevel.Exception);
                return null;
            }
        }

        public async Task<bool> UploadToSpatialWorkspace(string filepath, string sasurl)
        {
            bool uploaded;
            try
            {
                // Missing arguments or a file that doesn't exist return false without any network
                // call.
                if (string.IsNullOrEmpty(filepath) || string.IsNullOrEmpty(sasurl) || !File.Exists(filepath))
                {
                    uploaded = false;
                }
                else
                {
                    var webClient = new TFWebClient();

                    string uploadResult = webClient.UploadFile(new Uri(sasurl), "PUT", filepath, false);

                    await Task.Delay(0);

                    uploaded = uploadResult == string.Empty;
                }
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, Client);
                uploaded = false;
            }
            return uploaded;
        }
    }
}
