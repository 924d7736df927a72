/*
 * Represents a circle graphic given by one centre node index and a radius value, tagged
 * GraphCircle, and complete once it holds one node. GetCentrePoint resolves that node through the
 * store, falling back to the middle of the bounding box when no node is held. copy clones the base
 * state with copybase and then the radius.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Storage;

namespace Brimeto.Solvarix.Core.Model.Storage
{
  public class graphicscircle : graphics
  {
      /// <summary>
      /// Starts at 0, so circles built by constructors without a radius argument keep 0 until it is
      /// assigned.
      /// </summary>
      public double radius = 0;
        public graphicscircle()
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphCircle;
        }

        public graphicscircle(IGraphicWrapper graphicWrapper) : base(graphicWrapper)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphCircle;
        }

        /// <summary>
        /// Unlike the layered overloads, this one passes no layer or style indices to the base and
        /// does not call getBounds.
        /// </summary>
        public graphicscircle(IGraphicWrapper graphicWrapper, int i1) : base(graphicWrapper)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphCircle;

            nodes.Add(i1);
        }
        public graphicscircle(IGraphicWrapper graphicWrapper, int i1, int layerIndex, int lineStyleIndex, int areaStyleIndex)
            : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphCircle;

            nodes.Add(i1);
        }

        public graphicscircle(IGraphicWrapper graphicWrapper, int i1, double radius, int layerIndex, int lineStyleIndex, int areaStyleIndex)
            : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphCircle;

            this.radius = radius;
            nodes.Add(i1);
            // Only this radius overload calls getBounds, after both the radius and the centre
            // index are set.
            GraphicWrapper.getBounds();
        }

        public override int MinNodesToComplete
        {
            get
            {
                return 1;
            }
        }

        public override coord GetCentrePoint(IStore store)
        {
            // With a node present, the first index is the centre and the store turns it into a
            // coordinate. Otherwise the midpoint of bound is used with z forced to 0, e.g.
            // mincoord (0,0) and maxcoord (4,2) give (2,1,0).
            if (nodes.Count > 0)
                return store.coordAtIndex(nodes[0]);
            return new coord((bound.mincoord.x + bound.maxcoord.x) / 2.0, (bound.mincoord.y + bound.maxcoord.y) / 2.0, 0.0);
        }
        public override graphics copy()
        {
            var g = new graphicscircle(GraphicWrapper);
            g.copybase(this);
            g.radius = radius;

            return g;
        }
    }
}
