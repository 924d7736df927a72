using Newtonsoft.Json;
using RestSharp;
using System;
using System.Threading.Tasks;
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using BrimetoCloud.Authentication;

namespace Brimeto.Connect.Maps
{
    /// <summary>
    /// The connect maps class.
    /// </summary>
    /// <seealso cref="Brimeto.Connect.Maps.IConnectMaps"/>
    public partial class ConnectMaps : IConnectMaps
    {
        /// <summary>
        /// Gets the current user async.
        /// </summary>
        /// <returns>The current user async.</returns>
        public async Task<CurrentUser> GetCurrentUser()
        {
            var request = await GetRequestAsync("auth/currentuser");
            return await ExecuteGetAsync<CurrentUser>(request);
        }

        /// <summary>
        /// Gets the image async.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="spatialWorkspaceId">The spatial workspace id.</param>
        /// <returns>The image async.</returns>
        public async Task<byte[]> GetImageData(string projectId, string spatialWorkspaceId)
        {
            var url = $"projects/{projectId}/spatialworkspaces/{spatialWorkspaceId}/image";
            var request = await GetRequestAsync(url);
            // Stays null unless the download completes, which is how a failed download reaches the
            // caller.
            byte[] data = null;
            try
            {
                // Any exception here is logged and swallowed, so callers get null rather than an
                // exception and must check for it.
                data = _restClient.DownloadData(request);
            }
            catch (Exception e)
            {
                diagnostics.LaunchpadDiagnostics(e, "error loading project");
            }
            return data;
        }

        /// <summary>
        /// Gets the layers async.
        /// </summary>
        /// <param name="projectId">The project id.</param>
        /// <param name="workspaceId">The workspace id.</param>
        /// <returns>The layers async.</returns>
        public async Task<LayersModel> GetLayers(string projectId, string workspaceId)
        {
            // The workspace filter is sent as the query.workspaceId parameter, so the layers
            // returned are scoped to that workspace within the project.
            var request = await GetRequestAsync($"projects/{projectId}/layers?query.workspaceId={workspaceId}");
            return await ExecuteGetAsync<LayersModel>(request);
        }

        /// <summary>
        /// Gets the projects async.
        /// </summary>
        /// <returns>The projects async.</returns>
        public async Task<ProjectsModel> GetProjects()
        {
            var request = await GetRequestAsync($"projects");
            try
            {
                // Only exceptions thrown by this call or by Response are caught; a failure while
                // building the request above still propagates to the caller.
                var result = _restClient.Get<ProjectsModel>(request);
                return CheckResponse(result);
            }
            catch (Exception e)
            {
                diagnostics.CommonDiagnostics(e, "");
                // Null signals failure after logging, so callers must treat a null projects model
                // as an error rather than as an empty list.
                return null;
            }
        }
    }
}
