using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Mathematics
{
    public static partial class Trigonometry
    {
        #region PolyArc
        /// <summary>
        /// Get a list of coordinates describing a polyline approximation to a circular arc.
        /// </summary>
        /// <param name="centre"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="elementSize"></param>
        /// <returns></returns>
        public static List<CoordinateModel> PolyArc(CoordinateModel centre, CoordinateModel start,
            CoordinateModel end, double elementSize)
        {
            var poly = new List<CoordinateModel>();
            var aa = new ArcRecordModel();

            // The radius comes from the start point only. The end point sets only a direction, so
            // its own distance from the centre is ignored.
            aa.Radius = SolvarixCogo.Distancexy(centre, start);
            aa.StartAngle = SolvarixCogo.FindDegAngle(centre.X, centre.Y, start.X, start.Y);
            aa.EndAngle = SolvarixCogo.FindDegAngle(centre.X, centre.Y, end.X, end.Y);
            aa.Coordinate0 = centre;
            var degenerate = false;
            // Bring the end angle to or past the start angle so the sweep is measured one way
            // only. For example, a start of 350 and an end of 10 becomes an end of 370, a 20
            // degree sweep.
            while (aa.EndAngle < aa.StartAngle)
            {
                aa.EndAngle += 360.0;
            }
            // A sweep of 180 degrees or more swaps the start and end angles. The output is then
            // reversed below so it still runs from the start point's side.
            if (aa.EndAngle >= aa.StartAngle + 180.0)
            {
                var aSwap = aa.EndAngle;
                aa.EndAngle = aa.StartAngle;
                aa.StartAngle = aSwap;
                degenerate = true;
            }

            var pp = new List<CoordinateModel>();
            PolyArc(aa, ref pp, elementSize);
            foreach (var coordinateModel in pp)
            {
                poly.Add(coordinateModel);
            }

            if (degenerate)
            {
                poly.Reverse();
            }
            return poly;
        }

        /// <summary>
        /// Get a list of coordinates describing a polyline approximation to a circular arc.
        /// </summary>
        /// <param name="centre"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        public static List<CoordinateModel> PolyArc(CoordinateModel centre, CoordinateModel start, 
            CoordinateModel end, int elements)
        {
            var poly = new List<CoordinateModel>();
            var aa = new ArcRecordModel();

            aa.Radius = SolvarixCogo.Distancexy(centre, start);
            aa.StartAngle = SolvarixCogo.FindDegAngle(centre.X, centre.Y, start.X, start.Y);
            aa.EndAngle = SolvarixCogo.FindDegAngle(centre.X, centre.Y, end.X, end.Y);
            aa.Coordinate0 = centre;
            var degenerate = false;
            // Same angle normalisation as the element-size overload. The two overloads must stay
            // in step.
            while (aa.EndAngle < aa.StartAngle)
            {
                aa.EndAngle += 360.0;
            }
            if (aa.EndAngle >= aa.StartAngle + 180.0)
            {
                var aSwap = aa.EndAngle;
                aa.EndAngle = aa.StartAngle;
                aa.StartAngle = aSwap;
                degenerate = true;
            }
            poly = PolyArc(aa, elements);
            if (degenerate)
            {
                poly.Reverse();
            }
            return poly;
        }

        /// <summary>
        /// Gets a list of coordinates describing a circle of a given radius.
        /// </summary>
        /// <param name="centre"></param>
        /// <param name="radius"></param>
        /// <param name="poly"></param>
        /// <param name="elementsize"></param>
        public static void PolyCircle(CoordinateModel centre, double radius, ref List<CoordinateModel> poly, double elementsize)
        {
            var aa = new ArcRecordModel
            {
                Coordinate0 = centre,
                Coordinate1 = new CoordinateModel(),
                Degenerate = false,
                Radius = radius,
                StartAngle = 0,
                EndAngle = 360
            };
            PolyArc(aa, ref poly, elementsize);
            // The list must be non-empty here, or the index throws. If the generated ring does not
            // end where it began, a copy of the first point is appended to close it.
            var last = poly[0];
            var first = poly[poly.Count - 1];
            if (!SolvarixMath.coincidentxy(last, first))
            {
                // A clone is added so the closing point is not the same object as the opening one.
                poly.Add(SolvarixCogo.CloneCoordinateModel(last));
            }
        }
        #endregion PolyArc

        /// <summary>
        /// Fills a list with points along a Fresnel curve.
        /// </summary>
        /// <param name="scale">Scale applied to the curve coordinates.</param>
        /// <param name="step">Curve parameter step between points.</param>
        /// <param name="count">Index of the last point.</param>
        /// <param name="points">List receiving the points.</param>
        private static void FresnelPoints(double scale, double step, int count, ref List<CoordinateModel> points)
        {
            points.Clear();
            // This produces count + 1 points, at curve parameters 0, step, ..., step * count, so a
            // count of 0 still yields the origin point.
            for (var i = 0; i <= count; i++)
            {
                var p = new CoordinateModel();
                Fresnel(step * i, out var fc, out var fs);
                // X takes the sine term and Y the cosine term, both multiplied by the same scale.
                p.X = fs * scale;
                p.Y = fc * scale;
                points.Add(p);
            }
        }

        /// <summary>
        /// Get the tangnet points to two lines defining an angle.
        /// </summary>
        /// <param name="a">First line coordinate.</param>
        /// <param name="b">Apex line coordinate.</param>
        /// <param name="c">Second line coordinate.</param>
        /// <param name="ab">Tangnet point to first line.</param>
        /// <param name="ac">Tanget point to second line.</param>
        /// <param name="fraction">Desired smoothing length.</param>
        // ReSharper disable once InconsistentNaming
        public static void GetSmoothSlopeSub(CoordinateModel a, CoordinateModel b,
            CoordinateModel c, ref CoordinateModel ab, ref CoordinateModel ac, double fraction)
        {
            // Work in a frame rotated to the a-b line. The smoothing length on the first leg is
            // that line's length times fraction.
            SolvarixCogo.SetRotate(a.X, a.Y, b.X, b.Y, out var r);
            var maxlength = r.Hypotenuse * fraction;
            SolvarixCogo.RotateToHor(c.X, c.Y, r, out var xx, out var yy);
            // The rotated values are written back into c itself, not into a local copy.
            c.X = xx;
            c.Y = yy;
            // The second leg's length, measured in the rotated frame, times fraction.
            var z = Math.Sqrt(c.X * c.X + c.Y * c.Y) * fraction;
            var m = SolvarixCogo.FindDegAngle(0.0, 0.0, c.X, c.Y);
            // Halving the direction of c gives the bisector of the corner. The tangent points lie
            // 90 degrees to either side of it.
            m /= 2.0;
            var x5 = maxlength * SolvarixMath.cos_degree(m - 90.0);
            var y5 = maxlength * SolvarixMath.sin_degree(m - 90.0);
            SolvarixCogo.RotateFromHor(x5, y5, r, out var xx1, out var yy1);
            ab.X = xx1;
            ab.Y = yy1;
            // Both tangent points take their height from a. The Z values of b and c are not used.
            ab.Z = a.Z;
            x5 = z * SolvarixMath.cos_degree(m + 90.0);
            y5 = z * SolvarixMath.sin_degree(m + 90.0);
            SolvarixCogo.RotateFromHor(x5, y5, r, out var xx2, out var yy2);
            ac.X = xx2;
            ac.Y = yy2;
            ac.Z = a.Z;
        }

        public static void GetSmoothSlope(CoordinateModel a, CoordinateModel b, CoordinateModel c,
            ref CoordinateModel ab, ref CoordinateModel ac)
        {
            // Each leg is shortened to 35 percent of its length. For example, legs of 10 and 20
            // give smoothing lengths of 3.5 and 7.
            const double fraction = 0.35;
            GetSmoothSlopeSub(a, b, c, ref ab, ref ac, fraction);
        }

        /// <summary>
        /// Get a point on a cubic Bezier curve.
        /// </summary>
        /// <param name="B">The four control points of the curve.</param>
        /// <param name="theta">Curve parameter, from 0 to 1.</param>
        /// <returns>The point on the curve.</returns>
        // ReSharper disable once InconsistentNaming
        public static CoordinateModel GetBezierPoint(List<CoordinateModel> B, double theta)
        {
            var c = new CoordinateModel();
            // Bernstein form of the cubic. A theta of 0 returns p0 and a theta of 1 returns p3.
            // For example, a theta of 0.5 weights the points 0.125, 0.375, 0.375 and 0.125.
            var mt = 1 - theta;
            var mtt = mt * mt;
            var tt = theta * theta;
            var mt3 = mt * mtt;
            var t3 = theta * tt;
            var mt2t = mtt * theta;
            var mtt2 = mt * tt;
            // B must hold at least four points. Any points after the fourth are ignored.
            var p0 = B[0];
            var p1 = B[1];
            var p2 = B[2];
            var p3 = B[3];
#pragma warning disable IDE0054 // Use compound assignment
            c.X = p0.X * mt3 + 3 * p1.X * mt2t + 3 * p2.X * mtt2 + t3 * p3.X;
            c.Y = p0.Y * mt3 + 3 * p1.Y * mt2t + 3 * p2.Y * mtt2 + t3 * p3.Y;
            c.Z = p0.Z * mt3 + 3 * p1.Z * mt2t + 3 * p2.Z * mtt2 + t3 * p3.Z;
#pragma warning restore IDE0054 // Use compound assignment

            return c;
        }
    }
}
