/*
 * Holds a central latitude and longitude, a scale factor and three further doubles named a, e and
 * e2 in one value-type struct.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct CSIB_DataStruct
    {
        public double central_lat;
        public double central_lon;
        public double scale_factor;
        public double a;
        public double e;
        public double e2;
    }
}
