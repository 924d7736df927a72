/*
 * Resolves the object sync service address for a region from the shared region list.
 */
using System;
using System.Linq;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Common;

namespace Brimeto.Connect.SyncHelper.Client
{
    public class SyncHelperClientConfig : ClientConfig
    {
        public override Uri GetServiceURIForRegion(string region)
        {
            // The regions must be loaded before any lookup; a null or empty list fails here.
            if (RegionsConfig.Regions == null || RegionsConfig.Regions.Count() == 0)
            {
                throw new InvalidOperationException("RegionsConfig.Regions is null or not initialized. Call RegionsConfig.InitializeFromServerAsync to initialize regions.");
            }

            // Exact, case-sensitive match on Location; the first matching region's ObjectSyncApi
            // is returned, so later duplicates are ignored.
            if (RegionsConfig.Regions.Any(d => d.Location == region))
            {
                return RegionsConfig.Regions.First(d => d.Location == region).ObjectSyncApi;
            }

            // Reached when no loaded region has the requested location.
            throw new System.IO.InvalidDataException("Service URI cannot be determined because there is no corresponding service URI for the specified region.");
        }
    }
}
