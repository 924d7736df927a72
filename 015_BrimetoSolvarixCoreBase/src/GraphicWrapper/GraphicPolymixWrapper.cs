/*
 * Wraps a polymix graphic, an ordered list of elements (Cradle, POLYMIX_POLYLINE, SimpleArc and
 * Hotspot), and turns the node indices in those elements into coordinate runs, free node runs,
 * segment nodes or node index lists. Most explode methods walk pmix.pmelist in order and look each
 * node up in the inherited _store. Non-degenerate three-node arcs are densified through
 * Trigonometry.PolyArc, and a Hotspot element closes the current run so that a new list starts.
 * RecalcBounds, IsClockwise and the node insertion path build on these runs. InsertNodeInPolygon
 * edits copies of the elements, assigns them back to pmix and stores the graphic again through
 * IStore.ReplaceGraphic.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    /// <summary>
    /// Both constructors set WT to WrapperType.Poly. Node lookups go through the inherited _store,
    /// except in generatecurve, IsClockwise and InsertNodeInPolygon, which use the store passed to
    /// them.
    /// </summary>
    public class GraphicPolymixWrapper : BaseGraphicsWrapper
    {
        /// <summary>
        /// Typed view of the wrapped graphic. It is set by the second constructor or by the
        /// GraphicElement setter, and the default constructor leaves it null. Every explode and
        /// edit method reads pmix.pmelist, so one of those two must run first.
        /// </summary>
        private graphicspolymix pmix;

        // default constructor
        public GraphicPolymixWrapper()
            : base()
        {
            WT = WrapperType.Poly;
        }

        public GraphicPolymixWrapper(graphics polyMixObject)
            : base(polyMixObject)
        {
            WT = WrapperType.Poly;
            // Explicit cast: a graphics object that is not a graphicspolymix throws
            // InvalidCastException here, after the base constructor has already run.
            pmix = (graphicspolymix)polyMixObject;
        }

        public override graphics GraphicElement
        {
            set
            {
                // The cast runs before the null check, so a value of the wrong type throws. A null
                // value clears pmix but leaves the base graphic as it was.
                pmix = (graphicspolymix)value;
                if (pmix != null)
                {
                    base.GraphicElement = value;
                }
            }
        }

        /// <summary>
        /// Builds the drawn points for a single three-node arc from the node indices in pmenodes,
        /// reading them from st rather than the wrapper's store. Only the first three indices are
        /// read. Fewer than three, or any failed lookup, returns false, and coords is then empty
        /// because it is cleared first.
        /// </summary>
        public bool generatecurve(IStore st, List<int> pmenodes, ref List<coord> coords)
        {
            coord Start = new coord();
            coord Middle = new coord();
            coord End = new coord();
            int n;
            coords.Clear();
            if (pmenodes.Count < 3)
                return false;
            n = pmenodes[0];
            if (st.coordAtIndex(ref Start, n) == false) return false;
            n = pmenodes[1];
            if (st.coordAtIndex(ref Middle, n) == false) return false;
            n = pmenodes[2];
            if (st.coordAtIndex(ref End, n) == false) return false;

            // Fits a circle through start, middle and end. Degenerate is checked next, before
            // anything is densified.
            ArcRecordModel arc = Trigonometry.Arc3PtsToCircular(Start.Parse(), Middle.Parse(), End.Parse());

            if (arc.Degenerate)
            {
                // we cannot make a simple arc, so just the 3 points....
                coords.Add(Start);
                coords.Add(Middle);
                coords.Add(End);
            }
            else
            {
                // The element size here comes from Trigonometry.elementsize over the store
                // manager's arc pixel size, scale factor and arc element size. The explode methods
                // pass arcelementsize directly instead.
                double arcelementsize = Trigonometry.elementsize(Model.Model.Instance.StoreManager.arcpixelsize, Model.Model.Instance.StoreManager.scalefactor, Model.Model.Instance.StoreManager.arcelementsize);
                // coords was cleared above, so Pts starts from an empty list. PolyArc fills it,
                // and the result replaces the caller's list through the ref parameter.
                List<CoordinateModel> Pts = coords.Parse();
                Trigonometry.PolyArc(arc, ref Pts, arcelementsize);
                coords = Pts.Parse();
            }
            return true;
        }

        /// <summary>
        /// Returns true for every input and does not touch coords, pmenodes or SV.
        /// </summary>
        public bool generatesectioncurve(IStore st, List<int> pmenodes, ref ArrayList coords, SectionView SV)
        {
            return true;
        }

        #region interface implementation
        /// <summary>
        /// Bounds follow the Exploded() view, so arcs of a deleted graphic and invalid nodes do not
        /// widen them. The first coordinate seeds both min and max, and each later one goes through
        /// bound.update. When there are no runs the old bounds are kept.
        /// </summary>
        public override void RecalcBounds() // so it can be overriden
        {
            List<List<coord>> tmplist = Exploded();
            graphicspolymix gfx = (graphicspolymix)_graphicBase;
            if (tmplist.Count > 0)
            {
                bool first = true;
                foreach (List<coord> loc in tmplist)
                {
                    foreach (coord c in loc)
                    {
                        if (first)
                        {
                            gfx.bound.mincoord = c;
                            gfx.bound.maxcoord = c;
                        }
                        else
                        {
                            gfx.bound.update(c);
                        }
                        // first is cleared after the first coordinate of any run, so later runs
                        // extend the bounds instead of resetting them.
                        first = false;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Produces one new graphicspolymix per non-hotspot element, each holding just that
        /// element. A polymix with n elements, h of them hotspots, therefore yields n - h graphics.
        /// The graphics are only returned, not stored.
        /// </summary>
        public List<graphics> SplitToGraphics()
        {
            graphicspolymix newpmix;
            List<graphics> gList = new List<graphics>();

            foreach (polymixelement pme in pmix.pmelist)
            {
                // Hotspot elements get no graphic of their own.
                if (pme.pmtype == PolymixType.Hotspot)
                {
                    // ignore
                    continue;
                }
                // The constructor argument comes from the IGraphicsFactory registered with
                // DependencyManager.
                newpmix = new graphicspolymix(DependencyManager.Get<IGraphicsFactory>().GetGraphicWrapper(GraphicType.ltheightwiggle));
                newpmix.pmelist.Add(pme);
                gList.Add(newpmix);
            }

            return gList;
        }


        /// <summary>
        /// Builds the polyline runs used for display and bounds. With Dx false only valid nodes are
        /// read and arcs of a deleted graphic are skipped. With Dx true deleted nodes are read as
        /// well and the graphic's status is ignored. Each Hotspot closes the current run, and the
        /// run still open at the end is appended after the loop.
        /// </summary>
        private List<List<coord>> Exploded(bool Dx)
        {
            int nodeid = 0;
            List<List<coord>> plist = new List<List<coord>>();
            List<coord> ptlist = new List<coord>();

            foreach (polymixelement p in pmix.pmelist)
            {
                switch (p.pmtype)
                {
                    case PolymixType.Hotspot:
                        if (ptlist.Count > 0)
                        {
                            // A fresh list of new coord objects is stored for the run, and ptlist
                            // is then cleared so the next run can start.
                            List<coord> l1 = new List<coord>(ptlist.Count);
                            foreach (coord c in ptlist)
                            {
                                l1.Add(new coord(c.x, c.y, c.z, c.type));
                            }
                            // drop repeated points
                            for (int i = 1; i < l1.Count;)
                            {
                                if (l1[i].VirtuallyIdenticalCoord(l1[i - 1]))
                                {
                                    l1.RemoveAt(i);
                                }
                                else
                                {
                                    i++;
                                }
                            }
                            // Runs are only added when non-empty, so two Hotspots in a row do not
                            // produce an empty list.
                            plist.Add(l1);
                            ptlist.Clear();
                        }
                        break;
                    case PolymixType.SimpleArc:
                        {
                            // The arc is skipped but the run is not ended when the graphic is
                            // deleted in the non-Dx view, or when the element does not hold
                            // exactly three nodes. break only leaves the switch.
                            if (((Dx == false) && GraphicsstatusHelper.IsDeleted(pmix.status)) || (p.nodelist.Count != 3)) break;

                            List<CoordinateModel> cList = new List<CoordinateModel>();
                            coord nc = new coord();
                            coord midcrd = new coord();
                            coord remcrd = new coord();

                            nodeid = p.nodelist[0];
                            // With Dx, the existence check ignores node status and the coordinate
                            // is then read including deleted nodes. Without Dx, one call both
                            // checks validity and fills the coordinate. Any missing node drops the
                            // whole arc.
                            if ((Dx ? _store.NodeExistsRegardlessOfStatus(nodeid) : _store.coordAtIndexOnlyIfValid(ref nc, nodeid)) == false) break;
                            if (Dx) _store.coordAtIndexIncludingDeleted(ref nc, nodeid);

                            nodeid = p.nodelist[1];
                            if ((Dx ? _store.NodeExistsRegardlessOfStatus(nodeid) : _store.coordAtIndexOnlyIfValid(ref midcrd, nodeid)) == false) break;
                            if (Dx) _store.coordAtIndexIncludingDeleted(ref midcrd, nodeid);

                            nodeid = p.nodelist[2];
                            if ((Dx ? _store.NodeExistsRegardlessOfStatus(nodeid) : _store.coordAtIndexOnlyIfValid(ref remcrd, nodeid)) == false) break;
                            if (Dx) _store.coordAtIndexIncludingDeleted(ref remcrd, nodeid);

                            ArcRecordModel arc = Trigonometry.Arc3PtsToCircular(nc.Parse(), midcrd.Parse(), remcrd.Parse());

                            // A degenerate arc contributes its three node points unchanged, and
                            // they stay in the current run.
                            if (arc.Degenerate == true)
                            {
                                ptlist.Add(nc);
                                ptlist.Add(midcrd);
                                ptlist.Add(remcrd);
                                break;
                            }

                            // Uses arcelementsize directly, unlike generatecurve.
                            Trigonometry.PolyArc(arc, ref cList, Model.Model.Instance.StoreManager.arcelementsize);
                            // make sure the arc runs from the start node
                            if (cList.Count > 1)
                            {
                                // If the last generated point is nearer the start node than the
                                // first one is, the arc was generated from the other end and is
                                // reversed.
                                if (SolvarixCogo.Distancexy(nc.Parse(), cList[cList.Count - 1]) < SolvarixCogo.Distancexy(nc.Parse(), cList[0]))
                                {
                                    cList.Reverse();
                                }
                            }
                            // These four steps replace the generated end points with the exact
                            // node coordinates. [q0,q1,q2,q3] becomes [nc,q0,q1,q2,q3], then
                            // [nc,q1,q2,q3], then [nc,q1,q2], then [nc,q1,q2,remcrd].
                            cList.Insert(0, nc.Parse());
                            cList.RemoveAt(1);
                            cList.RemoveAt(cList.Count - 1);
                            cList.Add(remcrd.Parse());
                            foreach (CoordinateModel c in cList)
                            {
                                ptlist.Add(c.Parse());
                            }
                            // remcrd is now at the end of the run twice in a row, once from cList
                            // and once from this line.
                            ptlist.Add(remcrd);
                        }
                        break;
                    // Cradle and POLYMIX_POLYLINE share one path. Each node that passes the lookup
                    // is appended in order, and a failing node is skipped without ending the run.
                    case PolymixType.Cradle:
                    // The straight run as the feature coding writes it (a coded line measured no distance).
                    case PolymixType.POLYMIX_POLYLINE:
                        {
                            coord nc = new coord();
                            for (int i = 0; i < p.nodelist.Count; i++)
                            {
                                nodeid = p.nodelist[i];
                                if ((Dx ? _store.NodeExistsRegardlessOfStatus(nodeid) : _store.coordAtIndexOnlyIfValid(ref nc, nodeid)) == false) continue;
                                if (Dx) _store.coordAtIndexIncludingDeleted(ref nc, nodeid);
                                ptlist.Add(nc);
                            }
                        }
                        break;
                }
            }

            // The run still open after the last element goes through the same repeated-point pass
            // and is appended as is, since ptlist is not reused afterwards.
            if (ptlist.Count > 0)
            {
                // drop repeated points
                for (int i = 1; i < ptlist.Count;)
                {
                    // A removal leaves i where it is, so three or more copies in a row collapse to
                    // one.
                    if (ptlist[i].VirtuallyIdenticalCoord(ptlist[i - 1]))
                    {
                        ptlist.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                plist.Add(ptlist);
            }
            return plist;

        }

        /// <summary>
        /// Default view: valid nodes only, and no arcs when the graphic is deleted.
        /// </summary>
        public override List<List<coord>> Exploded()
        {
            return Exploded(false);
        }

        /// <summary>
        /// Includes deleted nodes, and ignores the graphic's deleted status when taking arcs.
        /// </summary>
        public override List<List<coord>> ExplodedRegardlessOfStatus()
        {
            return Exploded(true);
        }

        /// <summary>
        /// Returns only Cradle runs. A Hotspot or a SimpleArc element closes the current run, and
        /// POLYMIX_POLYLINE or any other type is ignored without closing it. For example,
        /// Cradle(1,2), SimpleArc(2,3,4), Cradle(4,5) gives [[p1,p2],[p4,p5]]. Nodes are read with
        /// coordAtIndex, failing nodes are skipped, and no repeated points are removed.
        /// </summary>
        public override List<List<coord>> ExplodedOnlyTrueLines()
        {
            coord tmp = new coord();
            int index = 0;
            List<List<coord>> tmplist = new List<List<coord>>();
            List<coord> pts = new List<coord>();
            foreach (polymixelement p in pmix.pmelist)
            {
                switch (p.pmtype)
                {
                    case PolymixType.Hotspot:
                    case PolymixType.SimpleArc:
                        if (pts.Count > 0)
                        {
                            List<coord> l1 = new List<coord>(pts.Count);
                            foreach (coord c in pts)
                            {
                                l1.Add(new coord(c.x, c.y, c.z, c.type));
                            }
                            tmplist.Add(l1);
                            pts.Clear();
                        }
                        break;
                    case PolymixType.Cradle:
                        for (index = 0; index < p.nodelist.Count; index++)
                        {
                            if (_store.coordAtIndex(ref tmp, (int)p.nodelist[index]) == false)
                            {
                                continue;
                            }
                            pts.Add(tmp);
                        }
                        break;
                }
            }
            if (pts.Count > 0)
            {
                tmplist.Add(pts);
            }
            return tmplist;
        }


        /// <summary>
        /// Like Exploded(false), but each arc contributes its three raw node points instead of a
        /// densified curve, read with coordAtIndex. No repeated points are removed, so Cradle(1,2)
        /// followed by SimpleArc(2,3,4) gives p1, p2, p2, p3, p4. POLYMIX_POLYLINE elements are
        /// ignored.
        /// </summary>
        public override List<List<coord>> ExplodedSimpleArc()
        {
            coord nc = new coord();
            coord midcrd = new coord();
            coord remcrd = new coord();
            int nodeid = 0;
            List<List<coord>> plist = new List<List<coord>>();
            List<coord> ptlist = new List<coord>();

            foreach (polymixelement p in pmix.pmelist)
            {
                switch (p.pmtype)
                {
                    case PolymixType.Hotspot:
                        if (ptlist.Count > 0)
                        {
                            List<coord> l1 = new List<coord>(ptlist.Count);
                            foreach (coord c in ptlist)
                            {
                                l1.Add(new coord(c.x, c.y, c.z, c.type));
                            }
                            plist.Add(l1);
                            ptlist.Clear();
                        }
                        break;
                    case PolymixType.SimpleArc:
                        if ((GraphicsstatusHelper.IsDeleted(pmix.status) == false) && (p.nodelist.Count == 3))
                        {
                            nc = new coord();
                            midcrd = new coord();
                            remcrd = new coord();

                            nodeid = (int)p.nodelist[0];
                            if (_store.coordAtIndex(ref nc, nodeid) == false) break;

                            nodeid = (int)p.nodelist[1];
                            if (_store.coordAtIndex(ref midcrd, nodeid) == false) break;

                            nodeid = (int)p.nodelist[2];
                            if (_store.coordAtIndex(ref remcrd, nodeid) == false) break;

                            ptlist.Add(nc);
                            ptlist.Add(midcrd);
                            ptlist.Add(remcrd);

                            // Here continue and break both move on to the next element, because
                            // nothing follows the switch in the loop body.
                            continue;
                        }
                        break;
                    case PolymixType.Cradle:
                        nc = new coord();
                        for (int i = 0; i < p.nodelist.Count; i++)
                        {
                            nodeid = p.nodelist[i];
                            if (_store.coordAtIndex(ref nc, nodeid) == false)
                            {
                                continue;
                            }
                            ptlist.Add(nc);
                        }
                        break;
                }
            }

            if (ptlist.Count > 0)
            {
                plist.Add(ptlist);
            }
            return plist;
        }

        /// <summary>
        /// Flattens every Cradle run and every arc of a non-deleted graphic into one list. There is
        /// no Hotspot splitting and no POLYMIX_POLYLINE handling. When halfArcElements is true,
        /// half of arcelementsize is passed to PolyArc.
        /// </summary>
        private List<coord> Explode(bool halfArcElements)
        {
            graphicspolymix gfx = pmix;
            List<coord> ptlist = new List<coord>();
            foreach (polymixelement p in pmix.pmelist)
            {
                switch (p.pmtype)
                {
                    case PolymixType.SimpleArc:
                        if ((GraphicsstatusHelper.IsDeleted(gfx.status) == false) && (p.nodelist.Count == 3))
                        {
                            coord nc = new coord();
                            coord midcrd = new coord();
                            coord remcrd = new coord();
                            int nodeid = (int)p.nodelist[0];

                            if (_store.coordAtIndex(ref nc, nodeid) == false) break;

                            nodeid = (int)p.nodelist[1];
                            if (_store.coordAtIndex(ref midcrd, nodeid) == false) break;

                            nodeid = (int)p.nodelist[2];
                            if (_store.coordAtIndex(ref remcrd, nodeid) == false) break;

                            ArcRecordModel arc = Trigonometry.Arc3PtsToCircular(nc.Parse(), midcrd.Parse(), remcrd.Parse());

                            if (arc.Degenerate)
                            {
                                // we cannot make a simple arc, so just the 3 points....
                                ptlist.Add(nc);
                                ptlist.Add(midcrd);
                                ptlist.Add(remcrd);
                            }
                            else
                            {
                                List<CoordinateModel> Pts = new List<CoordinateModel>();
                                double arcelementsize = Model.Model.Instance.StoreManager.arcelementsize;
                                Trigonometry.PolyArc(arc, ref Pts, (halfArcElements ? arcelementsize / 2.0 : arcelementsize));
                                // The generated points are kept in order when Pts[0] is nearer the
                                // start node than the end node. Otherwise they are added from the
                                // last one back, and that reversed walk stops before index 0, so
                                // Pts[0] is not added.
                                if (Brimeto.Solvarix.Mathematics.SolvarixCogo.Distancexy(nc.Parse(), Pts[0]) < Brimeto.Solvarix.Mathematics.SolvarixCogo.Distancexy(remcrd.Parse(), Pts[0]))
                                {
                                    foreach (CoordinateModel c in Pts)
                                    {
                                        ptlist.Add(c.Parse());
                                    }
                                }
                                else
                                {
                                    for (int IDX = Pts.Count - 1; IDX > 0; IDX--)
                                    {
                                        ptlist.Add(Pts[IDX].Parse());
                                    }
                                }
                            }
                            continue;
                        }
                        break;
                    case PolymixType.Cradle:
                        for (int i = 0; i < p.nodelist.Count; i++)
                        {
                            coord nc = new coord();

                            int nodeid = p.nodelist[i];
                            if (_store.coordAtIndex(ref nc, nodeid) == false)
                            {
                                continue;
                            }
                            ptlist.Add(nc);
                        }
                        break;
                }
            }
            return ptlist;
        }

        /// <summary>
        /// Maps the flattened shape, built with half-size arc elements, to node indices.
        /// Consecutive coincident points are merged first. Each remaining point then reuses the
        /// first entry of _nodes whose stored coordinate coincides with it, or else gets a new free
        /// node. When _nodes is null the result is empty and the store is not changed.
        /// </summary>
        public List<int> Nodesplode()
        {
            List<coord> cList = Explode(true);
            List<int> ret = new List<int>();
            // drop consecutive coincident points
            int idx = 0;
            // RemoveAt keeps idx in place so the new neighbour is compared as well. Points A, A,
            // A, B reduce to A, B.
            while (idx < cList.Count - 1)
            {
                if (SolvarixMath.coincidentxyz(cList[idx].Parse(), cList[idx + 1].Parse()))
                {
                    cList.RemoveAt(idx);
                }
                else
                {
                    idx++;
                }
            }
            coord c = new coord();
            if (_nodes != null)
            {
                foreach (coord co in cList)
                {
                    bool addnode = true;
                    foreach (int value in _nodes)
                    {
                        // After a match, the rest of _nodes is still iterated but skipped, so the
                        // earliest matching node in _nodes wins.
                        if (addnode == false) continue;

                        if (_store.coordAtIndex(ref c, value) == true)
                        {
                            if (SolvarixMath.coincidentxyz(co.Parse(), c.Parse()) == true)
                            {
                                ret.Add(value);
                                addnode = false;
                            }
                        }
                    }
                    if (addnode == true)
                    {
                        // A point with no matching node is added to the store as a free node, and
                        // the index returned by Addfreenode goes into the result.
                        ret.Add(_store.Addfreenode(co, false));
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns all Cradle nodes and the densified arcs of a non-deleted graphic as a single
        /// run. There is no Hotspot case, so nothing is split, and the outer list always holds
        /// exactly one list, which is empty if nothing was found. POLYMIX_POLYLINE elements are
        /// ignored.
        /// </summary>
        public List<List<coord>> DXFExploded()
        {
            coord nc = new coord();
            coord midcrd = new coord();
            coord remcrd = new coord();
            int nodeid = 0;
            List<List<coord>> plist = new List<List<coord>>();
            List<coord> ptlist = new List<coord>();
            // if we are a simple arc, we need the underlying coordinates..
            foreach (polymixelement p in pmix.pmelist)
            {
                switch (p.pmtype)
                {
                    case PolymixType.SimpleArc:
                        if ((GraphicsstatusHelper.IsDeleted(pmix.status) == false) && (p.nodelist.Count == 3))
                        {
                            nc = new coord();
                            midcrd = new coord();
                            remcrd = new coord();

                            nodeid = (int)p.nodelist[0];
                            if (_store.coordAtIndex(ref nc, nodeid) == false) break;

                            nodeid = (int)p.nodelist[1];
                            if (_store.coordAtIndex(ref midcrd, nodeid) == false) break;

                            nodeid = (int)p.nodelist[2];
                            if (_store.coordAtIndex(ref remcrd, nodeid) == false) break;

                            ArcRecordModel arc = Trigonometry.Arc3PtsToCircular(nc.Parse(), midcrd.Parse(), remcrd.Parse());


                            // A degenerate arc adds its three node points as they are.
                            if (arc.Degenerate == true)
                            {
                                ptlist.Add(nc);
                                ptlist.Add(midcrd);
                                ptlist.Add(remcrd);
                                continue;
                            }
                            else
                            {
                                List<CoordinateModel> Pts = new List<CoordinateModel>();
                                Trigonometry.PolyArc(arc, ref Pts, Model.Model.Instance.StoreManager.arcelementsize);
                                // Same direction test as Explode: when the start node is not
                                // nearer to Pts[0] than the end node is, the points are added from
                                // the last one back and Pts[0] is left out.
                                if (Brimeto.Solvarix.Mathematics.SolvarixCogo.Distancexy(nc.Parse(), Pts[0]) < Brimeto.Solvarix.Mathematics.SolvarixCogo.Distancexy(remcrd.Parse(), Pts[0]))
                                {
                                    foreach (CoordinateModel c in Pts)
                                    {
                                        ptlist.Add(c.Parse());
                                    }
                                }
                                else
                                {
                                    for (int IDX = Pts.Count - 1; IDX > 0; IDX--)
                                    {
                                        ptlist.Add(Pts[IDX].Parse());
                                    }
                                }
                                continue;
                            }
                        }
                        break;
                    case PolymixType.Cradle:
                        nc = new coord();
                        for (int i = 0; i < p.nodelist.Count; i++)
                        {
                            nodeid = p.nodelist[i];
                            if (_store.coordAtIndex(ref nc, nodeid) == false)
                            {
                                continue;
                            }
                            ptlist.Add(nc);
                        }
                        break;
                }
            }

            plist.Add(ptlist);
            return plist;
        }
        /// <summary>
        /// Builds the segment list for the graphic. Each Hotspot adds a null entry. Each pair of
        /// valid consecutive Cradle nodes adds a two-point node, and each arc adds a three-point
        /// node with two distances. hasstart and lastnode carry a lone valid node forward, so a gap
        /// of invalid nodes is bridged by a single segment, even across Cradle elements.
        /// </summary>
        public override List<simpleGraphicsNode> GetSimpleLineNodes()
        {
            List<simpleGraphicsNode> tmpSgList = new List<simpleGraphicsNode>();
            coord p1, p2, p3;
            p1 = new coord();
            p2 = new coord();
            p3 = new coord();
            int nodeid = 0;
            bool hasstart = false;
            bool onvalid = false;
            bool todvalid = false;
            coord lastnode = new coord();

            foreach (polymixelement p in pmix.pmelist)
            {
                switch (p.pmtype)
                {
                    case PolymixType.Hotspot:
                        {
                            tmpSgList.Add(null);
                            // A Hotspot drops any remembered node, so bridging never crosses a
                            // Hotspot.
                            hasstart = false;
                        }
                        break;
                    case PolymixType.Cradle:
                        {
                            for (int i = 0; i < p.nodelist.Count - 1; i++)
                            {
                                p1 = new coord();
                                onvalid = _store.coordAtIndexOnlyIfValid(ref p1, (int)p.nodelist[i]);

                                p2 = new coord();
                                todvalid = _store.coordAtIndexOnlyIfValid(ref p2, (int)p.nodelist[i + 1]);

                                // For Cradle nodes A, B, C with only B invalid: at i = 0 only A is
                                // valid, so A is remembered. At i = 1 only C is valid, so the
                                // segment A to C is emitted.
                                if (onvalid && todvalid)
                                {
                                    // A remembered node is first joined to p1, and then the
                                    // ordinary p1 to p2 segment is added.
                                    if (hasstart == true)
                                    {
                                        simpleGraphicsNode s1 = new simpleGraphicsNode(pmix, lastnode, p1);
                                        hasstart = false;
                                        tmpSgList.Add(s1);

                                    }
                                    simpleGraphicsNode sgn = new simpleGraphicsNode(pmix, p1, p2);
                                    tmpSgList.Add(sgn);
                                }
                                else if (onvalid)
                                {
                                    // The first lone valid node is remembered, and a second one
                                    // closes a bridging segment from it. For A, B, C, D with B and
                                    // C invalid, this gives the single segment A to D.
                                    if (hasstart == false)
                                    {
                                        hasstart = true;
                                        lastnode.copyfrom(p1);
                                    }
                                    else
                                    {
                                        simpleGraphicsNode s1 = new simpleGraphicsNode(pmix, lastnode, p1);
                                        hasstart = false;
                                        tmpSgList.Add(s1);
                                    }
                                }
                                else if (todvalid)
                                {
                                    // Same rule, applied to p2 when only the second node of the
                                    // pair is valid.
                                    if (hasstart == false)
                                    {
                                        hasstart = true;
                                        lastnode.copyfrom(p2);
                                    }
                                    else
                                    {
                                        simpleGraphicsNode s1 = new simpleGraphicsNode(pmix, lastnode, p2);
                                        hasstart = false;
                                        tmpSgList.Add(s1);
                                    }
                                }
                            }
                        }
                        break;
                    case PolymixType.SimpleArc:
                        // An arc is dropped when the graphic is deleted, when the element does not
                        // hold three nodes, or when any of its nodes is invalid. Arcs never change
                        // hasstart.
                        if (GraphicsstatusHelper.IsDeleted(pmix.status) == false)
                        {
                            if (p.nodelist.Count == 3)
                            {
                                p1 = new coord();
                                p2 = new coord();
                                p3 = new coord();

                                nodeid = (int)p.nodelist[0];
                                if (_store.coordAtIndexOnlyIfValid(ref p1, nodeid) == false) break;

                                nodeid = (int)p.nodelist[1];
                                if (_store.coordAtIndexOnlyIfValid(ref p2, nodeid) == false) break;

                                nodeid = (int)p.nodelist[2];
                                if (_store.coordAtIndexOnlyIfValid(ref p3, nodeid) == false) break;

                                // d1 and d2 are the Distancexy values from the middle node to the
                                // start node and to the end node.
                                double d1 = SolvarixCogo.Distancexy(p1.Parse(), p2.Parse());
                                double d2 = SolvarixCogo.Distancexy(p3.Parse(), p2.Parse());

                                simpleGraphicsNode sgn1 = new simpleGraphicsNode(pmix, p1, p2, p3, d1, d2);
                                tmpSgList.Add(sgn1);
                            }
                        }
                        break;
                }
            }

            return tmpSgList;
        }
        #region Ramp Route

        /// <summary>
        /// Explodes the nodes.
        /// </summary>
        /// <returns></returns>
        public override List<List<freenode>> ExplodedNodes()
        {
            // Builds runs of free nodes, split at each Hotspot like Exploded(false). Cradle nodes
            // come from GetAnyFreenode and are kept only when not deleted. Arc points are new
            // freenode objects that all carry the arc's first node index, except the end point,
            // which carries the third. Consecutive virtually identical nodes are removed from the
            // final run only.
            coord nc = new coord();
            coord midcrd = new coord();
            coord remcrd = new coord();
            var freeNodes = new List<freenode>();
            var plist = new List<List<freenode>>();
            int nodeid = 0;

            foreach (var p in pmix.pmelist)
            {
                switch (p.pmtype)
                {
                    case PolymixType.Hotspot:
                        if (freeNodes.Count > 0)
                        {
                            var nFreeNodes = new List<freenode>(freeNodes.Count);
                            foreach (var node in freeNodes)
                            {
                                // Each node of the run is copied with the store into a new
                                // freenode before freeNodes is cleared for the next run.
                                nFreeNodes.Add(new freenode(node, _store));
                            }

                            plist.Add(nFreeNodes);
                            freeNodes.Clear();
                        }
                        break;
                    case PolymixType.SimpleArc:
                        if ((GraphicsstatusHelper.IsDeleted(pmix.status) == false) && (p.nodelist.Count == 3))
                        {
                            nc = new coord();
                            midcrd = new coord();
                            remcrd = new coord();

                            nodeid = (int)p.nodelist[0];
                            if (_store.coordAtIndex(ref nc, nodeid) == false)
                            {
                                break;
                            }

                            nodeid = (int)p.nodelist[1];
                            if (_store.coordAtIndex(ref midcrd, nodeid) == false)
                            {
                                break;
                            }

                            nodeid = (int)p.nodelist[2];
                            if (_store.coordAtIndex(ref remcrd, nodeid) == false)
                            {
                                break;
                            }

                            var arc = Trigonometry.Arc3PtsToCircular(nc.Parse(), midcrd.Parse(), remcrd.Parse());


                            if (arc.Degenerate == true)
                            {
                                // A degenerate arc keeps its three nodes, each with its own index.
                                freeNodes.Add(new freenode(nc, p.nodelist[0], _store));
                                freeNodes.Add(new freenode(midcrd, p.nodelist[1], _store));
                                freeNodes.Add(new freenode(remcrd, p.nodelist[2], _store));
                                continue;
                            }

                            List<CoordinateModel> Pts = new List<CoordinateModel>();
                            Trigonometry.PolyArc(arc, ref Pts, Model.Model.Instance.StoreManager.arcelementsize);
                            // make sure we are adding the points in the right direction
                            if ((Pts.Count > 1) && (SolvarixCogo.Distancexy(nc.Parse(), Pts[Pts.Count - 1]) < SolvarixCogo.Distancexy(nc.Parse(), Pts[0])))
                            {
                                Pts.Reverse();
                            }

                            foreach (CoordinateModel c in Pts)
                            {
                                freeNodes.Add(new freenode(c.Parse(), p.nodelist[0], _store));
                            }
                            // The generated points are kept in full here, and the third node is
                            // appended after them.
                            freeNodes.Add(new freenode(remcrd, p.nodelist[2], _store));
                            continue;
                        }
                        break;
                    case PolymixType.Cradle:
                        for (int i = 0; i < p.nodelist.Count; i++)
                        {
                            // A null or deleted free node is skipped without ending the run.
                            freenode freeNode = _store.GetAnyFreenode(p.nodelist[i]);
                            if (freeNode != null)
                            {
                                if (PointsstatusHelper.IsDeleted(freeNode.status) == false)
                                {
                                    freeNodes.Add(freeNode);
                                }
                            }
                        }
                        break;
                }
            }

            if (freeNodes.Count > 0)
            {
                // Each node is compared with the one kept before it. A removal leaves i in place,
                // so longer runs of copies collapse to one.
                for (int i = 1; i < freeNodes.Count;)
                {
                    var a = freeNodes[i - 1].c;
                    var b = freeNodes[i].c;
                    if (b.VirtuallyIdenticalCoord(a))
                    {
                        freeNodes.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
                plist.Add(freeNodes);
            }
            return plist;
        }
        #endregion
        #region Clockwise Calculation
        /// <summary>
        /// Works on the first section only. The polygon starts at the first element's startnode and
        /// takes every Cradle and SimpleArc node, arc middle nodes included, up to the first
        /// Hotspot. Coordinates are read from the given store. A null or empty element list, or
        /// fewer than three valid coordinates, returns true.
        /// </summary>
        public override bool IsClockwise(IStore store)
        {
            bool hotspotReached = false;
            List<int> polygonPoints = new List<int>();
            PolymixType type;
            if (pmix.pmelist != null)
            {
                if (pmix.pmelist.Count > 0)
                {
                    List<polymixelement> pmelist = pmix.pmelist;
                    //Capture node of starting point to represent first node of polygon
                    polygonPoints.Add(pmelist[0].startnode);
                    foreach (polymixelement pme in pmelist)
                    {
                        //Look at the type
                        type = pme.pmtype;
                        switch (type)
                        {
                            case PolymixType.Cradle:
                            case PolymixType.SimpleArc:
                                foreach (var pmen in pme.nodelist)
                                {
                                    // Only a node equal to the one just added is skipped. A first
                                    // element starting at node 1 with nodes 1, 2, 3, followed by
                                    // an arc 3, 4, 5, gives 1, 2, 3, 4, 5.
                                    if (polygonPoints[polygonPoints.Count - 1] != pmen)//Don't add the repeat
                                    {
                                        polygonPoints.Add(pmen);
                                    }
                                }
                                break;
                            case PolymixType.Hotspot:
                                hotspotReached = true;
                                break;
                            default:
                                break;
                        }

                        //Stop at the first hotspot so only this section of the polygon is checked
                        if (hotspotReached)
                            break;
                    }

                    //Retrieve the coords in a CoordinateModel to run through the generic method
                    List<CoordinateModel> tmpList = new List<CoordinateModel>();
                    foreach (int polyNode in polygonPoints)
                    {
                        // Coordinates that fail IsValid are left out, which can drop the count
                        // below three.
                        coord tmpCoord = store.coordAtIndex(polyNode);
                        if (tmpCoord.IsValid())
                        {
                            tmpList.Add(tmpCoord.Parse());
                        }
                    }

                    //Confirm if the polygon has at least 3 points which is the minimum condition needed to determine
                    //clockwise or counter clockwise
                    if (tmpList.Count > 2)
                    {
                        return SolvarixCogo.ClockwiseSense(tmpList);
                    }
                }
            }
            //Defaulted to true since we will not pursue a certain direction
            return true;
        }
        #endregion
        #region Polygon Hotspot Calcs
        /// <summary>
        /// Delegates to geometry.REA_PolygonRelationship and does not read this wrapper's graphic.
        /// </summary>
        public override PolyRelationship GetPolygonRelationship(List<coord> PolygonA, List<coord> PolygonB, double tolerance, List<coord> hotspots)
        {
            return geometry.REA_PolygonRelationship(PolygonA, PolygonB, tolerance, hotspots);
        }
        #endregion
        #region Polygon Node Calcs


        /// <summary>
        /// Finds the positions of sinx and einx in nodes. A node listed once uses its only
        /// position. If either node is listed more than once, the four first and last pairings are
        /// compared by index gap and both outputs are set by the switch below. A missing node gives
        /// -1 from both IndexOf and LastIndexOf, so its output stays -1 either way.
        /// </summary>
        protected void GetBestIndices(List<int> nodes, int sinx, int einx, ref int idxStart, ref int idxEnd)
        {
            idxStart = -1;
            idxEnd = -1;
            // start by looking for start and end nodes
            int sloc = nodes.IndexOf(sinx);
            int eloc = nodes.IndexOf(einx);

            int eend = nodes.LastIndexOf(einx);
            int send = nodes.LastIndexOf(sinx);

            if (sloc == send)
            {
                idxStart = sloc;
            }
            if (eloc == eend)
            {
                idxEnd = eloc;
            }
            // Example: nodes [5,7,9,5] with sinx 5 and einx 9 give sloc 0, send 3 and eloc = eend
            // = 2. The gaps are 2, 2, 1, 1, so pairing 3 wins and the outputs are idxStart 3 and
            // idxEnd 2.
            if ((idxStart < 0) || (idxEnd < 0))
            {
                int distance = 0, tmpdist = 0, bestinx = 0;
                if (sloc < eloc)
                {
                    distance = eloc - sloc;
                }
                else
                {
                    distance = sloc - eloc;
                }
                // bestinx 1 is the first-to-first pairing. A later pairing replaces it only when
                // its gap is strictly smaller, so ties go to the earlier pairing.
                bestinx = 1;

                tmpdist = 0;
                if (sloc < eend)
                {
                    tmpdist = eend - sloc;
                }
                else
                {
                    tmpdist = sloc - eend;
                }
                if (tmpdist < distance)
                {
                    bestinx = 2;
                    distance = tmpdist;
                }
                tmpdist = 0;
                if (send < eloc)
                {
                    tmpdist = eloc - send;
                }
                else
                {
                    tmpdist = send - eloc;
                }
                if (tmpdist < distance)
                {
                    bestinx = 3;
                    distance = tmpdist;
                }
                tmpdist = 0;
                if (send < eend)
                {
                    tmpdist = eend - send;
                }
                else
                {
                    tmpdist = send - eend;
                }
                if (tmpdist < distance)
                {
                    bestinx = 4;
                    distance = tmpdist;
                }
                switch (bestinx)
                {
                    case 2:
                        idxStart = sloc;
                        idxEnd = eend;
                        break;
                    case 3:
                        idxStart = send;
                        idxEnd = eloc;
                        break;
                    case 4:
                        idxStart = sloc;
                        idxEnd = eend;
                        break;
                    default:
                        idxStart = sloc;
                        idxEnd = eloc;
                        break;
                }
            }
        }

        /// <summary>
        /// Comparison for List.Sort that orders bilatnode values by the mean of dist1 and dist2,
        /// ascending. For means 4 and 6 it returns -1.
        /// </summary>
        protected static int compareAverageDistance(bilatnode ca, bilatnode cb)
        {
            double dista = (ca.dist1 + ca.dist2) / 2.0;
            double distb = 0;
            if (dista > (distb = (cb.dist1 + cb.dist2) / 2.0))
            {
                return 1;
            }
            if (dista < distb)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Inserts each node in insertNodes into every element that does not list it yet, between
        /// the pair of neighbouring nodes it belongs to. The search is limited to the stretch from
        /// lssp.StartNodeIndex to lssp.EndNodeIndex. The graphic is always written back to the
        /// store at gfxIndex, and the method always returns true.
        /// </summary>
        public override bool InsertNodeInPolygon(IStore st, int gfxIndex, LineSplitType lssp, List<int> insertNodes)
        {
            // UpdateNodes runs before the copy and again after the edit. pmenodes holds elements
            // built by the polymixelement copy constructor, and pmix.pmelist is only reassigned
            // from it after a node has been placed.
            pmix.UpdateNodes();
            List<polymixelement> pmenodes = new List<polymixelement>();
            foreach (polymixelement pype in pmix.pmelist)
            {
                pmenodes.Add(new polymixelement(pype));
            }
            int idxStart = -1, idxEnd = -1;

            foreach (int n in insertNodes)
            {
                // Both candidate lists belong to the current insert node and are shared by every
                // element it is tried against.
                List<NormalNode> normalslist = new List<NormalNode>();
                List<bilatnode> distancelist = new List<bilatnode>();
                foreach (polymixelement pme in pmenodes)
                {
                    // Elements that already reference the node are left as they are.
                    if (pme.nodelist.Contains(n)) continue;

                    idxStart = -1;
                    idxEnd = -1;
                    // start by looking for start and end nodes
                    GetBestIndices(pme.nodelist, lssp.StartNodeIndex, lssp.EndNodeIndex, ref idxStart, ref idxEnd);
                    // An element that lacks either bounding node is left unchanged.
                    if ((idxStart < 0) || (idxEnd < 0)) continue;

                    // Segments are walked from idxStart towards idxEnd in either direction.
                    // CalculateNormal is asked about each neighbouring pair, and null results are
                    // dropped.
                    if (idxStart < idxEnd)
                    {
                        for (int i = idxStart; i < idxEnd; i++)
                        {
                            NormalNode trysllist = st.CalculateNormal(n, pme.nodelist[i], pme.nodelist[i + 1]);
                            if (trysllist != null)
                            {
                                normalslist.Add(trysllist);
                            }
                        }
                    }
                    else
                    {
                        for (int i = idxStart; i > idxEnd; i--)
                        {
                            NormalNode trysllist = st.CalculateNormal(n, pme.nodelist[i], pme.nodelist[i - 1]);
                            if (trysllist != null)
                            {
                                normalslist.Add(trysllist);
                            }
                        }
                    }
                    // Distances are only computed while no normal has been found for this insert
                    // node.
                    if ((normalslist.Count == 0) && (idxStart >= 0) && (idxEnd >= 0))
                    {
                        if (idxStart < idxEnd)
                        {
                            for (int i = idxStart; i < idxEnd; i++)
                            {
                                bilatnode bls = st.CalculateDistances(n, pme.nodelist[i], pme.nodelist[i + 1]);
                                if (bls != null)
                                {
                                    distancelist.Add(bls);
                                }
                            }
                        }
                        else
                        {
                            for (int i = idxStart; i > idxEnd; i--)
                            {
                                bilatnode bls = st.CalculateDistances(n, pme.nodelist[i], pme.nodelist[i - 1]);
                                if (bls != null)
                                {
                                    distancelist.Add(bls);
                                }
                            }
                        }
                    }
                    if (normalslist.Count > 0)
                    {
                        // The first normal's two base nodes locate the segment again, and n goes
                        // right after the lower of the two positions. In [10,11,12] with bases 11
                        // and 12, in either order, n lands at index 2, giving [10,11,n,12].
                        GetBestIndices(pme.nodelist, normalslist[0].normal.base1, normalslist[0].normal.base2, ref idxStart, ref idxEnd);
                        if (idxStart < idxEnd)
                        {
                            pme.nodelist.Insert(idxStart + 1, n);
                        }
                        else
                        {
                            pme.nodelist.Insert(idxEnd + 1, n);
                        }
                        continue;
                    }
                    if (distancelist.Count > 0)
                    {
                        // After sorting, the pair with the smallest mean distance comes first and
                        // decides where n goes.
                        distancelist.Sort(compareAverageDistance);
                        GetBestIndices(pme.nodelist, distancelist[0].base1, distancelist[0].base2, ref idxStart, ref idxEnd);
                        if (idxStart < idxEnd)
                        {
                            pme.nodelist.Insert(idxStart + 1, n);
                        }
                        else
                        {
                            pme.nodelist.Insert(idxEnd + 1, n);
                        }
                        continue;
                    }
                }
                // pmenodes keeps the insertions for the next insert node in any case. pmix.pmelist
                // is replaced with a new list of the same elements only when this node produced a
                // candidate.
                if ((normalslist.Count > 0) || (distancelist.Count > 0))
                {
                    // at this point the node is connected into the polygon so we can write it back
                    pmix.pmelist = new List<polymixelement>(pmenodes);
                }
            }
            // Node data is refreshed on the edited element list before the graphic is stored at
            // gfxIndex.
            pmix.UpdateNodes();
            st.ReplaceGraphic(pmix, gfxIndex);
            return (true);
        }
        #endregion
    }
}
