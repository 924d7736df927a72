/*
 * Maps a zone reference such as "UTM:32" to the identity string of a matching zone in a coordinate
 * system, or returns a fallback. The id after the colon is matched against the SystemId of each
 * zone that CsdManagement lists for the system's name. A bad reference returns the fallback
 * without logging. A failed lookup or no match logs an information message first.
 */
namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Brimeto.CsdManagementWrapper;
    using Brimeto.Solvarix.CoordinateSystem;
    using Brimeto.Solvarix.IDiagnostics.Types;

    public partial class ProjectInfoWorker {
        /// <summary>
        /// Looks up a zone id within the zone group given by its identity string ("id,name") and
        /// returns the zone's identity string, or the given default.
        /// </summary>
        private string ResolveSystem(string systemIdentity, string zone, string standardZone) {
            // zone must not be null, since calling Split on null throws.
            var parts = zone.Split(':');

            // "UTM:32" gives two parts and goes on; "32" or "a:b:c" returns standardZone at once,
            // without the log line.
            if (parts.Length != 2)
                return standardZone;

            var zoneId = parts[1].Trim();

            var zoneIdentities = new CSMStringListContainer();

            // Only a result equal to the default csmErrorCode counts as success; any other code
            // skips straight to the log line and the fallback.
            if (CsdManagement.csmGetListOfZones(new SystemIdentity(systemIdentity).Name, zoneIdentities) == default(csmErrorCode)) {

                var zones = new List<ZoneIdentity>();
                // The container holds one string joined by STRING_SEPARATOR; RemoveEmptyEntries
                // drops empty pieces from leading, trailing or doubled separators.
                zones.AddRange(zoneIdentities.stringList.Split(new[] { CsdManagement.STRING_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(x => new ZoneIdentity(x)));

                // The match is an exact, case-sensitive string comparison against the trimmed id,
                // and the first match wins.
                var resolvedZone = zones.FirstOrDefault(x => x.SystemId == zoneId);

                if (resolvedZone != null) {
                    return resolvedZone.Identity;
                }
            }

            this.diagnostics.CommonDiagnostics(ClassName, "not possible to identify a zone: " + zone, DiagnosticsLevel.Information);

            return standardZone;
        }
    }
}
