/*
 * Wraps a circle graphic (a centre node plus a radius) so it can be drawn, bounded, hit-tested and
 * exploded like other graphics. Most of the work rebuilds a polygon from the centre, looked up in
 * _store through the first node, and the radius via Trigonometry.PolyCircle, then feeds it to
 * bounds, distance or explode code. The GraphicElement setter must run first, since every method
 * reads _circle. Deleted circles yield no geometry unless forcedraw is set or the
 * status-independent explode is used.
 */
using System;
using System.Collections.Generic;

using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    public class GraphicCircleWrapper : BaseGraphicsWrapper
    {
        /// <summary>
        /// Typed view of the element; it stays null until the GraphicElement setter runs.
        /// </summary>
        private graphicscircle _circle;

        public GraphicCircleWrapper()
        {
            WT = WrapperType.Circ1;
        }

        public override graphics GraphicElement
        {
            set
            {
                // A non-circle graphic throws here; a null value leaves the base element as it
                // was.
                _circle = (graphicscircle)value;
                if (!(_circle is null))
                {
                    base.GraphicElement = value;
                }
            }
        }

        public override void getBounds()
        {
            // Bounds come from the drawn polygon, so they follow the chord approximation rather
            // than the exact circle.
            var coords = new List<coord>();
            generatecurve(ref coords);
            calcboundfromcoords(coords);
        }

        public override void RecalcBounds()
        {
            // Square box of centre ± radius with z fixed at 0, e.g. centre (10,20) and radius 5
            // give min (5,15,0) and max (15,25,0).
            var circ = (graphicscircle)_graphicBase;
            var circcenter = default(coord);
            if (!_store.coordAtIndex(ref circcenter, circ.nodes[0]))
            {
                // An unresolved centre leaves the previous bound in place.
                return;
            }

            circ.bound.setmin(circcenter.x - circ.radius, circcenter.y - circ.radius, 0.0);
            circ.bound.setmax(circcenter.x + circ.radius, circcenter.y + circ.radius, 0.0);
        }

        public override bool generatecurve(ref List<coord> coords)
        {
            List<CoordinateModel> coordinateModel = default;
            // Cleared first, so the caller gets an empty list on every false return.
            coords.Clear();
            if (!_graphicBase.forcedraw
                && GraphicsstatusHelper.IsDeleted(_circle.status))
            {
                return false;
            }

            if (_nodes is null ||
                _nodes.Count < 1)
            {
                return false;
            }

            var center = new coord();
            var cnode = _nodes[0];
            if (!_store.coordAtIndex(ref center, cnode))
            {
                return false;
            }

            // Segment size is derived from the store manager's pixel size, scale factor and arc
            // element size, so the polygon's density follows the current view scale.
            var arclen = Trigonometry.elementsize(Core.Model.Model.Instance.StoreManager.arcpixelsize,
                Core.Model.Model.Instance.StoreManager.scalefactor,
                Core.Model.Model.Instance.StoreManager.arcelementsize);
            coordinateModel = Parser.Parse(coords);
            Trigonometry.PolyCircle(Parser.Parse(center), _circle.radius, ref coordinateModel, arclen);
            // The result reaches the caller through the ref parameter.
            coords = Parser.Parse(coordinateModel);
            return true;
        }

        /// <summary>
        /// Returns Constants.HUGEVAL as a "not hit" value when the circle fails the validity test
        /// chosen by includehidden, sits on a frozen layer or cannot be drawn; contactcoord is
        /// reset before any of these checks.
        /// </summary>
        public override double getmindist(coord c, IStore st, ref coord contactcoord, bool includehidden)
        {
            contactcoord = new coord();
            if (!includehidden)
            {
                if (!_circle.validAndVisible)
                    return Constants.HUGEVAL;
            }
            else if (!_circle.valid)
            {
                return Constants.HUGEVAL;
            }

            var lid = layermodifier(_circle.LayerIndex);
            // Also stores the layer in the shared _layer field as a side effect.
            _layer = st.GetLayer(lid);
            if (_layer.Frozen)
            {
                return Constants.HUGEVAL;
            }

            var coords = new List<coord>();
            if (!generatecurve(ref coords))
            {
                return Constants.HUGEVAL;
            }

            var cores = Parser.Parse(coords);
            var contactnode = new CoordinateModel();
            // Distance is measured to the generated polygon, with projection reduction settings
            // from the coordinate system manager.
            var dist = SolvarixCogo.getmindist(ref cores, Parser.Parse(c), ref contactnode, false,
                _coordinateSystemManager.projectionreductionType, _coordinateSystemManager.coordinateSystem.FalseEasting,
                _coordinateSystemManager.coordinateSystem.ZoneOriginScale);
            contactcoord = Parser.Parse(contactnode);
            return dist;
        }

        /// <summary>
        /// adv selects a centre lookup that also accepts deleted nodes; unlike generatecurve this
        /// uses the raw arc element size, not the scaled one. The result holds one ring, or none if
        /// the centre cannot be resolved.
        /// </summary>
        private List<List<coord>> PolyExplodedLimit(bool adv)
        {
            if (_nodes is null || _nodes.Count < 1)
            {
                return new List<List<coord>>();
            }

            var iCoordModel = new List<CoordinateModel>();
            var result = new List<List<CoordinateModel>>();
            var cord = new coord();
            var templist = new List<CoordinateModel>();
            var cnode = _nodes[0];
            if (adv ? _store.coordAtIndexIncludingDeleted(ref cord, cnode) :
                _store.coordAtIndex(ref cord, cnode))
            {
                Trigonometry.PolyCircle(Parser.Parse(cord), _circle.radius,
                    ref templist,
                    Core.Model.Model.Instance.StoreManager.arcelementsize);
                foreach (var item in templist)
                {
                    iCoordModel.Add(item);
                }

                result.Add(iCoordModel);
            }

            return Parser.Parse(result);
        }

        public override List<List<coord>> Exploded()
        {
            return GraphicsstatusHelper.IsDeleted(_circle.status) ? new List<List<coord>>() : PolyExplodedLimit(false);
        }

        public override List<List<coord>> ExplodedRegardlessOfStatus()
        {
            return PolyExplodedLimit(true);
        }

        /// <summary>
        /// Round centre, circumference 2πr and area πr²; for r = 2 both are about 12.566. With no
        /// valid centre node an empty CLAitem comes back.
        /// </summary>
        public override CLAitem GetCLA
        {
            get
            {
                var n = _nodes.Count;
                if (n > 0)
                {
                    var item = default(coord);
                    if (_store.coordAtIndexOnlyIfValid(ref item, _nodes[0]))
                    {
                        item.Round();
                        if (_circle.radius.Equals(0.0))
                        {
                            // A zero radius returns explicit zeros for length and area.
                            return new CLAitem(true, item, 0.0, 0.0);
                        }

                        var curvelen = 2 * Math.PI * _circle.radius;
                        var curvearea = Math.PI * _circle.radius * _circle.radius;
                        return new CLAitem(true, item, curvelen, curvearea);
                    }
                }

                return new CLAitem();
            }
        }

        public override List<List<freenode>> ExplodedNodes()
        {
            var l = new List<freenode>();
            var rn = new List<List<freenode>>();
            if (!GraphicsstatusHelper.IsDeleted(_circle.status))
            {
                var n = _nodes.Count;
                // Runs at most once: with no nodes it returns empty, and a failed centre lookup
                // continues out of the loop, also leaving the result empty.
                for (var j = 1; j < 2; j++)
                {
                    // Should only be exactly 1
                    if (j > n)
                    {
                        return rn;
                    }

                    var circenter = new coord();
                    var inode = _nodes[0];
                    if (!_store.coordAtIndex(ref circenter, inode))
                    {
                        continue;
                    }

                    var iCoordModel = new List<CoordinateModel>();
                    Trigonometry.PolyCircle(Parser.Parse(circenter), _circle.radius, ref iCoordModel,
                        Core.Model.Model.Instance.StoreManager.arcelementsize);
                    foreach (var item in iCoordModel)
                    {
                        // Each polygon point is tied to the centre node, so all exploded nodes
                        // share that one source node.
                        l.Add(new freenode(Parser.Parse(item), inode, _store));
                    }

                    rn.Add(l);
                    break;
                }
            }

            return rn;
        }
    }
}
