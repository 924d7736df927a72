/*
 * Reads user settings, map-workspace settings and a project's spatial workspaces from the Connect
 * Maps REST service. Workspace calls build a request with GetRequestAsync and pass it to
 * ExecuteGetAsync; the settings calls fetch a list through GetUserSettingItem and pick one entry
 * from it.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Connect.Maps.Model;

namespace Brimeto.Connect.Maps
{
    public partial class ConnectMaps : IConnectMaps
    {
        public async Task<UserSettingsItem> GetUserSettingsUser()
        {
            var userSettings = await GetUserSettingItem("user", "me");
            // Returns null when the response is null or when no item has IsCurrentUser equal to 1;
            // if several items match, the first one wins.
            var currentUserSettings = userSettings?.Items.FirstOrDefault(x => x.Value?.IsCurrentUser == 1);

            return currentUserSettings;
        }

        public async Task<UserSettingsItem> GetUserSettingsWorkspace(string mapWorkspaceId)
        {
            var mwSettings = await GetUserSettingItem("mapworkspace", mapWorkspaceId);
            // Picks the first item flagged IsDefault == 1 and yields null when none is flagged or
            // the response is null.
            var currentUserSettings = mwSettings?.Items.FirstOrDefault(x => x.Value?.IsDefault == 1);

            return currentUserSettings;
        }

        public async Task<SpatialWorkSpacesModel> GetWorkSpaces(string projectId)
        {
            var request = await GetRequestAsync($"projects/{projectId}/spatialworkspaces");
            var result = await this.ExecuteGetAsync<SpatialWorkSpacesModel>(request);

            return result;
        }

        public async Task<SpatialWorkSpaceItem> GetWorkspace(string projectId, string spatialWorkSpaceId)
        {
            // This is the list route from GetWorkSpaces with the workspace id appended; both ids
            // are inserted into the path unescaped.
            var request = await GetRequestAsync($"projects/{projectId}/spatialworkspaces/{spatialWorkSpaceId}");
            var result = await this.ExecuteGetAsync<SpatialWorkSpaceItem>(request);

            return result;
        }
    }
}
