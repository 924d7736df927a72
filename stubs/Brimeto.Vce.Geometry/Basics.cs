// Stand-in for the outside Brimeto.Vce.Geometry library (computational geometry of polylines with
// arcs and region building, not served): the point, side, limits and intersection types.
using System.Collections.Generic;

namespace Brimeto.Vce.Geometry
{
    public struct Point3D
    {
        public Point3D(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }
    }

    /// <summary>
    /// Side of a directed line a point or a turn lies on. On also stands for a point inside the area
    /// a closed polyseg encloses (PolySeg.PointInPolyseg), for a polyseg without area
    /// (PolySeg.Area), and an arc direction other than Right runs counterclockwise.
    /// </summary>
    public enum Side
    {
        On,
        Left,
        Right
    }

    /// <summary>Axis-aligned box holding a geometry.</summary>
    public class Limits3D
    {
        public Limits3D(Point3D min, Point3D max)
        {
            Min = min;
            Max = max;
        }

        public Point3D Min { get; }

        public Point3D Max { get; }
    }

    /// <summary>A plane point; the callers only name it in a using alias.</summary>
    public struct PointF
    {
    }

    /// <summary>Points found by PolySeg.Intersect.</summary>
    public class Intersections
    {
        private readonly List<Point3D> points = new List<Point3D>();

        public int Count => points.Count;

        internal void Add(Point3D point)
        {
            points.Add(point);
        }
    }
}
