// Stand-in for the transformer interfaces of Brimeto.GeodeticXWrapper (SWIG proxies of native interfaces).
namespace Brimeto.GeodeticXWrapper
{
    /// <summary>Transforms a point of one coordinate type of a coordinate system into another.</summary>
    public interface IGeodeticXTransformer
    {
        geoErrorCode Transform(geoCoordinateTypes sourceType, double source1, double source2, double source3, geoCoordinateTypes targetType, out double target1, out double target2, out double target3);
    }

    /// <summary>
    /// Transforms earth-centred cartesian coordinates between two reference frames; the epochs of the source and
    /// target coordinates come back with the result.
    /// </summary>
    public interface IGeodeticXRFTransformer
    {
        geoErrorCode Transform(out double sourceEpoch, double x, double y, double z, out double targetEpoch, out double targetX, out double targetY, out double targetZ);

        void SetCurrentTectonicPlate(string plateName);

        string GetCurrentTectonicPlateName();
    }
}
