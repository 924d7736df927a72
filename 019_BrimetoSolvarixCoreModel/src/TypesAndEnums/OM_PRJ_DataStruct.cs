/*
 * Groups three integer settings and twelve double values into one struct, so assigning it copies
 * every field instead of sharing a reference.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct OM_PRJ_DataStruct
    {
        public int format;
        public int rectify;
        public int origin;

        public double lat1;
        public double lon1;
        public double lat2;
        public double lon2;
        public double angle;

        public double A;
        public double B;
        public double E;

        public double l0;
        public double g0;
        public double ac;
        public double uc;
    }
}
