/*
 * Pairs a coord with an index for ordering by IncreasingOrderCoordClass.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Tools
{
    public class OrderedCoordClass
    {
        public coord c;
        public int index = -1;
        public OrderedCoordClass(coord c, int index)
        {
            // Builds a new coord from the argument rather than storing the passed c itself.
            this.c = new coord(c);
            this.index = index;
        }
    }
}
