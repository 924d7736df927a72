using System;
using System.Collections.Generic;

namespace FenraLor.Features.SDK
{
    /// <summary>
    /// Static data to convert string representations of service stack environements and regional clusters
    /// to Uri endpoints.
    /// </summary>
    public static class APIUris
    {
        /// <summary>
        /// Get a mapping of all region names to Uris for an environment stack.
        /// </summary>
        /// <param name="stack">One of 'LOCAL','DEVELOPMENT','DEV','TEST','TESTING','QA','STAGING','STAGE','STAG','PROD','PRODUCTION'</param>
        /// <returns>Mapping of region name to Uri or null for an unrecognized stack name.</returns>
        public static IDictionary<string, Uri> GetAPIRegionUris(string stack)
        {
            // Matching is by case-insensitive prefix, so "DEVELOPMENT" and "dev" both select the
            // DEV branch, and any string starting with "PROD" counts as production. A null stack
            // throws.
            if (stack.StartsWith("LOCAL", StringComparison.InvariantCultureIgnoreCase))
            {
                return new Dictionary<string, Uri>
                    {
                        { "local", new Uri("http://localhost:5152/")}
                    };
            }
            else if (stack.StartsWith("DEV", StringComparison.InvariantCultureIgnoreCase))
            {
                // Only the regions listed for each stack are valid keys for GetAPIUri with the
                // same stack.
                return new Dictionary<string, Uri>
                    {
                        { "northAmerica", Dev_NorthAmerica}
                    };
            }
            else if (stack.StartsWith("TEST", StringComparison.InvariantCultureIgnoreCase) ||
                     stack.StartsWith("QA", StringComparison.InvariantCultureIgnoreCase))
            {
                return new Dictionary<string, Uri>
                    {
                        { "northAmerica", Qa_NorthAmerica}
                    };
            }
            else if (stack.StartsWith("STAG", StringComparison.InvariantCultureIgnoreCase))
            {
                return new Dictionary<string, Uri>
                    {
                        { "northAmerica", Stage_NorthAmerica},
                        { "asia", Stage_AsiaPacific}
                    };
            }
            else if (stack.StartsWith("PROD", StringComparison.InvariantCultureIgnoreCase))
            {
                return new Dictionary<string, Uri>
                    {
                        { "northAmerica", Prod_NorthAmerica},
                        { "asia", Prod_AsiaPacific},
                        { "europe", Prod_Europe}
                    };
            }

            // Unrecognized stacks return null rather than an empty map.
            return null;
        }

        /// <summary>
        /// Get the matching Uri for an environment stack name and regional cluster value.
        /// </summary>
        /// <param name="stack">One of 'LOCAL','DEVELOPMENT','DEV','TEST','TESTING','QA','STAGING','STAGE','STAG','PROD','PRODUCTION'</param>
        /// <param name="region">The regional cluster name.</param>
        /// <returns>The Uri, or null for an unrecognized stack or region.</returns>
        public static Uri GetAPIUri(string stack, string region)
        {
            // LOCAL ignores the region entirely and always returns the localhost endpoint.
            if (stack.StartsWith("LOCAL", StringComparison.InvariantCultureIgnoreCase))
            {
                return new Uri("http://localhost:5152/");
            }
            else if (stack.StartsWith("DEV", StringComparison.InvariantCultureIgnoreCase))
            {
                // Region names compare case-insensitively, so "NorthAmerica" and "northamerica"
                // both match.
                if ("northAmerica".Equals(region, StringComparison.InvariantCultureIgnoreCase))
                {
                    return Dev_NorthAmerica;
                }
            }
            else if (stack.StartsWith("TEST", StringComparison.InvariantCultureIgnoreCase) ||
                     stack.StartsWith("QA", StringComparison.InvariantCultureIgnoreCase))
            {
                if ("northAmerica".Equals(region, StringComparison.InvariantCultureIgnoreCase))
                {
                    return Qa_NorthAmerica;
                }
            }
            else if (stack.StartsWith("STAG", StringComparison.InvariantCultureIgnoreCase))
            {
                if ("northAmerica".Equals(region, StringComparison.InvariantCultureIgnoreCase))
                {
                    return Stage_NorthAmerica;
                }
                else if ("asia".Equals(region, StringComparison.InvariantCultureIgnoreCase))
                {
                    return Stage_AsiaPacific;
                }
            }
            else if (stack.StartsWith("PROD", StringComparison.InvariantCultureIgnoreCase))
            {
                if ("northAmerica".Equals(region, StringComparison.InvariantCultureIgnoreCase))
                {
                    return Prod_NorthAmerica;
                }
                else if ("asia".Equals(region, StringComparison.InvariantCultureIgnoreCase))
                {
                    return Prod_AsiaPacific;
                }
                else if ("europe".Equals(region, StringComparison.InvariantCultureIgnoreCase))
                {
                    return Prod_Europe;
                }
            }

            // Reached for an unknown stack or for a region the stack does not have, such as
            // "europe" under STAGING.
            return null;
        }

        #region Region Values

        /// <summary>
        /// Development regional cluster in US
        /// </summary>
        public static Uri Dev_NorthAmerica = new Uri("https://na.dev.api.vendor.example/");


        /// <summary>
        /// Test/QA regional cluster in US
        /// </summary>
        public static Uri Qa_NorthAmerica = new Uri("https://na.qa.api.vendor.example/");


        /// <summary>
        /// Staging/stage regional custer in US
        /// </summary>
        public static Uri Stage_NorthAmerica = new Uri("https://na.stage.api.vendor.example/");


        /// <summary>
        /// Staging/stage regional cluster in Asia/Pacific
        /// </summary>
        public static Uri Stage_AsiaPacific = new Uri("https://ap.stage.api.vendor.example/");


        /// <summary>
        /// Production regional cluster in US
        /// </summary>
        public static Uri Prod_NorthAmerica = new Uri("https://na.api.vendor.example/");


        /// <summary>
        /// Production regional cluster in Asia/Pacific
        /// </summary>
        public static Uri Prod_AsiaPacific = new Uri("https://ap.api.vendor.example/");


        /// <summary>
        /// Production regional cluster in Europe
        /// </summary>
        public static Uri Prod_Europe = new Uri("https://eu.api.vendor.example/");
        #endregion
    }
}
