/*
 * Pairs a graphic type with its node coordinates, filling its own list from the caller's list when
 * constructed.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class GISgraphic
    {
        public GraphicType grtype;
        public List<coord> nodes = new List<coord>(0);

        public GISgraphic(GraphicType GRtype, List<coord> nodepositions)
        {
            this.grtype = GRtype;
            // Adding items one by one keeps later adds or removals on the caller's list out of
            // nodes; a null list throws here.
            foreach (coord item in nodepositions)
            {
                this.nodes.Add(item);
            }
        }
    }
}
