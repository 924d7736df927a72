// Stand-in for the enums of Brimeto.GeodeticXWrapper (SWIG wrapper of the native geodetic transformation engine).
namespace Brimeto.GeodeticXWrapper
{
    /// <summary>Result codes; success is 0, spelt Success, OK, NoError, GDE_SUCCESS and geoErrNone by the callers.</summary>
    public enum geoErrorCode
    {
        Success = 0,
        OK = Success,
        NoError = Success,
        GDE_SUCCESS = Success,
        geoErrNone = Success,
        Error = 1,
        /// <summary>A reference frame (time dependent) transformation cannot be done, e.g. no tectonic plate known.</summary>
        ErrorTransformationNotPossible = 2,
        geoErrNoTimeTransformer = 3,
    }

    /// <summary>
    /// Coordinate types a transformer converts between. Reference global = the global frame (WGS 1984 ellipsoid),
    /// local = the system's datum. LLH/NEH carry ellipsoidal heights, LLE/NEE elevations (geoid or local
    /// ellipsoid heights). Normalized grid = projection only, orientated grid = after the system's horizontal and
    /// vertical adjustment. Angles are radians; grid coordinates are north, east, height.
    /// </summary>
    public enum geoCoordinateTypes
    {
        gctReferenceGlobalXYZ = 0,
        gctReferenceGlobalLLH = 1,
        gctReferenceGlobalLLE = 2,
        gctLocalXYZ = 3,
        gctLocalLLH = 4,
        gctLocalLLE = 5,
        gctNormalizedNEH = 6,
        gctNormalizedNEE = 7,
        gctOrientatedNEH = 8,
        gctOrientatedNEE = 9,
        GeoCoordTypeCartesian = gctReferenceGlobalXYZ,
        geoECEF = gctReferenceGlobalXYZ,
        GeoCoordTypeGeographic = gctReferenceGlobalLLH,
        geoLLH = gctReferenceGlobalLLH,
        GeoCoordTypeLocalGeographic = gctLocalLLH,
        geoLocalLLH = gctLocalLLH,
        GeoCoordTypeLocalGrid = gctNormalizedNEE,
        GeoCoordTypeGrid = gctOrientatedNEE,
        geoUTMNC = gctOrientatedNEE,
    }
}
