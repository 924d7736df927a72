using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Tools
{
    public partial class leastsquares
    {
        /// <summary>
        /// Applies one solved correction (design-vector order: 0 x, 1 y, 2 orientation in radians,
        /// 3 scale) to the approximate station and hands the new values to every equation.
        /// </summary>
        private static void UpdateResectionCoord(ref coord koord, ref double m, ref double omega, ref List<double> bcol, ref List<resdimobject> dims)
        {
            koord.x += bcol[0];
            koord.y += bcol[1];
            if (bcol.Count > 2)
                omega += SolvarixUnits.RadiansToDegrees(bcol[2]);
            if (bcol.Count > 3)
                m += bcol[3];
            foreach (resdimobject dim in dims)
            {
                dim?.updatecoord(koord, m, omega);
            }
        }
    }
}
