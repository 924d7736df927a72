/*
 * Computes numerical integrals and planar polygon measures. Simpson combines each trapzd result
 * with the previous one as (4·s − os)/3 and stops at a relative change below 1e-8; SimpsonArray
 * runs it over equal sub-intervals to build a running integral. REAGetPolygonData uses the
 * shoelace area from REACalculateArea to find a centroid, temporarily appending the first point to
 * an open polygon and then restoring the caller's list. CalculateArea instead works on an
 * anticlockwise copy.
 */
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.Storage.Core.Model;
using System;
using System.Collections.Generic;

namespace Brimeto.Solvarix.Mathematics
{
    public static partial class Trigonometry
    {
        #region Trapezodial
        public static bool Simpson(integrationfunction p, double a, double b, out double answer)
        {
            double s;
            // Starting both previous values at -1e30 makes the first error about 1e30, so the
            // first pass can never be accepted.
            double oldS = -1e30;
            double os = -1e30;

            answer = 0.0;

            for (int j = 1; j <= 20; j++)
            {
                s = trapzd(p, a, b, j);
                double ss = (4.0 * s - os) / 3.0;
                double error = Math.Abs(ss - oldS);
                if (error < 1e-8 * Math.Abs(oldS))
                {
                    answer = ss;
                    return true;
                }
                else
                {
                    oldS = ss;
                    os = s;
                }
            }
            // Twenty refinements without convergence return false, leaving answer at 0.
            return false;
        }

        /// <summary>
        /// vals is appended to, not cleared; entry i holds the integral from a to a+i·h, e.g. a=0,
        /// b=1, steps=4 gives integrals up to 0.25, 0.5, 0.75 and 1.
        /// </summary>
        public static bool SimpsonArray(integrationfunction p, double a, double b, int steps, ref List<double> vals)
        {
            double h;
            double suma, x0, x1;

            suma = 0;

            if (steps <= 0)
                return false;

            h = (b - a) / steps;

            for (int i = 1; i <= steps; i++)
            {
                x0 = a + ((i - 1) * h);
                x1 = x0 + h;
                double ss;
                if (Simpson(p, x0, x1, out ss))
                {
                    suma = suma + ss;
                    vals.Add(suma);
                }
                else
                {
                    // A sub-interval that fails returns false with the earlier running sums
                    // already added to vals.
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Static Functions
        /// <summary>
        /// Signed shoelace area, positive for anticlockwise order: the unit square
        /// (0,0),(1,0),(1,1),(0,1) sums 0+1+1+0=2, giving 1. An empty list gives 0.
        /// </summary>
        public static double REACalculateArea(List<CoordinateModel> polygon)
        {
            int i = 0, j;

            double area = 0.0;
            int numberPoints = polygon.Count;

            for (i = 0; i < numberPoints; i++)
            {
                // The modulo wraps the last point to the first, so a repeated closing point only
                // adds a zero term.
                j = (i + 1) % numberPoints;

                area -= (polygon[i].Y * polygon[j].X);
                area += (polygon[i].X * polygon[j].Y);
            }

            area = area / 2.0;

            return (area);
        }

        public static LineAreaInfo REAGetPolygonData(List<CoordinateModel> polygon)
        {
            //  http://en.wikipedia.org/wiki/Centroid

            double length = 0, mensurationFactor = 1e-5;

            if (polygon.Count == 0)
            {
                return new LineAreaInfo(0.0, 0.0, 0.0, 0.0);
            }
            else if (polygon.Count == 1)
            {
                return new LineAreaInfo(0.0, polygon[0].X, polygon[0].Y, polygon[0].Z);
            }
            else if (polygon.Count == 2)
            {
                return new LineAreaInfo(SolvarixCogo.Distancexy(polygon[0], polygon[1]), (polygon[0].X + polygon[1].X) / 2.0, (polygon[0].Y + polygon[1].Y) / 2.0, (polygon[0].Z + polygon[1].Z) / 2.0);
            }
            else if (polygon.Count == 3)
            {
                double line0 = SolvarixCogo.Distancexy(polygon[0], polygon[2]);

                // Three points whose first and last lie within 1e-5 are treated as an out-and-back
                // line: length is both legs and the centre is the midpoint of the first leg.
                if (line0 < mensurationFactor)
                {
                    return new LineAreaInfo(SolvarixCogo.Distancexy(polygon[0], polygon[1]) + SolvarixCogo.Distancexy(polygon[1], polygon[2]), (polygon[0].X + polygon[1].X) / 2.0, (polygon[0].Y + polygon[1].Y) / 2.0, (polygon[0].Z + polygon[1].Z) / 2.0);
                }
            }

            bool closed = SolvarixMath.coincidentxy(polygon[0], polygon[polygon.Count - 1]);

            // Length is taken before any closing point is appended.
            length = CalculateLength(polygon);

            bool isClosed = closed;

            int numberPoints;
            if (!isClosed)
            {
                // The caller's list is changed here and restored after the centroid loop.
                polygon.Add(polygon[0]);
                numberPoints = polygon.Count;
            }
            else
                numberPoints = polygon.Count;

            double area = REACalculateArea(polygon);
            double centroidx = 0.0, centroidy = 0.0, centroidz = 0.0, f = 0.0;
            double sixA = 6.0 * area;

            List<CoordinateModel> removedClosing = new List<CoordinateModel>();
            int i = 0, j;
            for (i = 0; i < numberPoints; i++)
            {
                j = (i + 1) % numberPoints;
                // Cx = Σ(xi+xj)·f / (6A) and likewise for y; the signed area keeps both sums
                // consistent with the point order.
                f = (polygon[i].X * polygon[j].Y) - (polygon[j].X * polygon[i].Y);
                centroidx += (polygon[i].X + polygon[j].X) * f;
                centroidy += (polygon[i].Y + polygon[j].Y) * f;
            }

            if (!isClosed)
            {

                numberPoints--;
                polygon.RemoveAt(numberPoints);//Remove last point!!
            }
            //Closed?
            else if (polygon.Count > 0 && SolvarixMath.coincidentxyz(polygon[0], polygon[polygon.Count - 1]))
            {
                removedClosing.Add(polygon[polygon.Count - 1]);
                polygon.RemoveAt(polygon.Count - 1);
            }

            // With zero area the reciprocal is infinite, so the x and y of the centroid are not
            // finite.
            sixA = 1.0 / sixA;

            centroidx *= sixA;
            centroidy *= sixA;
            double tnumberPoints = 0;
            foreach (CoordinateModel p in polygon)
            {
                centroidz += p.Z;
                tnumberPoints++;
            }

            if (tnumberPoints > 0)
                centroidz /= tnumberPoints;

            polygon.AddRange(removedClosing);

            // Only input that was already closed reports an area; open input returns length and
            // centroid.
            if (closed)
            {
                return new LineAreaInfo(length, area, centroidx, centroidy, centroidz);
            }

            return new LineAreaInfo(length, centroidx, centroidy, centroidz);
        }

        public static double CalculateArea(List<CoordinateModel> poly)
        {
            double area = 0;

            // Area = 0.5 * sum ( val(i) ) where
            // val(i) = x(i) * y(i+1) - x(i+1) * y(i)

            // Ensure that the order is anti-clockwise.

            List<CoordinateModel> gvRegionPoints = new List<CoordinateModel> { };

            // Copying leaves the caller's point order untouched by the reordering.
            foreach (var p in poly)
                gvRegionPoints.Add(p);

            SolvarixCogo.MakeAntiClockwise(gvRegionPoints);

            // There is no wrap-around term, so the closing edge counts only when the last point
            // repeats the first.
            for (int i = 1; i < gvRegionPoints.Count; i++)
            {
                area += 0.5 * (gvRegionPoints[i - 1].X * gvRegionPoints[i].Y - gvRegionPoints[i - 1].Y * gvRegionPoints[i].X);
            }
            return area;
        }
        #endregion
    }
}
