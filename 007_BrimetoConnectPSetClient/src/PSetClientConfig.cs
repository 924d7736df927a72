/*
 * Resolves the PSet API base URI for a region. A built-in table keyed by environment and then
 * region is tried first. If either key is missing, the lookup falls back to the region list in
 * RegionsConfig, which must already be loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Common;

namespace Brimeto.Connect.PSet.Client
{
    /// <summary>
    /// Client configuration for the PSet API
    /// </summary>
    public class PSetClientConfig : ClientConfig
    {
        /// <summary>
        /// The outer key is the upper-case environment name and the inner key is the region. Both
        /// dictionaries use the default case-sensitive comparison, so the environment is
        /// upper-cased before lookup while the region must match exactly.
        /// </summary>
        private static readonly IDictionary<string, IDictionary<string, string>> EnvsAndRegionsToURI = new Dictionary
            <string, IDictionary<string, string>>
        {
            {
                "PROD",
                new Dictionary<string, string>
                {
                    {"us-east-1", "https://pset-api.us-east-1.platform.example/v1/"},
                    {"eu-west-1", "https://pset-api.eu-west-1.platform.example/v1/"},
                    {"ap-southeast-1", "https://pset-api.ap-southeast-1.platform.example/v1/"},
                }
            },
            {
                "STAGE",
                new Dictionary<string, string>
                {
                    {"us-east-1", "https://pset-api.us-east-1.stage.platform.example/v1/"},
                    {"us-west-2", "https://pset-api.us-west-2.stage.platform.example/v1/"},
                    {"ap-southeast-1", "https://pset-api.ap-southeast-1.stage.platform.example/v1/"},
                }
            }
        };
        /// <summary>
        /// Retrieves the service URI for the PSet API for the specified region.
        /// </summary>
        /// <param name="region">The region.</param>
        /// <returns>The service URI.</returns>
        /// <exception cref="InvalidDataException"></exception>
        public override Uri GetServiceURIForRegion(string region)
        {
            // A null region fails at once. An empty region passes this check, finds no table
            // entry, and goes on to the fallback.
            if (region == null)
            {
                throw new InvalidDataException(
                    "Service URI cannot be determined because the Region is not set.");
            }

            IDictionary<string, string> regionToServiceURIs;
            // A null or empty Environment means PROD; otherwise "stage" becomes "STAGE". Example:
            // Environment "stage" with region "us-west-2" returns the STAGE entry, while no
            // Environment with "us-west-2" finds no PROD entry and falls through.
            if (EnvsAndRegionsToURI.TryGetValue(string.IsNullOrEmpty(Environment) ? "PROD" : Environment.ToUpper(),
                out regionToServiceURIs))
            {
                string serviceUri = null;
                if (regionToServiceURIs.TryGetValue(region, out serviceUri))
                {
                    return new Uri(serviceUri);
                }
            }
            // An environment or region missing from the table is not an error at this point; both
            // cases end up in the RegionsConfig lookup.
            return GetServiceURIForProjectLocation(region);
        }

        private Uri GetServiceURIForProjectLocation(string location)
        {
            // An empty or uninitialized region list throws InvalidOperationException. This is
            // distinct from the InvalidDataException thrown below for a location that is simply
            // not listed.
            if (RegionsConfig.Regions == null || RegionsConfig.Regions.Count() == 0)
            {
                throw new InvalidOperationException(
                    "RegionsConfig.Regions is null or not initialized. Call RegionsConfig.InitializeFromServerAsync to initialize regions.");
            }
            if (RegionsConfig.Regions.Any(d => d.Location == location))
            {
                // Locations are compared with ==, so the match is exact and case-sensitive. If
                // several entries share a location, the first one's PSetApi is returned.
                return RegionsConfig.Regions.First(d => d.Location == location).PSetApi;
            }
            throw new InvalidDataException(
                "Service URI cannot be determined because there is no corresponding service URI for the specified region.");
        }
    }
}
