/*
 * Derives construction geometry (infinite lines, circles and a held point) from up to three input
 * nodes and answers horizontal distance and intersection queries against the results. ConstructRec
 * holds the inputs (Node1..Node3 with their store indices, Offset, Angle, Radius, SenseCount,
 * MidPoint) and the results (NodeA, NodeB, Radius), and provides the shared plane-vector helpers.
 * Each subclass constructor sets ConstructType and its inputs, then either calls Calculate
 * directly when given coordinates (resolving indices through IndexAt) or calls Refresh when given
 * indices, so the coordinates are read from the store first. DistanceFromConstruct and
 * Intersections read only NodeA, NodeB and Radius, so they reflect the last successful Calculate.
 * NonFlash and flashstop add or remove the object in the store's construction list by reference.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Tools.ConstructRec
{
    /// <summary>
    /// A construction line or circle of the construction tool (MBmodal_Construction), kept in the
    /// store's construction list and drawn by the map. Node1..Node3 are the coordinates of the
    /// nodes it was made from (NodeIndex1..3, -1 when a node is not used); NodeA/NodeB are the
    /// constructed line, or the centre (NodeA) and Radius of a circle, or the point (NodeA) of a
    /// point construction. Angles are in degrees, bearings clockwise from north (y).
    /// </summary>
    public class ConstructRec
    {
        /// <summary>
        /// A negative index means the node is not used: Refresh skips it, RequiredNodes leaves it
        /// out, and the subclass Calculate methods then rely on the stored coordinate instead.
        /// </summary>
        public int NodeIndex1 = -1;
        public int NodeIndex2 = -1;
        public int NodeIndex3 = -1;
        /// <summary>
        /// Subclasses treat an optional node (Node2 or Node3) as given when its index is set, or
        /// when the coordinate is valid and IsNonZero.
        /// </summary>
        public coord Node1 = new coord();
        public coord Node2 = new coord();
        public coord Node3 = new coord();
        /// <summary>
        /// Results, overwritten by each successful Calculate. Lines run through NodeA towards NodeB
        /// and are treated as infinite; the circle subclasses put NodeA at the centre and NodeB at
        /// Radius east of it.
        /// </summary>
        public coord NodeA = new coord();
        public coord NodeB = new coord();
        /// <summary>
        /// Decides IsCircle and IsPoint, which choose the formula in DistanceFromConstruct and
        /// Intersections.
        /// </summary>
        public ConstructType ConstructType = ConstructType.None;
        /// <summary>
        /// In degrees. ConstructOblique with a third node and ConstructBearing with a third node
        /// overwrite it in Calculate.
        /// </summary>
        public double Angle;
        public double Offset;
        public double Radius;
        /// <summary>
        /// ConstructParallel, ConstructNormal and ConstructCircle2 use only its parity;
        /// ConstructOblique uses it modulo 4 as a quadrant.
        /// </summary>
        public int SenseCount;
        public bool MidPoint;
        /// <summary>
        /// Set when the construction came from the stored project; passed on unchanged.
        /// </summary>
        public bool GeoNoMethod;

        public ConstructRec()
        {
        }

        /// <summary>
        /// A null source leaves every field at its default: indices -1, type None and zero
        /// parameters.
        /// </summary>
        public ConstructRec(ConstructRec c)
        {
            if (c == null) return;
            NodeIndex1 = c.NodeIndex1;
            NodeIndex2 = c.NodeIndex2;
            NodeIndex3 = c.NodeIndex3;
            Node1 = new coord(c.Node1);
            Node2 = new coord(c.Node2);
            Node3 = new coord(c.Node3);
            NodeA = new coord(c.NodeA);
            NodeB = new coord(c.NodeB);
            ConstructType = c.ConstructType;
            Angle = c.Angle;
            Offset = c.Offset;
            Radius = c.Radius;
            SenseCount = c.SenseCount;
            MidPoint = c.MidPoint;
            GeoNoMethod = c.GeoNoMethod;
        }

        /// <summary>
        /// GeoNoMethod is not read from consdata, so a record built here keeps it false.
        /// </summary>
        public ConstructRec(consdata d)
        {
            if (d == null) return;
            ConstructType = d.contype;
            NodeIndex1 = d.nodeindex1;
            NodeIndex2 = d.nodeindex2;
            NodeIndex3 = d.nodeindex3;
            Node1 = new coord(d.c1);
            Node2 = new coord(d.c2);
            Node3 = new coord(d.c3);
            NodeA = new coord(d.ca);
            NodeB = new coord(d.cb);
            Offset = d.offset;
            Radius = d.radius;
            Angle = d.angle;
            SenseCount = d.sensecount;
            MidPoint = d.midpoint;
        }

        /// <summary>
        /// The construction as the consdata a construction node is stored from
        /// (IStore.Addconstruct), the reverse of ConstructRec(consdata).
        /// </summary>
        public consdata AsConsdata()
        {
            // The argument order must match the consdata constructor. GeoNoMethod is not passed,
            // so it does not survive a round trip through consdata.
            return new consdata(ConstructType, NodeIndex1, NodeIndex2, NodeIndex3, new coord(Node1), new coord(Node2), new coord(Node3),
                new coord(NodeA), new coord(NodeB), Offset, Radius, Angle, SenseCount, MidPoint);
        }

        /// <summary>
        /// Three construction types count as circles; every other type except Hold is handled as a
        /// line.
        /// </summary>
        public bool IsCircle => ConstructType == ConstructType.Circle || ConstructType == ConstructType.ConnectingCircle || ConstructType == ConstructType.Tangent3_Arc;

        public bool IsPoint => ConstructType == ConstructType.Hold;

        /// <summary>
        /// Works out NodeA/NodeB (and Radius of circles) from Node1..Node3 and the parameters;
        /// false when the nodes give no construction (coincident nodes, collinear circle points).
        /// </summary>
        public virtual bool Calculate()
        {
            // The base class only reports whether a result is present; the subclasses override it
            // to compute NodeA and NodeB.
            return NodeA.IsValid();
        }

        /// <summary>
        /// Reads the current coordinates of the used nodes from the store and calculates again, so a
        /// construction follows nodes that were moved.
        /// </summary>
        public bool Refresh(IStore st)
        {
            // With a null store the coordinates are not re-read, but Calculate still runs on the
            // current values.
            if (st != null)
            {
                // Only nodes with an index are re-read; a node given purely as a coordinate keeps
                // its stored value.
                if (NodeIndex1 >= 0) Node1 = st.coordAtIndex(NodeIndex1);
                if (NodeIndex2 >= 0) Node2 = st.coordAtIndex(NodeIndex2);
                if (NodeIndex3 >= 0) Node3 = st.coordAtIndex(NodeIndex3);
            }
            // Most overrides return false before assigning NodeA and NodeB, so on a false result
            // the previous geometry stays in place.
            return Calculate();
        }

        /// <summary>
        /// The nodes this construction is made from.
        /// </summary>
        public List<int> RequiredNodes
        {
            get
            {
                // Duplicates are dropped while the order is kept, e.g. indices 5, 5, 7 give [5,
                // 7].
                var nodes = new List<int>(3);
                if (NodeIndex1 >= 0) nodes.Add(NodeIndex1);
                if (NodeIndex2 >= 0 && !nodes.Contains(NodeIndex2)) nodes.Add(NodeIndex2);
                if (NodeIndex3 >= 0 && !nodes.Contains(NodeIndex3)) nodes.Add(NodeIndex3);
                return nodes;
            }
        }

        /// <summary>
        /// Horizontal distance from c to the construction (line, circle or point).
        /// </summary>
        public double DistanceFromConstruct(IStore st, coord c)
        {
            // The store argument is not read; only the stored result fields are used.
            if (IsPoint)
                return Dist(NodeA, c);
            // Example: centre (0,0), Radius 5, point (3,0) gives |3 - 5| = 2, the gap to the
            // circle's edge.
            if (IsCircle)
                return Math.Abs(Dist(NodeA, c) - Radius);
            // Perpendicular distance to the infinite line through NodeA and NodeB, from the cross
            // product over the length. Example: NodeA (0,0), NodeB (10,0), point (4,3) gives |4*0
            // - 3*10| / 10 = 3.
            double dx = NodeB.x - NodeA.x;
            double dy = NodeB.y - NodeA.y;
            double len = Math.Sqrt(dx * dx + dy * dy);
            // A line whose two ends coincide falls back to the distance from NodeA.
            if (len < 1e-12)
                return Dist(NodeA, c);
            return Math.Abs((c.x - NodeA.x) * dy - (c.y - NodeA.y) * dx) / len;
        }

        /// <summary>
        /// The horizontal intersections with another construction: none, one or two coordinates.
        /// A point construction meets nothing.
        /// </summary>
        public List<coord> Intersections(ConstructRec other)
        {
            var result = new List<coord>(2);
            // Returns an empty list when either side is a point or the other construction is null.
            if (other == null || IsPoint || other.IsPoint)
                return result;
            // Two lines give at most one crossing, and none when they are parallel.
            if (!IsCircle && !other.IsCircle)
            {
                coord c;
                if (LineLine(NodeA, NodeB, other.NodeA, other.NodeB, out c))
                    result.Add(c);
            }
            else if (IsCircle && other.IsCircle)
            {
                CircleCircle(NodeA, Radius, other.NodeA, other.Radius, result);
            }
            else if (IsCircle)
            {
                // LineCircle always takes the line first, so the operands are swapped when this
                // construction is the circle.
                LineCircle(other.NodeA, other.NodeB, NodeA, Radius, result);
            }
            else
            {
                LineCircle(NodeA, NodeB, other.NodeA, other.Radius, result);
            }
            return result;
        }

        /// <summary>
        /// Shows the construction as a steady (not flashing) construction: it joins the store's
        /// construction list, which the map draws.
        /// </summary>
        public void NonFlash(ISolvarix intface)
        {
            // The null-conditional check stops here when either the interface or its store is
            // missing.
            if (intface?.Store == null) return;
            // The membership check keeps the same object from being added twice.
            if (!InStore(intface.Store))
                intface.Store.AddconstructionObject(this);
            // The graphic is sent even when the object was already in the list.
            intface.SendConstructionGraphic(true);
        }

        /// <summary>
        /// Stops showing the construction: it leaves the store's construction list.
        /// </summary>
        public void flashstop(ISolvarix intface)
        {
            if (intface?.Store == null) return;
            if (InStore(intface.Store))
                intface.Store.RemoveConstruct(this);
        }

        private bool InStore(IStore st)
        {
            // Scans indices from zero until CNST_GetData returns null. The match is by reference,
            // so an equal copy of this construction is not found.
            for (int i = 0; ; i++)
            {
                object o = st.CNST_GetData(i);
                if (o == null) return false;
                if (ReferenceEquals(o, this)) return true;
            }
        }

        /// <summary>
        /// The node index at c (a snapped node), or -1 when no node lies there.
        /// </summary>
        protected static int IndexAt(IStore st, coord c)
        {
            // The 0.001 tolerance means only a node practically at c counts, and the first result
            // of GetNearestCoords is taken. An invalid coordinate gives -1 without any search.
            if (st == null || !c.IsValid()) return -1;
            var coords = new List<coord>();
            var indices = new List<int>();
            if (st.GetNearestCoords(c, ref coords, ref indices, 0.001, false) > 0 && indices.Count > 0)
                return indices[0];
            return -1;
        }

        /// <summary>
        /// Horizontal only; heights are ignored.
        /// </summary>
        protected static double Dist(coord a, coord b)
        {
            double dx = b.x - a.x, dy = b.y - a.y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Unit vector from a to b; false when they coincide.
        /// </summary>
        protected static bool Direction(coord a, coord b, out double ux, out double uy)
        {
            // Lengths below 1e-12 count as coincident, which lets callers reject degenerate inputs
            // before dividing.
            double dx = b.x - a.x, dy = b.y - a.y;
            double len = Math.Sqrt(dx * dx + dy * dy);
            if (len < 1e-12)
            {
                ux = 0; uy = 0;
                return false;
            }
            ux = dx / len; uy = dy / len;
            return true;
        }

        /// <summary>
        /// Unit vector of a bearing in degrees (clockwise from north).
        /// </summary>
        protected static void BearingVector(double bearingDeg, out double ux, out double uy)
        {
            // Bearings run clockwise from north, so x takes the sine and y the cosine. Example: 90
            // degrees gives (1, 0), due east.
            double r = bearingDeg * Math.PI / 180.0;
            ux = Math.Sin(r);
            uy = Math.Cos(r);
        }

        protected static double BearingOf(coord a, coord b)
        {
            // The arguments are swapped compared with a mathematical angle to get a north-based
            // bearing. Example: from (0,0) to (-1,0), Atan2 gives -90, which is wrapped to 270.
            double deg = Math.Atan2(b.x - a.x, b.y - a.y) * 180.0 / Math.PI;
            return deg < 0 ? deg + 360.0 : deg;
        }

        /// <summary>
        /// The height is passed in rather than interpolated, so the moved point takes whatever z
        /// the caller gives.
        /// </summary>
        protected static coord Along(coord a, double ux, double uy, double dist, double z)
        {
            return new coord(a.x + ux * dist, a.y + uy * dist, z);
        }

        private static bool LineLine(coord a1, coord a2, coord b1, coord b2, out coord c)
        {
            // On failure c stays invalid.
            c = coord.Invalid;
            double d1x = a2.x - a1.x, d1y = a2.y - a1.y;
            double d2x = b2.x - b1.x, d2y = b2.y - b1.y;
            // The cross product of the two directions is near zero for parallel or degenerate
            // lines, and then there is no crossing.
            double den = d1x * d2y - d1y * d2x;
            if (Math.Abs(den) < 1e-12) return false;
            // t is the parameter along the first line, so the crossing takes its height from the
            // first line. Example: (0,0)-(2,0) and (1,-1)-(1,1) give den 4, t 0.5 and the point
            // (1,0).
            double t = ((b1.x - a1.x) * d2y - (b1.y - a1.y) * d2x) / den;
            c = new coord(a1.x + t * d1x, a1.y + t * d1y, a1.z + t * (a2.z - a1.z));
            return true;
        }

        private static void LineCircle(coord a1, coord a2, coord centre, double r, List<coord> result)
        {
            double ux, uy;
            if (!Direction(a1, a2, out ux, out uy)) return;
            // foot of the perpendicular from the centre
            double t = (centre.x - a1.x) * ux + (centre.y - a1.y) * uy;
            double fx = a1.x + t * ux, fy = a1.y + t * uy;
            double d2 = (centre.x - fx) * (centre.x - fx) + (centre.y - fy) * (centre.y - fy);
            // h2 is the squared half-chord. A small negative tolerance still treats a grazing line
            // as a tangent.
            double h2 = r * r - d2;
            if (h2 < -1e-9) return;
            double h = h2 > 0 ? Math.Sqrt(h2) : 0;
            // The first point lies back towards a1 from the foot. The second is added only when
            // the line is not a tangent. Both take the centre's height.
            result.Add(new coord(fx - ux * h, fy - uy * h, centre.z));
            if (h > 1e-9)
                result.Add(new coord(fx + ux * h, fy + uy * h, centre.z));
        }

        private static void CircleCircle(coord c1, double r1, coord c2, double r2, List<coord> result)
        {
            double d = Dist(c1, c2);
            // Coincident centres, circles too far apart and one circle inside the other give no
            // points.
            if (d < 1e-12 || d > r1 + r2 + 1e-9 || d < Math.Abs(r1 - r2) - 1e-9) return;
            // a is the distance from c1 to the chord's midpoint along the line of centres.
            // Example: centres (0,0) and (8,0), both with radius 5, give a = 4 and h = 3, so the
            // points are (4,3) and (4,-3).
            double a = (r1 * r1 - r2 * r2 + d * d) / (2 * d);
            double h2 = r1 * r1 - a * a;
            double h = h2 > 0 ? Math.Sqrt(h2) : 0;
            double ux = (c2.x - c1.x) / d, uy = (c2.y - c1.y) / d;
            double px = c1.x + a * ux, py = c1.y + a * uy;
            // The first point is to the left of the direction c1 to c2. Heights come from c1.
            result.Add(new coord(px - uy * h, py + ux * h, c1.z));
            if (h > 1e-9)
                result.Add(new coord(px + uy * h, py - ux * h, c1.z));
        }
    }

    /// <summary>
    /// A line parallel to Node1-Node2: at Offset to the left (odd SenseCount: right), or through
    /// Node3 shifted by Offset.
    /// </summary>
    public class ConstructParallel : ConstructRec
    {
        public ConstructParallel(IStore st, coord a, coord b, double offset, bool side, bool geonometh)
        {
            ConstructType = ConstructType.Parallel;
            Node1 = a; Node2 = b;
            NodeIndex1 = IndexAt(st, a); NodeIndex2 = IndexAt(st, b);
            Offset = offset;
            // side true stores an even SenseCount, which Calculate turns into a shift to the left.
            SenseCount = side ? 0 : 1;
            GeoNoMethod = geonometh;
            Calculate();
        }

        public ConstructParallel(IStore st, coord a, coord b, coord through, bool geonometh, double offset)
        {
            ConstructType = ConstructType.Parallel;
            Node1 = a; Node2 = b; Node3 = through;
            NodeIndex1 = IndexAt(st, a); NodeIndex2 = IndexAt(st, b); NodeIndex3 = IndexAt(st, through);
            Offset = offset;
            GeoNoMethod = geonometh;
            Calculate();
        }

        /// <summary>
        /// The index form reads the coordinates through Refresh, which then runs Calculate.
        /// </summary>
        public ConstructParallel(IStore st, int n1, int n2, int n3, double offset, int sensecount, bool geonometh)
        {
            ConstructType = ConstructType.Parallel;
            NodeIndex1 = n1; NodeIndex2 = n2; NodeIndex3 = n3;
            Offset = offset;
            SenseCount = sensecount;
            GeoNoMethod = geonometh;
            Refresh(st);
        }

        public override bool Calculate()
        {
            double ux, uy;
            if (!Direction(Node1, Node2, out ux, out uy)) return false;
            // left normal of the direction Node1 -> Node2
            double nx = -uy, ny = ux;
            double shift;
            // With a third node the shift is its signed perpendicular distance plus Offset.
            // Example: Node1 (0,0), Node2 (10,0), Node3 (3,4) and Offset 1 give a shift of 5, so
            // the line is y = 5.
            if (Node3.IsValid() && (NodeIndex3 >= 0 || Node3.IsNonZero()))
                shift = (Node3.x - Node1.x) * nx + (Node3.y - Node1.y) * ny + Offset;
            else
                shift = SenseCount % 2 == 0 ? Offset : -Offset;
            // Both ends keep the height of their own input node.
            NodeA = new coord(Node1.x + nx * shift, Node1.y + ny * shift, Node1.z);
            NodeB = new coord(Node2.x + nx * shift, Node2.y + ny * shift, Node2.z);
            return true;
        }
    }

    /// <summary>
    /// A line at right angles to Node1-Node2: through Node3, or crossing the line at Offset from
    /// Node1 (odd SenseCount: from Node2; MidPoint: at the middle).
    /// </summary>
    public class ConstructNormal : ConstructRec
    {
        public ConstructNormal(IStore st, coord a, coord b, coord c)
        {
            ConstructType = ConstructType.Normal;
            Node1 = a; Node2 = b; Node3 = c;
            NodeIndex1 = IndexAt(st, a); NodeIndex2 = IndexAt(st, b); NodeIndex3 = IndexAt(st, c);
            Calculate();
        }

        public ConstructNormal(IStore st, coord a, coord b, double distance, bool side, bool midpoint)
        {
            ConstructType = ConstructType.Normal;
            Node1 = a; Node2 = b;
            NodeIndex1 = IndexAt(st, a); NodeIndex2 = IndexAt(st, b);
            Offset = distance;
            SenseCount = side ? 0 : 1;
            MidPoint = midpoint;
            Calculate();
        }

        public ConstructNormal(IStore st, int n1, int n2, int n3, double offset, int sensecount, bool midpoint)
        {
            ConstructType = ConstructType.Normal;
            NodeIndex1 = n1; NodeIndex2 = n2; NodeIndex3 = n3;
            Offset = offset;
            SenseCount = sensecount;
            MidPoint = midpoint;
            Refresh(st);
        }

        public override bool Calculate()
        {
            double ux, uy;
            if (!Direction(Node1, Node2, out ux, out uy)) return false;
            coord foot;
            // The line passes through Node3 itself; Node3 is not projected onto the Node1-Node2
            // line first.
            if (NodeIndex3 >= 0 || (Node3.IsValid() && Node3.IsNonZero()))
            {
                foot = Node3;
            }
            else if (MidPoint)
            {
                foot = new coord((Node1.x + Node2.x) / 2, (Node1.y + Node2.y) / 2, (Node1.z + Node2.z) / 2);
            }
            else if (SenseCount % 2 == 0)
            {
                // Even SenseCount measures Offset from Node1 towards Node2; odd SenseCount
                // measures it back from Node2 towards Node1.
                foot = Along(Node1, ux, uy, Offset, Node1.z);
            }
            else
            {
                foot = Along(Node2, -ux, -uy, Offset, Node2.z);
            }
            NodeA = foot;
            // NodeB lies one unit to the left of the foot. Example: Node1 (0,0), Node2 (10,0) and
            // Offset 2 give foot (2,0) and NodeB (2,1).
            NodeB = new coord(foot.x - uy, foot.y + ux, foot.z);
            return true;
        }
    }

    /// <summary>
    /// A line at Angle to Node1-Node2 through the point at Offset along it (MidPoint: the middle);
    /// SenseCount 0..3 picks the quadrant. With Node3 the line runs from that point through Node3.
    /// </summary>
    public class ConstructOblique : ConstructRec
    {
        public ConstructOblique(IStore st, coord a, coord b, coord c, double distance, bool midpoint)
        {
            ConstructType = ConstructType.Oblique;
            Node1 = a; Node2 = b; Node3 = c;
            NodeIndex1 = IndexAt(st, a); NodeIndex2 = IndexAt(st, b); NodeIndex3 = IndexAt(st, c);
            Offset = distance;
            MidPoint = midpoint;
            Calculate();
        }

        public ConstructOblique(IStore st, coord a, coord b, double distance, int quadrant, bool midpoint, double angle, bool geonometh)
        {
            ConstructType = ConstructType.Oblique;
            Node1 = a; Node2 = b;
            NodeIndex1 = IndexAt(st, a); NodeIndex2 = IndexAt(st, b);
            Offset = distance;
            SenseCount = quadrant;
            MidPoint = midpoint;
            Angle = angle;
            GeoNoMethod = geonometh;
            Calculate();
        }

        public ConstructOblique(IStore st, int n1, int n2, int n3, double offset, int sensecount, bool midpoint, double angle, bool geonometh)
        {
            ConstructType = ConstructType.Oblique;
            NodeIndex1 = n1; NodeIndex2 = n2; NodeIndex3 = n3;
            Offset = offset;
            SenseCount = sensecount;
            MidPoint = midpoint;
            Angle = angle;
            GeoNoMethod = geonometh;
            Refresh(st);
        }

        public override bool Calculate()
        {
            double ux, uy;
            if (!Direction(Node1, Node2, out ux, out uy)) return false;
            // MidPoint takes priority over Offset when choosing where the line leaves the base
            // line.
            coord start = MidPoint
                ? new coord((Node1.x + Node2.x) / 2, (Node1.y + Node2.y) / 2, (Node1.z + Node2.z) / 2)
                : Along(Node1, ux, uy, Offset, Node1.z);
            NodeA = start;
            // With a third node the line runs to Node3, and Angle is recomputed as the signed
            // angle from the base direction, anticlockwise positive and between -180 and 180.
            // Example: base (1,0) and start-to-Node3 (0,1) give 90.
            if (NodeIndex3 >= 0 || (Node3.IsValid() && Node3.IsNonZero()))
            {
                NodeB = new coord(Node3);
                double vx, vy;
                if (Direction(start, Node3, out vx, out vy))
                    Angle = Math.Atan2(ux * vy - uy * vx, ux * vx + uy * vy) * 180.0 / Math.PI;
                return true;
            }
            // the angle turns anticlockwise from the line in quadrants 0 and 2, clockwise in 1 and 3;
            // quadrants 2 and 3 point the other way
            double a = (SenseCount % 2 == 0 ? Angle : -Angle) + (SenseCount % 4 >= 2 ? 180.0 : 0.0);
            double r = a * Math.PI / 180.0;
            // Rotates the unit base direction anticlockwise by a, so NodeB ends up one unit from
            // the start.
            double dx = ux * Math.Cos(r) - uy * Math.Sin(r);
            double dy = ux * Math.Sin(r) + uy * Math.Cos(r);
            NodeB = new coord(start.x + dx, start.y + dy, start.z);
            return true;
        }
    }

    /// <summary>
    /// A line through Node1 on a bearing, or on the bearing to Node3. Angle holds it as the
    /// construction tool gives it: 270 degrees less the bearing (MBmodal_Construction.BearingTake).
    /// </summary>
    public class ConstructBearing : ConstructRec
    {
        public ConstructBearing(IStore st, coord a, coord b)
        {
            ConstructType = ConstructType.Bearing;
            // The second coordinate becomes Node3, not Node2, because Calculate takes the target
            // from Node3.
            Node1 = a; Node3 = b;
            NodeIndex1 = IndexAt(st, a); NodeIndex3 = IndexAt(st, b);
            Calculate();
        }

        public ConstructBearing(IStore st, coord a, double angle)
        {
            ConstructType = ConstructType.Bearing;
            Node1 = a;
            NodeIndex1 = IndexAt(st, a);
            Angle = angle;
            Calculate();
        }

        public ConstructBearing(IStore st, int n1, int n3, double angle)
        {
            ConstructType = ConstructType.Bearing;
            NodeIndex1 = n1; NodeIndex3 = n3;
            Angle = angle;
            Refresh(st);
        }

        public override bool Calculate()
        {
            if (NodeIndex3 >= 0 || (Node3.IsValid() && Node3.IsNonZero()))
            {
                // Coincident nodes give no bearing, and false is returned before NodeA or NodeB
                // change.
                if (Dist(Node1, Node3) < 1e-12) return false;
                // Stores 270 less the bearing, wrapped. Example: Node3 due east gives bearing 90,
                // so Angle = 540 % 360 = 180.
                Angle = (630.0 - BearingOf(Node1, Node3)) % 360.0;
            }
            double ux, uy;
            // 270 - Angle turns the stored value back into the bearing. For the example, 270 - 180
            // = 90 gives the unit vector (1,0).
            BearingVector(270.0 - Angle, out ux, out uy);
            NodeA = new coord(Node1);
            NodeB = Along(Node1, ux, uy, 1.0, Node1.z);
            return true;
        }
    }

    /// <summary>
    /// A circle about Node1 with Radius, or through Node2.
    /// </summary>
    public class ConstructCircle1 : ConstructRec
    {
        public ConstructCircle1(IStore st, coord centre, coord through)
        {
            // Circle1 and Circle2 both use ConstructType.Circle, so the type alone does not tell
            // them apart.
            ConstructType = ConstructType.Circle;
            Node1 = centre; Node2 = through;
            NodeIndex1 = IndexAt(st, centre); NodeIndex2 = IndexAt(st, through);
            Calculate();
        }

        public ConstructCircle1(IStore st, coord centre, double radius)
        {
            ConstructType = ConstructType.Circle;
            Node1 = centre;
            NodeIndex1 = IndexAt(st, centre);
            Radius = radius;
            Calculate();
        }

        public ConstructCircle1(IStore st, int n1, int n2, double radius)
        {
            ConstructType = ConstructType.Circle;
            NodeIndex1 = n1; NodeIndex2 = n2;
            Radius = radius;
            Refresh(st);
        }

        public override bool Calculate()
        {
            // A through-node replaces any given Radius with the distance to that node.
            if (NodeIndex2 >= 0 || (Node2.IsValid() && Node2.IsNonZero()))
                Radius = Dist(Node1, Node2);
            NodeA = new coord(Node1);
            NodeB = new coord(Node1.x + Radius, Node1.y, Node1.z);
            // NodeA and NodeB are assigned even when Radius is not positive; only the result
            // reports the failure.
            return Radius > 0;
        }
    }

    /// <summary>
    /// A circle of Radius through Node1 and Node2; SenseCount picks the side of the centre.
    /// </summary>
    public class ConstructCircle2 : ConstructRec
    {
        public ConstructCircle2(IStore st, coord a, coord b, double radius, bool side)
        {
            ConstructType = ConstructType.Circle;
            Node1 = a; Node2 = b;
            NodeIndex1 = IndexAt(st, a); NodeIndex2 = IndexAt(st, b);
            Radius = radius;
            SenseCount = side ? 0 : 1;
            Calculate();
        }

        public ConstructCircle2(IStore st, int n1, int n2, double radius, int sensecount)
        {
            ConstructType = ConstructType.Circle;
            NodeIndex1 = n1; NodeIndex2 = n2;
            Radius = radius;
            SenseCount = sensecount;
            Refresh(st);
        }

        public override bool Calculate()
        {
            double ux, uy;
            if (!Direction(Node1, Node2, out ux, out uy)) return false;
            double half = Dist(Node1, Node2) / 2;
            // A radius shorter than half the chord cannot reach both nodes.
            if (Radius < half) return false;
            // h is the centre's offset from the chord's midpoint. Example: nodes (0,0) and (6,0)
            // with Radius 5 give half 3 and h 4, so the centre is (3,4), or (3,-4) for an odd
            // SenseCount.
            double h = Math.Sqrt(Radius * Radius - half * half);
            if (SenseCount % 2 != 0) h = -h;
            double mx = (Node1.x + Node2.x) / 2, my = (Node1.y + Node2.y) / 2;
            // With an even SenseCount the centre lies to the left of Node1 to Node2. Its height is
            // the mean of the two nodes.
            NodeA = new coord(mx - uy * h, my + ux * h, (Node1.z + Node2.z) / 2);
            NodeB = new coord(NodeA.x + Radius, NodeA.y, NodeA.z);
            return true;
        }
    }

    /// <summary>
    /// The circle through Node1, Node2 and Node3.
    /// </summary>
    public class ConstructCircle3 : ConstructRec
    {
        public ConstructCircle3(IStore st, coord a, coord b, coord c)
        {
            ConstructType = ConstructType.Tangent3_Arc;
            Node1 = a; Node2 = b; Node3 = c;
            NodeIndex1 = IndexAt(st, a); NodeIndex2 = IndexAt(st, b); NodeIndex3 = IndexAt(st, c);
            Calculate();
        }

        public ConstructCircle3(IStore st, int n1, int n2, int n3)
        {
            ConstructType = ConstructType.Tangent3_Arc;
            NodeIndex1 = n1; NodeIndex2 = n2; NodeIndex3 = n3;
            Refresh(st);
        }

        public override bool Calculate()
        {
            double ax = Node1.x, ay = Node1.y, bx = Node2.x, by = Node2.y, cx = Node3.x, cy = Node3.y;
            // d is zero when the three points are collinear, and then no circle passes through
            // them.
            double d = 2 * (ax * (by - cy) + bx * (cy - ay) + cx * (ay - by));
            if (Math.Abs(d) < 1e-12) return false;
            double a2 = ax * ax + ay * ay, b2 = bx * bx + by * by, c2 = cx * cx + cy * cy;
            // Circumcentre formula. Example: (0,0), (2,0) and (0,2) give d = 8 and centre (1,1),
            // with radius √2 taken from Node1.
            double ox = (a2 * (by - cy) + b2 * (cy - ay) + c2 * (ay - by)) / d;
            double oy = (a2 * (cx - bx) + b2 * (ax - cx) + c2 * (bx - ax)) / d;
            NodeA = new coord(ox, oy, Node1.z);
            Radius = Dist(NodeA, Node1);
            NodeB = new coord(ox + Radius, oy, Node1.z);
            return true;
        }
    }

    /// <summary>
    /// A single point (Node1) held as a construction.
    /// </summary>
    public class ConstructPoint : ConstructRec
    {
        public ConstructPoint(IStore st, coord a)
        {
            // Hold is the only type IsPoint accepts, so intersections skip this construction and
            // distance is measured to NodeA.
            ConstructType = ConstructType.Hold;
            Node1 = a;
            NodeIndex1 = IndexAt(st, a);
            Calculate();
        }

        public ConstructPoint(IStore st, int n1)
        {
            ConstructType = ConstructType.Hold;
            NodeIndex1 = n1;
            Refresh(st);
        }

        public override bool Calculate()
        {
            // NodeA and NodeB both sit on Node1, and Calculate cannot fail.
            NodeA = new coord(Node1);
            NodeB = new coord(Node1);
            return true;
        }
    }
}
