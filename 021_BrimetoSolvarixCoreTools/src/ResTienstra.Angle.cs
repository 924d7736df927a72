using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Tools
{
    public partial class ResTienstra
    {
        /// <summary>
        /// Interior angle, in radians, of the triangle a-b-c at its vertex c.
        /// </summary>
        private static void CalculateAngle(coord a, coord b, coord c, ref double angle)
        {
            double ax = a.x - c.x, ay = a.y - c.y;
            double bx = b.x - c.x, by = b.y - c.y;
            angle = Math.Abs(Math.Atan2(ax * by - ay * bx, ax * bx + ay * by));
        }
    }
}
