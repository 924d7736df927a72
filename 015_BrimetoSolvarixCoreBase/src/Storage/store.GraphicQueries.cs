/*
 * Finds graphics, resections and constructs held by the store, either by distance from a point or
 * by which nodes a graphic uses. The graphic results are positions in WRAP.GFX_GetList, not ids,
 * and each lookup makes one linear pass over that whole list. The public Request_ and REA_ methods
 * are thin wrappers over the private inner_ scans. Resection lookups read WRAP's RESECTION_SET
 * node list, and construct lookups read WRAP.CNST_GetList. GetNearestConstruct returns an object
 * that can be passed straight back to RemoveConstruct.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools.ConstructRec;
using Brimeto.Vce.Geometry;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class store: IStore
    {
        /// <summary>
        /// Fills gfxedgecollector with the list positions of graphics closer than maxdist to c,
        /// ordered with the IncreasingDistanceIndexClass comparer, and returns how many were found.
        /// Passing UNDEFINED as gt matches every graphic type. The collector is cleared first, so a
        /// caller's earlier contents are lost.
        /// </summary>
        private int inner_getallnearest(coord c, ref List<int> gfxedgecollector, double maxdist, GraphicType gt, bool reverseorder)
        {
            var pos = new coord(c);
            var count = 0;
            gfxedgecollector.Clear();
            var irec = new List<DistanceIndexClass>();
            // Starts at -1 so the first increment gives 0. The index is counted over every
            // graphic, including ones the type filter skips, so stored values are true positions
            // in GFX_GetList.
            var index = -1;
            foreach (var gfxloop in WRAP.GFX_GetList)
            {
                index += 1;

                if ((gt == GraphicType.UNDEFINED) || (gfxloop.id == gt))
                {
                    var dist = graphicsFactory.GetGraphicWrapper(gfxloop).getmindist(pos, this, reverseorder);
                    var drec = new DistanceIndexClass(dist, index);
                    // The comparison is strict, so a graphic at exactly maxdist is left out. For
                    // example, with maxdist 2.0, distances 1.5, 2.0 and 0.4 keep only the first
                    // and the third.
                    if (dist < maxdist)
                    {
                        irec.Add(drec);
                        count++;
                    }
                }
            }

            // Sorting happens after the scan and before the copy, so the collector gets indices in
            // comparer order, not list order.
            var dsort = new IncreasingDistanceIndexClass();
            irec.Sort(dsort);

            foreach (var d in irec)
            {
                gfxedgecollector.Add(d.index);
            }

            // count was raised once per added record, so it equals the number of entries now in
            // gfxedgecollector.
            return (count);
        }

        /// <summary>
        /// Collects polyline, polyobject and polymix graphics whose node lists contain both the
        /// start and the end node, in any positions and not necessarily next to each other. With
        /// areasonly set, only closed areas that are valid and visible are kept. Otherwise any
        /// valid and visible graphic of those types is kept.
        /// </summary>
        private List<int> inner_getertcontaining(ReplaceSectionType startend, bool areasonly, bool includecurves)
        {
            var gfxcollector = new List<int>();
            // The counter first holds the start node only for this equality test, and is reset to
            // 0 when the loop starts. Identical start and end nodes, or a negative index, give an
            // empty list.
            var gfxloopcounter = startend.StartNodeIndex;
            if (gfxloopcounter == startend.EndNodeIndex)
            {
                return (gfxcollector);
            }

            if (startend.StartNodeIndex < 0)
            {
                return (gfxcollector);
            }

            if (startend.EndNodeIndex < 0)
            {
                return (gfxcollector);
            }

            for (gfxloopcounter = 0; gfxloopcounter < WRAP.GFX_GetList.Count; ++gfxloopcounter)
            {
                var gfx = WRAP.GFX_GetList[gfxloopcounter];
                // Graphics with two nodes or fewer are never candidates, which rules out simple
                // two-point lines.
                if (gfx.nodes.Count <= 2)
                {
                    continue;
                }

                var foundstart = false;
                var foundend = false;
                foreach (var nodeloop in gfx.nodes)
                {
                    if (nodeloop == startend.StartNodeIndex)
                    {
                        // found
                        foundstart = true;
                    }

                    if (nodeloop == startend.EndNodeIndex)
                    {
                        // found
                        foundend = true;
                    }
                }

                if ((foundstart == false) || (foundend == false))
                {
                    continue;
                }

                // Only polylines, polygon objects and polymixes can be collected; every other type
                // is skipped.
                switch (gfx.id)
                {
                    case GraphicType.PATH:
                    case GraphicType.HOUSE:
                    case GraphicType.BLDPERMIT:
                    case GraphicType.FEE:
                    case GraphicType.FUTUREUTIL:
                    case GraphicType.HOUSEMARK:
                    case GraphicType.MISCELLANEOUS:
                    case GraphicType.BOUNDARY:
                    case GraphicType.FENCE:
                    case GraphicType.HEDGE:
                    case GraphicType.RAILWAY:
                    case GraphicType.ROAD:
                    case GraphicType.TRACK:
                    case GraphicType.RIVER:
                    {
                        continue;
                    }

                    case GraphicType.GraphPolyPolyline:
                    {
                        var plgfx = (graphicspolyline)gfx;
                        // A closed but invalid or hidden polyline fails this test, and it is then
                        // also dropped by the validity check below, so invisible graphics are
                        // never collected.
                        if ((plgfx.IsClosedArea(this)) && (plgfx.validAndVisible))
                        {
                            gfxcollector.Add(gfxloopcounter);
                            continue;
                        }

                        if (areasonly)
                        {
                            continue;
                        }

                        if (plgfx.validAndVisible == false)
                        {
                            continue;
                        }

                        gfxcollector.Add(gfxloopcounter);
                        continue;
                    }
                    case GraphicType.GFX_POLYOBJECT:
                    {
                        // Polyobjects are considered only when includecurves is set, whatever
                        // areasonly says.
                        if (includecurves == false)
                        {
                            continue;
                        }

                        var plgfxc = (graphicspolyobject)gfx;
                        if ((plgfxc.IsClosedArea(this)) && (plgfxc.validAndVisible))
                        {
                            gfxcollector.Add(gfxloopcounter);
                            continue;
                        }

                        if (areasonly)
                        {
                            continue;
                        }

                        if (plgfxc.validAndVisible == false)
                        {
                            continue;
                        }

                        gfxcollector.Add(gfxloopcounter);
                        continue;
                    }
                    case GraphicType.GraphPolyMix:
                    {
                        var plgfxm = (graphicspolymix)gfx;
                        // IsClosedArea is a property here, while the two other branches call a
                        // method with the store.
                        if ((plgfxm.IsClosedArea) && (plgfxm.validAndVisible))
                        {
                            gfxcollector.Add(gfxloopcounter);
                            continue;
                        }

                        if (areasonly)
                        {
                            continue;
                        }

                        if (plgfxm.validAndVisible == false)
                        {
                            continue;
                        }

                        gfxcollector.Add(gfxloopcounter);
                        continue;
                    }

                    default:
                    {
                        continue;
                    }
                }
            }

            return (gfxcollector);
        }

        /// <summary>
        /// Returns the list positions of every graphic with more than two nodes whose node list
        /// contains nodeindex anywhere. A negative nodeindex gives an empty list.
        /// </summary>
        private List<int> inner_getertcontainingnode(int nodeindex)
        {
            var gfxcollector = new List<int>();
            var gfxloopc = nodeindex;
            if (gfxloopc < 0)
            {
                return (gfxcollector);
            }

            for (var gfxloopcounter = 0; gfxloopcounter < WRAP.GFX_GetList.Count; ++gfxloopcounter)
            {
                var gfx = WRAP.GFX_GetList[gfxloopcounter];
                if (gfx.nodes.Count <= 2)
                {
                    continue;
                }

                var found = false;
                foreach (var loopy in gfx.nodes)
                {
                    if (loopy == nodeindex)
                    {
                        // found
                        found = true;
                    }
                }

                if (found == false)
                {
                    continue;
                }

                gfxcollector.Add(gfxloopcounter);
            }

            return (gfxcollector);
        }

        private int inner_getallnearestLINE(coord c, ref List<int> gfxedgecollector, double maxdist)
        {
            // Filters on exactly PARAVER, so the PARAVERPT and PARAVERARC variants are not
            // searched, and passes reverseorder as true to getmindist.
            return (inner_getallnearest(c, ref gfxedgecollector, maxdist, GraphicType.PARAVER, true));
        }

        private int inner_getallnearestBRIMETOLINE(coord c, ref List<int> gfxedgecollector, double maxdist)
        {
            // Same search restricted to exactly HRD graphics, with reverseorder false.
            return (inner_getallnearest(c, ref gfxedgecollector, maxdist, GraphicType.HRD, false));
        }

        public List<int> Request_PolyGraphics_ContainingStartEndNodes(ReplaceSectionType startend, bool areasonly, bool includecurves)
        {
            return (inner_getertcontaining(startend, areasonly, includecurves));
        }

        public List<int> Request_PolyGraphics_ContainingNode(int nodeIndex)
        {
            return (inner_getertcontainingnode(nodeIndex));
        }

        public void diagnostic(string comment)
        {
            try
            {
                // Any exception from opening the file is swallowed, so calling this never throws.
                File.AppendText("diagnostics.txt");
            }
            catch
            {
            }
        }

        private bool GetResectionInformation(bool lastres)
        {
            return (true);
        }

        // The resection lookups below are the store's own.
        private store ResectionsHelper => this;

        /// <summary>
        /// Position in the resection list of the last resection stored for nodeindex, or -1 when
        /// there is none.
        /// </summary>
        private int NodeIndexOfLastResection(int nodeindex)
        {
            // A null list is treated as having no resections.
            List<basenode> resections = WRAP.NODE_GetList(PointType.RESECTION_SET);
            if (resections == null)
            {
                return -1;
            }

            // Scans backwards so that, when several resections share a common_index, the highest
            // position wins. Null entries are skipped rather than compared.
            for (int i = resections.Count - 1; i >= 0; i--)
            {
                if (resections[i] != null && resections[i].common_index == nodeindex)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Returns the last resection stored for nodeindex, or null when there is none.
        /// </summary>
        public resnode FindResectionAtNodeIndex(int nodeindex)
        {
            var nodecnt = ResectionsHelper.NodeIndexOfLastResection(nodeindex);
            if (nodecnt < 0)
            {
                return null;
            }

            // Checks the position again against the count WRAP reports before fetching the data,
            // so an out-of-range read returns null.
            if (nodecnt >= WRAP.NODE_ListCount(PointType.RESECTION_SET))
            {
                return null;
            }

            // The cast assumes that every entry in RESECTION_SET is a resnode.
            return (resnode)WRAP.NODE_GetData(nodecnt, PointType.RESECTION_SET);
        }

        public resnode GetLastResection()
        {
            GetResectionInformation(true);
            return null;
        }

        public int GetLastResectionIndex()
        {
            GetResectionInformation(true);
            return -1;
        }

        /// <summary>
        /// Returns the construct nearest to c, or null when the list is empty or holds only null
        /// entries. Because the comparison is strict, the first of several equally near constructs
        /// is kept.
        /// </summary>
        public object GetNearestConstruct(coord c)
        {
            ConstructRec con = null;
            // Starting at MaxValue lets any finite distance replace it. A construct whose distance
            // is MaxValue or NaN is never chosen.
            var best = double.MaxValue;
            foreach (var cn in WRAP.CNST_GetList)
            {
                if (cn != null)
                {
                    var d = cn.DistanceFromConstruct(this, c);
                    if (d < best)
                    {
                        best = d;
                        con = cn;
                    }
                }
            }

            return con;
        }

        /// <summary>
        /// Finds valid, visible line-type graphics that join the two nodes. When testGfxIndex is 0
        /// or more, the result is either every match (if that index is among them) or an empty
        /// list. Any exception is logged at SOFT level and an empty list is returned, so callers
        /// never see a throw.
        /// </summary>
        public List<int> REA_FindCommonLineGraphics(int startNodeIndex, int endNodeIndex, int testGfxIndex)
        {
            try
            {
                // note this CAN return multiple elements in the list
                var res = inner_findcommonlinegfx(startNodeIndex, endNodeIndex, true, false, false, false, false, false, false);

                if (testGfxIndex < 0)
                {
                    return res;
                }

                if (res.Contains(testGfxIndex) == false)
                {
                    return new List<int>();
                }

                return res;
            }
            catch (Exception localException)
            {
                diagnostics.CommonDiagnostics(
                    localException,
                    "FindCommonLineGraphics",
                    DiagnosticsLevel.SOFT);
                return new List<int>();
            }
        }

        /// <summary>
        /// Each boolean flag enables one family of graphic types. A graphic qualifies when it is
        /// valid, visible and links ni and nj, either as two neighbouring nodes in either direction
        /// or as its first and last nodes.
        /// </summary>
        private List<int> inner_findcommonlinegfx(int ni, int nj, bool linesonly, bool meas, bool hrd, bool paves, bool symb, bool paver, bool parah)
        {
            // get candidate linear graphics first
            var gfxcollector = new List<int>();
            for (var i = 0; i < WRAP.GFX_GetList.Count; ++i)
            {
	            // Types not named in the switch below leave this false and are skipped, as are
	            // UNDEFINED and the fixed-position symbol types.
	            var tt = false;
                var gfx = WRAP.GFX_GetList[i];
                switch (gfx.id)
                {
                    case GraphicType.UNDEFINED:
                    {
                        tt = false;
                        break;
                    }

                    case GraphicType.PATH:
                    case GraphicType.HOUSE:
                    case GraphicType.BLDPERMIT:
                    case GraphicType.FEE:
                    case GraphicType.FUTUREUTIL:
                    case GraphicType.HOUSEMARK:
                    case GraphicType.MISCELLANEOUS:
                    case GraphicType.GraphPolyPolyline:
                    case GraphicType.BOUNDARY:
                    case GraphicType.FENCE:
                    case GraphicType.HEDGE:
                    case GraphicType.GFX_POLYOBJECT:
                    case GraphicType.DITCH:
                    case GraphicType.WALL:
                    case GraphicType.RAILWAY:
                    case GraphicType.ROAD:
                    case GraphicType.TRACK:
                    case GraphicType.RIVER:
                    case GraphicType.GraphPolyMix:
                    {
                        tt = linesonly;
                        break;
                    }
                    case GraphicType.DMEAS:
                    case GraphicType.HMEAS:
                    case GraphicType.VMEAS:
                    case GraphicType.DMEASPT:
                    case GraphicType.HMEASPT:
                    {
                        tt = meas;
                        break;
                    }

                    case GraphicType.PAVE:
                    case GraphicType.CURB:
                    case GraphicType.CENTER:
                    case GraphicType.PAINT:
                    {
                        tt = paves;
                        break;
                    }

                    case GraphicType.HRD:
                    case GraphicType.HRDPT:
                    case GraphicType.HRDARC:
                    {
                        tt = hrd;
                        break;
                    }

                    case GraphicType.UTILITYPOLE:
                    case GraphicType.TEXTDEVICE:
                    {
                        tt = symb;
                        break;
                    }

                    case GraphicType.FIXEDPOSN:
                    case GraphicType.MANHOLE:
                    case GraphicType.CATCHBASIN:
                    case GraphicType.TEE:
                    {
                        tt = false;
                        break;
                    }

                    case GraphicType.PARAVER:
                    case GraphicType.PARAVERPT:
                    case GraphicType.PARAVERARC:
                    {
                        tt = paver;
                        break;
                    }

                    case GraphicType.PARAHOR:
                    case GraphicType.PARAHORPT:
                    case GraphicType.PARAHORARC:
                    case GraphicType.PARAHOREXT:
                    {
                        tt = parah;
                        break;
                    }
                }
                
                if (tt == false)
                {
                    continue;
                }
                
                var addit = false;
                if (gfx.validAndVisible == false)
                {
                    continue;
                }

                // establish links to get logical path through...
                for (var ii = 1; ii < gfx.nodes.Count; ++ii)
                {
                    if ((addit == false) && (gfx.nodes[ii - 1] == ni) && (gfx.nodes[ii] == nj))
                    {
                        addit = true;
                    }

                    if ((addit == false) && (gfx.nodes[ii - 1] == nj) && (gfx.nodes[ii] == ni))
                    {
                        addit = true;
                    }
                }

                if (addit == false)
                {
                    // Also accepts the graphic when the pair spans its ends, which covers the
                    // closing side of a ring. With nodes [5, 8, 9], ni = 5 and nj = 9 have no
                    // neighbouring pair, but the first node is 5 and the last is 9, so the graphic
                    // is added.
                    var llrf = gfx.nodes.Count - 1;
                    switch (gfx.nodes[0])
                    {
                        case var expression when (gfx.nodes[0] == ni) && (gfx.nodes[llrf] == nj):
                            addit = true;
                            break;
                        case var _ when (gfx.nodes[0] == nj) && (gfx.nodes[llrf] == ni):
                            addit = true;
                            break;
                    }
                }

                if (addit == false)
                {
                    continue;
                }

                gfxcollector.Add(i);
            }

            return (gfxcollector);
        }
        
        public void RemoveConstruct(object conrem)
        {
            // Casts to ConstructRec, so passing any other type throws InvalidCastException. A
            // value returned by GetNearestConstruct can be passed in directly.
            WRAP.CNST_RemoveRecord((ConstructRec)conrem);
        }
    }
}
