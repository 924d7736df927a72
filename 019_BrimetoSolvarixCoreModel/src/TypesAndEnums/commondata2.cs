/*
 * Fifteen double fields with no behaviour. It shares the names e, ee, a and b with commondata1,
 * but the two structs are not related by type.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct commondata2
    {
        public double e;
        public double ee;
        public double a;
        public double b;
        public double phi0;
        public double phi1;
        public double phi2;
        public double rho0;
        public double F;
        public double n;
        public double m1;
        public double m2;
        public double t0;
        public double t1;
        public double t2;
    }
}
