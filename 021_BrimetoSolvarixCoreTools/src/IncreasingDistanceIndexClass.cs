/*
 * Orders DistanceIndexClass pairs by ascending dist and ignores index, so pairs with equal
 * distances compare as 0.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Core.Tools
{
    public class IncreasingDistanceIndexClass : IComparer<DistanceIndexClass>
    {
        public int Compare(DistanceIndexClass x, DistanceIndexClass y)
        {
            try
            {
                // If either dist is NaN, every comparison below is false and 0 is returned, so NaN
                // ties with everything.
                int result = 0;
                if (x.dist > y.dist)
                {
                    result = 1;
                }
                if (x.dist == y.dist)
                {
                    result = 0;
                }
                if (x.dist < y.dist)
                {
                    result = -1;
                }
                return result;
            }
            catch
            {
                // A null argument throws on the dist access; the catch reports it as less (-1).
                return -1;
            }
        }

    }
}
