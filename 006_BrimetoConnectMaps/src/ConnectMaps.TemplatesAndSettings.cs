/*
 * Reads template publications, templates and user settings from a REST service. Each method builds
 * a request for a relative path with GetRequestAsync, then awaits ExecuteGetAsync typed to the
 * model it returns.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using RestSharp;
using RestSharp.Authenticators;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Connect.Maps.Model;

// ReSharper disable once CheckNamespace
namespace Brimeto.Connect.Maps
{
    public partial class ConnectMaps : IConnectMaps
    {
        #region methodes
        public async Task<TemplatePublicationsModel> GetTemplatePublications(string sProjectId, string sWorkspaceId)
        {
            // The ids are interpolated as given, so "p1" and "w2" give
            // "projects/p1/templatepublications?workspaceId=w2".
            var oRestRequest = await GetRequestAsync($"projects/{sProjectId}/templatepublications?workspaceId={sWorkspaceId}");
            return await ExecuteGetAsync<TemplatePublicationsModel>(oRestRequest);
        }

        public async Task<TemplatesModel> GetTemplates(string sProjectId, string sWorkspaceId)
        {
            var oRestRequest = await GetRequestAsync($"projects/{sProjectId}/templates?workspaceId={sWorkspaceId}");
            return await ExecuteGetAsync<TemplatesModel>(oRestRequest);
        }
        
        /// <summary>
        /// Sends no filter, unlike GetUserSettingItem, yet returns the same UserSettings type.
        /// </summary>
        public async Task<UserSettings> GetUserSettings()
        {
            var oRestRequest = await GetRequestAsync("settings");
            return await ExecuteGetAsync<UserSettings>(oRestRequest);
        }

        public async Task<UserSettings> GetUserSettingItem(string sType, string sName)
        {
            // Type "ui" and name "theme" give the path "settings?type=ui&name=theme".
            var oRestRequest = await GetRequestAsync($"settings?type={sType}&name={sName}");
            var oUserSettings = await ExecuteGetAsync<UserSettings>(oRestRequest);
            
            return oUserSettings;
        }

        #endregion
    }
}
