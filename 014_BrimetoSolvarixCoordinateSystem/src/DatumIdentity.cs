using System;
using Brimeto.CsdManagementWrapper;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.CoordinateSystem
{
    /// <summary>
    /// A "Datum" is the lowest level of the Coordinate System that
    /// describes the projection geometry
    /// </summary>
    public class DatumIdentity
    {
        private string _systemId;
        private csmDatumTypes _type;
        private bool _default;
        private string _name;

        /// <summary>
        /// Default is always true for constructed datums; only the parsing constructor can read a
        /// false flag.
        /// </summary>
        public DatumIdentity(string name, string systemId, csmDatumTypes type)
        {
            Name = name;
            Default = true;
            Type = type;
            SystemId = systemId;
        }

        public DatumIdentity(string name, string systemId)
        {
            Name = name;
            Default = true;
            Type = csmDatumTypes.cdtUnknown;
            SystemId = systemId;
        }

        /// <summary>
        /// Expects "SystemId sep Type sep DefaultFlag sep Name", or the short "SystemId sep Name",
        /// which gives Type cdtUnknown and Default true. On any failure the properties already set
        /// keep their values and the rest stay at null, cdtUnknown-free defaults (zero enum, false).
        /// </summary>
        public DatumIdentity(string str)
        {
            var diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            try
            {
                var sepIdx = str.IndexOf(CoordinateSystem.GetCoordinateSystemSeparator());
                if ((sepIdx > 0) && (str.Length > sepIdx))
                {
                    SystemId = str.Substring(0, sepIdx);
                    var tStr = str.Substring(sepIdx + 1, (str.Length - sepIdx - 1));
                    var tSepIdx = tStr.IndexOf(CoordinateSystem.GetCoordinateSystemSeparator());
                    if ((tSepIdx > 0) && (tStr.Length > tSepIdx))
                    {
                        var tDatumType = tStr.Substring(0, tSepIdx);
                        // Type is stored as its integer value; int.Parse throws on non-numeric
                        // text, which the catch below logs as a general parse failure. Numbers
                        // outside the enum are accepted unchecked.
                        Type = (csmDatumTypes) int.Parse(tDatumType);
                        var tName = tStr.Substring(tSepIdx + 1, (tStr.Length - tSepIdx - 1));
                        var tD = tName.IndexOf(CoordinateSystem.GetCoordinateSystemSeparator());
                        if ((tD > 0) && (tName.Length > tD))
                        {
                            var def = tName.Substring(0, tD);
                            // Any positive integer reads as default, zero or negative as not;
                            // Identity writes it back as 1 or 0.
                            Default = (int.Parse(def) > 0);
                            Name = tName.Substring(tD + 1, (tName.Length - tD - 1));
                        }
                        else
                        {
                            diagnostics.CommonDiagnostics("DatumIdentity:", "Failed to parse DefaultFlag/Name from: " + str, DiagnosticsLevel.Critical);
                        }
                    }
                    else
                    {
                        // No second separator means the short two-part form; a separator at index
                        // 0 (empty type field) is an error instead.
                        if (tSepIdx < 0)
                        {
                            Name = tStr;
                            Type = csmDatumTypes.cdtUnknown;
                            Default = true;
                        }
                        else
                        {
                            diagnostics.CommonDiagnostics("DatumIdentity:", "Failed to parse DatumType from: " + str, DiagnosticsLevel.Critical);
                        }
                    }
                }
                else
                {
                    diagnostics.CommonDiagnostics("DatumIdentity:", "Failed to parse SystemId from: " + str, DiagnosticsLevel.Critical);
                }
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics("DatumIdentity:", "Failed to parse from: " + str, DiagnosticsLevel.Critical);
                diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Critical);
            }
        }

        /// <summary>
        /// The CSD 'systemid' for this Datum
        /// </summary>
        public string SystemId
        {
            get => _systemId;
            private set => _systemId = value;
        }

        /// <summary>
        /// Actual integer systemId of this datum within the CSD system
        /// </summary>
        public uint SystemIdInt
        {
            // Returns 0 when SystemId is null or not an unsigned integer, so 0 cannot be told
            // apart from a parse failure.
            get
            {
                if (uint.TryParse(SystemId, out var systemIdInt))
                    return systemIdInt;
                return 0;
            }
        }

        /// <summary>
        /// Type of Datum projection used to define this coordinate system
        /// </summary>
        public csmDatumTypes Type
        {
            get => _type;
            set => _type = value;
        }

        /// <summary>
        /// Is this the default datum of that type for that systemId
        /// </summary>
        public bool Default
        {
            get => _default;
            set => _default = value;
        }

        /// <summary>
        /// Name of this datum
        /// </summary>
        public string Name
        {
            get => _name;
            private set => _name = value;
        }

        /// <summary>
        /// String identifier of this coordinate system
        /// </summary>
        public string Identity
        {
            get
            {
                var tDef = Default ? 1 : 0;
                // Converts the enum to its underlying integer so the type is written as a number,
                // matching the int.Parse when reading, e.g. "12 sep 3 sep 1 sep Name" with the
                // separator in place of "sep".
                return SystemId + CoordinateSystem.GetCoordinateSystemSeparator() + Convert.ChangeType(Type, Type.GetTypeCode()) + CoordinateSystem.GetCoordinateSystemSeparator() + tDef + CoordinateSystem.GetCoordinateSystemSeparator() + Name;
            }
        }

        /// <summary>
        /// Shortened string identifier of this Datum
        /// </summary>
        public string IdentityShort => SystemId + CoordinateSystem.GetCoordinateSystemSeparator() + Name;

        private string TypeString()
        {
            switch (Type)
            {
                case csmDatumTypes.cdtMolodensky:
                    return "(Mol)";
                case csmDatumTypes.cdtMultipleRegression:
                    return "(Mul)";
                case csmDatumTypes.cdtSevenParameter:
                    return "(7P)";
                case csmDatumTypes.cdtGridDatum:
                    return "(Grid)";
                case csmDatumTypes.cdtRtcmDatum:
                    return "(Rtcm)";
                case csmDatumTypes.cdtUnknown:
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
