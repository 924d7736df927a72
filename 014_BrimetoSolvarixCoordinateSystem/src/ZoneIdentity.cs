/*
 * Holds a coordinate system zone's id and name, parsed from separator-joined text the same way as
 * the other identity types, with an explicit cast from string. SystemIdInt reads the id as an
 * unsigned number. A SystemId ending in .jxl marks a user-defined zone, and JxlFilename takes that
 * zone's file name from the id.
 */
using System;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.CoordinateSystem
{
    /// <summary>
    /// A "zone" is the Constraint set of the Coordinate System that
    /// defines any constraints required for a Survey calculation
    /// (i.e. Coordinate constraints)
    /// </summary>
    public class ZoneIdentity
    {
        private string _systemId;
        private string _name;

        public ZoneIdentity(string name, string systemId)
        {
            Name = name;
            SystemId = systemId;
        }

        public ZoneIdentity(string str)
        {
            var diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            var sepIdx = str.IndexOf(CoordinateSystem.GetCoordinateSystemSeparator());
            // Splits at the first separator only. With no separator, or one at the start, both
            // properties stay null and two messages are logged.
            if ((str.Length > sepIdx) && (sepIdx > 0))
            {
                SystemId = str.Substring(0, sepIdx);
                Name = str.Substring(sepIdx + 1, (str.Length - sepIdx - 1));
            }
            else
            {
                diagnostics.CommonDiagnostics("ZoneIdentity:", "Failed to parse SystemId from: " + str, DiagnosticsLevel.Critical);
                diagnostics.CommonDiagnostics("ZoneIdentity:", "Failed to parse Name from: " + str, DiagnosticsLevel.Critical);
            }
        }

        /// <summary>
        /// A zone from its "id,name" text, as the zone lists of the coordinate system database
        /// give it.
        /// </summary>
        public static explicit operator ZoneIdentity(string str)
        {
            return new ZoneIdentity(str);
        }

        public string SystemId
        {
            get => _systemId;
            private set => _systemId = value;
        }

        public uint SystemIdInt
        {
            get
            {
                // Text that is not a plain unsigned number, such as "-5" or a .jxl path, gives 0.
                if (uint.TryParse(SystemId, out var systemIdInt))
                    return systemIdInt;
                return 0;
            }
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

        public bool IsUserDefinedCoordSystemZone()
        {
            // The check ignores case, so "Site.JXL" also counts.
            return (SystemId.ToLower().EndsWith(@".jxl"));
        }

        public string JxlFilename
        {
            get
            {
                // With exactly one '|', as in "a|b.jxl", the part after it, "b.jxl", is returned.
                // With no '|' or more than one, the whole SystemId is returned.
                var idSplit = SystemId.Split('|');
                if (idSplit.Length == 2)
                {
                    return idSplit[1];
                }
                else
                {
                    return SystemId;
                }
            }
            // Setting replaces the whole SystemId, so a value with one '|' reads back as only its
            // second part.
            set => SystemId = value;
        }
    }
}
