using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Tools {
    public partial class leastsquarestoaplane {
        /// <summary>
        /// Normal equations of the plane z = a*x + b*y + c, in rows (k,l,m,n), (o,p,q,r),
        /// (s,t,u,v) with the right-hand side negated in n, r and v, as Solve reads them.
        /// </summary>
        public void leastsquarestoaplanesloped(List<coord> coords) {
            w = true;
            k = l = m = n = o = p = q = r = s = t = u = v = 0;
            foreach (coord ps in coords) {
                k += ps.x * ps.x;
                l += ps.x * ps.y;
                m += ps.x;
                n -= ps.x * ps.z;
                p += ps.y * ps.y;
                q += ps.y;
                r -= ps.y * ps.z;
                v -= ps.z;
            }
            o = l;
            s = m;
            t = q;
            u = coords.Count;
        }
    }
}
