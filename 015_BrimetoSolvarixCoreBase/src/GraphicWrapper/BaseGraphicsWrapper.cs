using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using CoordinateModel = Brimeto.Solvarix.Storage.Core.Model.CoordinateModel;
using RectangleBoxModel = Brimeto.Solvarix.Storage.Core.Model.RectangleBoxModel;
using LayerModel = Brimeto.Solvarix.Storage.Core.Model.Layer.LayerModel;
using SolvarixModel = Brimeto.Solvarix.Core.Model.Model;

using Constants = Brimeto.Solvarix.Mathematics.Constants;
namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    /// <summary>
    /// The graphicsWrapper class. This class is the 
    /// graphicsbase, plus properties, BOUND validity stuff, 
    /// and some functions. It also has a pointer to the 
    /// master penmapstore, so it can do node validity, as 
    /// well as node operations.
    /// </summary>
    public partial class BaseGraphicsWrapper : IGraphicWrapper
    {
        /// <summary>
        /// The _diagnostics
        /// </summary>
        protected readonly IDiagnostics.IDiagnostics _diagnostics;
        /// <summary>
        /// The coordinate system manager
        /// </summary>
        protected readonly ICoordinateSystemManager _coordinateSystemManager;


        /// <summary>
        /// The damned nodes ************
        /// </summary>
        public List<int> _nodes;
        /// <summary>
        /// The _graphic base
        /// </summary>
        public graphics _graphicBase;
        /// <summary>
        /// The _store
        /// </summary>
        protected readonly IStore _store;
        /// <summary>
        /// The wrapper type
        /// </summary>
        public WrapperType WT;
        /// <summary>
        /// The layer of the graphic (behind layer).
        /// </summary>
        protected LayerModel _layer;

        //----------------------------------------------------------------------------------------------------
        //----- Constructors and stuff -----------------------------------------------------------------------
        //----------------------------------------------------------------------------------------------------
        #region Constructors and stuff
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseGraphicsWrapper" /> class.
        /// </summary>
        public BaseGraphicsWrapper()
        {
            layer = new LayerModel();
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            // The store is taken from the application singleton, so that singleton must exist
            // before any wrapper is built.
            _store = SolvarixModel.Instance.ApplicationManager.iSolvarix.Store;
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="BaseGraphicsWrapper"/> class.
        /// </summary>
        /// <param name="gfx">The GFX.</param>
        public BaseGraphicsWrapper(graphics gfx) : this()
        {
            // The parameterless constructor runs first, so the layer, diagnostics, coordinate
            // system manager and store are already set before the graphic is attached.
            _graphicBase = gfx;
            // A null graphic leaves _nodes null as well, and the bound is not touched.
            _nodes = gfx?.nodes;
            if (_graphicBase == null) { return; }
            // The stored bound goes through the model, is normalised by setboundbox, and is
            // written back, so every wrapped graphic starts with a reset bound.
            var bndmod = _graphicBase.bound.Parse();
            bndmod = SolvarixCogo.setboundbox();
            _graphicBase.bound = bndmod.Parse();


        }
        /// <summary>
        /// Gets or sets the graphic element.
        /// </summary>
        /// <value>
        /// The graphic element.
        /// </value>
        public virtual graphics GraphicElement
        {
            set
            {
                // Setting the graphic also rebinds _nodes to that graphic's own node list. A null
                // value clears both fields.
                _graphicBase = value;
                _nodes = _graphicBase?.nodes;
            }
        }
        #endregion
        /// <summary>
        /// Gets the bounds.
        /// </summary>
        public virtual void getBounds()
        {
        }

        /// <summary>
        /// Sets the box of a new graphic to the reset bound, as the constructor does for a wrapped
        /// graphic.
        /// </summary>
        public virtual void setBoundBox(ref rboxrec boundrect)
        {
            var bndmod = boundrect.Parse();
            bndmod = SolvarixCogo.setboundbox();
            boundrect = bndmod.Parse();
        }

        /// <summary>
        /// This function recalulates the graphics 
        /// bounds. It does not use the node bound values.
        /// This version only checks valid nodes.
        /// </summary>
        public void calcBoundsFromNodes()
        {
            calcboundfromnodes();
        }



        /// <summary>
        /// Checks for and updates, if necessary the bounds
        /// </summary>
        public virtual void RecalcBounds()
        {

        }
        /// <summary>
        /// Updates the boundsfrom lastnode.
        /// </summary>
        public virtual void updateBoundfromLastnode()
        {
            updateboundfromlastnode();
        }

        /// <summary>
        /// Calcs the symbol bound.
        /// </summary>
        /// <param name="nodeindex">Index of the node.</param>
        public virtual void calcSymbolBound(int nodeindex)
        {

        }

        /// <summary>
        /// Completes the dim length.
        /// </summary>
        public virtual void completeDimLen()
        {

        }

        /// <summary>
        /// Gets the index of the layer.
        /// </summary>
        /// <value>
        /// The index of the layer.
        /// </value>
        public LayerModel layer
        {
            get => _layer;
            private set => _layer = value;
        }

        /// <summary>
        /// Gets the radius.
        /// </summary>
        /// <value>
        /// The radius.
        /// </value>
        public virtual double Radius => -1;

        /// <summary>
        /// Sets the sym.
        /// </summary>
        public virtual void setsym()
        {

        }

        /// <summary>
        /// Bounds the regardless of status.
        /// </summary>
        /// <value>
        /// The bounds's ignoring valid status (implied). Used for hiding all points and lines.
        /// </value>
        public rboxrec boundRegardlessOfStatus
        {
            get
            {
                // A valid stored bound is returned as is. Otherwise the box is rebuilt from every
                // exploded coordinate, ignoring status, so elements that are not currently valid
                // can still be given an extent.
                if (_graphicBase.bound.isvalidrect())
                {
                    return _graphicBase.bound;
                }
                //invalid point AND line graphic!! Do it the hard way (ugh)
                var ans = new rboxrec(rboxrecstart.initial);
                foreach (var coord in ExplodedRegardlessOfStatus().SelectMany(v => v))
                {
                    ans.update(coord);
                }

                return ans;
            }
        }

        /// <summary>
        /// Insides the box.
        /// </summary>
        /// <param name="r">The r.</param>
        /// <returns></returns>
        public bool insidebox(rboxrec r)
        {
            var acoord = new coord();

            foreach (var nd in _nodes)
            {
                // Nodes for which coordAtIndex returns true are skipped. The first accepted node
                // inside the box is enough to return true.
                if (_store.coordAtIndex(ref acoord, nd)) { continue; }
                if (SolvarixCogo.iscoordinrect(acoord.Parse(), r.Parse())) { return true; }
            }


            return false;
        }

        /// <summary>
        /// Insides the polygon.
        /// </summary>
        /// <param name="polycoord">The polycoord.</param>
        /// <param name="polybounds">The polybounds.</param>
        /// <returns></returns>
        public bool insidepoly(List<coord> polycoord, rboxrec polybounds)
        {
            var acoord = new coord();

            foreach (var nd in _nodes)
            {
                // Same node filter as insidebox. A single accepted node inside the polygon counts
                // as the element being inside.
                if (_store.coordAtIndex(ref acoord, nd)) { continue; }
                if (SolvarixCogo.iscoordinpoly(acoord.Parse(), polycoord.Parse(), polybounds.Parse())) { return true; }
            }


            return false;
        }
        /// <summary>
        /// This function recalulates the graphics 
        /// bounds. It does not use the node bound values.
        /// </summary>
        public void calcboundfromnodes()
        {
            coord xcoord = default;
            int nidx = default;
            var bndmod = _graphicBase.bound.Parse();
            // The box is reset before the nodes are accumulated, so the old extent never survives
            // into the new one.
            bndmod = SolvarixCogo.setboundbox();
            while (true)
            {
                if (nidx >= _nodes.Count)
                    break;
                // A failure on one node is logged and the loop moves on, so a single bad node does
                // not stop the rest of the box being built.
                try
                {
                    var id = _nodes[nidx];
                    // A node is used only when coordAtIndex returns false. A true return means the
                    // node is skipped, as in insidebox and insidepoly.
                    if (!_store.coordAtIndex(ref xcoord, id))
                        bndmod = SolvarixCogo.updateboundbox(bndmod, xcoord.Parse());
                }
                catch (Exception e)
                {
                    _diagnostics.CommonDiagnostics(e, "", DiagnosticsLevel.Error);
                }

                nidx++;
            }

            // The parsed model is a separate value, so the result has to be written back to the
            // graphic.
            _graphicBase.bound = bndmod.Parse();
        }
        /// <summary>
        /// Update the box using only the last node
        /// </summary>
        public void updateboundfromlastnode()
        {
            int idx;

            coord xcoord = new coord();
            // An empty node list gives idx = -1, so nothing is read.
            idx = _nodes.Count - 1;
            while (idx >= 0)
            {
                var nd = _nodes[idx];
                // The scan walks back from the last node and stops at the first one for which
                // coordAtIndex returns false, which is the test the other loops use to accept a
                // node. Only that coordinate widens the existing box.
                if (!_store.coordAtIndex(ref xcoord, nd)) break;
                idx--;
            }

            // If no node is accepted, idx ends at -1 and the bound is left untouched.
            if (idx >= 0)
            {
                var bndmod = SolvarixCogo.updateboundbox(_graphicBase.bound.Parse(), xcoord.Parse());
                _graphicBase.bound = bndmod.Parse();
            }
        }

        /// <summary>
        /// This function recalulates the graphics 
        /// bounds. It does not use the node bound values.
        /// This version only checks coordinates in the list "coords"
        /// </summary>
        public void calcboundfromcoords(List<coord> coords)
        {
            var boundbox = _graphicBase.bound.Parse();
            // As in calcboundfromnodes, the box is reset first. The result then covers only the
            // given coords, whatever the stored nodes are.
            boundbox = SolvarixCogo.setboundbox();
          
            foreach (var xcoord in coords)
            {
                boundbox = SolvarixCogo.updateboundbox(boundbox, xcoord.Parse());
            }

            _graphicBase.bound = boundbox.Parse();
        }


        /// <summary>
        /// Gives the node list as a list of coords.
        /// Children must have a set of list of coords for each piece part
        /// Most of these will return a single list of coordinates, eg
        /// line(childs), polygons and simple arcs. However, 
        /// symbols (textblock and circle) and complex arcs
        /// which are composed of more than one piece. 
        /// The list of lists of coords should include these
        /// </summary>
        /// <returns></returns>
        public virtual List<List<coord>> ExplodedRegardlessOfStatus()
        {
            // Passing true gathers the nodes without regard to status. Exploded passes false.
            return getgraphicsnodes(true);
        }

        /// <summary>
        /// Exploded obeying status. 
        /// This is the main workhorse of wrapper, so is defined as the Exploded
        /// Children must have a set of list of coords for each piece part
        /// Most of these will return a single list of coordinates, eg
        /// line(childs), polygons and simple arcs. However, 
        /// symbols (textblock and circle) and complex arcs
        /// which are composed of more than one piece. 
        /// The list of lists of coords should include these
    
        /// </summary>
        /// <returns></returns>
        public virtual List<List<coord>> Exploded()
        {
            return getgraphicsnodes(false);
        }

        /// <summary>
        /// Generates the collection of points apparently defining the enclosing rectangle
        /// With free nodes defining the rectangle in expressly that order.
        /// </summary>
        /// <returns></returns>
        public virtual List<coord> generateRectangle()
        {
            // By default no rectangle is produced, so callers must handle null.
            return null;
        }

        /// <summary>
        /// Normal case is Exploded applies to simple areas, like rectangle
        /// However, this is overridden for complex areas that aren't composed
        /// of freenodes.
        /// </summary>
        /// <returns></returns>
        public virtual List<List<coord>> ExplodedSimpleArc()
        {
            // By default a simple area is simply the exploded node list.
            return Exploded();
        }

        /// <summary>
        /// Normal case of lines is that there are no true lines (red dashed)
        /// but there are some centerlines
        /// </summary>
        /// <returns></returns>
        public virtual List<List<coord>> ExplodedOnlyTrueLines()
        {
            // By default there are no true lines, so callers receive an empty list and never null.
            return new List<List<coord>>();
        }

        /// <summary>
        /// Normal case Exploded applies to simple points,
        /// like circle and textblock
        /// However, this is overridden for complex points not composed of freenodes
        /// </summary>
        /// <returns></returns>
        public virtual List<List<coord>> ExplodedSimplePoint()
        {
            return Exploded();
        }

        /// <summary>
        /// Gets the mindistsub.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <param name="st">The st.</param>
        /// <param name="contactcoord">The contactcoord.</param>
        /// <param name="includehidden">if set to <c>true</c> [includehidden].</param>
        /// <returns></returns>
        public virtual double getmindistsub(coord c, IStore st, ref coord contactcoord, bool includehidden)
        {
            var result = Constants.HUGEVAL;

            // An element that fails the validity test returns HUGEVAL at once and leaves
            // contactcoord as the caller passed it. With includehidden true, valid elements that
            // are hidden still count.
            if (!(includehidden ? _graphicBase.valid : _graphicBase.validAndVisible))
                return result;

            var lyidx = _graphicBase.layermodifier(_graphicBase.LayerIndex);
            // The layer field is overwritten with the layer looked up from the store, so calling
            // this also changes what the layer property returns.
            _layer = st.GetLayer(lyidx);

            // The contact point is reset only after the validity check, so a frozen layer returns
            // HUGEVAL with an empty contact point.
            contactcoord = new coord();

            if (_layer.Frozen)
                return result;



            // Each piece of the exploded shape is measured separately, and the piece with the
            // smallest distance supplies both the result and the contact point. On a tie the
            // earlier piece is kept, because only a strictly smaller distance replaces the result.
            var sets = Exploded().Parse();
            var d = Constants.HUGEVAL;
            foreach (var set in sets)
            {
                var node = new CoordinateModel();
                d = SolvarixCogo.getmindist(set, c.Parse(), ref node, false, _coordinateSystemManager.projectionreductionType,
                    _coordinateSystemManager.coordinateSystem.FalseEasting, _coordinateSystemManager.coordinateSystem.ZoneOriginScale);
                if (d >= result) continue;
                result = d;
                contactcoord = node.Parse();
            }

            return result;
        }

        /// <summary>
        /// Gets the mindist.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <param name="st">The st.</param>
        /// <param name="includehidden">if set to <c>true</c> [includehidden].</param>
        /// <returns></returns>
        public virtual double getmindist(coord c, IStore st, bool includehidden)
        {
            var dummycnode = new coord();
            return getmindistsub(c, st, ref dummycnode,  includehidden);
        }
        /// <summary>
        /// Gets the drawobject.
        /// </summary>
        /// <param name="store">The store.</param>
        /// <returns></returns>
        public virtual bool getdrawobject(IStore store)
        {

            return false;
        }

        /// <summary>
        /// Generates the curve.
        /// </summary>
        /// <param name="pointList">The point list.</param>
        /// <returns></returns>
        public virtual bool generatecurve(ref List<coord> pointList)
        {
            return false;
        }

        /// <summary>
        /// Gets the mindist.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <param name="st">The st.</param>
        /// <param name="contactcoord">The contactcoord.</param>
        /// <param name="includehidden">if set to <c>true</c> [includehidden].</param>
        /// <returns></returns>
        public virtual double getmindist(coord c, IStore st, ref coord contactcoord, bool includehidden)
        {
            contactcoord = new coord();

            return getmindistsub(c, st, ref contactcoord, includehidden);
        }

        /// <summary>
        /// Idstrings this instance.
        /// </summary>
        /// <returns></returns>
        public virtual string IDString()
        {
            return SolvarixString.getgfxname(_graphicBase.id) ;
        }

        /// <summary>
        /// Layermodifiers the specified lay index.
        /// </summary>
        /// <param name="lay_index">Index of the lay.</param>
        /// <returns></returns>
        public virtual int layermodifier(int lay_index)
        {
            return lay_index;
        }
        /// <summary>
        /// Insert node in the polygon
        /// </summary>
        /// <param name="st"></param>
        /// <param name="gfxIndex"></param>
        /// <param name="lssp"></param>
        /// <param name="insertNodes"></param>
        /// <returns></returns>
        public virtual bool InsertNodeInPolygon(IStore st,int gfxIndex,LineSplitType lssp, List<int> insertNodes)
        {
            return false;
        }

        /// <summary>
        /// Gets the cla item
        /// </summary>
        public virtual CLAitem GetCLA => new CLAitem();

        /// <summary>
        /// Always get valid cla item, whether or not it was specified for this item
        /// </summary>
        public virtual CLAitem GetCLAalways
        {
            get
            {
                // A CLA item that was specified and valid is returned unchanged. Otherwise one is
                // derived from the node count.
                var ans = GetCLA; //Specified cla -auto valid
                if (GetCLA.Valid) { return ans; }
                if (_nodes.Count == 0) return ans;
                switch (_nodes.Count)
                {
                    case 0:
                        return ans;
                    // A single node gives a zero length and zero area at that node's position.
                    case 1:
                        {
                            // The nodes are read from the free node list, which the graphic's node indices
                            // index, through a direct cast.
                            var fn = (freenode)_store.NODE_GetData(_nodes[0], PointType.FreeNode);
                            ans.Valid = true;
                            ans.Area = 0;
                            ans.Length = 0;
                            ans.Centroid.copyXYZfrom(fn.c);
                            return ans;
                        }
                    // Two nodes give the midpoint as the centroid and the 3D distance as the
                    // length. For example, nodes at (0,0,0) and (6,8,0) give a centroid of (3,4,0)
                    // and a length of 10.
                    case 2:
                        {
                            var fn1 = (freenode)_store.NODE_GetData(_nodes[0], PointType.FreeNode);
                            var fn2 = (freenode)_store.NODE_GetData(_nodes[1], PointType.FreeNode);
                            ans.Valid = true;
                            ans.Area = 0;
                            ans.Centroid.x = (fn1.c.x + fn2.c.x) / 2;
                            ans.Centroid.y = (fn1.c.y + fn2.c.y) / 2;
                            ans.Centroid.z = (fn1.c.z + fn2.c.z) / 2;
                            ans.Length = SolvarixCogo.Distancexyz(fn1.c.Parse(), fn2.c.Parse());
                            return ans;
                        }
                    default:
                        {
                            var comploc = new coord(0, 0, 0);
                            var complen = 0d;
                            var ncl = new List<CoordinateModel>();
                            double compvol = 0;

                            // Length is the sum over all exploded pieces. All of their coordinates
                            // are pooled into one list for the centroid.
                            foreach (var li in Exploded().Parse())
                            {
                                complen += Trigonometry.CalculateLength(li);
                                foreach (var n in li)
                                    ncl.Add(n);
                            }
                            // An open outline is closed by appending its first coordinate so a
                            // centroid can be taken. The area from that closed ring is then set
                            // back to zero, so only outlines that already end on their first
                            // coordinate report an area.
                            if (ncl.Count > 0 && !CoordinateCompare.IdenticalCoord(ncl[0], ncl[ncl.Count - 1]))
                            {
                                ncl.Add(ncl[0]);
                                comploc.copyXYZfrom(Trigonometry.Centroid(ref compvol, ncl).Parse());
                                compvol = 0;
                            }
                            else
                            {
                                comploc = Trigonometry.Centroid(ref compvol, ncl).Parse();
                            }


                            // If the centroid comes back invalid or at the origin, for example
                            // from a degenerate ring, the plain average of all coordinates is used
                            // instead.
                            if ((!comploc.IsValid()) || (!comploc.IsNonZero()))
                            {
                                comploc = Trigonometry.AveCoord(ncl).Parse();
                            }

                            // If even the average is invalid, the unmarked result is returned and
                            // Valid stays false.
                            if (!comploc.IsValid()) { return ans; }
                            ans.Area = compvol;
                            ans.Length = complen;
                            ans.Centroid.copyXYZfrom(comploc);
                            ans.Valid = true;

                            return ans;
                        }
                }
            }
        }
        /// <summary>
        /// Gets the simple line nodes.
        /// </summary>
        /// <returns></returns>
        public virtual List<simpleGraphicsNode> GetSimpleLineNodes()
        {
            var result = new List<simpleGraphicsNode>();

            var lst = ExplodedNodes();
            if (lst.Count <= 0) return result;

            // Only the first exploded list is turned into segments, one for each pair of
            // consecutive nodes. For example, 4 nodes give 3 segments, and fewer than 2 nodes give
            // none.
            for (var i = 0; i < lst[0].Count - 1; ++i)
            {
                var start = lst[0][i].c;
                var end = lst[0][i + 1].c;
                result.Add(new simpleGraphicsNode(_graphicBase, start, end));
            }

            return result;
        }

        /// <summary>
        /// The plain case of Exploded: one list with the coordinates of the graphic's nodes in
        /// order. Without regardlessOfStatus a deleted graphic gives no list and deleted nodes are
        /// left out; with it both count.
        /// </summary>
        protected List<List<coord>> getgraphicsnodes(bool regardlessOfStatus)
        {
            var result = new List<List<coord>>();
            if (_nodes == null) return result;
            if (!regardlessOfStatus && _graphicBase != null && GraphicsstatusHelper.IsDeleted(_graphicBase.status)) return result;

            var coords = new List<coord>();
            foreach (var nd in _nodes)
            {
                coord c = new coord(0, 0, 0);
                if (regardlessOfStatus ? _store.coordAtIndexIncludingDeleted(ref c, nd) : _store.coordAtIndex(ref c, nd))
                    coords.Add(c);
            }
            result.Add(coords);
            return result;
        }

        /// <summary>
        /// Return the nodes class, such as childlines as AnyNodes
        /// </summary>
        /// <returns></returns>
        public virtual List<List<freenode>> ExplodedNodes()
        {
            var result = new List<List<freenode>>();
            int idx;
            freenode n = null;

            var faderef = new List<freenode>();
            // Nodes the store cannot resolve, and nodes marked deleted, are left out. The result
            // always holds exactly one list, which may be empty, and keeps the order of _nodes.
            for (idx = 0; idx < _nodes.Count; ++idx)
            {
                var nd = _nodes[idx];
                n = _store.GetAnyFreenode(nd);
                if(n != null)
                {
                    if (!PointsstatusHelper.IsDeleted(n.status))
                    {
                        faderef.Add(n);
                    }
                }
                
            }

            result.Add(faderef);
            return result;
        }
        /// <summary>
        /// Determines whether [is clockwise] [the specified store].
        /// </summary>
        /// <param name="store">The store.</param>
        /// <returns>
        ///   <c>true</c> if [is clockwise] [the specified store]; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool IsClockwise(IStore store)
        {

            return true;
        }

        /// <summary>
        /// Gets the polygon relationship.
        /// </summary>
        /// <param name="PolygonA">The polygon a.</param>
        /// <param name="PolygonB">The polygon b.</param>
        /// <param name="tolerance">The tolerance.</param>
        /// <param name="hotspots">The hotspots.</param>
        /// <returns></returns>
        public virtual PolyRelationship GetPolygonRelationship(List<coord> PolygonA, List<coord> PolygonB, double tolerance, List<coord> hotspots)
        {
            return PolyRelationship.Invalid;
        }
        /// <summary>
        /// Gets the polyline tolerance value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public double GetPolylineToleranceValue(double value)
        {
            // The value is converted from the current distance unit into survey units.
            return SolvarixUnits.ConvertToSurveyUnits(value, SolvarixModel.Instance.UnitManager.distanceunit);

        }
    }
}
