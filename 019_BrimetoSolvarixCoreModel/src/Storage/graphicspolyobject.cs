/*
 * Models a poly object: a node-index polyline that keeps a blends list with one element record per
 * node, plus an object-wide spec and pelrec. The node-taking constructors fill nodes and blends
 * together, then have the wrapper compute bounds. updatepars copies chosen fields into spec and
 * pelrec before passing on to the base class. createrefcoordlist and IsClosedArea read node
 * positions from an IStore.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Storage {
	public class graphicspolyobject : graphicspolyline {
		public List<polyelementrec> blends = new List<polyelementrec>();
		
		public polyrec spec = new polyrec();
		
		public polyelementrec pelrec = new polyelementrec();

		public graphicspolyobject() {
			id = GraphicType.GFX_POLYOBJECT;
		}

		public graphicspolyobject(IGraphicWrapper graphicWrapper) : base(graphicWrapper) {
			id = GraphicType.GFX_POLYOBJECT;
		}

		public graphicspolyobject(IGraphicWrapper graphicWrapper, int layerIndex, int lineStyleIndex, int areaStyleIndex) : 
		base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex) {
			id = GraphicType.GFX_POLYOBJECT;
		}

		/// <summary>
		/// Each node gets its own new element record, all sharing pe_style, so blends stays the
		/// same length as nodes.
		/// </summary>
		public graphicspolyobject(IGraphicWrapper graphicWrapper, List<int> nodeindices, int layerIndex, int lineStyleIndex, int areaStyleIndex, PolyelementStyle pe_style) : 
		base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex) {

			id = GraphicType.GFX_POLYOBJECT;
			foreach (int index in nodeindices) {
				nodes.Add(index);
				polyelementrec polyelementrec = new polyelementrec();
				polyelementrec.style = pe_style;
				blends.Add(polyelementrec);
			}

			GraphicWrapper.calcBoundsFromNodes();
		}

		public graphicspolyobject(IGraphicWrapper graphicWrapper, List<int> nodeindices, List<polyelementrec> theblends, int layerIndex, int lineStyleIndex, int areaStyleIndex, polyelementrec origpelrec, polyrec origspec) : 
		base(graphicWrapper, layerIndex, lineStyleIndex, areaStyleIndex) {
			this.id = GraphicType.GFX_POLYOBJECT;
			this.pelrec = new polyelementrec(origpelrec);
			this.spec = new polyrec(origspec);
			
			for (int index = 0; index < nodeindices.Count; ++index) {
				int nodeindex = nodeindices[index];
				this.nodes.Add(nodeindex);

				// When theblends is shorter than nodeindices, missing entries get a new record
				// with origpelrec's style; e.g. 4 nodes and 2 blends give blends 0-1 from the list
				// and 2-3 new.
				if (index >= theblends.Count) {
					polyelementrec polyelementrec = new polyelementrec();
					polyelementrec.style = origpelrec.style;
					this.blends.Add(polyelementrec);
				} else {
					this.blends.Add(theblends[index]);
				}
			}

			GraphicWrapper.calcBoundsFromNodes();
			this.GraphicWrapper.RecalcBounds();
		}

		public override int MinNodesToComplete {
			get {
				return 2;
			}
		}

		/// <summary>
		/// Only the listed alignment, offset, mode and element fields are copied; other members of
		/// spec and pelrec keep their values.
		/// </summary>
		public override void updatepars(polyrec prec, polyelementrec pelrec, TextSpecification textspec) {
			this.spec.align = prec.align;
			this.spec.leftoffset = prec.leftoffset;
			this.spec.leftvertoffset = prec.leftvertoffset;
			this.spec.mode = prec.mode;
			this.spec.rightoffset = prec.rightoffset;
			this.spec.rightvertoffset = prec.rightvertoffset;
			this.pelrec.elementsize = pelrec.elementsize;
			this.pelrec.radius = pelrec.radius;
			this.pelrec.scale = pelrec.scale;
			this.pelrec.style = pelrec.style;
			this.pelrec.theta1 = pelrec.theta1;
			this.pelrec.theta2 = pelrec.theta2;
			this.pelrec.autoradius = pelrec.autoradius;
			base.updatepars(prec, pelrec, textspec);
		}

		public bool createrefcoordlist(IStore st) {
			
			polyrec polyrec = this.spec;
			// reflist is emptied before any check, so a deleted object or one with fewer than two
			// nodes ends with an empty list and false.
			polyrec.reflist.Clear();
			if (Brimeto.Solvarix.Storage.Core.Helper.GraphicsstatusHelper.IsDeleted(this.status)) {
				return false;
			}

			if (this.nodes.Count < 2) {
				return false;
			}

			for (int index = 0; index < this.nodes.Count; ++index) {
				int nodeindex = this.nodes[index];
				coord coord = new coord(0.0, 0.0, 0.0);
				// Nodes whose coordinate lookup fails are skipped, so reflist can be shorter than
				// nodes while the method still returns true.
				if (st.coordAtIndex(ref coord, nodeindex)) {
					polyrec.reflist.Add(coord);
				}
			}

			return true;
		}

		public bool IsClosedArea(IStore st) {
			
			// Needs at least three nodes; e.g. nodes [3,5,3] is closed by index alone, while [3,5]
			// never is.
			if (nodes.Count <= 2) {
				return false;
			}

			if (nodes[0] == nodes[nodes.Count - 1]) {
				return true;
			}
			
			// Otherwise the end nodes count as closed when their free-node coordinates are
			// identical; any exception in the lookup or cast yields false.
			try {
				freenode ptr = (freenode) st.NODE_GetData(nodes[0], PointType.FreeNode);
				freenode freenode = (freenode) st.NODE_GetData(this.nodes[nodes.Count - 1], PointType.FreeNode);
				coord c = ptr.c;
				return c.IdenticalCoord(freenode.c);
			} catch {
				return false;
			}
		}
	}
}
