/*
 * Orders DistanceCoordClass items by ascending dist for any IComparer consumer, such as a sort.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Tools
{
    public class IncreasingDistanceCoordClass : IComparer<DistanceCoordClass>
    {
        public int Compare(DistanceCoordClass x, DistanceCoordClass y)
        {
            try
            {
                int result = 0;
                // The three tests are independent rather than else-chained, so if either dist is
                // NaN none of them is true and result stays 0, making NaN tie with every value.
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
                // A null argument makes the dist access throw, and the catch turns that into -1,
                // so null sorts as smaller.
                return -1;
            }
        }
    }
}
