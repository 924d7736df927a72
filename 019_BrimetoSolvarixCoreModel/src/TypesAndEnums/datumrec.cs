/*
 * Holds a datum definition: dx, dy, dz, ellipsoid values, alpha, beta and gamma, scale M, rotation
 * type, a flag for the seven-parameter form and two names. zero() returns a record to its empty
 * state, and copyfrom overwrites it from another record.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class datumrec
    {
        public bool IsValid;

        public double dx;

        public double dy;

        public double dz;

        public double a_axis;

        public double e_squared;

        public double a;

        public double b;

        public double e;

        public double f;

        public string datumname = "";

        public bool Is7pt;

        public double alpha;

        public double beta;

        public double gamma;

        /// <summary>
        /// Starts at 1.0, and zero() restores 1.0 rather than 0, as it does for rottype.
        /// </summary>
        public double M = 1.0;

        public int rottype = 1;

        public string datumNameLong = "";

        /// <summary>
        /// Clears every field back to its starting value, including IsValid, so the record reads as
        /// invalid afterwards.
        /// </summary>
        public void zero()
        {
            IsValid = false;
            dx = 0.0;
            dy = 0.0;
            dz = 0.0;
            a_axis = 0.0;
            e_squared = 0.0;
            a = 0.0;
            b = 0.0;
            e = 0.0;
            f = 0.0;
            datumname = "";
            Is7pt = false;
            alpha = 0.0;
            beta = 0.0;
            gamma = 0.0;
            M = 1.0;
            rottype = 1;
            datumNameLong = "";
        }

        /// <summary>
        /// A null source returns false and leaves this record unchanged; otherwise every field is
        /// copied and the method returns true.
        /// </summary>
        public bool copyfrom(datumrec d)
        {
            if (d == null)
            {
                return false;
            }
            IsValid = d.IsValid;
            dx = d.dx;
            dy = d.dy;
            dz = d.dz;
            a_axis = d.a_axis;
            e_squared = d.e_squared;
            a = d.a;
            b = d.b;
            e = d.e;
            f = d.f;
            datumname = d.datumname;
            Is7pt = d.Is7pt;
            alpha = d.alpha;
            beta = d.beta;
            gamma = d.gamma;
            M = d.M;
            datumNameLong = d.datumNameLong;
            rottype = d.rottype;
            return true;
        }
    }
}
