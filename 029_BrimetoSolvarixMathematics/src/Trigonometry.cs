/*
 * Fits circular arcs in the XY plane and rounds polyline corners with them. ArcTanToCircular turns
 * a chord plus a direction given as sine and cosine into an arc record holding a centre, a radius
 * and start and end angles. getblendingarc rounds the corner at an apex: it turns a radius into a
 * tangent length, clamps that length to half the shorter leg, works the radius back from it,
 * places the centre, and emits a polyline through the fillet. The smaller helpers convert between
 * radius and tangent length through the tangent of the half angle, step a given distance along a
 * segment, and offset points from a rotated baseline.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Mathematics
{
    public static partial class Trigonometry
    {
        /// <summary>
        /// Inputs whose sine or cosine magnitude exceeds this bound leave the arc degenerate.
        /// </summary>
        private const double SineDiffMax = 1.0000000001e+10;

        public static void ArcTanToCircular(CoordinateModel c0, CoordinateModel c1,
            double ssin, double scos, out ArcRecordModel arc)
        {
            // The record starts as a degenerate unit arc on the chord, so every early return still
            // hands back a complete out value.
            var arcOut = new ArcRecordModel();
            arcOut.StartAngle = 0.0;
            arcOut.EndAngle = 0.0;
            arcOut.Radius = 1.0;
            arcOut.Degenerate = true;
            arcOut.Coordinate0 = c0;
            arcOut.Coordinate1 = c1;
            arc = arcOut;
            if (WithinTol(c0.X - c1.X) && WithinTol(c0.Y - c1.Y))
            {
                return;
            }
            var sin0 = Math.Abs(ssin);
            var max0 = SineDiffMax;
            if (sin0 > max0)
            {
                return;
            }
            if (Math.Abs(scos) > SineDiffMax)
            {
                return;
            }
            var r = new RotateRecord();
            SolvarixCogo.SetRotate(c0.X, c0.Y, c1.X, c1.Y, out r);
            // If ssin and scos are the sine and cosine of a direction and r holds the chord's
            // angle, part0 is the sine and part1 the cosine of their difference.
            var part0 = ssin * r.CoSinusAngle - scos * r.SinusAngle;
            var part1 = scos * r.CoSinusAngle + ssin * r.SinusAngle;
            //check if rectilinear
            if (WithinTol(part0))
            {
                // A direction parallel to the chord describes a straight line, so the arc stays
                // degenerate.
                arc.Coordinate0 = c0;
                arc.Coordinate1 = c1;
                return;
            }
            arc.Degenerate = false;
            //compute arc
            var centreoffset = -r.Hypotenuse * part1 / (2.0 * part0);
            var x = r.Hypotenuse / 2.0;
            arc.Radius = SolvarixMath.sqrt(SolvarixMath.sqr(x) + SolvarixMath.sqr(centreoffset));
            var ox = 0.0;
            var oy = 0.0;
            SolvarixCogo.RotateFromHor(x, centreoffset, r, out ox, out oy);
            // From here on, Coordinate0 holds the centre rather than c0.
            arc.Coordinate0 = new CoordinateModel { X = ox, Y = oy };
            // The sign of part0 decides which endpoint's bearing from the centre becomes the start
            // angle.
            if (part0 >= 0.0)
            {
                arc.StartAngle = SolvarixCogo.FindDegAngle(
                    arc.Coordinate0.X, arc.Coordinate0.Y, c1.X, c1.Y);
                arc.EndAngle = SolvarixCogo.FindDegAngle(
                    arc.Coordinate0.X, arc.Coordinate0.Y, c0.X, c0.Y);
            }
            else
            {
                arc.EndAngle = SolvarixCogo.FindDegAngle(
                    arc.Coordinate0.X, arc.Coordinate0.Y, c1.X, c1.Y);
                arc.StartAngle = SolvarixCogo.FindDegAngle(
                    arc.Coordinate0.X, arc.Coordinate0.Y, c0.X, c0.Y);
            }
            // Keeps EndAngle above StartAngle across north; a start of 350 and an end of 10 become
            // 350 and 370.
            if (arc.EndAngle < arc.StartAngle)
            {
                arc.EndAngle += 360.0;
            }
            arc.Coordinate0.Z = c0.Z;
        }

        public static double FindDegAngleBisection(CoordinateModel apex,
            CoordinateModel leftarm, CoordinateModel rightarm)
        {
            // Halves the angle between the arms measured at the apex from the right arm to the
            // left. Swapping the arms measures the other side.
            return SolvarixCogo.FindDegAngleBetween(apex, rightarm, apex, leftarm) / 2.0;
        }

        public static double findtangentintercept(double radius, double halfangle)
        {
            // Half angles within 1e-6 of ±90° return -1 instead of taking the tangent near its
            // pole. For radius 10 at 45° the result is 10; at 30° it is about 17.32.
            if (Math.Abs(Math.Abs(halfangle) - 90.0) < 0.000001)
            {
                return -1.0;
            }
            return radius / Math.Tan(SolvarixUnits.DegreesToRadians(halfangle));
        }

        public static double findradiusfromintercept(double intercept, double halfangle)
        {
            if (Math.Abs(Math.Abs(halfangle) - 90.0) < 0.000001)
            {
                return -1.0;
            }
            // This is the inverse of findtangentintercept: intercept 10 at 45° gives radius 10.
            return intercept * Math.Tan(SolvarixUnits.DegreesToRadians(halfangle));
        }
        public static bool interceptacceptable(CoordinateModel c0, CoordinateModel c1, double intercept)
        {
            var length = Math.Sqrt(SolvarixCogo.SquareOfDistancexy(c0, c1));
            // An intercept equal to the segment length is still accepted.
            if (intercept > length)
            {
                return false;
            }
            return true;
        }

        public static CoordinateModel getinterpolatedpoint(CoordinateModel c0, CoordinateModel c1, double intercept)
        {
            if (intercept == 0)
            {
                return c0;
            }
            var length = Math.Sqrt(SolvarixCogo.SquareOfDistancexy(c0, c1));
            if (length == 0)
            {
                return c0;
            }
            // Moves intercept units along c0→c1 measured in XY, and scales Z by the same ratio.
            // For c0 (0,0), c1 (3,4) and intercept 5, the result is (3,4).
            return new CoordinateModel
            {
                X = c0.X + intercept * (c1.X - c0.X) / length,
                Y = c0.Y + intercept * (c1.Y - c0.Y) / length,
                Z = c0.Z + intercept * (c1.Z - c0.Z) / length
            };
        }

        public static CoordinateModel getbisectionanglecentre(CoordinateModel c0,
            CoordinateModel c1, double intercept, double radius)
        {
            var transform = new RotateRecord();
            SolvarixCogo.SetRotate(c0.X, c0.Y, c1.X, c1.Y, out transform);
            double x = 0.0, y = 0.0;
            // Offsets the point intercept along and radius across the c0→c1 baseline, then maps it
            // back to world coordinates.
            SolvarixCogo.RotateFromHor(intercept, radius, transform, out x, out y);
            return new CoordinateModel { X = x, Y = y, Z = c1.Z };
        }

        public static bool getblendingarc(ref List<CoordinateModel> elements,
            CoordinateModel cleft, CoordinateModel capex, CoordinateModel cright,
            double radius, double elementsize, bool autoradius)
        {
            // The leg midpoints bracket the arc in the output.
            var returnarc = new CoordinateModel
            {
                X = (cleft.X + capex.X) / 2.0,
                Y = (cleft.Y + capex.Y) / 2.0,
                Z = (cleft.Z + capex.Z) / 2.0,
            };
            var endarc = new CoordinateModel
            {
                X = (cright.X + capex.X) / 2.0,
                Y = (cright.Y + capex.Y) / 2.0,
                Z = (cright.Z + capex.Z) / 2.0,
            };
            var firstpoint = new CoordinateModel();
            var lastpoint = new CoordinateModel();
            var halfangle = FindDegAngleBisection(capex, cleft, cright);
            var outside = false;
            // A half angle of 90° or more means the wrong side was measured, so the arms are
            // swapped and outside picks the other leg for the centre.
            if (halfangle >= 90.0)
            {
                halfangle = FindDegAngleBisection(capex, cright, cleft);
                outside = true;
            }
            var intercept = findtangentintercept(radius, halfangle);
            var rightintercepting = Math.Sqrt(SolvarixCogo.SquareOfDistancexy(capex, cright));
            var leftintercepting = Math.Sqrt(SolvarixCogo.SquareOfDistancexy(capex, cleft));
            var maxintercept = leftintercepting;
            if (rightintercepting < leftintercepting)
            {
                maxintercept = rightintercepting;
            }
            // Capping the intercept at half the shorter leg keeps the tangent points inside the
            // leg midpoints. For legs of 10 and 8 at a 45° half angle, it becomes 4 and the radius
            // 4.
            if (intercept > (maxintercept / 2.0))
            {
                intercept = maxintercept / 2.0;
            }
            // Without autoradius, the requested radius is ignored and the intercept is always half
            // the shorter leg.
            if (!autoradius)
            {
                intercept = maxintercept / 2.0;
            }
            radius = findradiusfromintercept(intercept, halfangle);
            firstpoint = getinterpolatedpoint(capex, cleft, intercept);
            lastpoint = getinterpolatedpoint(capex, cright, intercept);
            var circlecentre = outside ? getbisectionanglecentre(capex, cleft, intercept, radius) :
                getbisectionanglecentre(capex, cright, intercept, radius);
            // Steps one radius from the centre toward the apex, giving the arc's middle point for
            // the three-point fit.
            var transitionpointtomove = getinterpolatedpoint(circlecentre, capex, radius);
            var nodearc = Arc3PtsToCircular(lastpoint, transitionpointtomove, firstpoint);
            var polyarc = new List<CoordinateModel>();
            PolyArc(nodearc, ref polyarc, elementsize);
            // If PolyArc's points do not start at firstpoint, they are reversed so the output runs
            // from the left midpoint through the arc to the right midpoint.
            if (!SolvarixMath.coincidentxy(polyarc[0], firstpoint))
            {
                elements.Add(returnarc);
                for (var i = polyarc.Count - 1; i >= 0; i--)
                {
                    transitionpointtomove = polyarc[i];
                    elements.Add(transitionpointtomove);
                }
            }
            else
            {
                elements.Add(returnarc);
                foreach (var element in polyarc)
                {
                    elements.Add(element);
                }
            }
            elements.Add(endarc);
            // Returns true on every path.
            return true;
        }
    }
}
