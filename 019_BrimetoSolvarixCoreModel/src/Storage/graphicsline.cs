/*
 * Models a polyline graphic that is fixed as a line: each constructor tags it with the line
 * graphic type, and fixednodecount reports true.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Storage {
	public class graphicsline : graphicspolyline {
		public graphicsline() {
			id = GraphicType.GraphLine;
		}

		public graphicsline(IGraphicWrapper graphicWrapper) : base(graphicWrapper) {
			id = GraphicType.GraphLine;
		}

		/// <summary>
		/// Stores the two end node indices, then has the wrapper compute bounds from them.
		/// </summary>
		public graphicsline(IGraphicWrapper graphicWrapper, int i1, int i2) : base(graphicWrapper) {
			id = GraphicType.GraphLine;
			nodes.Add(i1);
			nodes.Add(i2);
			GraphicWrapper.calcBoundsFromNodes();
		}

		public override bool fixednodecount {
			get {
				return true;
			}
		}

		public override graphics copy() {
			graphicsline graphicsline = new graphicsline(GraphicWrapper);
			graphicsline.copybase(this);
			return graphicsline;
		}
	}
}
