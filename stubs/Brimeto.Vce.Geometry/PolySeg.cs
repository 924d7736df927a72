// Stand-in for the outside Brimeto.Vce.Geometry library (computational geometry of polylines with
// arcs and region building, not served): PolySeg, a chain of lines and arcs. Length and area are
// exact for arcs; intersection and point location hand on to NetTopologySuite with the arcs
// densified to chords within 1 mm.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NetTopologySuite.Algorithm;
using NetTopologySuite.Geometries;
using NetTopologySuite.Operation.Overlay;
using NetTopologySuite.Operation.OverlayNG;

namespace Brimeto.Vce.Geometry.PolySeg
{
    using VNode = Brimeto.Vce.Geometry.PolySeg.Node.Node;
    using Tolerance = Brimeto.Vce.Geometry.PolySeg.Node.Tolerance;
    using NtsGeometry = NetTopologySuite.Geometries.Geometry;

    public class PolySeg : ICloneable
    {
        internal static readonly GeometryFactory Factory = new GeometryFactory(new PrecisionModel(), 0);

        private List<VNode> nodes = new List<VNode>();

        /// <summary>Values the caller keeps with the polyseg; regions built from it pass them on.</summary>
        public List<uint> UserDefinedAttributes { get; private set; } = new List<uint>();

        /// <summary>Appends an element at the end of the chain.</summary>
        public void Add(VNode node)
        {
            nodes.Add(node);
        }

        public ReadOnlyCollection<VNode> Nodes()
        {
            return nodes.AsReadOnly();
        }

        public bool IsClosed => nodes.Count > 0 && VNode.Same(nodes[0].Point, nodes[nodes.Count - 1].EndPoint);

        public double Length()
        {
            return nodes.Sum(node => node.Length());
        }

        /// <summary>
        /// Area enclosed by the chain (an open chain closed by a straight line from its end to its
        /// start), a point inside it (the centroid where that lies inside, else an interior point;
        /// its Z is the mean height of the element points) and the side the area lies on while
        /// running along the chain (Left counterclockwise, Right clockwise, On without area).
        /// </summary>
        public void Area(ref double area, ref Point3D point, ref Side side)
        {
            if (nodes.Count == 0)
            {
                area = 0;
                point = default(Point3D);
                side = Side.On;
                return;
            }

            double twice = DoubleSignedArea();
            area = Math.Abs(twice) / 2;
            side = twice > 0 ? Side.Left : twice < 0 ? Side.Right : Side.On;

            Coordinate[] ring = Ring();
            Coordinate inside;
            if (area > 0 && ring.Length >= 4)
            {
                Polygon polygon = Factory.CreatePolygon(ring);
                inside = polygon.Centroid.Coordinate;
                if (inside == null || RayCrossingCounter.LocatePointInRing(inside, ring) == Location.Exterior)
                    inside = polygon.InteriorPoint.Coordinate;
            }
            else
            {
                inside = Factory.CreateLineString(ring.Length >= 2 ? ring : new[] { ring[0], ring[0] }).Centroid.Coordinate ?? ring[0];
            }

            List<double> heights = nodes.Select(node => node.Point.Z).ToList();
            if (!IsClosed) heights.Add(nodes[nodes.Count - 1].EndPoint.Z);
            heights = heights.Where(z => !double.IsNaN(z)).ToList();
            point = new Point3D(inside.X, inside.Y, heights.Count > 0 ? heights.Average() : 0);
        }

        public Limits3D BoundingBox
        {
            get
            {
                List<Coordinate> coordinates = Runs().SelectMany(run => run).ToList();
                if (coordinates.Count == 0) return new Limits3D(default(Point3D), default(Point3D));
                List<double> heights = coordinates.Select(c => c.Z).Where(z => !double.IsNaN(z)).ToList();
                return new Limits3D(
                    new Point3D(coordinates.Min(c => c.X), coordinates.Min(c => c.Y), heights.Count > 0 ? heights.Min() : 0),
                    new Point3D(coordinates.Max(c => c.X), coordinates.Max(c => c.Y), heights.Count > 0 ? heights.Max() : 0));
            }
        }

        public object Clone()
        {
            PolySeg clone = new PolySeg();
            clone.nodes = nodes.Select(node => node.Copy()).ToList();
            clone.UserDefinedAttributes = new List<uint>(UserDefinedAttributes);
            return clone;
        }

        /// <summary>
        /// Adds the points where this chain meets the other one (for shared stretches their ends) to
        /// intersections; true when there is at least one.
        /// </summary>
        public bool Intersect(PolySeg other, Intersections intersections)
        {
            NtsGeometry first = ToGeometry();
            NtsGeometry second = other?.ToGeometry();
            if (first == null || second == null) return false;

            NtsGeometry common = OverlayNGRobust.Overlay(first, second, SpatialFunction.Intersection);
            List<Coordinate> found = new List<Coordinate>();
            for (int i = 0; i < common.NumGeometries; i++)
            {
                NtsGeometry part = common.GetGeometryN(i);
                if (part is Point p)
                    found.Add(p.Coordinate);
                else if (part is LineString line && line.NumPoints > 0)
                {
                    found.Add(line.StartPoint.Coordinate);
                    found.Add(line.EndPoint.Coordinate);
                }
            }

            int count = 0;
            foreach (Coordinate c in found.Where((c, i) => !found.Take(i).Any(d => d.Distance(c) <= Tolerance.Coincide)))
            {
                intersections?.Add(new Point3D(c.X, c.Y, double.IsNaN(c.Z) ? 0 : c.Z));
                count++;
            }
            return count > 0;
        }

        /// <summary>
        /// Joins the other chain onto whichever end of this one it meets (turned round where needed);
        /// false, and nothing changed, when the two have no end in common.
        /// </summary>
        public bool Join(PolySeg other)
        {
            if (other == null || other.nodes.Count == 0) return false;
            List<VNode> added = other.nodes.Select(node => node.Copy()).ToList();
            if (nodes.Count == 0)
            {
                nodes.AddRange(added);
                return true;
            }

            Point3D start = nodes[0].Point;
            Point3D end = nodes[nodes.Count - 1].EndPoint;
            Point3D otherStart = added[0].Point;
            Point3D otherEnd = added[added.Count - 1].EndPoint;
            if (VNode.Same(end, otherStart))
            {
                nodes.AddRange(added);
            }
            else if (VNode.Same(end, otherEnd))
            {
                nodes.AddRange(Reversed(added));
            }
            else if (VNode.Same(start, otherEnd))
            {
                nodes.InsertRange(0, added);
            }
            else if (VNode.Same(start, otherStart))
            {
                nodes.InsertRange(0, Reversed(added));
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// On when the point lies on the chain or, for a closed chain, inside the area it encloses;
        /// otherwise the side of the nearest element it lies on.
        /// </summary>
        public Side PointInPolyseg(Point3D point)
        {
            if (nodes.Count == 0) return Side.On;
            Coordinate c = new Coordinate(point.X, point.Y);
            if (IsClosed && RayCrossingCounter.LocatePointInRing(c, Ring()) != Location.Exterior)
                return Side.On;

            double nearest = double.MaxValue;
            int orientation = 0;
            foreach (Coordinate[] run in Runs())
            {
                for (int i = 0; i + 1 < run.Length; i++)
                {
                    double distance = DistanceComputer.PointToSegment(c, run[i], run[i + 1]);
                    if (distance < nearest)
                    {
                        nearest = distance;
                        orientation = (int)Orientation.Index(run[i], run[i + 1], c);
                    }
                }
            }
            if (nearest <= Tolerance.OnLine) return Side.On;
            return orientation < 0 ? Side.Right : Side.Left;
        }

        public void Reverse()
        {
            nodes = Reversed(nodes);
        }

        private static List<VNode> Reversed(List<VNode> chain)
        {
            List<VNode> reversed = new List<VNode>(chain);
            reversed.Reverse();
            foreach (VNode node in reversed) node.Reverse();
            return reversed;
        }

        internal double DoubleSignedArea()
        {
            if (nodes.Count == 0) return 0;
            double ox = nodes[0].Point.X;
            double oy = nodes[0].Point.Y;
            double twice = nodes.Sum(node => node.DoubleAreaTerm(ox, oy));
            Point3D end = nodes[nodes.Count - 1].EndPoint;
            Point3D start = nodes[0].Point;
            twice += (end.X - ox) * (start.Y - oy) - (start.X - ox) * (end.Y - oy);
            return twice;
        }

        /// <summary>The densified chain as pieces without gaps (a gap starts a new piece).</summary>
        internal List<Coordinate[]> Runs()
        {
            List<Coordinate[]> runs = new List<Coordinate[]>();
            List<Coordinate> run = null;
            VNode previous = null;
            foreach (VNode node in nodes)
            {
                if (previous == null || !VNode.Same(previous.EndPoint, node.Point))
                {
                    if (run != null) runs.Add(run.ToArray());
                    run = new List<Coordinate> { new CoordinateZ(node.Point.X, node.Point.Y, node.Point.Z) };
                }
                node.Densify(run);
                previous = node;
            }
            if (run != null) runs.Add(run.ToArray());
            return runs;
        }

        /// <summary>All densified points closed into a ring.</summary>
        private Coordinate[] Ring()
        {
            List<Coordinate> ring = Runs().SelectMany(run => run).ToList();
            if (!ring[0].Equals2D(ring[ring.Count - 1])) ring.Add(ring[0].Copy());
            return ring.ToArray();
        }

        /// <summary>The densified chain for NetTopologySuite, null when it has no length.</summary>
        internal NtsGeometry ToGeometry()
        {
            LineString[] lines = Runs().Where(run => run.Length >= 2 && run.Skip(1).Any(c => !c.Equals2D(run[0])))
                .Select(run => Factory.CreateLineString(run)).ToArray();
            if (lines.Length == 0) return null;
            return lines.Length == 1 ? (NtsGeometry)lines[0] : Factory.CreateMultiLineString(lines);
        }
    }
}
