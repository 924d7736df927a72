/*
 * Represents a chain of node indices tagged GraphPolyPolyline, with a variable node count and at
 * least two nodes needed to be complete. Nodes arrive either as a list, after which bounds are
 * computed from all nodes, or one at a time through addnode, which grows the bound from the last
 * node. IsClosedArea decides closure by matching end indices or by comparing the stored
 * coordinates of the end nodes. ToPolyMix wraps the whole node list as a single plus element of a
 * new graphicspolymix.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Storage
{
 public  class graphicspolyline : graphics
  {
      /// <summary>
      /// Carried over by copy; nothing else in this class sets it.
      /// </summary>
      public bool fillme = false;
        public graphicspolyline()
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphPolyPolyline;
        }

        public graphicspolyline(IGraphicWrapper graphicWrapper) : base(graphicWrapper)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphPolyPolyline;
        }

        public graphicspolyline(IGraphicWrapper graphicWrapper, int layerIndex, int lineStyleIndex, int areaStyleIndex)
            : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphPolyPolyline;
        }

        public graphicspolyline(IGraphicWrapper graphicWrapper, List<int> nodeindices, int layerIndex, int lineStyleIndex, int areaStyleIndex)
            : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphPolyPolyline;

            foreach (int i in nodeindices)
                nodes.Add(i);
            // The bound is computed with calcBoundsFromNodes rather than getBounds, and only after
            // every index in the list has been added.
            GraphicWrapper.calcBoundsFromNodes();
        }

        /// <summary>
        /// Appends node index i and widens the bound to take it in.
        /// </summary>
        public void addnode(int i)
        {
            nodes.Add(i);
            GraphicWrapper.updateBoundfromLastnode();
        }

        public override int MinNodesToComplete
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// A false value marks the node count as open-ended, which fits addnode appending any
        /// number of indices.
        /// </summary>
        public override bool fixednodecount
        {
            get
            {
                return false;
            }
        }

        public bool IsClosedArea(IStore st)
        {
            int n = nodes.Count;
            // Two or fewer nodes never count as closed, even when the first and last index are
            // equal.
            if (n <= 2)
                return false;
            // If the first and last nodes are the same, it's already closed
            if (nodes[0] == nodes[nodes.Count - 1])
                return true;

            // Get the coordinates for the first and last nodes and see if they are the same
            try
            {
               // Both end nodes are read as freenode. A failing lookup or cast is swallowed by the
               // empty catch, and the method then returns false.
               var o1 = (freenode)(st.NODE_GetData(nodes[0], Brimeto.Solvarix.Storage.Core.Types.PointType.FreeNode));
               var o2 = (freenode)(st.NODE_GetData(nodes[nodes.Count - 1], Brimeto.Solvarix.Storage.Core.Types.PointType.FreeNode));
               var c1 = o1.c;

                // Distinct end indices still count as closed when IdenticalCoord reports that
                // their coordinates match.
                return c1.IdenticalCoord(o2.c);
            }
            catch
            {
            }
            return false;
        }

        public override graphics copy()
        {
            var g = new graphicspolyline(GraphicWrapper);
            g.copybase(this);
            g.fillme = fillme;
            return g;
        }

        public graphicspolymix ToPolyMix(IGraphicWrapper GraphicWrapperPolymix)
        {
            // A null nodes list, a list with fewer than two nodes, or a missing wrapper yields
            // null instead of a polymix.
            if (nodes == null)
                return null;
            if (nodes.Count < 2)
                return null;
            if (GraphicWrapperPolymix == null)
                return null;

            // The nodes list is handed straight to one plus element. The new polymix keeps this
            // polyline's layer and style indices but uses the wrapper passed in.
            var p = new polymixelement(Brimeto.Solvarix.Storage.Core.Types.PolymixType.plus, nodes);
            var pl = new List<polymixelement>() {p };
            return new graphicspolymix(GraphicWrapperPolymix, pl, LayerIndex, LineStyleIndex, AreaStyleIndex);
        }
    }
}
