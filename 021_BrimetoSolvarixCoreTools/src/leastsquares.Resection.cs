using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics;

namespace Brimeto.Solvarix.Core.Tools
{
    public partial class leastsquares
    {
        /// <summary>
        /// Applies one solved correction (design-vector order: 0 x, 1 y, 2 orientation, 3 scale) to
        /// the approximate station and hands the new values to every equation. The orientation is
        /// kept in radians until DoResection turns it into degrees.
        /// </summary>
        private static void UpdateResectionCoord(ref coord koord, ref double m, ref double omega, ref List<double> bcol, ref List<resdimobject> dims)
        {
            koord.x += bcol[0];
            koord.y += bcol[1];
            if (bcol.Count > 2)
                omega += bcol[2];
            if (bcol.Count > 3)
                m += bcol[3];
            foreach (resdimobject dim in dims)
            {
                dim?.updatecoord(koord, m, omega);
            }
        }
    
        public partial class resdimdistobject
        {
            /// <summary>
            /// Distance equation: observed distance = m times the distance from the approximate
            /// station to the target; the right-hand side is observed minus computed.
            /// </summary>
            public override void FillDesignVector(IStore St, ref List<double> rowvector, ref double weight, ref double RHS, int ndim)
            {
                rowvector.Clear();
                double dist = Math.Sqrt(SolvarixMath.sqr(obsc.x - koord.x) + SolvarixMath.sqr(obsc.y - koord.y));
                if (dist < tol)
                    return;
                double absSum = 0.0;
                FillRow(ref rowvector, ref absSum, dist, ndim);
                if (absSum < tol)
                {
                    rowvector.Clear();
                    return;
                }
                weight = tollim.GetLsqDistanceWeight(dist);
                RHS = val - m * dist;
            }
        }

        public partial class resdimangobject
        {
            /// <summary>
            /// Direction equation: observed direction (radians) = grid bearing to the target minus
            /// the orientation; the partials take the squared distance. The right-hand side is
            /// observed minus computed, wrapped into -pi..pi.
            /// </summary>
            public override void FillDesignVector(IStore St, ref List<double> rowvector, ref double weight, ref double RHS, int ndim)
            {
                rowvector.Clear();
                double dx = obsc.x - koord.x;
                double dy = obsc.y - koord.y;
                double distSquared = dx * dx + dy * dy;
                if (distSquared < tol)
                    return;
                double absSum = 0.0;
                FillRow(ref rowvector, ref absSum, distSquared, ndim);
                if (absSum < tol)
                {
                    rowvector.Clear();
                    return;
                }
                weight = tollim.GetLsqAngleWeight(Math.Sqrt(distSquared));
                double misfit = val - (Math.Atan2(dx, dy) - omega);
                while (misfit > Math.PI)
                    misfit -= 2 * Math.PI;
                while (misfit <= -Math.PI)
                    misfit += 2 * Math.PI;
                RHS = misfit;
            }
        }
}
}
