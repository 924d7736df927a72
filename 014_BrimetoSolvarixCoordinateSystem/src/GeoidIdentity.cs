using System;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.CoordinateSystem
{
    /// <summary>
    /// A "geoid" is the Geoidal Constraint set of the Coordinate System that
    /// defines any datum transformation constraints required for a Survey
    /// height calculation (i.e. Orthometric heights)
    /// </summary>
    public class GeoidIdentity
    {
        private string _systemId;
        private string _name;

        public GeoidIdentity(string name, string systemId)
        {
            Name = name;
            SystemId = systemId;
        }

        public GeoidIdentity(string str)
        {
            var diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            // Splits at the first separator; a missing or leading separator leaves SystemId and
            // Name null, logging the failure twice.
            var sepIdx = str.IndexOf(CoordinateSystem.GetCoordinateSystemSeparator());
            if ((str.Length > sepIdx) && (sepIdx > 0))
            {
                SystemId = str.Substring(0, sepIdx);
                Name = str.Substring(sepIdx + 1, (str.Length - sepIdx - 1));
            }
            else
            {
                diagnostics.CommonDiagnostics("GeoidIdentity:", "Failed to parse SystemId from: " + str, DiagnosticsLevel.Critical);
                diagnostics.CommonDiagnostics("GeoidIdentity:", "Failed to parse Name from: " + str, DiagnosticsLevel.Critical);
            }
        }

        /// <summary>
        /// The CSD 'systemid' for this Geoid
        /// </summary>
        public string SystemId
        {
            get => _systemId;
            private set => _systemId = value;
        }

        /// <summary>
        /// Actual integer systemId of this geoid within the CSD system
        /// </summary>
        public uint SystemIdInt
        {
            get
            {
                // Returns 0 for null or non-numeric SystemId, indistinguishable from a real id of
                // 0.
                if (uint.TryParse(SystemId, out var systemIdInt))
                    return systemIdInt;
                return 0;
            }
        }

        /// <summary>
        /// Name of this geoid
        /// </summary>
        public string Name
        {
            get => _name;
            private set => _name = value;
        }

        /// <summary>
        /// String identifier of this geoidal model
        /// </summary>
        public string Identity => SystemId + CoordinateSystem.GetCoordinateSystemSeparator() + Name;

        public override string ToString()
        {
            return Name;
        }
    }
}
