/*
 * Fetches regions, styles, templates and template publications from a REST service for the
 * ConnectMaps plugin. Each call first builds a request through GetRequestAsync, which awaits an
 * access token and attaches it as a bearer header. Styles, template and publications requests are
 * then handed to ExecuteGetAsync, while regions are fetched and parsed here and kept in the
 * regions field.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

using RestSharp;

using Newtonsoft.Json;

using Brimeto.Connect.Maps.Model;

using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;


namespace Brimeto.Connect.Maps
{
    /// <summary>
    ///     The ConnectMaps plugin
    /// </summary>
    public partial class ConnectMaps : IConnectMaps
    {
        public async Task<List<RegionModel>> GetRegions()
        {
            // The request is built before the try block, so a failure while getting the access
            // token reaches the caller instead of the diagnostics handler.
            RestRequest request = await this.GetRequestAsync("regions");
            try
            {
                IRestResponse<List<RegionModel>> restResponse = this._restClient.Get<List<RegionModel>>(request);
                if (restResponse.StatusCode == HttpStatusCode.OK)
                {
                    // The raw Content is parsed again rather than taken from the typed response,
                    // and only a 200 reply replaces the stored list.
                    this.regions = JsonConvert.DeserializeObject<List<RegionModel>>(restResponse.Content);
                }

                // On any other status this returns whatever list an earlier call stored in the
                // field.
                return this.regions;
            }
            catch (Exception exception)
            {
                this.diagnostics.CommonDiagnostics(exception, string.Empty, DiagnosticsLevel.Commandline);
                // Exceptions are reported at the command-line diagnostics level and turned into a
                // null result.
                return null;
            }
        }


        /// <summary>
        /// Get the request asynchronously
        /// </summary>
        /// <param name="path">The URL</param>
        /// <returns>The Rest request</returns>
        private async Task<RestRequest> GetRequestAsync(string path)
        {
            string accessToken = await this.authenticationHandler.GetAccessToken();
            RestRequest restRequest = new RestRequest(path, DataFormat.Json);
            restRequest.AddHeader("X-SessionMode", "Bearer");
            restRequest.AddHeader("Authorization", "Bearer " + accessToken);
            return restRequest;
        }

        public async Task<StylesModel> GetStyles(string projectId)
        {
            RestRequest request = await this.GetRequestAsync($"projects/{ projectId }/styles");
            return await this.ExecuteGetAsync<StylesModel>(request);
        }

        public async Task<TemplateItem> GetTemplate(string projectId, string templateId)
        {
            RestRequest request = await this.GetRequestAsync($"projects/{ projectId }/templates/{ templateId }");
            return await this.ExecuteGetAsync<TemplateItem>(request);
        }

        public async Task<TemplatePublicationsModel> GetTemplatePublicationsAsync(string projectId,
            string templateId)
        {
            RestRequest request
                = await this.GetRequestAsync($"projects/{ projectId }/templates/{ templateId }/publications");
            return await this.ExecuteGetAsync<TemplatePublicationsModel>(request);
        }
    }
}
