/*
 * Plain data holders that carry coordinate-system, point-number-format and display settings as
 * public fields, with no behaviour of their own. Boolean fields ending in Include sit beside the
 * groups of values they relate to. Nothing in these classes reads those flags, so whichever code
 * fills or consumes the objects decides what they gate.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// Every string field starts as string.Empty rather than null. CoordSys_brimetobin and PNformat
    /// have no initializer and start at their type's default.
    /// </summary>
    public class configurationpackage
    {
        public bool PNformat_Include;
        public string CoordSys_gpspresetselected = string.Empty;
        public bool CoordSys_Include;
        public bool CoordSys_UseSolvarixProjection;
        public bool CoordSys_UseBrimetoGeodeticLibrary;
        public byte[] CoordSys_brimetobin;
        public PtnoFormat PNformat;
        public string CoordSys_SystemSelected = string.Empty;
        public string CoordSys_ZoneSelected = string.Empty;
        public string CoordSys_DatumSelected = string.Empty;
        public string CoordSys_GeoidSelected = string.Empty;
        /// <summary>
        /// Distance and angle units default to metric and decimal degrees. Of the three classes
        /// here, only this one carries them.
        /// </summary>
        public DistUnitType CoordSys_distanceunit = DistUnitType.Metric; //# (1)
        public angleunittype CoordSys_angleunit = angleunittype.DECIMALDEGREE; //# (4)
        public bool CoordSys_UnitInclude;
    }
    /// <summary>
    /// Shares the first eleven fields of configurationpackage, name for name. It drops the three
    /// unit fields and instead adds a projection include flag and an integer reduction type.
    /// </summary>
    public class configurationUpdatePackage
    {
        public bool PNformat_Include;
        public string CoordSys_gpspresetselected = string.Empty;
        public bool CoordSys_Include;
        public bool CoordSys_UseSolvarixProjection;
        public bool CoordSys_UseBrimetoGeodeticLibrary;
        public byte[] CoordSys_brimetobin;
        public PtnoFormat PNformat;
        public string CoordSys_SystemSelected = string.Empty;
        public string CoordSys_ZoneSelected = string.Empty;
        public string CoordSys_DatumSelected = string.Empty;
        public string CoordSys_GeoidSelected = string.Empty;
        public bool CoordSys_ProjectionInclude;
        /// <summary>
        /// Held as a plain int defaulting to 0. No values are defined or checked in this class.
        /// </summary>
        public int CoordSys_ReductionType;

    }

    /// <summary>
    /// General_Include sits with the map path, provider, zoom, auto-scroll and snap values.
    /// WMS_Include sits with the three WMS strings.
    /// </summary>
    public class displayUpdatePackage
    {
        public string Display_MapIniPath = string.Empty;
        public bool General_Include;
        public string Display_MapProvider = string.Empty;
        public int Display_quickdrawZoomLevel;
        public bool Display_GNSSAutoScroll;
        public int Display_CurrentSnapMode;
        public bool WMS_Include;
        public string Display_WMSConfigVersion = string.Empty;
        public string Display_WMSConfigLayer = string.Empty;
        public string Display_WMSConfigCRS = string.Empty;

    }

}
