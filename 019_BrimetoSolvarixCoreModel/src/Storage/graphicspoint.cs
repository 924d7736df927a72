/*
 * Stores a single-node point graphic together with the point-style index it is drawn with. The
 * constructors take the store manager's current pointindex unless an index is passed in. The
 * node-taking constructor adds the node, then recalculates the bounds. copy carries the style
 * index across, and GetCentrePoint gives the node's coordinate, or the middle of the bounds when
 * there are no nodes.
 */
using System.Xml.Serialization;

using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Storage
{
    public class graphicspoint : graphics
    {
        public graphicspoint()
        {
            // The current store-manager value is copied in when the graphic is built, so later
            // changes to it don't affect this graphic.
            pointindex = Model.Instance.StoreManager.pointindex;
            id = GraphicType.GraphPoint;
        }

        public graphicspoint(IGraphicWrapper graphicWrapper)
            : base(graphicWrapper)
        {
            pointindex = Model.Instance.StoreManager.pointindex;
            id = GraphicType.GraphPoint;
        }

        public graphicspoint(IGraphicWrapper graphicWrapper, int i1, int layerIndex, int lineStyleIndex, int areaStyleIndex)
            : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            pointindex = Model.Instance.StoreManager.pointindex;
            id = GraphicType.GraphPoint;
            // The node must be in the list before the bounds are recalculated from the nodes.
            nodes.Add(i1);
            GraphicWrapper.calcBoundsFromNodes();
        }
        /// <summary>
        /// A point drawn with the given point style instead of the current one.
        /// </summary>
        public graphicspoint(IGraphicWrapper graphicWrapper, int i1, int layerIndex, int lineStyleIndex, int areaStyleIndex, int pointIndex)
            : this(graphicWrapper, i1, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            // This runs after the chained constructor has stored the current index, so it replaces
            // that index.
            pointindex = pointIndex;
        }

        public override int MinNodesToComplete
        {
            get
            {
                return 1;
            }
        }

        private int pointIndexValue;

        public int pointindex
        {
            get { return pointIndexValue; }
            set { pointIndexValue = value; }
        }


        public override graphics copy()
        {
            // The wrapper-only constructor assigns the store manager's current index, so the
            // source's own index is copied over it below.
            var graphicspoint = new graphicspoint(GraphicWrapper);
            graphicspoint.copybase(this);
            graphicspoint.pointindex = pointindex;
            return graphicspoint;
        }

        public override coord GetCentrePoint(IStore store)
        {
            if (nodes.Count > 0)
            {
                return store.coordAtIndex(nodes[0]);
            }
            else
            {
                // This is the midpoint of the bounds, with z fixed at 0. For example, x from 2 to
                // 6 and y from 0 to 4 gives (4, 2, 0).
                return new coord((bound.mincoord.x + bound.maxcoord.x) / 2, (bound.mincoord.y + bound.maxcoord.y) / 2, 0);
            }
        }

    }
}
