/*
 * Turns a rectangle graphic defined by three stored nodes into a closed five-point outline, and
 * derives bounds, exploded polylines, nodes and perimeter/area figures from that outline. The
 * first two nodes fix one side; from the third node only one rotated ordinate is used, and it sets
 * the width. compute_rectangle does the geometry for every other member, reading nodes from the
 * shared _store either as valid-only or including deleted ones. It returns an empty list when the
 * node list is missing, is not exactly three long, or holds a node that fails the check, so
 * callers guard on the count.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
	public class GraphicRectangle3Wrapper : BaseGraphicsWrapper
	{
		private graphicsrect3 _rectangle;

		public GraphicRectangle3Wrapper()
		{
			WT = WrapperType.Rect3;
		}

		public GraphicRectangle3Wrapper(graphics rect3) : this()
		{
			WT = WrapperType.Rect3;
			// The explicit cast throws InvalidCastException when the element is not a
			// graphicsrect3.
			_rectangle = (graphicsrect3)rect3;
		}

		public override graphics GraphicElement {
			set {
				// A null value clears _rectangle but is not passed on to the base property.
				_rectangle = (graphicsrect3)value;
				if (_rectangle != null) { base.GraphicElement = value; }
			}
		}

		#region generate

		private List<coord> compute_rectangle(bool deleted) {
			coord ac1, ac2;
			double roadout1 = 0, roadout2 = 0, roadout3 = 0;
			coord temp2, temp;
			List<coord> result = new List<coord>(5);

			if ((_nodes == null) || (_nodes.Count != 3))
				return result;
			// With deleted set, nodes only need to exist in the store; otherwise each must pass
			// IsNodeValid.
			bool isOk1 = deleted ? _store.NodeExistsRegardlessOfStatus(_nodes[0]) : _store.IsNodeValid(_nodes[0]);
			bool isOk2 = deleted ? _store.NodeExistsRegardlessOfStatus(_nodes[1]) : _store.IsNodeValid(_nodes[1]);
			bool isOk3 = deleted ? _store.NodeExistsRegardlessOfStatus(_nodes[2]) : _store.IsNodeValid(_nodes[2]);
			
			if (!isOk1 || !isOk2 || !isOk3) return result;

			coord p0;
			if (deleted) {
				p0 = new coord(0, 0, 0);
				_store.coordAtIndexIncludingDeleted(ref p0, _nodes[0]);
				ac1 = new coord(0, 0, 0);
				_store.coordAtIndexIncludingDeleted(ref ac1, _nodes[1]);
				ac2 = new coord(0, 0, 0);
				_store.coordAtIndexIncludingDeleted(ref ac2, _nodes[2]);
			}
			else {
				p0 = _store.coordAtIndex(_nodes[0]);
				ac1 = _store.coordAtIndex(_nodes[1]);
				ac2 = _store.coordAtIndex(_nodes[2]);
			}
			RotateRecord rr = new RotateRecord();
			SolvarixCogo.SetRotate(p0.x, p0.y, ac1.x, ac1.y, out rr);
			// The first rotated ordinate is kept for p0 and ac1, and the second one for ac2, which
			// gives the offset of the opposite side.
			SolvarixCogo.RotateToHor(p0.x, p0.y, rr, out roadout1, out _);
			SolvarixCogo.RotateToHor(ac1.x, ac1.y, rr, out roadout2, out _);
			SolvarixCogo.RotateToHor(ac2.x, ac2.y, rr, out _, out roadout3);
			// The two derived corners take ac2's height, while p0 and ac1 keep their own z.
			temp = new coord(0, 0, ac2.z);
			temp2 = new coord(0, 0, ac2.z);
			// temp combines ac1's ordinate with ac2's offset, so it follows ac1 in the ring; temp2
			// combines p0's, which leads back to p0.
			SolvarixCogo.RotateFromHor(roadout2, roadout3, rr, out temp.x, out temp.y);
			SolvarixCogo.RotateFromHor(roadout1, roadout3, rr, out temp2.x, out temp2.y);
			result.Add(p0);
			result.Add(ac1);
			result.Add(temp);
			result.Add(temp2);
			// Repeating p0 closes the ring at five points.
			result.Add(p0);
			return result;
		}

		public override List<coord> generateRectangle() {
			return compute_rectangle(false);
		}

		protected List<coord> generateRectangleRegardlessOfStatus() {
			return compute_rectangle(true);
		}


		public override void getBounds() {
			calcboundrect3();
		}

		void calcboundrect3() {
			List<coord> cl = generateRectangle();
			calcboundfromcoords(cl);
		}
		#region SectionView

		protected List<coord> generatesectionRectangle(SectionView SV) {
			List<coord> result = new List<coord>(5);

			return result;
		}
		#endregion

		public override void RecalcBounds() {
			List<coord> gcoords;
			graphicsrect3 rect3 = (graphicsrect3)_graphicBase;
			gcoords = generateRectangle();
			// Bounds are reset only for a full ring, using the first four points because the fifth
			// repeats the first; an empty ring leaves the bound unchanged.
			if (gcoords.Count > 3) {
				rect3.bound.setmin(gcoords[0].x, gcoords[0].y, gcoords[0].z);
				rect3.bound.setmax(gcoords[0].x, gcoords[0].y, gcoords[0].z);
				rect3.bound.update(gcoords[1]);
				rect3.bound.update(gcoords[2]);
				rect3.bound.update(gcoords[3]);
			}
		}
		#endregion

		#region explode
		public override List<List<coord>> Exploded() {
			List<List<coord>> l = new List<List<coord>>();

			// A deleted rectangle yields an empty outer list rather than an empty inner one.
			if (!GraphicsstatusHelper.IsDeleted(_rectangle.status)) l.Add(generateRectangle());

			return l;
		}

		public override List<List<coord>> ExplodedRegardlessOfStatus() {
			// This always returns exactly one inner list, which may be empty.
			return new List<List<coord>>()
			{
				generateRectangleRegardlessOfStatus()
			};
		}
		#endregion

		#region CLA

		public override CLAitem GetCLA {
			get {
				List<coord> coords = generateRectangle();
				if (coords.Count > 4) {
					coord cl = coords[0];
					cl.Round();
					cl = coords[1];
					cl.Round();
					cl = coords[2];
					cl.Round();
					double p, q;
					// p is the side from corner 0 to 1 and q the side from 1 to 2, and loc is the
					// midpoint of diagonal 0 to 2. For example, p=4 and q=3 give a perimeter of 14
					// and an area of 12.
					p = SolvarixCogo.Distancexy(Parser.Parse(coords[0]), Parser.Parse(coords[1]));
					q = SolvarixCogo.Distancexy(Parser.Parse(coords[1]), Parser.Parse(coords[2]));
					coord loc = new coord((coords[0].x + coords[2].x) / 2, (coords[0].y + coords[2].y) / 2, (coords[0].z + coords[2].z) / 2);
					return new CLAitem(true, loc, p + p + q + q, p * q);
				}
				return new CLAitem();
			}
		}

		#endregion
		#region Nodes

		public override List<List<freenode>> ExplodedNodes() {
			// This local hides the _nodes field. Every ring point, including the closing
			// duplicate, becomes a freenode with index -1.
			List<freenode> _nodes = new List<freenode>();
			List<List<freenode>> result = new List<List<freenode>>();

			if (!GraphicsstatusHelper.IsDeleted(_rectangle.status))
				foreach (coord a in generateRectangle())
					_nodes.Add(new freenode(a, -1, _store));
			result.Add(_nodes);
			return result;
		}
		#endregion
	}
}
