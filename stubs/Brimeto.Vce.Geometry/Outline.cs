// Stand-in for the outside Brimeto.Vce.Geometry library (computational geometry of polylines with
// arcs and region building, not served): turns the rings NetTopologySuite finds in the noded,
// densified line work back into lines and arcs of the polysegs they were cut from.
using System;
using System.Collections.Generic;
using System.Linq;
using NetTopologySuite.Algorithm;
using NetTopologySuite.Geometries;
using NetTopologySuite.Index.Strtree;

namespace Brimeto.Vce.Geometry.PolySeg
{
    using Brimeto.Vce.Geometry.PolySeg.Node;
    using VNode = Brimeto.Vce.Geometry.PolySeg.Node.Node;
    using Tolerance = Brimeto.Vce.Geometry.PolySeg.Node.Tolerance;

    /// <summary>One line or arc of an added polyseg, which ring edges are matched against.</summary>
    internal class SourceElement
    {
        internal SourceElement(PolySeg original, VNode node)
        {
            Original = original;
            Node = node;
            if (node is Arc arc)
            {
                Arc = arc;
                Radius = arc.Radius;
                StartAngle = arc.StartAngle;
                Sweep = arc.Sweep;
                // The chords of the densified arc lie at most this far inside it.
                ArcTolerance = Radius * (1 - Math.Cos(Math.Abs(Sweep) / arc.ChordCount / 2)) + Tolerance.OnLine;
            }
            List<Coordinate> points = new List<Coordinate> { new Coordinate(node.Point.X, node.Point.Y) };
            node.Densify(points);
            Envelope = new Envelope();
            foreach (Coordinate c in points) Envelope.ExpandToInclude(c.X, c.Y);
        }

        internal PolySeg Original { get; }

        internal VNode Node { get; }

        internal Arc Arc { get; }

        internal double Radius { get; }

        internal double StartAngle { get; }

        internal double Sweep { get; }

        internal double ArcTolerance { get; }

        internal Envelope Envelope { get; }

        /// <summary>True when the edge p-q runs along this element.</summary>
        internal bool Holds(Coordinate p, Coordinate q)
        {
            if (Arc == null)
            {
                Coordinate a = new Coordinate(Node.Point.X, Node.Point.Y);
                Coordinate b = new Coordinate(Node.EndPoint.X, Node.EndPoint.Y);
                return DistanceComputer.PointToSegment(p, a, b) <= Tolerance.OnLine && DistanceComputer.PointToSegment(q, a, b) <= Tolerance.OnLine;
            }
            Coordinate middle = new Coordinate((p.X + q.X) / 2, (p.Y + q.Y) / 2);
            return OnCircle(p) && OnCircle(q) && OnCircle(middle) && Fraction(p) >= 0 && Fraction(q) >= 0;
        }

        private bool OnCircle(Coordinate c)
        {
            double distance = Math.Sqrt((c.X - Arc.RadiusPoint.X) * (c.X - Arc.RadiusPoint.X) + (c.Y - Arc.RadiusPoint.Y) * (c.Y - Arc.RadiusPoint.Y));
            return Math.Abs(distance - Radius) <= ArcTolerance;
        }

        /// <summary>How far along the element the point lies, 0 to 1; -1 off the arc's sweep.</summary>
        internal double Fraction(Coordinate c)
        {
            if (Arc == null)
            {
                double dx = Node.EndPoint.X - Node.Point.X;
                double dy = Node.EndPoint.Y - Node.Point.Y;
                double square = dx * dx + dy * dy;
                if (square == 0) return 0;
                return Math.Max(0, Math.Min(1, ((c.X - Node.Point.X) * dx + (c.Y - Node.Point.Y) * dy) / square));
            }
            double angle = Math.Atan2(c.Y - Arc.RadiusPoint.Y, c.X - Arc.RadiusPoint.X) - StartAngle;
            if (Sweep < 0) angle = -angle;
            while (angle < 0) angle += 2 * Math.PI;
            while (angle >= 2 * Math.PI) angle -= 2 * Math.PI;
            double span = Math.Abs(Sweep);
            double slack = Tolerance.OnLine / Math.Max(Radius, Tolerance.OnLine);
            if (angle > span + slack)
            {
                // Just before the start reads as a full turn.
                return angle >= 2 * Math.PI - slack ? 0 : -1;
            }
            return Math.Min(1, angle / span);
        }

        internal Point3D At(Coordinate c)
        {
            double f = Math.Max(0, Fraction(c));
            return new Point3D(c.X, c.Y, Node.Point.Z + (Node.EndPoint.Z - Node.Point.Z) * f);
        }
    }

    /// <summary>The elements of a set of added polysegs, found by place.</summary>
    internal class ElementIndex
    {
        private readonly STRtree<SourceElement> tree = new STRtree<SourceElement>();
        private readonly bool empty = true;

        internal ElementIndex(IEnumerable<PolySeg> originals)
        {
            foreach (PolySeg original in originals)
            {
                foreach (VNode node in original.Nodes())
                {
                    SourceElement element = new SourceElement(original, node);
                    tree.Insert(element.Envelope, element);
                    empty = false;
                }
            }
            if (!empty) tree.Build();
        }

        internal SourceElement Find(Coordinate p, Coordinate q)
        {
            if (empty) return null;
            Envelope search = new Envelope(p, q);
            search.ExpandBy(Tolerance.Sagitta);
            return tree.Query(search).FirstOrDefault(element => element.Holds(p, q));
        }
    }

    /// <summary>A closed ring of the noded line work rebuilt as lines and arcs.</summary>
    internal class Outline
    {
        private Outline()
        {
        }

        /// <summary>The ring, counterclockwise.</summary>
        internal Coordinate[] Ring { get; private set; }

        internal PolySeg Whole { get; private set; }

        /// <summary>The ring cut where it passes from one added polyseg to another.</summary>
        internal List<PolySeg> Segments { get; private set; }

        internal static Outline Build(Coordinate[] ring, IEnumerable<ElementIndex> indexes)
        {
            Coordinate[] points = ring.Select(c => new Coordinate(c.X, c.Y)).ToArray();
            if (!Orientation.IsCCW(points)) Array.Reverse(points);
            int edges = points.Length - 1;
            SourceElement[] sources = new SourceElement[edges];
            for (int i = 0; i < edges; i++)
            {
                foreach (ElementIndex index in indexes)
                {
                    sources[i] = index.Find(points[i], points[i + 1]);
                    if (sources[i] != null) break;
                }
            }

            // Start where one element ends, so no element is cut at the ring's seam.
            int first = 0;
            for (int i = 0; i < edges; i++)
            {
                SourceElement before = sources[(i + edges - 1) % edges];
                if (sources[i] == null || sources[i] != before)
                {
                    first = i;
                    break;
                }
            }

            // Each corner is put back on the true lines and circles of the elements meeting there.
            Coordinate[] corners = new Coordinate[edges];
            for (int i = 0; i < edges; i++)
                corners[i] = Snap(points[i], sources[(i + edges - 1) % edges], sources[i]);

            List<(VNode Node, PolySeg Original)> built = new List<(VNode, PolySeg)>();
            int k = 0;
            while (k < edges)
            {
                int i = (first + k) % edges;
                SourceElement source = sources[i];
                int length = 1;
                while (source != null && k + length < edges && sources[(first + k + length) % edges] == source) length++;
                Coordinate start = corners[i];
                Coordinate end = corners[(i + length) % edges];
                if (source == null)
                {
                    built.Add((new Line(new Point3D(start.X, start.Y, 0), new Point3D(end.X, end.Y, 0)), null));
                }
                else if (source.Arc == null)
                {
                    built.Add((new Line(source.At(start), source.At(end)), source.Original));
                }
                else
                {
                    Point3D centre = source.Arc.RadiusPoint;
                    Coordinate next = points[i + 1];
                    double turn = (start.X - centre.X) * (next.Y - centre.Y) - (start.Y - centre.Y) * (next.X - centre.X);
                    built.Add((new Arc(source.At(start), centre, source.At(end), turn < 0 ? Side.Right : Side.Left), source.Original));
                }
                k += length;
            }

            Outline outline = new Outline { Ring = points, Whole = new PolySeg(), Segments = new List<PolySeg>() };
            PolySeg segment = null;
            PolySeg segmentOriginal = null;
            foreach ((VNode node, PolySeg original) in built)
            {
                outline.Whole.Add(node);
                if (segment == null || original != segmentOriginal)
                {
                    segment = new PolySeg();
                    if (original != null) segment.UserDefinedAttributes.AddRange(original.UserDefinedAttributes);
                    outline.Segments.Add(segment);
                    segmentOriginal = original;
                }
                segment.Add(node.Copy());
            }
            outline.Whole.UserDefinedAttributes.AddRange(CommonAttributes(built.Select(b => b.Original).Where(o => o != null).Distinct().ToList()));
            return outline;
        }

        /// <summary>
        /// The corner where two elements meet, from their exact lines and circles: the crossing of a
        /// line and a circle or of two circles nearest the noded point, else the noded point moved
        /// onto the circle it lies on.
        /// </summary>
        private static Coordinate Snap(Coordinate point, SourceElement before, SourceElement after)
        {
            List<SourceElement> arcs = new[] { before, after }.Where(e => e?.Arc != null).Distinct().ToList();
            if (arcs.Count == 0) return point;
            SourceElement line = new[] { before, after }.FirstOrDefault(e => e != null && e.Arc == null);
            List<Coordinate> candidates = new List<Coordinate>();
            if (line != null)
                candidates.AddRange(LineCircle(line.Node.Point, line.Node.EndPoint, arcs[0].Arc.RadiusPoint, arcs[0].Radius));
            else if (arcs.Count == 2)
                candidates.AddRange(CircleCircle(arcs[0].Arc.RadiusPoint, arcs[0].Radius, arcs[1].Arc.RadiusPoint, arcs[1].Radius));
            Coordinate best = candidates.OrderBy(c => c.Distance(point)).FirstOrDefault();
            if (best != null && best.Distance(point) <= 2 * arcs.Max(a => a.ArcTolerance)) return best;

            Point3D centre = arcs[0].Arc.RadiusPoint;
            double distance = System.Math.Sqrt((point.X - centre.X) * (point.X - centre.X) + (point.Y - centre.Y) * (point.Y - centre.Y));
            if (distance == 0) return point;
            return new Coordinate(centre.X + (point.X - centre.X) * arcs[0].Radius / distance, centre.Y + (point.Y - centre.Y) * arcs[0].Radius / distance);
        }

        private static IEnumerable<Coordinate> LineCircle(Point3D a, Point3D b, Point3D centre, double radius)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y;
            double fx = a.X - centre.X, fy = a.Y - centre.Y;
            double qa = dx * dx + dy * dy, qb = 2 * (fx * dx + fy * dy), qc = fx * fx + fy * fy - radius * radius;
            double discriminant = qb * qb - 4 * qa * qc;
            if (qa == 0 || discriminant < 0) yield break;
            double root = System.Math.Sqrt(discriminant);
            foreach (double t in new[] { (-qb - root) / (2 * qa), (-qb + root) / (2 * qa) })
                yield return new Coordinate(a.X + t * dx, a.Y + t * dy);
        }

        private static IEnumerable<Coordinate> CircleCircle(Point3D c0, double r0, Point3D c1, double r1)
        {
            double dx = c1.X - c0.X, dy = c1.Y - c0.Y;
            double d = System.Math.Sqrt(dx * dx + dy * dy);
            if (d == 0 || d > r0 + r1 || d < System.Math.Abs(r0 - r1)) yield break;
            double along = (r0 * r0 - r1 * r1 + d * d) / (2 * d);
            double h = System.Math.Sqrt(System.Math.Max(0, r0 * r0 - along * along));
            double mx = c0.X + along * dx / d, my = c0.Y + along * dy / d;
            yield return new Coordinate(mx + h * dy / d, my - h * dx / d);
            yield return new Coordinate(mx - h * dy / d, my + h * dx / d);
        }

        /// <summary>Each slot holds the value all the polysegs agree on, else 0.</summary>
        private static List<uint> CommonAttributes(List<PolySeg> originals)
        {
            List<uint> common = new List<uint>();
            int slots = originals.Count == 0 ? 0 : originals.Max(o => o.UserDefinedAttributes.Count);
            for (int slot = 0; slot < slots; slot++)
            {
                List<uint> values = originals.Select(o => slot < o.UserDefinedAttributes.Count ? o.UserDefinedAttributes[slot] : 0u).Distinct().ToList();
                common.Add(values.Count == 1 ? values[0] : 0u);
            }
            return common;
        }
    }
}
