/*
 * Holds a coordinate system's id and name, either given directly or parsed from text of the form
 * id, separator, name, where the separator comes from
 * CoordinateSystem.GetCoordinateSystemSeparator. Identity joins the two back with that same
 * separator, so parsing an Identity string gives back the same SystemId and Name, and Equals
 * compares just those two values.
 */
using System;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.CoordinateSystem
{
    /// <summary>
    /// A "system" is the highest level of the Coordinate System that
    /// defines all of the elements required for a Survey calculation
    /// (i.e. Datum, Zone and optional Geoid)
    /// </summary>
    public class SystemIdentity
    {
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private string _systemId;
        private string _name;

        public SystemIdentity(string name, string systemId)
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            Name = name;
            SystemId = systemId;
        }

        /// <summary>
        /// The integer id is kept as its decimal text, so 42 becomes "42".
        /// </summary>
        public SystemIdentity(string name, int systemId) : this(name, systemId.ToString()){}

        public SystemIdentity(string str)
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            // Only the first separator splits, so any later separator stays inside Name. sepIdx
            // must be above zero: a missing separator (-1) or one at the start leaves both
            // properties null and logs two messages, while a trailing separator gives an empty
            // Name.
            var sepIdx = str.IndexOf(CoordinateSystem.GetCoordinateSystemSeparator());
            if ((str.Length > sepIdx) && (sepIdx > 0))
            {
                SystemId = str.Substring(0, sepIdx);
                Name = str.Substring(sepIdx + 1, (str.Length - sepIdx - 1));
            }
            else
            {
                _diagnostics.CommonDiagnostics("SystemIdentity:", "Failed to parse SystemId from: " + str, DiagnosticsLevel.Critical);
                _diagnostics.CommonDiagnostics("SystemIdentity:", "Failed to parse Name from: " + str, DiagnosticsLevel.Critical);
            }
        }

        public string SystemId
        {
            get => _systemId;
            private set => _systemId = value;
        }

        public string Name
        {
            get => _name;
            private set => _name = value;
        }

        public string Identity => SystemId + CoordinateSystem.GetCoordinateSystemSeparator() + Name;

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            if (obj is SystemIdentity other)
                return ((SystemId == other.SystemId) && (Name == other.Name));
            return false;
        }
    }
}
