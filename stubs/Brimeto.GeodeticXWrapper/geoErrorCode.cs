// Stand-in for the outside Brimeto.GeodeticXWrapper library (SWIG wrapper of the native geodetic
// transformation engine): its result codes. The success names the callers read share one value.
namespace Brimeto.GeodeticXWrapper
{
    public enum geoErrorCode
    {
        Success = 0,
        NoError = Success,
        OK = Success,
        GDE_SUCCESS = Success,
        geoErrNone = Success,
        Error = 1,
        ErrorTransformationNotPossible = 2,
        geoErrNoTimeTransformer = 3
    }
}
