/*
 * Turns an arc graphic's store nodes into polyline coordinates for drawing, bounds, hit distance
 * and exploding. Node indices in _nodes are resolved to coordinates through _store. The arc is
 * built either from the first two nodes plus a bulge value, or from three points with
 * Arc3PtsToCircular, and is then split into segments with PolyArc using sizes from the model's
 * StoreManager. A degenerate three-point arc falls back to its three raw points, so callers still
 * get a fixed vertex list.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model;

using Constants = Brimeto.Solvarix.Mathematics.Constants;
namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    public class GraphicArcWrapper : BaseGraphicsWrapper
    {
        /// <summary>
        /// This constructor leaves _arc null, so the curve methods that read _arc need
        /// GraphicElement to be set first.
        /// </summary>
        public GraphicArcWrapper() => WT = WrapperType.Arc;
        public GraphicArcWrapper(graphics arc) : base(arc)
        {
            WT = WrapperType.Arc;
            _arc = (graphicsarc3)arc;
        }
        /// <summary>
        /// The base element is only updated when the cast result is not null, so a null value
        /// clears _arc but leaves the base reference unchanged.
        /// </summary>
        public override graphics GraphicElement { set { _arc = (graphicsarc3)value; if (_arc != null) base.GraphicElement = value; } }
        #region Type Specific
        /// <summary>
        /// Fills coords with the tessellated arc and returns false when nodes are missing or cannot
        /// be resolved, in which case coords may be left untouched or only cleared.
        /// </summary>
        public override bool generatecurve(ref List<coord> coords)
        {
            if (_nodes == null || _nodes.Count < 2) return false;
            // The loop body runs only when exactly two nodes exist, so a two-node arc must be
            // bulge-defined; with three or more nodes both checks are skipped.
            for (var ii = _nodes.Count; ii < 3; ii++)
            {
                // arc defined by bulge...if third node holds any information... will not be respected
                if (_arc.definedbybulge && (_nodes.Count != 2)) return false;
                if (!_arc.definedbybulge && _nodes.Count != 3) return false;
            }
            var arc = new ArcRecordModel();
            coord ct = new coord(), t0 = new coord(), t1 = new coord();
            coords.Clear();
            var startnode = _nodes[0];
            if (!_store.coordAtIndex(ref ct, startnode)) return false;
            startnode = _nodes[1];
            if (!_store.coordAtIndex(ref t0, startnode)) return false;
            // Only the first two nodes feed the bulge construction, so any third node plays no
            // part here.
            if (_arc.definedbybulge) SolvarixCogo.ProcessBulge(Parser.Parse(ct), Parser.Parse(t0), _arc.bulge, ref arc);
            else
            {
                startnode = _nodes[2];
                if (!_store.coordAtIndex(ref t1, startnode)) return false;
                arc = Trigonometry.Arc3PtsToCircular(Parser.Parse(ct), Parser.Parse(t0), Parser.Parse(t1));
                // A degenerate arc, for example three collinear points, returns the three raw
                // coordinates in node order instead of a tessellation.
                if (arc.Degenerate)
                {
                    coords.Add(ct);
                    coords.Add(t0);
                    coords.Add(t1);
                    return true; // we need a deterministic case.
                }
            }
            // The segment size depends on pixel size, scale factor and arc element size, so the
            // vertex count changes with zoom.
            var elementsize = Trigonometry.elementsize(Brimeto.Solvarix.Core.Model.Model.Instance.StoreManager.arcpixelsize, Brimeto.Solvarix.Core.Model.Model.Instance.StoreManager.scalefactor, Brimeto.Solvarix.Core.Model.Model.Instance.StoreManager.arcelementsize);
            // coords was cleared above, so PolyArc starts from an empty list and the result holds
            // only arc points.
            var t3 = Parser.Parse(coords);
            Trigonometry.PolyArc(arc, ref t3, elementsize);
            coords = Parser.Parse(t3);
            return true;
        }
        public override void getBounds() => calcbounds();
        /// <summary>
        /// Bounds come from the tessellated curve, so a curve that fails to generate gives
        /// calcboundfromcoords an empty list.
        /// </summary>
        void calcbounds()
        {
            var coords = new List<coord>();
            generatecurve(ref coords);
            calcboundfromcoords(coords);
        }
        /// <summary>
        /// Always treats the arc as three-point and ignores the bulge. With ados true, nodes are
        /// checked with NodeExistsRegardlessOfStatus and read including deleted ones. Without it,
        /// only coordAtIndex is used. It returns one polyline, or an empty list on any failed node.
        /// </summary>
        List<List<coord>> generatecurveexp(bool ados)
        {
            if (_nodes == null || _nodes.Count < 3) return new List<List<coord>>();
            var ct = new coord();
            var t0 = new coord();
            var t1 = new coord();
            var startnode = _nodes[0];
            if (! (ados ? _store.NodeExistsRegardlessOfStatus(startnode) : _store.coordAtIndex(ref ct, startnode))) return new List<List<coord>>();
            if (ados) _store.coordAtIndexIncludingDeleted(ref ct, startnode);
            startnode = _nodes[1];
            if (! (ados ? _store.NodeExistsRegardlessOfStatus(startnode) : _store.coordAtIndex(ref t0, startnode)))  return new List<List<coord>>();
            if (ados) _store.coordAtIndexIncludingDeleted(ref t0, startnode);
            startnode = _nodes[2];
            if (! (ados ? _store.NodeExistsRegardlessOfStatus(startnode) : _store.coordAtIndex(ref t1, startnode)))  return new List<List<coord>>();
            if (ados) _store.coordAtIndexIncludingDeleted(ref t1, startnode);
            var arc = Trigonometry.Arc3PtsToCircular(Parser.Parse(ct), Parser.Parse(t0), Parser.Parse(t1));
            List<CoordinateModel> vertices = new List<CoordinateModel>();
            List<List<CoordinateModel>> polylines = new List<List<CoordinateModel>>();
            if (arc.Degenerate)
            {
                vertices.Add(Parser.Parse(ct));
                vertices.Add(Parser.Parse(t0));
                vertices.Add(Parser.Parse(t1));
            }
            else
            {
                var arcpoints = new List<CoordinateModel>();
                // Uses arcelementsize directly rather than the scaled element size that
                // generatecurve computes.
                Trigonometry.PolyArc(arc, ref arcpoints, Brimeto.Solvarix.Core.Model.Model.Instance.StoreManager.arcelementsize);
                foreach (CoordinateModel p in arcpoints) vertices.Add(p);
            }
            polylines.Add(vertices);
            return Parser.Parse(polylines);
        }
        /// <summary>
        /// A deleted arc explodes to nothing, while ExplodedRegardlessOfStatus still builds it from
        /// possibly deleted nodes.
        /// </summary>
        public override List<List<coord>> Exploded() => GraphicsstatusHelper.IsDeleted(_arc.status) ? new List<List<coord>>() : generatecurveexp(false);
        public override List<List<coord>> ExplodedRegardlessOfStatus() => generatecurveexp(true);
        /// <summary>
        /// Constants.HUGEVAL serves as "not hittable", so invalid, hidden, frozen-layer or
        /// ungeneratable arcs never win a nearest search.
        /// </summary>
        public override double getmindist(coord c, IStore st, bool includehidden)
        {
            if (includehidden)
            {
                if (!_arc.valid) return Constants.HUGEVAL;
            }
            else if (!_arc.validAndVisible) return Constants.HUGEVAL;
            var finalIndex = layermodifier(_arc.LayerIndex);
            // Stores the looked-up layer in _layer as a side effect of the distance query.
            _layer = st.GetLayer(finalIndex);
            if (_layer.Frozen) return Constants.HUGEVAL;
            var vertices = new List<coord>();
            if (!generatecurve(ref vertices)) return Constants.HUGEVAL;
            var t2 = Parser.Parse(vertices);
            var retval = SolvarixCogo.getmindist(ref t2, Parser.Parse(c));
            vertices = Parser.Parse(t2);
            return retval;
        }
        /// <summary>
        /// Returns at most one node, and only when all three coordinates resolve through
        /// coordAtIndexOnlyIfValid.
        /// </summary>
        public override List<simpleGraphicsNode> GetSimpleLineNodes()
        {
            var retlist = new List<simpleGraphicsNode>();
            if (GraphicsstatusHelper.IsDeleted(_arc.status)) return retlist;
            var isvalid = _nodes != null && _nodes.Count >= 3;
            if (!isvalid) return retlist;
            int startnode;
            coord c0 = new coord(), c1 = new coord(), cf = new coord();
            // is this node visible
            startnode = _nodes[0];
            if (!_store.coordAtIndexOnlyIfValid(ref c0, startnode)) return retlist;
            startnode = _nodes[1];
            if (!_store.coordAtIndexOnlyIfValid(ref c1, startnode)) return retlist;
            startnode = _nodes[2];
            if (!_store.coordAtIndexOnlyIfValid(ref cf, startnode)) return retlist;
            // dist0 runs from the first to the second node and dist1 from the third to the second,
            // so both are measured to the middle node.
            var dist0 = SolvarixCogo.Distancexy(Parser.Parse(c0), Parser.Parse(c1));
            double dist1;
            var retValue = new simpleGraphicsNode((graphics)_arc, c0, c1, cf, dist0, dist1 = SolvarixCogo.Distancexy(Parser.Parse(cf), Parser.Parse(c1)));
            retlist.Add(retValue);
            return retlist;
        }
        /// <summary>
        /// Every produced freenode carries the third node's index, whether the arc is degenerate or
        /// tessellated.
        /// </summary>
        public override List<List<freenode>> ExplodedNodes()
        {
            var retval = new List<List<freenode>>();
            if (GraphicsstatusHelper.IsDeleted(_arc.status)) return retval;
            var list2n = new List<freenode>();
            var upperx = new List<CoordinateModel>();
            var isvalid = _nodes != null && _nodes.Count >= 3;
            if (!isvalid) return retval;
            coord c0 = new coord(), cm = new coord(), cf = new coord();
            const int firstnode = 0;
            var startnode = _nodes[firstnode];
            // is this node visible
            if (!_store.coordAtIndex(ref c0, startnode)) return retval;
            var secondnode = _nodes[1];
            if (!_store.coordAtIndex(ref cm, secondnode)) return retval;
            var thirdnode = _nodes[2];
            if (!_store.coordAtIndex(ref cf, thirdnode)) return retval;
            var arc = Trigonometry.Arc3PtsToCircular(Parser.Parse(c0), Parser.Parse(cm), Parser.Parse(cf));
            if (arc.Degenerate)
            {
                // A degenerate arc yields exactly three freenodes at the raw node positions.
                list2n.Add(new freenode(c0, thirdnode, _store));
                list2n.Add(new freenode(cm, thirdnode, _store));
                list2n.Add(new freenode(cf, thirdnode, _store));
            }
            else
            {
                Trigonometry.PolyArc(arc, ref upperx, Brimeto.Solvarix.Core.Model.Model.Instance.StoreManager.arcelementsize);
                foreach (var rv in upperx) list2n.Add(new freenode(Parser.Parse(rv), thirdnode, _store));
            }
            retval.Add(list2n);
            return retval;
        }
        /// <summary>
        /// This typed view of the wrapped element supplies definedbybulge, bulge, status and the
        /// validity and visibility flags used above.
        /// </summary>
        graphicsarc3 _arc;
        #endregion
    }
}
