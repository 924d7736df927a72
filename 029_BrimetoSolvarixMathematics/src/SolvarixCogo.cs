/*
 * Computes plane and 3D coordinate geometry: angles in degrees or folded into a range,
 * point-to-point distances, and the nearest distance from a point to a segment or a chain of
 * anchors. For segment work, the point is rotated into a frame that SetRotate builds from the
 * segment's two ends. In that frame the code reads the point's position along the line and its
 * offset across it, then rotates the foot point back with RotateFromHor. The list overload calls
 * the segment overload for each consecutive pair of anchors and keeps the smallest result.
 */
using System.Numerics;
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Mathematics
{
    public static partial class SolvarixCogo
    {
        public static double FindDegAngle(double x1, double y1, double x2, double y2)
        {
            // FindAngle's radian result is converted to degrees by SolvarixUnits.
            return SolvarixUnits.RadiansToDegrees(FindAngle(x1, y1, x2, y2));
        }

        public static double FindAngleBetween(CoordinateModel c0, CoordinateModel c1, CoordinateModel c2, CoordinateModel c3)
        {
            // c2 and c3 are rotated into the frame SetRotate builds from c0 toward c1, so
            // FindAngle measures the c2→c3 direction against the c0→c1 line rather than the raw
            // axes.
            SetRotate(c0.X, c0.Y, c1.X, c1.Y, out RotateRecord r);
            RotateToHor(c2.X, c2.Y, r, out double x1, out double y1);
            RotateToHor(c3.X, c3.Y, r, out double x2, out double y2);

            return FindAngle(x1, y1, x2, y2);
        }

        public static double FindVertAngleBetween(CoordinateModel c0, CoordinateModel c1, CoordinateModel c2, CoordinateModel c3)
        {
            // The length comes from SquareOfDistancexyz, so it includes the Z difference, and the
            // ratio below stays within [-1, 1] for Math.Asin. Example: c0 (0,0,0) and c1 (3,0,4)
            // give a length of 5 and a rise of 0.8.
            double horizonDist1 = Math.Sqrt(SquareOfDistancexyz(c0, c1));
            double deltaZ1 = c1.Z - c0.Z;

            double riseZ;
            // A zero-length first pair counts as level, which avoids dividing by zero.
            if (horizonDist1 <= 0)
                riseZ = 0;
            else
                riseZ = deltaZ1 / horizonDist1;

            double horizonDist2 = Math.Sqrt(SquareOfDistancexyz(c2, c3));
            double deltaZ2 = c3.Z - c2.Z;

            double riseZ2;
            if (horizonDist2 <= 0)
                riseZ2 = 0;
            else
                riseZ2 = deltaZ2 / horizonDist2;

            // The result is in radians and is positive when the second pair climbs more steeply
            // than the first.
            double tilt2 = Math.Asin(riseZ2);
            double tilt1 = Math.Asin(riseZ);
            return tilt2 - tilt1;
        }

        public static double FindDegAngleBetween(CoordinateModel c0, CoordinateModel c1, CoordinateModel c2, CoordinateModel c3)
        {
            return SolvarixUnits.RadiansToDegrees(FindAngleBetween(c0, c1, c2, c3));
        }

        public static double correctanglerange(double ang)
        {
            // Folds the angle into [0, 360): 725 becomes 5 after two subtractions, and -30 becomes
            // 330. NaN fails both tests and is returned unchanged.
            while (ang >= 360.0)
                ang -= 360.0;
            while (ang < 0.0)
                ang += 360.0;
            return ang;
        }

        public static double FindXYdistance(CoordinateModel c0, CoordinateModel c1)
        {
            double x = SolvarixMath.sqr(c0.X - c1.X) + SolvarixMath.sqr(c0.Y - c1.Y);
            // Only a positive sum is passed to sqrt; a zero sum, or NaN because the comparison
            // fails, yields 0.0.
            return x > 0 ? SolvarixMath.sqrt(x) : 0.0;
        }

        public static double FindXYZdistance(CoordinateModel c0, CoordinateModel c1)
        {
            double x = SolvarixMath.sqr(c0.X - c1.X) + SolvarixMath.sqr(c0.Y - c1.Y) + SolvarixMath.sqr(c0.Z - c1.Z);
            return x > 0 ? SolvarixMath.sqrt(x) : 0.0;
        }

        public static double Distancexy(CoordinateModel c1, CoordinateModel c2)
        {
            return SolvarixMath.sqrt(SquareOfDistancexy(c1, c2));
        }

        public static double Distancexyz(CoordinateModel c1, CoordinateModel c2)
        {
            return SolvarixMath.sqrt(SquareOfDistancexyz(c1, c2));
        }

        public static double SquareOfDistancexy(CoordinateModel c1, CoordinateModel c2)
        {
            return SolvarixMath.sqr(c1.X - c2.X) + SolvarixMath.sqr(c1.Y - c2.Y);
        }

        public static double SquareOfDistancexyz(CoordinateModel c1, CoordinateModel c2)
        {
            return SolvarixMath.sqr(c1.X - c2.X) + SolvarixMath.sqr(c1.Y - c2.Y) + SolvarixMath.sqr(c1.Z - c2.Z);
        }

        public static double shortestdistancenolimits(CoordinateModel anchor1, CoordinateModel anchor2, CoordinateModel c, out CoordinateModel contactCoordinateModel, bool onRefLine, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
        {
            // Forwards to the full overload and discards the signed offset and the orthogonal
            // flag.
            return shortestdistancenolimits(anchor1, anchor2, c, out contactCoordinateModel, onRefLine, out _, out _, projectionReductionType, falseEasting, zoneOriginScale);
        }

        public static double shortestdistancenolimits(CoordinateModel anchor1, CoordinateModel anchor2, CoordinateModel c, out CoordinateModel contactCoordinateModel, bool onRefLine, out double distance, out bool orthogonal, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
        {
            orthogonal = true;
            contactCoordinateModel = new CoordinateModel();
            // When the anchors share X and Y there is no direction, so the plain distance to
            // anchor1 is returned with anchor1 as the contact, and orthogonal stays true.
            if (SolvarixMath.coincidentxy(anchor1, anchor2))
            {
                distance = SolvarixMath.sqrt(SolvarixMath.sqr(anchor1.X - c.X) + SolvarixMath.sqr(anchor1.Y - c.Y));
                contactCoordinateModel = anchor1;
                return distance;
            }

            // After rotation, normalizedXToC is c's position along anchor1→anchor2 and
            // normalizedYToC is its offset across that line. r.Hypotenuse is the span the position
            // is checked against.
            SetRotate(anchor1.X, anchor1.Y, anchor2.X, anchor2.Y, out RotateRecord r);
            RotateToHor(c.X, c.Y, r, out double normalizedXToC, out double normalizedYToC);

            // Outside this range, no perpendicular foot falls between the anchors.
            if (normalizedXToC < 0 || normalizedXToC > r.Hypotenuse)
            {
                orthogonal = false;
                double distanceToStart = Distancexy(anchor1, c);
                double distanceToEnd = Distancexy(anchor2, c);

                if (onRefLine)
                {
                    if (distanceToStart < distanceToEnd)
                    {
                        // Here c lies before anchor1, so -normalizedXToC is positive, and the line
                        // is extended backwards past anchor1 by that amount.
                        Extend(out contactCoordinateModel, anchor2, anchor1, -normalizedXToC, projectionReductionType, falseEasting, zoneOriginScale);
                    }
                    else
                    {
                        // Turns the position into the overshoot beyond anchor2: with a segment 10
                        // long and a position of 13, the line is extended 3 past anchor2.
                        normalizedXToC -= Distancexy(anchor1, anchor2);
                        Extend(out contactCoordinateModel, anchor1, anchor2, normalizedXToC, projectionReductionType, falseEasting, zoneOriginScale);
                    }
                    distance = Distancexy(contactCoordinateModel, c);
                    return distance;
                }

                // Without onRefLine, the nearer anchor itself becomes the contact, and a tie goes
                // to anchor2.
                if (distanceToStart < distanceToEnd)
                {
                    contactCoordinateModel = anchor1;
                    distance = distanceToStart;
                    return distance;
                }

                contactCoordinateModel = anchor2;
                distance = distanceToEnd;
                return distance;
            }

            // Only this path writes a signed distance to the out parameter, and the return value
            // is its absolute value. The contact receives X and Y only; its Z stays as the new
            // CoordinateModel left it.
            distance = normalizedYToC;
            RotateFromHor(normalizedXToC, 0, r, out double x, out double y);
            contactCoordinateModel.X = x;
            contactCoordinateModel.Y = y;
            return Math.Abs(normalizedYToC);
        }

        /// <summary>
        /// Picks the shortest distance to c based on a List of anchors
        /// </summary>
        public static double shortestdistancenolimits(List<CoordinateModel> anchors, CoordinateModel c, out CoordinateModel contactCoordinateModel, bool onRefLine, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
        {
            contactCoordinateModel = new CoordinateModel();
            // HUGEVAL is what an empty list returns, with the contact left as a fresh
            // CoordinateModel.
            double minDistanceToAnchor = Constants.HUGEVAL;

            // The loop body runs once, and its breaks act as early exits.
            for (; ; )
            {
                if (anchors.Count <= 0)
                    break;

                // A single anchor is a point, so the answer is the straight XY distance to it.
                if (anchors.Count == 1)
                {
                    var anchor = anchors[0];
                    contactCoordinateModel = anchor;
                    return Distancexy(c, contactCoordinateModel);
                }

                for (int i = 0; i < anchors.Count - 1; ++i)
                {
                    double distanceToAnchor = shortestdistancenolimits(anchors[i], anchors[i + 1], c, out CoordinateModel contact, onRefLine, projectionReductionType, falseEasting, zoneOriginScale);
                    // Strict less-than keeps the earliest segment when two segments give the same
                    // distance.
                    if (distanceToAnchor < minDistanceToAnchor)
                    {
                        minDistanceToAnchor = distanceToAnchor;
                        contactCoordinateModel = contact;
                    }
                }
                break;
            }
            
            return minDistanceToAnchor;
        }
    }
}
