/*
 * Orders OrderedCoordClass items lexicographically by coordinate, x first and then y, without
 * looking at index.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Tools
{
    public class IncreasingOrderCoordClass : IComparer<OrderedCoordClass>
    {
        public int Compare(OrderedCoordClass x, OrderedCoordClass y)
        {
            try
            {
                int result = 0;
                // Exact equality on both components gives 0; for (1,2) against (1,5) the x values
                // tie, so the next branch yields -1 because 2 < 5.
                if ((x.c.x == y.c.x) && (x.c.y == y.c.y))
                {
                    result = 0;
                }
                else
                if ((x.c.x < y.c.x) ||
                ((x.c.x == y.c.x) && (x.c.y < y.c.y)))
                {
                    result = -1;
                }
                else
                if ((x.c.x > y.c.x) ||
                    ((x.c.x == y.c.x) && (x.c.y > y.c.y)))
                {
                    // When no branch matches, for example with a NaN component, result keeps its
                    // initial 0.
                    result = 1;
                }
                return result;
            }
            catch
            {
                // A null argument throws on the field access and is caught here, returning -1.
                return -1;
            }
        }
    }
}
