/*
 * Wraps a poly graphic object (polyline, polygon, rectangle or circle mode) and rebuilds its drawn
 * geometry. It first builds a spine through the reference coordinates, with arcs, clothoids or
 * splines at the vertices, then derives left and right edges offset from that spine. refresh
 * clears the record's spine, left and right lists, calls refreshspine, then applies the offsets
 * and may join both edges into one outline through makecontinuous. The bounds, distance and
 * explode members read the left and right lists that refresh leaves behind. _thispolygonobject and
 * _polygonrec are set together, _polygonrec being the spec record of the wrapped object.
 */
using System;
using System.Collections.Generic;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    public class GraphicPolyObjWrapper : BaseGraphicsWrapper
    {

        private readonly IDiagnostics.IDiagnostics _diag;
        private graphicspolyobject _thispolygonobject;
        /// <summary>
        /// Spec record of _thispolygonobject; its reflist, spine, left and right lists are rebuilt
        /// in place by the refresh methods.
        /// </summary>
        private polyrec _polygonrec;

        public GraphicPolyObjWrapper() : base()
        {
            _diag = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            WT = WrapperType.Poly;
        }

        public GraphicPolyObjWrapper(graphics polyObject) : base(polyObject)
        {
            _diag = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            WT = WrapperType.Poly;
            // A graphics element of another type makes this cast throw; a null one passes through
            // and leaves _polygonrec null.
            _thispolygonobject = (graphicspolyobject)polyObject;
            _polygonrec = _thispolygonobject != null ? _thispolygonobject.spec : null;
        }

        public override graphics GraphicElement
        {
            set
            {
                _thispolygonobject = (graphicspolyobject)value;

                // A null value clears _thispolygonobject but returns before the base element and
                // _polygonrec are updated, so those keep their previous values.
                if (_thispolygonobject == null)
                    return;

                base.GraphicElement = value;

                _polygonrec = _thispolygonobject != null ? _thispolygonobject.spec : null;
            }
        }

        /// <summary>
        /// Only polygon and rectangle modes can return true, when their first and last reference
        /// coordinates coincide in XY; polyline, circle and any other mode give false.
        /// </summary>
        public bool nomorepoints()
        {
            bool _pointsmatch = false;

            switch (_thispolygonobject.spec.mode)
            {
                case PolyMode.P_POLYLINE:
                case PolyMode.P_CIRCLE:
                    break;
                case PolyMode.P_POLYGON:
                case PolyMode.P_RECTANGLE:
                    if (_polygonrec == null)
                        return false;

                    // The reference list is rebuilt from the store before it is read; if that
                    // fails the shape is not treated as closed.
                    if (!_thispolygonobject.createrefcoordlist(_store))
                        return false;

                    if (_polygonrec.reflist.Count == 0)
                        return false;

                    var _first2d = Parser.Parse(_polygonrec.reflist[0]);
                    var _last2d = Parser.Parse(_polygonrec.reflist[_polygonrec.reflist.Count - 1]);

                    if (SolvarixMath.coincidentxy(_first2d, _last2d))
                        _pointsmatch = true;
                    break;
            }
            return _pointsmatch;
        }

        public bool refreshspine()
        {
            bool _isclosing = false;

            if (_nodes == null)
                return false;

            var _test1 = _polygonrec;
            if (_test1 == null)
                return false;

            // One blend is expected per node; the loop below picks blends by vertex index, so a
            // mismatch stops the rebuild here.
            if (_thispolygonobject.blends.Count != _nodes.Count)
                return false;

            if (!_thispolygonobject.createrefcoordlist(_store))
                return false;

            if (_polygonrec.reflist.Count == 0)
                return false;

            _polygonrec.spine.Clear();

            // Only polygon and rectangle modes can close; a closed path has its last reference
            // coordinate equal to the first in XY.
            if (_polygonrec.mode == PolyMode.P_POLYGON || _polygonrec.mode == PolyMode.P_RECTANGLE)
            {
                var _first2d = Parser.Parse(_polygonrec.reflist[0]);
                var _last2d = Parser.Parse(_polygonrec.reflist[_polygonrec.reflist.Count - 1]);

                if (SolvarixMath.coincidentxy(_first2d, _last2d))
                    _isclosing = true;
            }

            // Arc tolerance comes from the store manager's arc pixel size, scale factor and arc
            // element size, and is passed to every curve generator below.
            var _arctol = Trigonometry.elementsize((double)Model.Model.Instance.StoreManager.arcpixelsize,
                Model.Model.Instance.StoreManager.scalefactor, Model.Model.Instance.StoreManager.arcelementsize);

            // The first blend's style selects a whole-path curve: P_DITCH puts a Bezier spline
            // through all reference coordinates into the spine and then carries on into the
            // per-vertex loop, while P_CURB builds a curb spline and returns at once, skipping the
            // loop and the end points added below.
            var _blend = _thispolygonobject.blends[0];

            switch (_blend.style)
            {
                case PolyelementStyle.P_DITCH:
                    var _polymodespline = Parser.Parse(_polygonrec.spine);
                    Trigonometry.GetBezierSpline(Parser.Parse(_polygonrec.reflist), ref _polymodespline, _arctol, _isclosing);
                    _polygonrec.spine = Parser.Parse(_polymodespline);

                    break;
                case PolyelementStyle.P_CURB:
                    curbspline.GetCurbSpline(_polygonrec.reflist, ref _polygonrec.spine, _arctol, _isclosing);
                    return true;
                default:
                    break;
            }

            var _sourceindex = -1;
            var _originindex = 0;
            var _destinationindex = 1;
            var _start = 1;
            // Each pass treats reference coordinate _i as a corner between its neighbours _i-1 and
            // _i+1, so index 0 is never a corner. For an open path the last index is skipped by
            // the bound check, e.g. 4 points give corners at 1 and 2 only.
            for (var _i = _start; _i < _polygonrec.reflist.Count; _i++)
            {
                _sourceindex = _i - 1;
                _originindex = _i;
                _destinationindex = _i + 1;

                // On a closed path the last coordinate equals the first, so its corner joins the
                // last segment to the first one. E.g. with A,B,C,D,A the pass for index 4 uses D,
                // A and B.
                if (_i == _polygonrec.reflist.Count - 1 && _isclosing)
                {
                    _sourceindex = _polygonrec.reflist.Count - 2;
                    _originindex = _polygonrec.reflist.Count - 1;
                    _destinationindex = 1;
                }

                if (_destinationindex < _polygonrec.reflist.Count)
                {
                    var _sourcecoord = _polygonrec.reflist[_sourceindex];
                    var _origincoord = _polygonrec.reflist[_originindex];
                    var _destinationcoord = _polygonrec.reflist[_destinationindex];

                    // Blends are indexed by the corner's reference index, not by position in the
                    // spine.
                    _blend = _thispolygonobject.blends[_originindex];

                    switch (_blend.style)
                    {
                        // A normal corner keeps the vertex itself, while clothoid and blending
                        // corners replace it with the generated curve points; any other style adds
                        // nothing for that corner.
                        case PolyelementStyle.P_NORMAL:
                            _polygonrec.spine.Add(_origincoord);
                            break;

                        case PolyelementStyle.P_CLOTHOID:
                            var _clothoid = new List<CoordinateModel>();
                            Trigonometry.getblendingclothoid(ref _clothoid, Parser.Parse(_sourcecoord), Parser.Parse(_origincoord), Parser.Parse(_destinationcoord), _blend.radius, _arctol, _blend.autoradius);
                            foreach (var _ele in _clothoid)
                            {
                                _polygonrec.spine.Add(Parser.Parse(_ele));
                            }
                            break;

                        case PolyelementStyle.P_BLENDING:
                            var _arc = new List<CoordinateModel>();
                            Trigonometry.getblendingarc(ref _arc, Parser.Parse(_sourcecoord), Parser.Parse(_origincoord), Parser.Parse(_destinationcoord), _blend.radius, _arctol, _blend.autoradius);
                            foreach (var _ele in _arc)
                            {
                                _polygonrec.spine.Add(Parser.Parse(_ele));
                            }
                            break;
                    }
                }
            }

            // The loop handles only interior corners, so an open path gets its first and last
            // reference coordinates added at the ends.
            if (!_isclosing)
            {
                var _firstcoord = _polygonrec.reflist[0];
                _polygonrec.spine.Insert(0, _firstcoord);

                var _endcoord = _polygonrec.reflist[_polygonrec.reflist.Count - 1];
                _polygonrec.spine.Add(_endcoord);

                return true;
            }

            if (_polygonrec.spine.Count == 0)
            {
                return false;
            }

            // A closed spine is ended by repeating its first point, so the ring returns to where
            // it began.
            var _lastcoord = _polygonrec.spine[0];
            _polygonrec.spine.Add(_lastcoord);

            return true;
        }

        /// <summary>
        /// Turns the two edges into one outline in left: the reversed right edge is appended and
        /// the first point is repeated. E.g. left L1,L2 and right R1,R2 become L1,L2,R2,R1,L1, and
        /// right is emptied.
        /// </summary>
        public void makecontinuous()
        {
            int _blendendcaps = Model.Model.Instance.StoreManager.blendendcaps;

            if (_blendendcaps == 0)
                return;

            if (_polygonrec.right.Count == 0)
                return;

            // Reverse works in place on right, which is cleared at the end anyway.
            _polygonrec.right.Reverse();
            foreach (var _point in _polygonrec.right)
            {
                _polygonrec.left.Add(_point);
            }

            var _lastcoord = _polygonrec.left[0];
            _polygonrec.left.Add(_lastcoord);
            _polygonrec.right.Clear();
        }

        public bool refresh()
        {
            var _test1 = _polygonrec;

            if (_test1 == null)
                return false;

            // All three lists are emptied first, so a failed rebuild leaves them empty rather than
            // stale.
            _polygonrec.spine.Clear();
            _polygonrec.left.Clear();
            _polygonrec.right.Clear();

            if (!refreshspine())
                return false;

            if (_polygonrec.leftoffset != 0)
            {
                _polygonrec.left.Clear();
                var _leftpolypoints = new List<CoordinateModel>();
                // The closed flag is true for every mode except polyline, so the offset treats
                // those paths as rings.
                Trigonometry.GetOffsetPathXYZ(_polygonrec.leftoffset, _polygonrec.leftvertoffset, _polygonrec.mode != PolyMode.P_POLYLINE, Parser.Parse(_polygonrec.spine), ref _leftpolypoints);
                _polygonrec.left = Parser.Parse(_leftpolypoints);
            }
            else
            {
                // With no left offset the left edge is a copy of the spine.
                foreach (var _coord in _polygonrec.spine)
                {
                    _polygonrec.left.Add(_coord);
                }
            }


            if (_polygonrec.rightoffset != 0)
            {
                _polygonrec.right.Clear();
                var _rightpolypoints = new List<CoordinateModel>();
                // The right offset is negated so the path lies on the other side of the spine.
                // With a zero right offset, right stays empty from the clear above.
                Trigonometry.GetOffsetPathXYZ(-_polygonrec.rightoffset, _polygonrec.rightvertoffset, _polygonrec.mode != PolyMode.P_POLYLINE, Parser.Parse(_polygonrec.spine), ref _rightpolypoints);
                _polygonrec.right = Parser.Parse(_rightpolypoints);
            }

            var _blendendcaps = Model.Model.Instance.StoreManager.blendendcaps;
            // Only a value of exactly 1 joins the edges; makecontinuous itself returns early on 0.
            if (_blendendcaps == 1)
                makecontinuous();

            return true;
        }

        /// <summary>
        /// Returns a default box when refresh fails or yields no points; callers check isvalidrect
        /// before using it.
        /// </summary>
        public rboxrec BoundFromRefresh()
        {
            var _r = new rboxrec();

            if (!refresh())
                return _r;

            // Despite its name, this flag only records that the box has been seeded. The first
            // point sets both min and max, and every later point from either edge widens the box.
            var _rightpresent = false;

            foreach (var _point in _polygonrec.left)
            {
                if (_rightpresent)
                {
                    _r.update(_point);
                }
                else
                {
                    _r.setmin(_point.x, _point.y, _point.z);
                    _r.setmax(_point.x, _point.y, _point.z);
                    _rightpresent = true;
                }
            }

            foreach (var _point in _polygonrec.right)
            {
                if (_rightpresent)
                {
                    _r.update(_point);
                }
                else
                {
                    _r.setmin(_point.x, _point.y, _point.z);
                    _r.setmax(_point.x, _point.y, _point.z);
                    _rightpresent = true;
                }
            }

            // The rebuilt lists are dropped so the geometry is not kept after the bounds are
            // taken.
            _polygonrec.spine.Clear();
            _polygonrec.left.Clear();
            _polygonrec.right.Clear();
            return _r;
        }

        public override void RecalcBounds()
        {
            // Reads the base element rather than _thispolygonobject. A non-poly or null element
            // gives a null here, and the exception that follows is caught and reported below.
            var _thiscopy = _graphicBase as graphicspolyobject;

            try
            {
                // Same blends-to-nodes precondition as refreshspine; on a mismatch, or an invalid
                // box, the stored bound is left unchanged.
                if (_thiscopy.blends.Count == _thiscopy.nodes.Count)
                {
                    var _newbounds = BoundFromRefresh();

                    if (_newbounds.isvalidrect())
                    {
                        _thiscopy.bound = _newbounds;
                    }
                }
            }
            catch (Exception _e)
            {
                _diag.CommonDiagnostics(_e, "", DiagnosticsLevel.NORMAL);
            }
        }

        public override double getmindist(coord c, IStore st, ref coord contactcoord, bool includehidden)
        {
            // Invalid or hidden objects are out of reach unless includehidden is set, and so is
            // any object on a frozen layer; HUGEVAL marks "no hit".
            if(_thispolygonobject.validAndVisible == false && !includehidden)
                return Mathematics.Constants.HUGEVAL;

            int _mutlilayer = layermodifier(_thispolygonobject.LayerIndex);
            _layer = st.GetLayer(_mutlilayer);

            if (_layer.Frozen == true)
                return Mathematics.Constants.HUGEVAL;

            if (this._nodes == null || _polygonrec == null)
                return Mathematics.Constants.HUGEVAL;

            // With fewer than three nodes the base distance is used, and contactcoord is not set.
            if (_nodes.Count < 3)
                return base.getmindist(c, st, includehidden);

            refresh();

            double _P = Mathematics.Constants.HUGEVAL;
            double _Q = Mathematics.Constants.HUGEVAL;
            double _d;

            CoordinateModel _J = new CoordinateModel();
            List<CoordinateModel> _lefttemppoints = Parser.Parse(_polygonrec.left);
            List<CoordinateModel> _righttemppoints = Parser.Parse(_polygonrec.right);

            CoordinateModel _K = new CoordinateModel();

            _J = Parser.Parse(c);
            // Distance is measured to the left edge and then to the right edge; each list goes
            // through Parser because the call takes it by ref, and the result is written back into
            // the record.
            _d = SolvarixCogo.getmindist(ref _lefttemppoints, _J, ref _K, false , 
                _coordinateSystemManager.projectionreductionType, _coordinateSystemManager.coordinateSystem.FalseEasting, _coordinateSystemManager.coordinateSystem.ZoneOriginScale);

            _polygonrec.left = Parser.Parse(_lefttemppoints);

            _P = _d;

            CoordinateModel _M = new CoordinateModel();
            _J = Parser.Parse(c);
            _d = SolvarixCogo.getmindist(ref _righttemppoints, _J, ref _M, false, 
                _coordinateSystemManager.projectionreductionType, _coordinateSystemManager.coordinateSystem.FalseEasting, _coordinateSystemManager.coordinateSystem.ZoneOriginScale);

            _polygonrec.right = Parser.Parse(_righttemppoints);

            _Q = _d;

            double _T;

            // The nearer edge wins and supplies the contact point; on a tie the right edge is
            // chosen. E.g. P=2.0 and Q=2.0 give 2.0 with the right-edge contact.
            if (_P < _Q)
            {
                _T = _P;
            }
            else
            {
                _T = _Q;
                _K = _M;
            }

            contactcoord = Parser.Parse(_K);

            return _T;
        }

        public override List<List<coord>> Exploded()
        {
            var _outpts = new List<List<coord>>();
            var _combinepts = new List<coord>();

            if (_polygonrec == null)
                return _outpts;

            // Unlike BoundFromRefresh, this leaves the rebuilt lists in the record. If refresh
            // fails the lists are empty, so the result is empty too.
            refresh();

            // Left and right points go into separate lists, so when both edges exist the result
            // holds one list per edge.
            if (_polygonrec.left.Count > 0)
            {
                foreach (var _coordleft in _polygonrec.left)
                {
                    _combinepts.Add(_coordleft);
                }
                _outpts.Add(_combinepts);
            }

            // When only the right edge has points, the result holds just that one list.
            if (_polygonrec.right.Count <= 0)
                return _outpts;

            _combinepts = new List<coord>();
            foreach (var _coordright in _polygonrec.right)
            {
                _combinepts.Add(_coordright);
            }
            _outpts.Add(_combinepts);

            return _outpts;
        }

        public override List<List<coord>> ExplodedRegardlessOfStatus()
        {
            // Exploded has no visibility check, so both members return the same lists.
            return Exploded();
        }

        public override List<simpleGraphicsNode> GetSimpleLineNodes()
        {
            var _polylist = new List<simpleGraphicsNode>();
            // Only the first exploded list is used: the left edge, or the joined outline when end
            // caps are on. A lone right edge is used instead when left is empty.
            var _explodesf = ExplodedNodes();
            
            if (_explodesf.Count <= 0)
                return _polylist;

            var _index = 0;

            // Consecutive points become segments, so n points give n-1 segments. E.g. 4 points
            // give 3, and a single point gives none.
            while (_index < _explodesf[0].Count - 1) 
            {
                _polylist.Add(new simpleGraphicsNode(_thispolygonobject, _explodesf[0][_index].c, _explodesf[0][_index + 1].c));

                _index++;
            }
            return _polylist;
        }

        public override List<List<freenode>> ExplodedNodes()
        {
            // Builds the same lists as Exploded, but with each coordinate wrapped as a freenode
            // with index -1 on the current store.
            var _outpts = new List<List<freenode>>();
            var _combinepts = new List<freenode>();

            if (_polygonrec == null)
                return _outpts;

            refresh();

            if (_polygonrec.left.Count > 0)
            {
                foreach (var _coordleft in _polygonrec.left)
                {
                    _combinepts.Add(new freenode(_coordleft, -1, _store));
                }
                _outpts.Add(_combinepts);
            }

            if (_polygonrec.right.Count <= 0)
                return _outpts;

            _combinepts = new List<freenode>();
            foreach (var _coordright in _polygonrec.right)
            {
                _combinepts.Add(new freenode(_coordright, -1, _store));
            }
            _outpts.Add(_combinepts);

            return _outpts;
        }
    }
}
