using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using System;
using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Tools
{
    public partial class geometry
    {
        /// <summary>
        /// Crossings of the horizontal line with every ring of the list; each ring's index in the
        /// list is its partindex. Sorted left to right.
        /// </summary>
        public static List<leftsortobject> GetHorLineIntPoints(List<List<coord>> coordlists, coord ca, coord cb)
        {
            List<leftsortobject> ints = new List<leftsortobject>();
            for (int partindex = 0; partindex < coordlists.Count; partindex++)
            {
                ints.AddRange(GetHorLineIntPoints(coordlists[partindex], ca, cb, partindex));
            }
            ints.Sort((ah, ai) => ah.leftsortvalue.CompareTo(ai.leftsortvalue));
            return ints;
        }

        /// <summary>
        /// Intersection of the segments ca-cb and cc-cd. True when they cross or touch within both
        /// segments; cp then holds the point (z taken along ca-cb). Parallel segments give false.
        /// </summary>
        public static bool LineLineInt(coord ca, coord cb, coord cc, coord cd, ref coord cp)
        {
            double tol = 1E-10;
            double rx = cb.x - ca.x, ry = cb.y - ca.y;
            double sx = cd.x - cc.x, sy = cd.y - cc.y;
            double denom = rx * sy - ry * sx;
            if (Math.Abs(denom) < tol)
            {
                return false;
            }
            double qx = cc.x - ca.x, qy = cc.y - ca.y;
            double t = (qx * sy - qy * sx) / denom;
            double u = (qx * ry - qy * rx) / denom;
            if (t < -tol || t > 1.0 + tol || u < -tol || u > 1.0 + tol)
            {
                return false;
            }
            cp = new coord(ca.x + t * rx, ca.y + t * ry, ca.z + t * (cb.z - ca.z));
            return true;
        }

        /// <summary>
        /// Orders coords by x, then by y.
        /// </summary>
        private static int CompareCoords(coord a, coord b)
        {
            int result = a.x.CompareTo(b.x);
            if (result == 0)
            {
                result = a.y.CompareTo(b.y);
            }
            return result;
        }
    }
}
