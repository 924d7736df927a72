/*
 * Represents a circle graphic given by two node indices, tagged GraphCircle2, which needs both
 * nodes to be complete. Both node-taking constructors call getBounds after adding the nodes; they
 * differ only in whether layer and style indices reach the base. GetCentrePoint takes the first
 * node as the centre, and copy clones only base state because the class adds no fields.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Storage
{
  public class graphicscircle2 : graphics
  {
        public graphicscircle2()
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphCircle2;
        }

        public graphicscircle2(IGraphicWrapper graphicWrapper)
            : base(graphicWrapper)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphCircle2;
        }

        /// <summary>
        /// This overload uses the wrapper-only base constructor, so no layer or style indices are
        /// passed.
        /// </summary>
        public graphicscircle2(IGraphicWrapper graphicWrapper, int i1, int i2)
            : base(graphicWrapper)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphCircle2;

            nodes.Add(i1);
            nodes.Add(i2);
            GraphicWrapper.getBounds();
        }

        public graphicscircle2(IGraphicWrapper graphicWrapper, int i1, int i2, int layerIndex, int lineStyleIndex, int areaStyleIndex)
            : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphCircle2;

            nodes.Add(i1);
            nodes.Add(i2);
            GraphicWrapper.getBounds();
        }

        public override int MinNodesToComplete
        {
            get
            {
                return 2;
            }
        }

        public override coord GetCentrePoint(IStore store)
        {
            // Only nodes[0] is read, so the second index plays no part here. With no nodes, the
            // bound midpoint is returned with z = 0, e.g. x from -2 to 6 gives 2.
            if (nodes.Count > 0)
                return store.coordAtIndex(nodes[0]);
            return new coord((bound.mincoord.x + bound.maxcoord.x) / 2.0, (bound.mincoord.y + bound.maxcoord.y) / 2.0, 0.0);
        }

        public override graphics copy()
        {
            // The clone reuses this wrapper and takes all of its state through copybase.
            var g = new graphicscircle2(GraphicWrapper);
            g.copybase(this);

            return g;
        }
    }
}
