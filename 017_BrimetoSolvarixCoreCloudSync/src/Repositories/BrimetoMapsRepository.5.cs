using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Connect.Client;
using Brimeto.Identity.OAuth.Model;
using Brimeto.Connect.Client.Common;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Connect.Maps;
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class BrimetoMapsRepository : IRepository
    {
        /// <summary>
        /// Login the the connectMaps feature service.
        /// </summary>
        /// <param name="region">The region to log in</param>
        /// <returns>The result of the login.</returns>
        public async Task<LoginResult> LoginFeatureServiceAsync(string region)
        {
            _solvarixDiagnosticLog.CommonDiagnostics("LoginFeatureServiceAsync");
            try
            {
                // Get a used region with identical region as the parameter.
                RegionModel usedRegion;
                var regionsAvailable = await _connectMaps.GetRegions();
                // The null-conditional covers a null region list, which then falls into the "not
                // available" branch below; names are compared exactly, case included, and the
                // first match wins.
                usedRegion = regionsAvailable?.FirstOrDefault(r => r.Name == region);

                if (usedRegion == null)
                {
                    _solvarixDiagnosticLog.CommonDiagnostics($"Login Feature Service failed: region \"{region}\" not available");
                    return new LoginResult
                    {
                        LoginStatus = LoginStatus.LoginFailed,
                        LoginFailedMessage = $"Region \"{region}\" not available"
                    };
                }
                else
                {
                    _solvarixDiagnosticLog.LaunchpadDiagnostics("used region:" + usedRegion.LocationId);
                }

                // Login to the features service of the region.
                if (!await _connectMapsFeatures.Login(usedRegion.FeaturesApiUri))
                    return new LoginResult
                    {
                        LoginStatus = LoginStatus.LoginFailed,
                        LoginFailedMessage = String.Empty
                    };
            }
            catch (Exception ex)
            {
                // Any exception from fetching regions or logging in becomes a failed result
                // carrying the exception message, so callers never see it thrown.
                _solvarixDiagnosticLog.CommonDiagnostics(ex, "Login Feature Service failed");
                return new LoginResult
                {
                    LoginStatus = LoginStatus.LoginFailed,
                    LoginFailedMessage = ex.Message
                };
            }
            _solvarixDiagnosticLog.CommonDiagnostics($"Login successful");
            return new LoginResult
            {
                LoginStatus = LoginStatus.LoginSuccessful
            };
        }


        /// <summary>
        /// Logout the connectMaps feature service.
        /// </summary>
        public async Task LogoutFeatureServiceAsync()
        {
            // Sign-out goes through the maps client, not the features client that
            // LoginFeatureServiceAsync signed in with.
            await _connectMaps.Logout();
        }

        /// <summary>
        /// Retrieves all remote connect maps projects
        /// Filters remote maps projects by SOLVARIX workspace type
        /// </summary>
        public async Task<List<SolvarixProjectModel>> RetrieveAllRemoteMapsProjects(CancellationToken ct)
        {
            // Without a maps client, an empty list is returned instead of throwing, so callers
            // cannot tell this apart from having no projects.
            if (_connectMaps == null)
            {
                _solvarixDiagnosticLog.LaunchpadDiagnostics("[BrimetoMapsRepository]", "RetrieveAllRemoteMapsProjects: connectMaps not accessible!");
                return new List<SolvarixProjectModel>();
            }

            // Unlike the login path, a null result here is not guarded, so the loop below would
            // throw on it.
            var region = await _connectMaps.GetRegions();

            var solvarixProjectsList = new List<SolvarixProjectModel>();

            foreach (var item in region)
            {
                // Regions are fetched one after another and the results are appended in region
                // order; the token is only passed on, not checked between regions.
                var list = await this.GetAllFeaturesByRegionId(ct, item.LocationId);
                solvarixProjectsList.AddRange(list);
            }

            // Projects from all regions are merged first, then only those whose workspace category
            // matches the Solvarix workspace type name are kept; a null SpatialWorkSpaceItem on any
            // project throws here.
            List<SolvarixProjectModel> toReturn = solvarixProjectsList.Where(pp => pp.SpatialWorkSpaceItem.Category == WorkspaceType.Solvarix.ToString()).ToList();
            return toReturn;
        }

    }
}
