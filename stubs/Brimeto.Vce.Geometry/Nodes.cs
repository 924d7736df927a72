// Stand-in for the outside Brimeto.Vce.Geometry library (computational geometry of polylines with
// arcs and region building, not served): the elements of a polyseg, straight lines and circular
// arcs, with their exact length and area terms and their densification for NetTopologySuite.
using System;
using System.Collections.Generic;
using NetTopologySuite.Geometries;

namespace Brimeto.Vce.Geometry.PolySeg.Node
{
    public enum Type
    {
        LINE,
        ARC
    }

    /// <summary>One element of a polyseg, running from Point to EndPoint.</summary>
    public abstract class Node
    {
        protected Node(Point3D point, Point3D endPoint)
        {
            Point = point;
            EndPoint = endPoint;
        }

        public Point3D Point { get; private protected set; }

        public Point3D EndPoint { get; private protected set; }

        public abstract Type Type { get; }

        /// <summary>Horizontal length.</summary>
        internal abstract double Length();

        /// <summary>This element's part of twice the signed area (Green's theorem), taken relative to (ox, oy).</summary>
        internal abstract double DoubleAreaTerm(double ox, double oy);

        /// <summary>Appends the points after Point up to and with EndPoint.</summary>
        internal abstract void Densify(List<Coordinate> coordinates);

        internal virtual void Reverse()
        {
            Point3D point = Point;
            Point = EndPoint;
            EndPoint = point;
        }

        internal Node Copy()
        {
            return (Node)MemberwiseClone();
        }

        internal static bool Same(Point3D a, Point3D b)
        {
            return Math.Abs(a.X - b.X) <= Tolerance.Coincide && Math.Abs(a.Y - b.Y) <= Tolerance.Coincide;
        }
    }

    public class Line : Node
    {
        public Line(Point3D point, Point3D endPoint) : base(point, endPoint)
        {
        }

        public override Type Type => Type.LINE;

        internal override double Length()
        {
            return Math.Sqrt((EndPoint.X - Point.X) * (EndPoint.X - Point.X) + (EndPoint.Y - Point.Y) * (EndPoint.Y - Point.Y));
        }

        internal override double DoubleAreaTerm(double ox, double oy)
        {
            return (Point.X - ox) * (EndPoint.Y - oy) - (EndPoint.X - ox) * (Point.Y - oy);
        }

        internal override void Densify(List<Coordinate> coordinates)
        {
            coordinates.Add(new CoordinateZ(EndPoint.X, EndPoint.Y, EndPoint.Z));
        }
    }

    /// <summary>
    /// Circular arc from Point to EndPoint around RadiusPoint (the centre), turning to the Right
    /// (clockwise) or otherwise counterclockwise; equal end points make a full circle. Heights run
    /// linearly with the angle.
    /// </summary>
    public class Arc : Node
    {
        public Arc(Point3D point, Point3D radiusPoint, Point3D endPoint, Side direction) : base(point, endPoint)
        {
            RadiusPoint = radiusPoint;
            Direction = direction;
        }

        public Point3D RadiusPoint { get; }

        internal Side Direction { get; private set; }

        public override Type Type => Type.ARC;

        internal double Radius => Math.Sqrt((Point.X - RadiusPoint.X) * (Point.X - RadiusPoint.X) + (Point.Y - RadiusPoint.Y) * (Point.Y - RadiusPoint.Y));

        internal double StartAngle => Math.Atan2(Point.Y - RadiusPoint.Y, Point.X - RadiusPoint.X);

        /// <summary>Signed sweep angle, positive counterclockwise.</summary>
        internal double Sweep
        {
            get
            {
                if (Same(Point, EndPoint))
                    return Direction == Side.Right ? -2 * Math.PI : 2 * Math.PI;
                double endAngle = Math.Atan2(EndPoint.Y - RadiusPoint.Y, EndPoint.X - RadiusPoint.X);
                double sweep = Direction == Side.Right ? StartAngle - endAngle : endAngle - StartAngle;
                while (sweep <= 0) sweep += 2 * Math.PI;
                while (sweep > 2 * Math.PI) sweep -= 2 * Math.PI;
                return Direction == Side.Right ? -sweep : sweep;
            }
        }

        /// <summary>Number of chords keeping each within Tolerance.Sagitta of the arc.</summary>
        internal int ChordCount
        {
            get
            {
                double radius = Radius;
                double step = radius > Tolerance.Sagitta ? 2 * Math.Acos(1 - Tolerance.Sagitta / radius) : Math.PI / 2;
                step = Math.Min(step, Tolerance.MaxChordAngle);
                int count = (int)Math.Ceiling(Math.Abs(Sweep) / step);
                return Math.Max(2, Math.Min(count, Tolerance.MaxChords));
            }
        }

        internal override double Length()
        {
            return Math.Abs(Sweep) * Radius;
        }

        internal override double DoubleAreaTerm(double ox, double oy)
        {
            double radius = Radius;
            double cx = RadiusPoint.X - ox;
            double cy = RadiusPoint.Y - oy;
            double a0 = StartAngle;
            double a1 = a0 + Sweep;
            return radius * radius * (a1 - a0) + radius * cx * (Math.Sin(a1) - Math.Sin(a0)) - radius * cy * (Math.Cos(a1) - Math.Cos(a0));
        }

        internal override void Densify(List<Coordinate> coordinates)
        {
            int count = ChordCount;
            double radius = Radius;
            double a0 = StartAngle;
            double sweep = Sweep;
            for (int i = 1; i < count; i++)
            {
                double f = (double)i / count;
                double a = a0 + sweep * f;
                coordinates.Add(new CoordinateZ(RadiusPoint.X + radius * Math.Cos(a), RadiusPoint.Y + radius * Math.Sin(a), Point.Z + (EndPoint.Z - Point.Z) * f));
            }
            coordinates.Add(new CoordinateZ(EndPoint.X, EndPoint.Y, EndPoint.Z));
        }

        internal override void Reverse()
        {
            base.Reverse();
            Direction = Direction == Side.Right ? Side.Left : Side.Right;
        }
    }

    internal static class Tolerance
    {
        /// <summary>Distance within which two points are one.</summary>
        internal const double Coincide = 1e-6;

        /// <summary>Largest gap between an arc and the chords standing for it.</summary>
        internal const double Sagitta = 1e-3;

        internal const double MaxChordAngle = Math.PI / 36;

        internal const int MaxChords = 4096;

        /// <summary>Distance within which a noded point still lies on the line it came from.</summary>
        internal const double OnLine = 1e-5;
    }
}
