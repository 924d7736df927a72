/*
 * Wraps a stored circle that is defined by two node indices: node 0 is the centre and node 1 is a
 * point on the rim, so the radius is their xy distance. generatecurve approximates the rim as a
 * polygon with Trigonometry.PolyCircle, and bounds and nearest-distance hit testing are built on
 * that polygon. Exploded, ExplodedRegardlessOfStatus and ExplodedNodes build their own polygons
 * with the raw arcelementsize, so their vertex counts can differ from generatecurve's. Radius only
 * reports the value left by the last generatecurve call. Methods that read _circle need it to have
 * been set by the constructor or the GraphicElement setter first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

using Brimeto.Vce.Geometry;

using graphics = Brimeto.Solvarix.Core.Model.Storage.graphics;
using CoordinateModel = Brimeto.Solvarix.Storage.Core.Model.CoordinateModel;
using GraphicsstatusHelper = Brimeto.Solvarix.Storage.Core.Helper.GraphicsstatusHelper;

using Constants = Brimeto.Solvarix.Mathematics.Constants;
namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    public partial class GraphicCircle2Wrapper : BaseGraphicsWrapper
    {

        /// <summary>
        /// Typed view of the base graphic element; the setter and the casting constructor keep it
        /// in step with the base.
        /// </summary>
        private graphicscircle2 _circle;
        /// <summary>
        /// Cached as a side effect of generatecurve: 0 until that succeeds, and reset to 0 whenever
        /// it fails.
        /// </summary>
        private double _radius;

        public GraphicCircle2Wrapper() : base()
        {
            WT = WrapperType.Circ2;
        }

        public GraphicCircle2Wrapper(graphics circle2):base(circle2)
        {
            WT = WrapperType.Circ2;
            // The cast throws InvalidCastException if the element is not a graphicscircle2.
            _circle = (graphicscircle2)circle2;
        }

        public override double Radius{
            get {return _radius;}
        }


        /// <summary>
        /// _circle takes the cast value even when it is null, but the base element is only replaced
        /// for a non-null value.
        /// </summary>
        public override graphics GraphicElement { 
            set { 
                _circle = (graphicscircle2)value;
                if (_circle != null)
                    base.GraphicElement = value;
            } 
        }

        public override void getBounds()
        {
            // Bounds come from the polygon approximation, so generatecurve also refreshes _radius
            // here.
            calcboundingbox();
        }

        private void calcboundingbox()
        {
            List<coord> coords = new List<coord>();
            generatecurve(ref coords);
            calcboundfromcoords(coords);
        }

        public override bool generatecurve(ref List<coord> coords)
        {
            // Resetting the radius and list first means every early false leaves an empty list and
            // a zero radius.
            _radius = 0;
            coords.Clear();
            if (_nodes == null || _nodes.Count < 2) return false;

            coord c1 = new coord(0, 0, 0);
            coord c2 = new coord(0, 0, 0);
            if (!_store.coordAtIndex(ref c1, _nodes[0])) return false;

            // Node 1 is the rim point; any further nodes are ignored.
            int stoptoken = _nodes[1];
            if (!_store.coordAtIndex(ref c2, stoptoken)) return false;

            // Example: centre (0,0) and rim (3,4) give sqrt(9+16) = 5; z is not used.
            _radius = SolvarixMath.sqrt(SolvarixCogo.SquareOfDistancexy(c1.Parse(), c2.Parse()));

            // The vertex spacing depends on the store's arc pixel size, scale factor and arc
            // element size.
            double elementsize = Trigonometry.elementsize((double)Brimeto.Solvarix.Core.Model.Model.Instance.StoreManager.arcpixelsize, Brimeto.Solvarix.Core.Model.Model.Instance.StoreManager.scalefactor, Brimeto.Solvarix.Core.Model.Model.Instance.StoreManager.arcelementsize);
            List<CoordinateModel> l = coords.Parse();
            Trigonometry.PolyCircle(c1.Parse(), _radius, ref l, elementsize);
            // coords is replaced by a new list, so the caller's reference now points to the
            // generated points.
            coords = l.Parse();
            return true;
        }

        public override double getmindist(coord c, IStore st, ref coord contactcoord, bool includehidden)
        {
            contactcoord = new coord();

            // Hidden circles are skipped unless includehidden is set, but invalid ones are always
            // skipped.
            if (!includehidden)
            {
                if (!this._circle.validAndVisible)
                    return Constants.HUGEVAL;
            }
            else if (!this._circle.valid)
                return Constants.HUGEVAL;

            int layerid = this._circle.layermodifier(this._circle.LayerIndex);
            // Stores the looked-up layer in the shared _layer field as a side effect.
            _layer = st.GetLayer(layerid);

            if (_layer.Frozen)
                return Constants.HUGEVAL;

            List<coord> l = new List<coord>();
            if (!generatecurve(ref l))
                return Constants.HUGEVAL;

            List<CoordinateModel> cl = l.Parse();

            CoordinateModel contactcandidate = new CoordinateModel();
            // Distance is measured to the polygon rim, not the centre, so a point at the centre is
            // a full radius away.
            double d = SolvarixCogo.getmindist(ref cl, c.Parse(), ref contactcandidate, false, _coordinateSystemManager.projectionreductionType, _coordinateSystemManager.coordinateSystem.FalseEasting, _coordinateSystemManager.coordinateSystem.ZoneOriginScale);
            contactcoord = contactcandidate.Parse();
            return d;
        }

        /// <summary>
        /// The circle through centre node 0 with the edge point node 1 as one outline; empty when
        /// either node can't be read (deleted nodes are read only with includeDeleted).
        /// </summary>
        private List<List<coord>> explodedmethod(bool includeDeleted)
        {
            if (_nodes == null || _nodes.Count < 2) return new List<List<coord>>();

            coord c1 = new coord(0, 0, 0);
            coord c2 = new coord(0, 0, 0);
            // Both node reads must succeed; a missing centre or rim point gives an empty outline
            // list rather than a partial one.
            if (!(includeDeleted ? _store.coordAtIndexIncludingDeleted(ref c1, _nodes[0]) : _store.coordAtIndex(ref c1, _nodes[0]))) return new List<List<coord>>();
            if (!(includeDeleted ? _store.coordAtIndexIncludingDeleted(ref c2, _nodes[1]) : _store.coordAtIndex(ref c2, _nodes[1]))) return new List<List<coord>>();

            double r = SolvarixMath.sqrt(SolvarixCogo.SquareOfDistancexy(c1.Parse(), c2.Parse()));
            List<CoordinateModel> l = new List<CoordinateModel>();
            // Uses arcelementsize directly, unlike generatecurve's scaled element size.
            Trigonometry.PolyCircle(c1.Parse(), r, ref l, Brimeto.Solvarix.Core.Model.Model.Instance.StoreManager.arcelementsize);

            List<List<coord>> gg = new List<List<coord>>();
            gg.Add(l.Parse());
            return gg;
        }

        public override List<List<coord>> Exploded()
        {
            // Deleted circles explode to nothing; ExplodedRegardlessOfStatus skips this check and
            // also reads deleted nodes.
            if (GraphicsstatusHelper.IsDeleted(_circle.status)) return new List<List<coord>>();
            return this.explodedmethod(false);
        }

        public override List<List<coord>> ExplodedRegardlessOfStatus()
        {
            return this.explodedmethod(true);
        }

        public override CLAitem GetCLA
        {
            get
            {
                coord c_point = new coord();
                double area = 0;
                double perimeter = 0;
                // With fewer than two nodes, or with a node that is not valid, the default CLAitem
                // is returned.
                if (this._nodes.Count <= 1) return new CLAitem();
                coord tkncd = new coord(); //coordinate of the token that wrote the circle
                if (_store.coordAtIndexOnlyIfValid(ref tkncd, _nodes[0]) == false) return new CLAitem();
                coord stopcd = new coord(); //coordinate of the token that stopped the circle
                if (_store.coordAtIndexOnlyIfValid(ref stopcd, _nodes[1]) == false) return new CLAitem();
                // Rounding both points before the coincidence test keeps near-identical points
                // from producing a tiny circle.
                tkncd.Round();
                stopcd.Round();
                c_point = tkncd;
                // Coincident points still give a valid item at the centre, with zero perimeter and
                // area.
                if (!tkncd.VirtuallyIdenticalCoord(stopcd))
                {
                    // Example: r = 2 gives perimeter 4π ≈ 12.566 and area 4π ≈ 12.566.
                    double r = SolvarixCogo.Distancexy(tkncd.Parse(), stopcd.Parse());
                    perimeter = 2 * Math.PI * r;
                    area = Math.PI * r * r;
                }
                return new CLAitem(true, c_point, perimeter, area);
            }
        }


        public override List<List<freenode>> ExplodedNodes()
        {
            if (GraphicsstatusHelper.IsDeleted(_circle.status)) return new List<List<freenode>>();
            if (_nodes.Count < 2) return new List<List<freenode>>();

            List<List<freenode>> l_cp = new List<List<freenode>>();

            coord c1 = new coord(0, 0, 0);
            int starttoken = _nodes[0];
            if (!_store.coordAtIndex(ref c1, starttoken)) return new List<List<freenode>>();

            coord c2 = new coord(0, 0, 0);
            int stoptoken = _nodes[1];
            if (!_store.coordAtIndex(ref c2, stoptoken)) return new List<List<freenode>>();

            double r = SolvarixMath.sqrt(SolvarixCogo.SquareOfDistancexy(c1.Parse(), c2.Parse()));

            List<CoordinateModel> l = new List<CoordinateModel>();
            Trigonometry.PolyCircle(c1.Parse(), r, ref l, Brimeto.Solvarix.Core.Model.Model.Instance.StoreManager.arcelementsize);


            List<freenode> lo = new List<freenode>();
            foreach(var itt in l)
            {
                // Every vertex is tagged with the centre's node index, so all of the generated
                // nodes refer back to node 0.
                lo.Add(new freenode(itt.Parse(), starttoken, _store));
            }
            l_cp.Add(lo);
            return l_cp;
        }
    }
}
