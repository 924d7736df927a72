/*
 * Logs in to the features service for a chosen region. It fetches the available regions from
 * ConnectMaps, picks the first whose LocationId equals the given region, and passes that region's
 * FeaturesApiUri to FeaturesService.Login. An unknown region, a false login result or a thrown
 * exception all come back as a LoginResult with LoginFailed rather than as an error. Logout hands
 * the call on to ConnectMaps.
 */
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
            Diagnostics.CommonDiagnostics("LoginFeatureServiceAsync");
            // The try covers both the region lookup and the login, so an exception from either
            // becomes a failed result carrying the exception message.
            try
            {
                // Get a used region with identical region as the parameter.
                RegionModel usedRegion;
                var regionsAvailable = await ConnectMaps.GetRegions();
                // A null region list behaves like no match, and the string comparison is exact and
                // case-sensitive; if several regions share the LocationId, the first one is used.
                usedRegion = regionsAvailable?.FirstOrDefault(r => r.LocationId == region);

                // For example, a region absent from the list returns a failure naming it, and
                // FeaturesService.Login is never called.
                if (usedRegion == null)
                {
                    Diagnostics.CommonDiagnostics($"Login Feature Service failed: region \"{region}\" not available");
                    return new LoginResult
                    {
                        LoginStatus = LoginStatus.LoginFailed,
                        LoginFailedMessage = $"Region \"{region}\" not available"
                    };
                }
                else
                {
                    Diagnostics.LaunchpadDiagnostics("used region:" + usedRegion.LocationId);
                }

                // Login to the features service of the region.
                if (!await FeaturesService.Login(usedRegion.FeaturesApiUri))
                    return new LoginResult
                    {
                        LoginStatus = LoginStatus.LoginFailed,
                        LoginFailedMessage = String.Empty
                    };
            }
            catch (Exception ex)
            {
                Diagnostics.CommonDiagnostics(ex, "Login Feature Service failed");
                return new LoginResult
                {
                    LoginStatus = LoginStatus.LoginFailed,
                    LoginFailedMessage = ex.Message
                };
            }
            // This is reached only when the region was found and the login returned true.
            Diagnostics.CommonDiagnostics($"Login successful");
            return new LoginResult
            {
                LoginStatus = LoginStatus.LoginSuccessful
            };
        }


        /// <summary>
        /// Logout the connectMaps feature service.
        /// </summary>
        public async Task Logout()
        {
            // Unlike the login, this does not catch exceptions, so any failure here reaches the
            // caller.
            await ConnectMaps.Logout();
        }

    }
}
