/*
 * Pairs a distance with an integer index, so IncreasingDistanceIndexClass can order pairs by dist
 * while each keeps its index.
 */
using System;
using static System.Math;
using static System.Convert;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Tools
{
    public class DistanceIndexClass
    {
        /// <summary>
        /// Both -1 defaults are always replaced by the constructor.
        /// </summary>
        public double dist = -1;
        public int index = -1;
        public DistanceIndexClass(double d, int i)
        {
            dist = d;
            index = i;
        }

    }
}
