/*
 * Turns stored graphics (lists of node indices resolved to coordinates through IFace.Store) into
 * closed regions and joined polylines, and derives area, perimeter, centroid, heights, islands and
 * intersections from them. AddGraphic converts each graphic into line segments that are fed into
 * the shared Regions builder. Build or Build_ADE then sets noPoly, which GetArea, GetPerimeter,
 * GetCentroid and GetAverageHeight consult, so a build call must come before those measurements.
 * The _ADE variants check Regions.abort around each step and return false, null or an empty result
 * once it is set. IntersectPolygons_ADE builds two helper instances, tags their boundaries and
 * islands, and rebuilds everything in this instance's Regions to choose which pieces to return.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Vce.Geometry;
using Brimeto.Vce.Geometry.PolySeg;
using Brimeto.Vce.Geometry.PolySeg.Node;
using Brimeto.Vce.Geometry.Region;
using Brimeto.Solvarix.Storage.Core.Types;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Core.Base
{
    /// <summary>
    /// Provides an entry point for VCE geometry functions on coordinates.
    /// Manages a list of regions, and polygon types that are the combination
    /// of those regions.
    /// </summary>

    public partial class VceGeometrie : IDisposable
    {
        /// <summary>
        /// Source of the store (graphics and coordinates) and of the rounding settings used by
        /// RoundPoint3D.
        /// </summary>
        private ISolvarix IFace;
        private IGraphicsFactory graphicsFactory;
        /// <summary>
        /// Polygon count returned by the last Build or Build_ADE; it stays zero until a build runs,
        /// and the measurement methods treat values below one as "nothing built".
        /// </summary>
        private int noPoly;
        /// <summary>
        /// Each graphic's own outline, filled by AddGraphic when keepAdded is true; GetIslands uses
        /// these outlines to drop top-level regions that overlap them.
        /// </summary>
        private List<PolySeg> addedPolySegs = new List<PolySeg>();
        /// <summary>
        /// Public and shared by every build call on this instance, so callers can add polysegs or
        /// read regions directly; the abort flag is read after each ADE step.
        /// </summary>
        public RegionBuilder Regions = new RegionBuilder();
        private double CPAreaTolerance = 1.0e-4;

        public VceGeometrie(ISolvarix iface)
        {
            IFace = iface;
            graphicsFactory = DependencyManager.Get<IGraphicsFactory>();
        }

        /// <summary>
        /// Returns the live list itself, so changes made by a caller are seen by GetIslands.
        /// </summary>
        public List<PolySeg> AddedPolySegs { get { return addedPolySegs; } }

        /// <summary>
        /// Appends the graphic's outline, node to node, to polySeg; with keepAdded the graphic's
        /// own outline is also kept in AddedPolySegs. Invalid or missing graphics add nothing.
        /// </summary>
        private void AddGraphic(int graphicIndex, PolySeg polySeg, bool keepAdded)
        {
            Brimeto.Solvarix.Core.Model.Storage.graphics graphic = IFace.Store.GFX_GetData(graphicIndex);
            if (graphic == null || !graphic.valid)
            {
                return;
            }

            PolySeg own = new PolySeg();
            // Consecutive nodes become lines: nodes a, b, c give a-b and b-c, and a single node
            // gives none; no closing line from the last node back to the first is added.
            Point3D last = default;
            bool first = true;
            foreach (int nodeIndex in graphic.nodes)
            {
                coord c = IFace.Store.coordAtIndex(nodeIndex);
                Point3D point = new Point3D(c.x, c.y, c.z);
                if (!first)
                {
                    // Separate Line instances go to the private outline and to the caller's path,
                    // so the two PolySegs share no nodes.
                    own.Add(new Line(last, point));
                    polySeg.Add(new Line(last, point));
                }
                last = point;
                first = false;
            }

            if (keepAdded)
            {
                addedPolySegs.Add(own);
            }
        }

        /// <summary>
        /// As AddGraphic, for the ADE build; nothing is added once the region build was aborted.
        /// </summary>
        private void AddADEGraphic(int graphicIndex, PolySeg polySeg, bool keepAdded)
        {
            if (Regions.abort)
            {
                return;
            }
            AddGraphic(graphicIndex, polySeg, keepAdded);
        }

        /// <summary>
        /// True when the two boxes overlap in plan.
        /// </summary>
        private bool OverLapsAddedPolygonSegments(Limits3D added, Limits3D box)
        {
            // Comparisons are inclusive, so boxes that only touch count as overlapping (X 0..5 and
            // X 5..9 overlap), and Z is ignored.
            return added.Min.X <= box.Max.X && box.Min.X <= added.Max.X
                && added.Min.Y <= box.Max.Y && box.Min.Y <= added.Max.Y;
        }

        /// <summary>
        /// Build polygons out of an array of "polygon lists"
        /// </summary>
        /// <param name="graphicsList"></param>
        /// <returns></returns>
        public bool BuildPolygons(List<int> graphicsList)
        {
            // Passes keepAdded as true, so every outline is also recorded in AddedPolySegs for
            // GetIslands.
            return BuildPolygons(graphicsList, true);
        }

        /// <summary>
        /// Both branches add and build the same way; the only difference is the result: an open
        /// combined path returns true whatever Build counts, while a closed one returns true only
        /// when at least one polygon was built.
        /// </summary>
        private bool BuildPolygons(List<int> graphicsList, bool returnTrueIfPolygonsAdded)
        {
            // combine the list of graphic segnment numbers into an PolySeg (1 big line/shape)
            // since Vce lines are closed and polys have no holes we need to complete syntesize
            // our big line (i.e. connect up the joins as one long path).

            PolySeg fullPolySeg = new PolySeg();

            foreach (int graphic in graphicsList)
            {
                // Negative indices are skipped, so they can mark unused slots in the list.
                if (graphic >= 0)
                {
                    AddGraphic(graphic, fullPolySeg, returnTrueIfPolygonsAdded);
                }
            }

            bool isClosed = fullPolySeg.IsClosed;
            if (isClosed == false)
            {
                Regions.Add(fullPolySeg);
                noPoly = Regions.Build();
                return true;
            }
            Regions.Add(fullPolySeg);

            noPoly = Regions.Build();

            return noPoly > 0;
        }

        /// <summary>
        /// Same flow as BuildPolygons, but using the ADE build, and an abort flag set by Build_ADE
        /// turns either branch into false.
        /// </summary>
        private bool BuildADEPolygons(List<int> graphicsList, bool returnTrueIfPolygonsAdded)
        {
            // combine the list of graphic segnment numbers into an PolySeg (1 big line/shape)
            // since Vce lines are closed and polys have no holes we need to complete syntesize
            // our big line (i.e. connect up the joins as one long path).

            PolySeg fullPolySeg = new PolySeg();

            foreach (int graphic in graphicsList)
            {
                if (graphic >= 0)
                {
                    AddADEGraphic(graphic, fullPolySeg, returnTrueIfPolygonsAdded);
                }
            }

            bool isClosed = fullPolySeg.IsClosed;
            if (isClosed == false)
            {
                Regions.Add(fullPolySeg);

                noPoly = Regions.Build_ADE();
                // Checked after the build because Build_ADE itself can raise the abort flag.
                if (Regions.abort)
                {
                    //abort duplicate polylines cause hang
                    return false;
                }

                return true;
            }

            Regions.Add(fullPolySeg);

            noPoly = Regions.Build_ADE();
            if (Regions.abort)
            {
                return false;
            }

            return noPoly > 0;
        }

        /// <summary>
        /// Writes two tags into the first two attribute slots: a boundary (isRegion false) gets [0,
        /// id] and an island gets [id, 0]. Missing slots are appended and any later slots are left
        /// alone, so an empty list for a boundary with id 3 becomes [0, 3].
        /// </summary>
        private void SetStrandAttributes(PolySeg polyseg, uint id, bool isRegion)
        {
            if (isRegion == false)
            {
                if (polyseg.UserDefinedAttributes.Count > 0)
                {
                    polyseg.UserDefinedAttributes[0] = 0;
                }
                else
                {
                    polyseg.UserDefinedAttributes.Add(0);
                }

                if (polyseg.UserDefinedAttributes.Count > 1)
                {
                    polyseg.UserDefinedAttributes[1] = id;
                    return;
                }
                polyseg.UserDefinedAttributes.Add(id);
                return;
            }
            if (polyseg.UserDefinedAttributes.Count > 0)
            {
                polyseg.UserDefinedAttributes[0] = id;
            }
            else
            {
                polyseg.UserDefinedAttributes.Add(id);
            }

            if (polyseg.UserDefinedAttributes.Count > 1)
            {
                polyseg.UserDefinedAttributes[1] = 0;
                return;
            }
            polyseg.UserDefinedAttributes.Add(0);
        }

        /// <summary>
        /// Builds each index list in its own helper instance, then adds every resulting boundary
        /// and reversed island, tagged by SetStrandAttributes, to this instance's Regions and
        /// rebuilds. It returns the point lists of rebuilt pieces whose second tag is zero, whose
        /// interior point lies On an original boundary, and which no island reports as On.
        /// </summary>
        public List<List<coord>> IntersectPolygons_ADE(ISolvarix iface, List<int> firstList, List<int> secondList)
        {
            List<List<coord>> polygons = new List<List<coord>>();
            // Returned whenever an abort is seen; the normal result list is returned for the
            // "fewer than two polysegs" case, so both outcomes are empty lists.
            List<List<coord>> emptyList = new List<List<coord>>(0);

            List<PolySeg> processedSegs = new List<PolySeg>();
            List<PolySeg> addedSegs = new List<PolySeg>();
            // Separate instances keep each list's regions apart and let each build's abort be
            // checked on its own, before anything reaches this instance.
            VceGeometrie vceGeometrie = new VceGeometrie(iface);
            vceGeometrie.BuildADEPolygons(firstList, false);

            if (vceGeometrie.Regions.abort)
            {
                return emptyList;
            }
            VceGeometrie vceGeometrie2 = new VceGeometrie(iface);
            vceGeometrie2.BuildADEPolygons(secondList, false);
            if (vceGeometrie2.Regions.abort)
            {
                return emptyList;
            }

            // One counter spans both helpers and is incremented before use, so ids start at 1, are
            // unique, and never equal the 0 used as filler by SetStrandAttributes.
            uint asIndex = 0;
            foreach (Region region in vceGeometrie.Regions.Regions())
            {
                if (Regions.abort)
                {
                    return emptyList;
                }

                asIndex++;
                PolySeg polySeg = region.AreaPolyseg();
                SetStrandAttributes(polySeg, asIndex, false);
                Regions.Add(polySeg);
                // Boundaries are remembered as the containment tests for the pieces built later.
                processedSegs.Add(polySeg);
                foreach (Region childRegion in region.ChildRegions())
                {
                    asIndex++;
                    PolySeg polygonIsland = childRegion.AreaPolyseg();
                    polygonIsland.Reverse();
                    SetStrandAttributes(polygonIsland, asIndex, true);
                    Regions.Add(polygonIsland);
                    // Islands are remembered as exclusion tests: a piece whose interior point one
                    // of them reports as On is dropped.
                    addedSegs.Add(polygonIsland);
                }
            }
            foreach (Region region in vceGeometrie2.Regions.Regions())
            {
                if (Regions.abort)
                {
                    return emptyList;
                }

                asIndex++;
                PolySeg polySeg = region.AreaPolyseg();
                SetStrandAttributes(polySeg, asIndex, false);
                Regions.Add(polySeg);
                processedSegs.Add(polySeg);
                foreach (Region childRegion in region.ChildRegions())
                {
                    asIndex++;
                    PolySeg polygonIsland = childRegion.AreaPolyseg();
                    polygonIsland.Reverse();
                    SetStrandAttributes(polygonIsland, asIndex, true);
                    Regions.Add(polygonIsland);
                    addedSegs.Add(polygonIsland);
                }
            }
            // Counts every polyseg ever added to this Regions, including any added before this
            // call; below two there is nothing to combine.
            if (Regions.GetOriginalPolysegs.Count < 2)
            {
                return polygons;
            }

            // Rebuilds from everything added to this instance, including anything already present
            // before the call.
            noPoly = Regions.Build();

            // Get only the segs that we have concluded are fine to be pushed back up.
            List<PolySeg> validOriginalSegs = new List<PolySeg>();
            foreach (Region region in Regions.Regions())
            {
                if (Regions.abort)
                {
                    return emptyList;
                }

                PolySeg seg = region.AreaPolyseg();
                // Index 1 is read directly, so every rebuilt piece must carry at least two
                // attributes; zero in slot 1 matches the island tagging from SetStrandAttributes.
                if (seg.UserDefinedAttributes[1] == 0)
                {
                    validOriginalSegs.Add(seg);
                }
            }

            List<PolySeg> containedInOriginal = new List<PolySeg>();
            foreach (PolySeg validSeg in validOriginalSegs)
            {
                if (Regions.abort)
                {
                    return emptyList;
                }

                // One interior point stands in for the whole piece in the containment tests below.
                Point3D p = GetPointInsideShape(validSeg);
                foreach (PolySeg original in processedSegs)
                {
                    if (original.PointInPolyseg(p) == Side.On)
                    {
                        // A point that is On several boundaries would otherwise add the same piece
                        // more than once.
                        if (!containedInOriginal.Contains(validSeg))
                        {
                            containedInOriginal.Add(validSeg);
                        }
                    }
                }
            }
            List<PolySeg> containedInNotOriginal = new List<PolySeg>();
            // With no islands, or nothing contained in a boundary, the island test has nothing to
            // do, so every contained piece is kept.
            if (addedSegs.Count > 0 && containedInOriginal.Count > 0)
            {
                foreach (PolySeg validSeg in containedInOriginal)
                {
                    if (Regions.abort)
                    {
                        return emptyList;
                    }

                    Point3D p = GetPointInsideShape(validSeg);
                    bool insideIsland = false;
                    foreach (PolySeg original in addedSegs)
                    {
                        // A piece is kept only when no island reports its point as On.
                        if (original.PointInPolyseg(p) == Side.On)
                        {
                            insideIsland = true;
                        }
                    }
                    if (!insideIsland && !containedInNotOriginal.Contains(validSeg))
                    {
                        containedInNotOriginal.Add(validSeg);
                    }
                }
            }
            else
            {
                // No need to do the checks
                containedInNotOriginal.AddRange(containedInOriginal);
            }

            // At this point we have eliminated all the seg allowed to be added.
            // Rebuild from the valid texts.
            foreach (PolySeg validSeg in containedInNotOriginal)
            {
                // Each kept piece becomes the start points of its nodes, as produced by
                // GetPointList.
                polygons.Add(GetPointList(validSeg));
            }
            return polygons;
        }

        /// <summary>
        /// Uses only the interior-point output of PolySeg.Area; the first ref value, which
        /// GetCentroid treats as the area, is discarded.
        /// </summary>
        private Point3D GetPointInsideShape(PolySeg currentSeg)
        {
            double offsetHeight = 0;
            Point3D pointInside = default(Point3D);
            Side sideOfInside = default(Side);

            currentSeg.Area(ref offsetHeight, ref pointInside, ref sideOfInside);

            return pointInside;
        }

        // This returns the islands of polysegs
        public List<Region> GetIslands()
        {
            // Starts from every top-level region, removes those that overlap any added outline,
            // and then appends every nested child at nesting level 2. If AddedPolySegs is empty,
            // as after MergePolygons, no top-level region is removed.
            List<Region> islands = new List<Region>(Regions.Regions());
            // The loop walks its own array of regions, so removing entries from islands does not
            // disturb the iteration.
            Region[] regions = Regions.Regions().ToArray();
            for (int i = 0; i < regions.Length; i++)
            {
                Region region = regions[i];
                Limits3D boundingBox = region.AreaPolyseg().BoundingBox;
                foreach (PolySeg seg in AddedPolySegs)
                {
                    if (OverLapsAddedPolygonSegments(seg.BoundingBox, boundingBox))
                    {
                        islands.Remove(region);
                        // One overlapping outline is enough to remove the region.
                        break;
                    }
                }
            }
            foreach (Region region in Regions.Regions())
            {
                // Copies the children before iterating them.
                foreach (Region childRegion in region.ChildRegions().ToList())
                {
                    if (childRegion.NestingLevel == 2)
                    {
                        islands.Add(childRegion);
                    }
                }
            }
            return islands;
        }

        /// <summary>
        /// Returns coord.Invalid when nothing was built. Otherwise it averages each region's
        /// interior point from PolySeg.Area for X and Y and GetAverageHeight for Z, giving every
        /// region equal weight regardless of size. For example, points (0,0) and (4,2) with heights
        /// 10 and 20 give (2, 1, 15).
        /// </summary>
        public coord GetCentroid()
        {
	        Point3D averageOffset = default(Point3D);
	        Side		side = default(Side);
	        coord	tmpCentroid = new coord();
            coord Centroid = coord.Invalid;

            // The return inside the body means this loop runs at most once; noPoly only decides
            // whether it runs.
            for (int reg = 0; reg < noPoly; reg++)
            {
                tmpCentroid = coord.Zero;

                foreach (Brimeto.Vce.Geometry.Region.Region pCurRegion in Regions.Regions())
                {
                    PolySeg poly = pCurRegion.AreaPolyseg();
                    double dArea = 0.0;

                    poly.Area(ref dArea, ref averageOffset, ref side);

                    tmpCentroid.z += GetAverageHeight(pCurRegion);
                    tmpCentroid.y += averageOffset.Y;
                    Centroid = tmpCentroid;
                    tmpCentroid.x += averageOffset.X;
                }

                tmpCentroid.x = tmpCentroid.x / Regions.Regions().Count;
                tmpCentroid.z = tmpCentroid.z / Regions.Regions().Count;
                tmpCentroid.y = tmpCentroid.y / Regions.Regions().Count;
                return tmpCentroid;
            }
            return Centroid;
        }

        /// <summary>
        /// Averages the nonzero, non-NaN L values of the region's deduplicated points, so L values
        /// 0, 10, NaN and 20 give 15. It returns 0 when nothing was built or no point qualifies.
        /// </summary>
        public double GetAverageHeight(Region region)
        {
	        int         noPoints = 0;
	        double      cumHeight = 0;

            if (noPoly < 1)
                return 0;
            foreach (coord c in GetPointList(region))
            {
                if (!double.IsNaN(c.L) && c.L != 0)
                {
                    cumHeight += c.L;
                    noPoints++;
                }
            }
            if (noPoints > 0)
                return cumHeight / noPoints;
            return 0;
        }

        /// <summary>
        /// Recursively sums the outline lengths of all descendants, not just the direct children.
        /// </summary>
        private double ChildLength(Region region)
        {
            double length = 0;
            if (region.ChildRegions().Count > 0)
            {
                foreach (Region childRegion in region.ChildRegions())
                {
                    PolySeg childPolyseg = childRegion.AreaPolyseg();
                    length += childPolyseg.Length();
                    length += ChildLength(childRegion);
                }
            }
            return length;
        }

        /// <summary>
        /// Before any build, it sums the lengths of the raw added polysegs, open ones included.
        /// After a build, it sums each top-level outline plus every nested child outline.
        /// </summary>
        public double GetPerimeter()
        {
            double perimeter = 0.0;

            if (noPoly < 1)
            {
                foreach (PolySeg seg in Regions.GetOriginalPolysegs)
                    perimeter += seg.Length();
                return perimeter;
            }
            foreach (Region pCurRegion in Regions.Regions())
	        {
                PolySeg poly = pCurRegion.AreaPolyseg();
                perimeter += poly.Length();
                perimeter += ChildLength(pCurRegion);
            }
            return perimeter;
        }

        public double GetArea()
        {
	        double tmpArea = 0.0;

	        // Returns 0 before any build.
	        if (noPoly < 1)
	        {
		        return tmpArea;
	        }

	        foreach (Brimeto.Vce.Geometry.Region.Region pCurRegion in Regions.Regions())
	        {
		        // TotalArea is summed over top-level regions only; their children are not visited
		        // here.
		        tmpArea += (pCurRegion.TotalArea());
	        }
	        return tmpArea;
        }

        /// <summary>
        /// No resources are held, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        public ReadOnlyCollection<Region> MergePolygons(List<int> graphicsList)
        {
            // Builds with keepAdded false, so outlines are not recorded in AddedPolySegs, and the
            // build result is ignored; only the region count decides.
            bool returnValue = BuildPolygons(graphicsList, false);

            if (Regions.Regions().Count > 0)
                return Region.Regions_Union(Regions.Regions().ToList());
            return null;
        }

        public ReadOnlyCollection<Region> MergePolySegments(PolySeg polySegments)
        {
            // Adds to whatever this Regions already holds, so earlier builds on this instance also
            // take part in the union.
            Regions.Add(polySegments);

            // build the regions.
            noPoly = Regions.Build();

            if (Regions.Regions().Count > 0)
            {
                return Region.Regions_Union(Regions.Regions().ToList());
            }
            return null;
        }

        public double getsecs(int start, int end)
        {
            // Converting start to double makes the subtraction double arithmetic, so it cannot
            // overflow int; start 1500 and end 4000 give 2.5.
            double st = start;
            return (end - st) / 1000.0;
        }

        public ReadOnlyCollection<Region> MergePolySegments_ADE(PolySeg polySegments)
        {
            // The result of Add_ADE is ignored; only the abort flag stops the method.
            bool success = Regions.Add_ADE(polySegments);
            if (Regions.abort)
            {
                return null;
            }

            noPoly = Regions.Build_ADE();
            if (Regions.abort)
            {
                return null;
            }

            if (Regions.Regions().Count > 0)
            {
                return Region.Regions_Union(Regions.Regions().ToList());
            }
            return null;
        }

        /// <summary>
        /// Converts each node into a polymixelement of store node indices obtained from
        /// EnsureNodeExists. An arc keeps start, radius point and end; a line keeps start and end;
        /// any other node type is skipped. Shared endpoints are requested again for each segment.
        /// </summary>
        public List<polymixelement> GetLineSegments(PolySeg segment, IStore st)
        {
            List<polymixelement> returnValue = new List<polymixelement>();
            polymixelement currentPolyturn = null;
            // Placeholder indices that each case overwrites before they are used.
            int start = -2;
            int end = -3;
            int mid = -4;

            foreach (Node node in segment.Nodes())
            {
                switch (node.Type)
                {
                    case Brimeto.Vce.Geometry.PolySeg.Node.Type.ARC:
                        {
                            Arc arc = (Arc)node;
                            start = st.EnsureNodeExists(new coord(arc.Point.X, arc.Point.Y, arc.Point.Z));// Needs improving...
                            mid = st.EnsureNodeExists(new coord(arc.RadiusPoint.X, arc.RadiusPoint.Y, arc.RadiusPoint.Z));// Needs improving...
                            end = st.EnsureNodeExists(new coord(arc.EndPoint.X, arc.EndPoint.Y, arc.EndPoint.Z));// Needs improving...
                            currentPolyturn = new polymixelement(PolymixType.Arc, new List<int>() { start, mid, end });
                            returnValue.Add(currentPolyturn);

                            break;
                        }
                    case Brimeto.Vce.Geometry.PolySeg.Node.Type.LINE:
                        {
                            Line line = (Line)node;
                            start = st.EnsureNodeExists(new coord(line.Point.X, line.Point.Y, line.Point.Z));// Needs improving...
                            end = st.EnsureNodeExists(new coord(line.EndPoint.X, line.EndPoint.Y, line.EndPoint.Z));// Needs improving...
                            currentPolyturn = new polymixelement(PolymixType.line, new List<int>() { start, end });
                            returnValue.Add(currentPolyturn);
                        }
                        break;
                    default:
                        break;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Concatenates the elements of each area segment of the region, in the order the region
        /// yields them.
        /// </summary>
        public List<polymixelement> GetLineSegments(Brimeto.Vce.Geometry.Region.Region region, IStore st)
        {
            List<polymixelement> polyMixElements = new List<polymixelement>();
            foreach (PolySeg seg in region.AreaPolysegSegments())
            {
                List<polymixelement> mix = GetLineSegments(seg, st);
                polyMixElements.AddRange(mix);
            }
            return polyMixElements;
        }

        /// <summary>
        /// Only each node's start point is taken, so the end point of the last node is not
        /// included.
        /// </summary>
        public List<coord> GetPointList(PolySeg polySeg)
        {
            List<coord> returnValue = new List<coord>();

            foreach (Node node in polySeg.Nodes())
            {
                returnValue.Add(new coord(node.Point.X, node.Point.Y, node.Point.Z));
            }
            return returnValue;
        }

        /// <summary>
        /// Merges the points of all area segments, dropping a point only when it is identical to
        /// the one just added. A segment ending where the next begins therefore yields a single
        /// point, but repeats that are not adjacent are kept.
        /// </summary>
        public List<coord> GetPointList(Brimeto.Vce.Geometry.Region.Region region)
        {
            List<coord> returnValue = new List<coord>();
            foreach (PolySeg seg in region.AreaPolysegSegments())
            {
                foreach (coord node in GetPointList(seg))
                {
                    switch (returnValue.Count)
                    {
                        case 0:
                            returnValue.Add(node);
                            break;
                        default:
                            if (!(returnValue[returnValue.Count - 1].IdenticalCoord(node)))
                                returnValue.Add(node);
                            break;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// The first graphic that gives a nonzero length is cloned as the start, and each later one
        /// is joined onto it; the result is null as soon as any Join fails. Outlines are also
        /// stored in AddedPolySegs. Invalid or empty graphics leave the length at zero, so the next
        /// graphic becomes the start.
        /// </summary>
        public PolySeg MergePolyLines(List<int> graphicsList)
        {
            PolySeg joinedPolySeg;
            PolySeg fullPolySeg = new PolySeg();
            foreach (int graphic in graphicsList)
            {
                if (graphic >= 0)
                {
                    joinedPolySeg = new PolySeg();

                    AddGraphic(graphic, joinedPolySeg, true);

                    if (fullPolySeg.Length() == 0)
                    {
                        fullPolySeg = (PolySeg)joinedPolySeg.Clone();
                    }
                    else
                    {
                        if (!fullPolySeg.Join(joinedPolySeg))
                            return null;
                    }
                }
            }
            return fullPolySeg;
        }

        /// <summary>
        /// Like MergePolyLines, but an abort seen at the top of any iteration returns an empty
        /// PolySeg rather than null, while a failed Join still returns null.
        /// </summary>
        public PolySeg MergePolyLines_ADE(List<int> graphicsList)
        {
            PolySeg fullPolySeg = new PolySeg();
            foreach (int graphic in graphicsList)
            {
                if (Regions.abort)
                {
                    // Abort duplicate polylines
                    return new PolySeg();
                }

                PolySeg joinedPolySeg = new PolySeg();
                if (graphic < 0)
                {
                    continue;
                }

                AddGraphic(graphic, joinedPolySeg, true);

                if (fullPolySeg.Length() == 0)
                {
                    fullPolySeg = (PolySeg)joinedPolySeg.Clone();
                }
                else if (fullPolySeg.Join(joinedPolySeg) == false)
                {
                    return null;
                }
            }
            return fullPolySeg;
        }

        /// <summary>
        /// Returns false when either list cannot be merged; otherwise the result is true only if
        /// Intersect recorded at least one intersection. Intersect's own return value is ignored.
        /// </summary>
        public bool DoPolyLinesIntersect(List<int> graphicsList1, List<int> graphicsList2)
        {
            PolySeg firstPoly = MergePolyLines(graphicsList1);
            PolySeg secondPoly = MergePolyLines(graphicsList2);
            if (firstPoly == null || secondPoly == null)
            {
                return false;
            }
            Intersections intersections = new Intersections();
            bool returnValue = firstPoly.Intersect(secondPoly, intersections);

            if (intersections.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Abort is checked after each merge, so the second list is not merged once the first has
        /// aborted.
        /// </summary>
        public bool DoPolyLinesIntersect_ADE(List<int> graphicsList1, List<int> graphicsList2)
        {
            PolySeg first = MergePolyLines_ADE(graphicsList1);
            if (Regions.abort)
            {
                return false;
            }

            PolySeg second = MergePolyLines_ADE(graphicsList2);
            if (Regions.abort || first == null || second == null)
            {
                return false;
            }

            Intersections intersections = new Intersections();
            first.Intersect(second, intersections);
            if (intersections.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rounds the point in place, but only when rounding is enabled: X and Y to
        /// RoundDecimalPlacesXY places and Z to RoundDecimalPlacesZ places. Math.Round's default
        /// sends exact midpoints to the even digit.
        /// </summary>
        public void RoundPoint3D(ref Point3D point)
        {
	        int roundValue;

            if (IFace.RoundCoordinates)
            {
                roundValue = IFace.RoundDecimalPlacesXY;
                point.X = Math.Round(point.X, roundValue);
                point.Y = Math.Round(point.Y, roundValue);
                roundValue = IFace.RoundDecimalPlacesZ;
                point.Z = Math.Round(point.Z, roundValue);
            }
        }
    }
}
