/*
 * Supplies sine and cosine from a per-degree table, with Taylor-series correction for fractional
 * angles, plus helpers for circular arcs held in ArcRecordModel records. GetLkpSinAndCos reduces
 * its angle, looks up the nearest whole degree through GetLookUpSinAndCos, then applies the
 * angle-addition identity with a short series for the remainder. Arc3PtsToCircular fits a circle
 * through three points by rotating them into a frame along the first chord. It returns a
 * degenerate record when points coincide or are collinear. ArcPositiveDirection and
 * CartesianFromPolar read such a record back through its centre, radius and start angle.
 */
using System;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Mathematics.Model;

namespace Brimeto.Solvarix.Mathematics
{
    /// <summary>
    /// class Trigonometry
    /// This name space is for calculations based on trigonometric functions.
    /// The calculations relate to arcs, coordinates and other record structures.
    /// </summary>

    public static partial class Trigonometry
    {
        #region lookup

        private static int num = 0;        
        private static double work = 0.0;
        private const double rad = 0.01745329252;
        private const double deg = 57.295779513;        
        /// <summary>
        /// Holds 91 sine values, one per whole degree from 0 to 90. Cosine of i is read as the
        /// entry at 90 - i, so a single quadrant serves both functions.
        /// </summary>
        private static double[] trigtable = {
            0.0, 0.01745240643, 0.03489949670, 0.05233595624, 0.06975647374,
            0.08715574275, 0.10452846327, 0.12186934340, 0.13917310096, 0.15643446505,
            0.17364817766, 0.19080899538, 0.20791169082, 0.22495105434, 0.24192189559,
            0.25881904510, 0.27563735581, 0.29237170473, 0.30901699437, 0.32556815446,
            0.34202014333, 0.35836794954, 0.37460659342, 0.39073112848, 0.40673664307,
            0.42261826174, 0.43837114679, 0.45399049974, 0.46947156278, 0.48480962024,
            0.50, 0.51503807491, 0.52991926423, 0.54463903502, 0.55919290348,
            0.57357643635, 0.58778525229, 0.60181502315, 0.61566147532, 0.62932039105,
            0.64278760969, 0.65605902899, 0.66913060636, 0.68199836007, 0.69465837046,
            0.70710678119, 0.71933980033, 0.73135370162, 0.74314482547, 0.75470958022,
            0.76604444311, 0.77714596146, 0.78801075361, 0.79863551005, 0.80901699437,
            0.81915204429, 0.82903757255, 0.83867056795, 0.84804809615, 0.85716730070,
            0.86602540378, 0.87461970714, 0.88294759286, 0.89100652419, 0.89879404629,
            0.90630778704, 0.91354545765, 0.92050485345, 0.92718385457, 0.93358042650,
            0.93969262079, 0.94551857560, 0.95105651630, 0.95630475597, 0.96126169594,
            0.96592582629, 0.97029572628, 0.97437006478, 0.97814760073, 0.98162717529,
            0.98480775301, 0.98768834059, 0.99026806874, 0.99254615165, 0.99452189537,
            0.99619469809, 0.99756405026, 0.99862953476, 0.99939082702, 0.99984769516,
            1.00
        };

        /// <summary>
        /// This method uses a sine lookup table
        /// to retrieve values of cosine and sine for any
        /// integer angle.
        /// Input: angle in whole degrees
        /// Output: sine and cosine of the angle
        /// </summary>

        public static void GetLookUpSinAndCos(out double mysin, 
            out double mycos, int i)
        {
            // Values above 360 are reduced by repeated subtraction, but 360 itself is kept and
            // handled by the last branch as 360 - 360 = 0, giving sine -0.0 and cosine 1.
            while (i > 360)
            {
                int myCounter = (i - 360);
                i = myCounter;
            }

            // Negative angles are lifted into 0..360; for example -90 becomes 270, which the third
            // branch maps to index 90, giving sine -1 and cosine -0.0.
            while (i < 0)
            {
                i = i + 360;
            }

            if (i <= 90)
            {
                mysin = trigtable[i];
                mycos = trigtable[90 - i];
            }
            else if (i <= 180)
            {
                // Second quadrant reflects about 180: for i = 135, index 45 is used, with sine
                // positive and cosine negated.
                i = 180 - i;
                mycos = -trigtable[90 - i];
                mysin = trigtable[i];
            }
            else if (i <= 270)
            {
                // Third quadrant subtracts 180, so both sine and cosine take the negated
                // first-quadrant values.
                i = i - 180;
                mycos = -trigtable[90 - i];
                mysin = -trigtable[i];
            }
            else
            {
                // Fourth quadrant reflects about 360, leaving cosine positive and sine negated.
                i = 360 - i;
                mysin = -trigtable[i];
                mycos = trigtable[90 - i];
            }
        }
        #endregion

        #region other interpolation methods
        public static void GetLkpSinAndCos(out double mysin, out double mycos, 
            double ang, int accuracy)
        {
            // Reduction here keeps 360.0 and fractional values up to it, so rounding below can
            // produce k = 360, which the lookup still accepts.
            while (ang > 360.0)
            {
                ang = ang - 360.0;
            }

            while (ang < 0.0)
            {
                ang = ang + 360.0;
            }

            // k is the nearest whole degree; Math.Round rounds exact halves to the even neighbour,
            // so the leftover q lies within half a degree either side.
            int k = (int)Math.Round(ang);

            // The leftover angle is scaled by rad so the power series below can be applied to it;
            // for ang = 30.4, k = 30 and q corresponds to 0.4 of a degree.
            double q = (ang - k) * rad;

            double l;
            double m;
            double n;
            double o;
            double p;
            double r;
            double s;
            double t;
            double u;
            double v;
            double w;

            // l and m are the tabled sine and cosine of k; n and o start at 0 and 1 so any
            // accuracy value outside 0..3 returns the plain table values for k.
            GetLookUpSinAndCos(out l, out m, k);
            n = 0;
            o = 1.0;
            p = 1.0;

            switch (accuracy)
            {
                case 0:
                    // Lowest accuracy takes sine of q as q and cosine of q as 1.
                    n = q;
                    o = p;
                    break;

                case 1:
                    // Each term is built from the previous one, so r, s, t, u, v and w are q
                    // squared over 2, q cubed over 6, and so on up to q to the seventh over 5040;
                    // the cases keep one, two, three or four series terms for each function.
                    r = q * q / 2.0;
                    s = r * q / 3.0;
                    n = q - s;
                    o = p - r;
                    break;

                case 2:
                    r = q * q / 2.0;
                    s = r * q / 3.0;
                    t = s * q / 4.0;
                    u = t * q / 5.0;
                    n = q - s + u;
                    o = p - r + t;
                    break;

                case 3:
                    r = q * q / 2.0;
                    s = r * q / 3.0;
                    t = s * q / 4.0;
                    u = t * q / 5.0;
                    v = u * q / 6.0;
                    w = v * q / 7.0;
                    n = q - s + u - w;
                    o = p - r + t - v;
                    break;
            }

            // Angle-addition identities combine the pieces: sin(k+q) = sin k cos q + cos k sin q
            // and cos(k+q) = cos k cos q - sin k sin q, with n and o standing for sin q and cos q.
            mysin = l * o + m * n;
            mycos = m * o - l * n;
        }
        
        public static bool WithinTol(double value)
        {
            // A value counts as zero when its magnitude is at most 0.00001, the same bound
            // WithinTolerance uses.
            if (Math.Abs(value) <= 0.00001)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region useful methods using structures

        /// <summary>
        /// Returns true when start lies on the arc's point at StartAngle. For a degenerate record,
        /// a start that does not match Coordinate0 yields false before that test.
        /// </summary>
        public static bool ArcPositiveDirection(CoordinateModel start, ArcRecordModel arc)
        {
            CoordinateModel myCoord = new CoordinateModel();

            if (arc.Degenerate)
            {
                if (!SolvarixMath.coincidentxy(start, arc.Coordinate0))
                {
                    return false;
                }
            }

            // The point is placed at Radius from Coordinate0 along StartAngle, with Z copied from
            // Coordinate0.
            myCoord.X = arc.Coordinate0.X + arc.Radius * SolvarixMath.cos_degree(arc.StartAngle);
            myCoord.Y = arc.Coordinate0.Y + arc.Radius * SolvarixMath.sin_degree(arc.StartAngle);
            myCoord.Z = arc.Coordinate0.Z;

            if (SolvarixMath.coincidentxy(start, myCoord))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This method is for calculating the parameters of a circular arc given
        /// three points along that arc.
        /// </summary>

        public static ArcRecordModel Arc3PtsToCircular(CoordinateModel c0, CoordinateModel c1, CoordinateModel c2)
        {
            double k = 0.0;
            double l = 0.0;
            double centreX = 0.0;
            double centreY = 0.0;

            // The record starts out degenerate with radius 1 and zero angles; only a non-collinear
            // triple reaches the code that clears Degenerate.
            ArcRecordModel o = new ArcRecordModel();
            o.Coordinate0 = c0;
            o.Coordinate1 = c1;

            o.StartAngle = 0.0;
            o.EndAngle = 0.0;
            o.Radius = 1.0;
            o.Degenerate = true;

            // When two points coincide in X and Y within tolerance, the record keeps the two
            // distinct points as a segment instead of fitting a circle.
            if (WithinTolerance(c0.X - c1.X) && WithinTolerance(c0.Y - c1.Y))
            {
                o.Coordinate0 = c0;
                o.Coordinate1 = c2;
                return o;
            }

            if (WithinTolerance(c0.X - c2.X) && WithinTolerance(c0.Y - c2.Y))
            {
                o.Coordinate0 = c1;
                o.Coordinate1 = c2;
                return o;
            }

            if (WithinTolerance(c1.X - c2.X) && WithinTolerance(c1.Y - c2.Y))
            {
                o.Coordinate0 = c0;
                o.Coordinate1 = c1;
                return o;
            }

            RotateRecord myRotate;
            // The centre formula below treats the rotated frame as having c0 at the origin and c1
            // at (Hypotenuse, 0), so (k, l) is c2 in that frame.
            SolvarixCogo.SetRotate(c0.X, c0.Y, c1.X, c1.Y, out myRotate);
            SolvarixCogo.RotateToHor(c2.X, c2.Y, myRotate, out k, out l);

            // A near-zero l means the three points are collinear; the record keeps the two
            // outermost points, c1 and c2 if c2 lies before c0, c0 and c2 if beyond c1, otherwise
            // c0 and c1.
            if (WithinTolerance(l))
            {
                if (k < 0.0)
                {
                    o.Coordinate0 = c1;
                    o.Coordinate1 = c2;
                    return o;
                }
                if (k > myRotate.Hypotenuse)
                {
                    o.Coordinate0 = c0;
                    o.Coordinate1 = c2;
                    return o;
                }
                o.Coordinate0 = c0;
                o.Coordinate1 = c1;
                return o;
            }

            o.Degenerate = false;

            // The centre lies on the perpendicular bisector of the first chord, and equating its
            // distance to c0 and c2 gives y = (k² + l² - 2xk) / (2l); for c0 at the origin, c1 at
            // (2, 0) and c2 at (1, 1) this gives centre (1, 0).
            centreX = myRotate.Hypotenuse / 2.0;
            centreY = (k * k + l * l - 2.0 * centreX * k) / (2.0 * l);
            SolvarixCogo.RotateFromHor(centreX, centreY, myRotate, out centreX, out centreY);

            // The squared distance from the centre to c0 is formed first, and the root is taken
            // only when it is positive.
            o.Radius = (centreX - c0.X) * (centreX - c0.X) + (centreY - c0.Y) * (centreY - c0.Y);
            if (o.Radius > 0.0)
            {
                o.Radius = SolvarixMath.sqrt(o.Radius);
            }

            // The sign of l fixes the angle order: with c2 on the positive side of the first
            // chord, the arc runs from c0 to c2, otherwise from c2 to c0.
            if (l > 0.0)
            {
                o.StartAngle = SolvarixCogo.FindDegAngle(centreX, centreY, c0.X, c0.Y);
                o.EndAngle = SolvarixCogo.FindDegAngle(centreX, centreY, c2.X, c2.Y);
            }
            else
            {
                o.StartAngle = SolvarixCogo.FindDegAngle(centreX, centreY, c2.X, c2.Y);
                o.EndAngle = SolvarixCogo.FindDegAngle(centreX, centreY, c0.X, c0.Y);
            }

            // EndAngle is raised in whole turns until it is not below StartAngle; for example, a
            // start of 350 and an end of 10 become 350 and 370.
            while (o.EndAngle < o.StartAngle)
            {
                o.EndAngle = o.EndAngle + 360.0;
            }

            // Coordinate0 is replaced by the fitted centre, keeping c0's Z, while Coordinate1
            // keeps c1 from the start of the method.
            o.Coordinate0 = new CoordinateModel();
            o.Coordinate0.X = centreX;
            o.Coordinate0.Y = centreY;
            o.Coordinate0.Z = c0.Z;

            return o;
        }
        #endregion
        #region inverse solution
        public static bool WithinTolerance(double value)
        {
            // Same bound as WithinTol: magnitudes of at most 0.00001 count as zero, and the arc
            // fitting above relies on it for coincidence and collinearity.
            if (Math.Abs(value) <= 0.00001)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region forward solution
        public static CoordinateModel CartesianFromPolar(ArcRecordModel arc, double ang)
        {
            // Places the point Radius away from Coordinate0 in direction ang, in degrees, and
            // copies the centre's Z.
            CoordinateModel val = new CoordinateModel
            {
                X = arc.Coordinate0.X + arc.Radius * SolvarixMath.cos_degree(ang),
                Y = arc.Coordinate0.Y + arc.Radius * SolvarixMath.sin_degree(ang),
                Z = arc.Coordinate0.Z
            };
            
            return val;
        }
        #endregion

    }

}
