// Stand-in for the outside Brimeto.Vce.Geometry library (computational geometry of polylines with
// arcs and region building, not served): RegionBuilder nodes the added polysegs and finds the
// closed faces between them (NetTopologySuite union and polygonizer); a face lying inside another
// is its child region (an island), so the area of a region is its outline's area less the total
// areas of its children. Outlines keep the lines and arcs of the polysegs they were cut from.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NetTopologySuite.Algorithm;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.OverlayNG;
using NetTopologySuite.Operation.Polygonize;

namespace Brimeto.Vce.Geometry.Region
{
    using Brimeto.Vce.Geometry.PolySeg;
    using NtsGeometry = NetTopologySuite.Geometries.Geometry;
    using VArc = Brimeto.Vce.Geometry.PolySeg.Node.Arc;
    using VNode = Brimeto.Vce.Geometry.PolySeg.Node.Node;

    public class Region
    {
        private readonly Outline outline;
        private readonly List<Region> children = new List<Region>();
        private readonly List<ElementIndex> sources;
        private readonly double ringArea;

        private Region(Outline outline, List<ElementIndex> sources)
        {
            this.outline = outline;
            this.sources = sources;
            ringArea = Area.OfRing(outline.Ring);
        }

        /// <summary>1 for a region standing alone, 2 for an island in it, and so on.</summary>
        public int NestingLevel { get; private set; }

        /// <summary>The outline, counterclockwise, as a new polyseg.</summary>
        public PolySeg AreaPolyseg()
        {
            return (PolySeg)outline.Whole.Clone();
        }

        /// <summary>The outline in the pieces taken from each added polyseg, in running order.</summary>
        public ReadOnlyCollection<PolySeg> AreaPolysegSegments()
        {
            return outline.Segments.Select(segment => (PolySeg)segment.Clone()).ToList().AsReadOnly();
        }

        public ReadOnlyCollection<Region> ChildRegions()
        {
            return children.AsReadOnly();
        }

        public double TotalArea()
        {
            return OutlineArea() - children.Sum(child => child.TotalArea());
        }

        private double OutlineArea()
        {
            double area = 0;
            Point3D point = default(Point3D);
            Side side = default(Side);
            outline.Whole.Area(ref area, ref point, ref side);
            return area;
        }

        /// <summary>The area of the region (outline less islands, islands in islands counting again).</summary>
        private NtsGeometry Extent()
        {
            NtsGeometry extent = PolySeg.Factory.CreatePolygon(outline.Ring);
            if (children.Count > 0)
                extent = OverlayNGRobust.Overlay(extent, OverlayNGRobust.Union(children.Select(child => child.Extent()).ToList()), NetTopologySuite.Operation.Overlay.SpatialFunction.Difference);
            return extent;
        }

        /// <summary>The regions covering the area of all the given regions together.</summary>
        public static ReadOnlyCollection<Region> Regions_Union(IEnumerable<Region> regions)
        {
            List<Region> given = regions.ToList();
            if (given.Count == 0) return new List<Region>().AsReadOnly();
            List<ElementIndex> sources = given.SelectMany(region => region.sources).Distinct().ToList();
            NtsGeometry union = OverlayNGRobust.Union(given.Select(region => region.Extent()).ToList());
            List<Region> rings = new List<Region>();
            for (int i = 0; i < union.NumGeometries; i++)
            {
                if (!(union.GetGeometryN(i) is Polygon polygon) || polygon.IsEmpty) continue;
                rings.Add(new Region(Outline.Build(polygon.Shell.Coordinates, sources), sources));
                foreach (LinearRing hole in polygon.Holes)
                    rings.Add(new Region(Outline.Build(hole.Coordinates, sources), sources));
            }
            return Nest(rings).AsReadOnly();
        }

        internal static List<Region> Build(IEnumerable<Coordinate[]> rings, ElementIndex index)
        {
            List<ElementIndex> sources = new List<ElementIndex> { index };
            return Nest(rings.Select(ring => new Region(Outline.Build(ring, sources), sources)).ToList());
        }

        /// <summary>
        /// Makes each region the child of the smallest region whose outline holds it; returns the
        /// regions no other holds.
        /// </summary>
        private static List<Region> Nest(List<Region> regions)
        {
            List<Region> bySize = regions.OrderBy(region => region.ringArea).ToList();
            List<Region> top = new List<Region>();
            for (int j = 0; j < bySize.Count; j++)
            {
                Region region = bySize[j];
                Coordinate inside = PolySeg.Factory.CreatePolygon(region.outline.Ring).InteriorPoint.Coordinate;
                Region parent = null;
                for (int i = j + 1; i < bySize.Count && parent == null; i++)
                {
                    if (bySize[i].ringArea > region.ringArea && RayCrossingCounter.LocatePointInRing(inside, bySize[i].outline.Ring) == Location.Interior)
                        parent = bySize[i];
                }
                if (parent == null)
                    top.Add(region);
                else
                    parent.children.Add(region);
            }
            foreach (Region region in top) region.SetLevel(1);
            return regions.Where(region => top.Contains(region)).ToList();
        }

        private void SetLevel(int level)
        {
            NestingLevel = level;
            foreach (Region child in children) child.SetLevel(level + 1);
        }
    }

    /// <summary>
    /// Collects polysegs and builds the regions their line work closes. The _ADE forms refuse line
    /// work that is already there (duplicate lines would not close any new face) and set abort.
    /// </summary>
    public class RegionBuilder
    {
        private readonly List<PolySeg> originals = new List<PolySeg>();
        private List<Region> regions = new List<Region>();

        public bool abort;

        public List<PolySeg> GetOriginalPolysegs => originals;

        public void Add(PolySeg polySeg)
        {
            originals.Add(polySeg);
        }

        public bool Add_ADE(PolySeg polySeg)
        {
            if (polySeg == null) return false;
            if (HasDuplicates(originals.Concat(new[] { polySeg })))
            {
                abort = true;
                return false;
            }
            originals.Add(polySeg);
            return true;
        }

        /// <summary>Builds the regions of everything added so far; returns how many stand alone.</summary>
        public int Build()
        {
            regions = new List<Region>();
            LineString[] lines = originals.Select(original => original.ToGeometry()).Where(g => g != null)
                .SelectMany(g => Enumerable.Range(0, g.NumGeometries).Select(i => (LineString)g.GetGeometryN(i))).ToArray();
            if (lines.Length == 0) return 0;

            NtsGeometry noded = OverlayNGRobust.Union((NtsGeometry)PolySeg.Factory.CreateMultiLineString(lines));
            Polygonizer polygonizer = new Polygonizer();
            polygonizer.Add(noded);
            List<Coordinate[]> faces = polygonizer.GetPolygons().OfType<Polygon>().Select(face => face.Shell.Coordinates).ToList();
            regions = Region.Build(faces, new ElementIndex(originals));
            return regions.Count;
        }

        public int Build_ADE()
        {
            if (HasDuplicates(originals))
            {
                abort = true;
                regions = new List<Region>();
                return 0;
            }
            return Build();
        }

        public ReadOnlyCollection<Region> Regions()
        {
            return regions.AsReadOnly();
        }

        /// <summary>True when one line or arc stands more than once (either way round) in the polysegs.</summary>
        private static bool HasDuplicates(IEnumerable<PolySeg> polySegs)
        {
            HashSet<string> seen = new HashSet<string>();
            foreach (PolySeg polySeg in polySegs)
            {
                foreach (VNode node in polySeg.Nodes())
                {
                    string a = Key(node.Point);
                    string b = Key(node.EndPoint);
                    string ends = string.CompareOrdinal(a, b) <= 0 ? a + "|" + b : b + "|" + a;
                    string key = node is VArc arc ? "A" + ends + "|" + Key(arc.RadiusPoint) : "L" + ends;
                    if (!seen.Add(key)) return true;
                }
            }
            return false;
        }

        private static string Key(Point3D point)
        {
            return System.Math.Round(point.X, 6).ToString("R", System.Globalization.CultureInfo.InvariantCulture) + "," + System.Math.Round(point.Y, 6).ToString("R", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
