/*
 * Represents a circle graphic defined by three node indices, tagged GraphCircle3, and complete
 * only once it holds three nodes. The two three-index constructors differ only in whether layer
 * and style indices reach the base constructor. Both call getBounds after all three nodes are
 * added.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Core.Model.Storage
{
  public class graphicscircle3 : graphics
  {
        public graphicscircle3()
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphCircle3;
        }

        public graphicscircle3(IGraphicWrapper graphicWrapper) : base(graphicWrapper)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphCircle3;
        }

        public graphicscircle3(IGraphicWrapper graphicWrapper, int i1, int i2, int i3)
            : base(graphicWrapper)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphCircle3;

            nodes.Add(i1);
            nodes.Add(i2);
            nodes.Add(i3);
            GraphicWrapper.getBounds();
        }

        public graphicscircle3(IGraphicWrapper graphicWrapper, int i1, int i2, int i3, int layerIndex, int lineStyleIndex, int areaStyleIndex)
            : base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex)
        {
            base.id = Brimeto.Solvarix.Storage.Core.Types.GraphicType.GraphCircle3;

            nodes.Add(i1);
            nodes.Add(i2);
            nodes.Add(i3);
            GraphicWrapper.getBounds();
        }

        /// <summary>
        /// This class has no GetCentrePoint override, unlike graphicscircle and graphicscircle2, so
        /// the base behaviour applies.
        /// </summary>
        public override int MinNodesToComplete
        {
            get
            {
                return 3;
            }
        }

        public override graphics copy()
        {
            // The clone shares the wrapper and gets all of its state through copybase.
            var g = new graphicscircle3(GraphicWrapper);
            g.copybase(this);

            return g;
        }
    }
}
