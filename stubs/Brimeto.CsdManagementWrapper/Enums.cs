// Stand-in for the enums of Brimeto.CsdManagementWrapper (SWIG wrapper of the native coordinate-system database library).
namespace Brimeto.CsdManagementWrapper
{
    /// <summary>
    /// Result codes of the CSD calls. Success is 0 (the callers also compare with default(csmErrorCode)); the
    /// wrapper spells it CSM_S_SUCCESS, NoError and cmeNone as well.
    /// </summary>
    public enum csmErrorCode
    {
        Success = 0,
        CSM_S_SUCCESS = Success,
        NoError = Success,
        cmeNone = Success,
        Failure = -1,
        cmeUnknown = -2,
        cmeCannotOpenFile = -3,
        ErrorValueNotFound = -100,
        /// <summary>A grid datum whose shift grid files are not available.</summary>
        ErrorProjectionInvalidDatum = -109,
        /// <summary>A grid file the system needs (datum shift, geoid, zone grid) is not in the geodata folder.</summary>
        ErrorProjectionMissingDatumShiftGrid = -110,
    }

    /// <summary>
    /// Datum types; the names are the JobXML datum types with the "cdt" prefix (GridDatum -> cdtGridDatum).
    /// </summary>
    public enum csmDatumTypes
    {
        cdtUnknown = -1,
        cdtWgs84,
        cdtMolodensky,
        cdtMultipleRegression,
        cdtSevenParameter,
        cdtGridDatum,
        cdtIRecordWgs84TypeUnusedHere,
        cdtRtcmDatum,
    }

    /// <summary>Zone (projection) types of a coordinate system record.</summary>
    public enum csmZoneTypes
    {
        Grid,
        TransverseCylinrNorth,
        TransverseCylinrSouth,
        ctzBritishNational,
        LambertConical1Std,
        LambertConical2Std,
        Lccsp,
        Lccnp,
        LambertSw,
        Mercator1Std,
        Mercangle,
        SingleParallelEqDist,
        Denmark,
        Demntrim,
        DenmarkCoordinateSystem,
        AreaBased,
        TriangulationBased,
        Snake,
    }

    /// <summary>Azimuth type of an oblique Mercator zone; Lost when none is set.</summary>
    public enum csmMercAngleAzimuthType
    {
        Lost = 0,
    }

    /// <summary>Origin type of an oblique Mercator zone; Lost when none is set.</summary>
    public enum csmMercAngleOriginType
    {
        Lost = 0,
    }

    /// <summary>Kind of geodata file the library asks the file-list and embedded-data callbacks about.</summary>
    public enum csmGeodataFileType
    {
        cgfGeoid,
        cgfDatumGrid,
        cgfProjectionGrid,
        cgfShiftGrid,
        cgfSnakeGrid,
    }
}
