/*
 * Represents an arc graphic stored as node indices in the inherited nodes list, tagged GraphArc by
 * every constructor. An arc is given either by three node indices or by two node indices plus a
 * bulge value, in which case definedbybulge is set. copy runs copybase for the shared state and
 * then carries over both arc fields.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Storage
{
  public class graphicsarc3 : graphics
  {
      /// <summary>
      /// Set to true only by the bulge constructor, or copied by copy; it marks an arc whose nodes
      /// hold two indices with the rest of its definition in bulge.
      /// </summary>
      public bool definedbybulge;
      public double bulge;
        public graphicsarc3()
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphArc;
        }

        public graphicsarc3(IGraphicWrapper graphicWrapper) : base(graphicWrapper)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphArc;
        }

        public graphicsarc3(IGraphicWrapper graphicWrapper, int i1, int i2, int i3, int layerIndex, int lineStyleIndex, int areaStyleIndex)
            : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphArc;
            nodes.Add(i1);
            nodes.Add(i2);
            nodes.Add(i3);
            GraphicWrapper.getBounds();
        }

        public graphicsarc3(IGraphicWrapper graphicWrapper, int i1, int i2,  double bulge, int layerIndex, int lineStyleIndex, int areaStyleIndex)
            : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphArc;

            // getBounds is called only after both indices and bulge are in place.
            definedbybulge = true;
            nodes.Add(i1);
            this.bulge = bulge;
            nodes.Add(i2);
            GraphicWrapper.getBounds();
        }

        public override graphics copy()
        {
            // The clone reuses this object's wrapper; after copybase, the two arc-specific fields
            // are copied by value.
            var g = new graphicsarc3(GraphicWrapper);
            g.copybase(this);

            g.definedbybulge = definedbybulge;
            g.bulge = bulge;

            return g;
        }
    }
}
