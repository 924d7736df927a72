using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Mathematics
{
    /// <summary>
    /// Các thủ tục tính toán liên quan đến tọa độ
    /// </summary>
    public static partial class Trigonometry
    {
        /// <summary>
        /// Procedure to calculate the offset line (not using z value of coordinate in coordcol)
        /// </summary>
        /// <param name="xyoffset">Horizontal offset value</param>
        /// <param name="closed">Closed polyline or not</param>
        /// <param name="coordcol">List of coordinate (Coordinate collection</param>
        /// <param name="offcoordcol">List of offset coordinate</param>
        public static void GetOffsetPathXY1(
            double xyoffset,
            bool closed,
            List<CoordinateModel> coordcol,
            ref List<CoordinateModel> offcoordcol)
        {
            CoordinateModel pnt;
            CoordinateModel pnt_1;
            CoordinateModel pnt_2;
            CoordinateModel offsetPoint = new CoordinateModel();
            // The output is always cleared first, so fewer than two points yields an empty list.
            offcoordcol.Clear();
            if (coordcol.Count < 2)
            {
                return;
            }
            try
            {
                int i;
                if (closed == true)
                {
                    // A closed path repeats its first point at the end, so the vertex before the
                    // start is at Count - 2. Count - 1 would be the duplicate of the start itself.
                    pnt = coordcol[coordcol.Count - 2];
                    pnt_1 = coordcol[0];
                    pnt_2 = coordcol[1];
                    if (getoffset(out offsetPoint, xyoffset, pnt, pnt_1, pnt_2))
                    {
                        offcoordcol.Add(offsetPoint);
                    }
                }
                else
                {
                    pnt = coordcol[0];
                    pnt_1 = coordcol[1];
                    if (getstartoffset(out offsetPoint, xyoffset, pnt, pnt_1))
                    {
                        offcoordcol.Add(offsetPoint);
                    }
                }
                if (coordcol.Count > 2)
                {
                    i = 1;
                    while (i < coordcol.Count - 1)
                    {
                        pnt = coordcol[i - 1];
                        pnt_1 = coordcol[i];
                        pnt_2 = coordcol[i + 1];
                        if (getoffset(out offsetPoint, xyoffset, pnt, pnt_1, pnt_2))
                        {
                            offcoordcol.Add(offsetPoint);
                        }
                        i++;
                    }
                }
                if (closed == true)
                {
                    pnt = coordcol[coordcol.Count - 2];
                    pnt_1 = coordcol[coordcol.Count - 1];
                    // The last vertex equals the first, so its corner is formed with coordcol[1]
                    // as the following point.
                    pnt_2 = coordcol[1];
                    if (getoffset(out offsetPoint, xyoffset, pnt, pnt_1, pnt_2))
                    {
                        offcoordcol.Add(offsetPoint);
                    }
                    // Closing the ring: the first offset point is appended again so the offset
                    // path ends where it starts. This throws when no offset point was produced,
                    // and the catch below then empties the result.
                    pnt_1 = offcoordcol[0];
                    offcoordcol.Add(pnt_1);
                }
                else
                {
                    pnt = coordcol[coordcol.Count - 2];
                    pnt_1 = coordcol[coordcol.Count - 1];
                    // The end point is passed first and its predecessor second, in the reverse
                    // order to the start call above.
                    if (getendoffset(out offsetPoint, xyoffset, pnt_1, pnt))
                    {
                        offcoordcol.Add(offsetPoint);
                    }
                }
            }
            catch
            {
                // On any failure the caller gets an empty list rather than a partial offset line.
                offcoordcol.Clear();
            }
        }
        /// <summary>
        /// Procedure to calculate the offset line  (not using z value of coordinate in coordcol)
        /// </summary>
        /// <param name="xyoff">Horizontal offset value</param>
        /// <param name="closed">Closed polyline or not</param>
        /// <param name="coordcol">List of coordinate (Coordinate collection</param>
        /// <param name="offcoordcol">List of offset coordinate</param>
        [Obsolete("Obsolete since 20190313 due the strange behaviour with the z cooridate")]
        public static void GetOffsetPathXY(
            double xyoff,
            bool closed,
            List<CoordinateModel> coordcol,
            ref List<CoordinateModel> offcoordcol)
        {

            offcoordcol.Clear();
            if (coordcol.Count >= 2)
            {
                int internalslope;
                double dist;
                CoordinateModel pnt;
                CoordinateModel pnt_1;
                CoordinateModel pnt_next;
                CoordinateModel pnt2 = new CoordinateModel();

                if (closed)
                {
                    pnt = coordcol[coordcol.Count - 2];
                    pnt_1 = coordcol[0];
                    // A positive Z on a vertex overrides the horizontal offset for that vertex. A
                    // zero or negative Z falls back to xyoff.
                    dist = (pnt_1.Z > 0.0) ? pnt_1.Z : xyoff;
                    pnt_next = coordcol[1];
                    if (getoffset(out pnt2, dist, pnt, pnt_1, pnt_next))
                    {
                        offcoordcol.Add(pnt2);
                    }
                }
                else
                {
                    pnt_1 = coordcol[0];
                    dist = (pnt_1.Z > 0.0) ? pnt_1.Z : xyoff;
                    pnt_next = coordcol[1];
                    if (getstartoffset(out pnt2, dist, pnt_1, pnt_next))
                    {
                        offcoordcol.Add(pnt2);
                    }
                }

                if (coordcol.Count > 2)
                {
                    internalslope = 1;
                    while (internalslope < coordcol.Count - 1)
                    {
                        pnt = coordcol[internalslope - 1];
                        pnt_1 = coordcol[internalslope];
                        dist = (pnt_1.Z > 0.0) ? pnt_1.Z : xyoff;
                        pnt_next = coordcol[internalslope + 1];
                        if (getoffset(out pnt2, dist, pnt, pnt_1, pnt_next))
                        {
                            offcoordcol.Add(pnt2);
                        }
                        internalslope++;
                    }
                }

                if (closed)
                {
                    pnt = coordcol[coordcol.Count - 2];
                    pnt_1 = coordcol[coordcol.Count - 1];
                    dist = (pnt_1.Z > 0.0) ? pnt_1.Z : xyoff;
                    pnt_next = coordcol[1];
                    if (getoffset(out pnt2, dist, pnt, pnt_1, pnt_next))
                    {
                        offcoordcol.Add(pnt2);
                        // Unlike GetOffsetPathXY1, this version never appends the first point
                        // again, so a closed result is not closed.
                        return;
                    }
                    return;
                }
                else
                {
                    pnt = coordcol[coordcol.Count - 2];
                    pnt_1 = coordcol[coordcol.Count - 1];
                    dist = (pnt_1.Z > 0.0) ? pnt_1.Z : xyoff;
                    if (getendoffset(out pnt2, dist, pnt_1, pnt))
                    {
                        offcoordcol.Add(pnt2);
                        return;
                    }
                    return;
                }
            }
        }
        /// <summary>
        /// Procedure to calculate the offset line  (using z value of coordinate in coordcol)
        /// </summary>
        /// <param name="xyoffset">Horizontal offset value</param>
        /// <param name="zoffset">Vertical offset value</param>
        /// <param name="closed">Closed polyline or not</param>
        /// <param name="coords">List of coordinate (Coordinate collection</param>
        /// <param name="offsetcoords">List of offset coordinate</param>
        public static void GetOffsetPathXYZ(
            double xyoffset,
            double zoffset,
            bool closed,
            List<CoordinateModel> coords,
            ref List<CoordinateModel> offsetcoords)
        {
            GetOffsetPathXY1(xyoffset, closed, coords, ref offsetcoords);
            if (offsetcoords.Count > 0)
            {
                int j = 0;
                int pntCounter = 0;
                while (pntCounter < offsetcoords.Count)
                {
                    if (j >= coords.Count)
                    {
                        j = 0;
                    }
                    // Heights come from the source vertices in order, one per offset point. j
                    // wraps to 0 because a closed result has one more point than can be matched;
                    // the repeated closing point takes the Z of coords[0].
                    CoordinateModel pnt = coords[j++];
                    CoordinateModel offsetPnt = offsetcoords[pntCounter];
                    // Points are skipped when an offset call fails, and this pairing by index then
                    // shifts heights onto the wrong vertices.
                    offsetPnt.Z = pnt.Z;
                    // Removing and re-inserting writes the changed point back into its slot. This
                    // keeps the order and count of the list unchanged.
                    offsetcoords.RemoveAt(pntCounter);
                    offsetcoords.Insert(pntCounter, offsetPnt);
                    pntCounter++;
                }
            }
            // The vertical shift is applied after the source heights have been copied across, so
            // it adds to them.
            GetVertOffsets(zoffset, ref offsetcoords);
        }
        /// <summary>
        /// This method gets the integral by finding 'n' compound trapezoidal rule approximations to the integral, from 'a' to 'b,' of function 'p'.
        /// n must be an integer. The returned answer is combination of the current approximation with the last approximation
        /// </summary>
        /// <param name="p">Function to integral</param>
        /// <param name="a">lower limit</param>
        /// <param name="b">upper limit</param>
        /// <param name="n">must be an integer</param>
        public static double trapzd(integrationfunction p, double a, double b, int n)
        {
            // Trapezoid refinement that keeps state between calls in trapzdNewPoints (the number of new points)
            // and trapzdEstimate (the running estimate). Calls must go n = 1, 2, 3 and so on, with the same p,
            // a and b; n = 1 resets the sequence.
            var int_element = 0d;
            int j = 0;
            // A non-positive n returns 0 and leaves the stored state untouched.
            if (n <= 0)
            {
                return 0d;
            }
            if (n == 1)
            {
                trapzdNewPoints = 1;
                // First stage: a single trapezoid. For example, a=0, b=2, p(x)=x gives 0.5*2*(0+2)
                // = 2.
                trapzdEstimate = 0.5 * (b - a) * (p(a) + p(b));
            }
            else
            {
                double it = trapzdNewPoints;
                // New points lie midway between the previous abscissas, spaced (b-a)/trapzdNewPoints apart.
                // Only these are evaluated, because the earlier ones are already contained in trapzdEstimate.
                int_element = (b - a) / it;
                double x = a + (int_element / 2.0); //'this is the first guess
                double sum = 0.0;

                for (j = 1; j <= trapzdNewPoints; j++)
                {
                    sum += p(x);
                    x += int_element;
                }
                // Each call doubles the count of new midpoints: 1, 2, 4, and so on.
                trapzdNewPoints += trapzdNewPoints;
                // The new estimate averages the old one with the midpoint sum. For example, with
                // p(x)=x on [0,2] at n=2: sum = p(1) = 1, giving 0.5*(2 + 2*1/1) = 2.
                trapzdEstimate = 0.5 * (trapzdEstimate + (b - a) * sum / it);
            }

            return trapzdEstimate;
        }
    }
}
