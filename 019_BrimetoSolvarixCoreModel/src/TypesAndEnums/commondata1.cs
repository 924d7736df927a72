/*
 * Fourteen double fields in one struct with no constructor or logic, so in a default instance
 * every field reads as zero until a caller sets it.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct commondata1
    {
        public double e;
        public double ee;
        public double a;
        public double b;
        public double c;
        public double cm;
        public double cl;
        public double cf;
        public double lat1;
        public double lat2;
        public double theta0;
        public double r0;
        public double xl;
        public double xk;
    }
}
