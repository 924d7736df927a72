/*
 * Static geometry helpers that build point lists and test point layouts in the XY plane. They turn
 * a corner into a polyline blended with two mirrored clothoid halves, find the far corners of a
 * rectangle set on a base edge, test whether three points are collinear, scale an element size
 * into symbol units, and break an arc into a polyline. Three of them use SolvarixCogo.SetRotate to
 * set up a local frame on a base segment, then RotateFromHor or RotateToHor to move points into or
 * out of it. No state is shared; results come back through ref, out or return values.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Mathematics.Model;

namespace Brimeto.Solvarix.Mathematics
{
    public static partial class Trigonometry
    {
        #region Curve Blending
        /// <summary>
        /// Method for rounding of corner using a clothoid as transition curve.
        /// </summary>
        public static bool getblendingclothoid(ref List<CoordinateModel> elements, CoordinateModel cleft, CoordinateModel capex, CoordinateModel cright, double radius, double elementsize, bool autoradius)
        {
            // Object declarations
            //--------------------
            double R;
            // Returns true on every path. When no clothoid fits, the unrounded corner (two
            // midpoints plus capex) is appended. Otherwise both clothoid halves are appended after
            // whatever elements already holds.
            double L = 0;
            double angle;
            double clothoidLenght;
            double A;
            int n;
            bool rotate;

            double xw1;
            double yw1;
            double xw2;
            double yw2;

            double twolength;
            double rem;

            CoordinateModel w1 = new CoordinateModel();
            CoordinateModel wp = new CoordinateModel();
            CoordinateModel cnw1 = new CoordinateModel();
            CoordinateModel cnw2 = new CoordinateModel();
            CoordinateModel cnwp = new CoordinateModel();


            //
            // End of Object declarations
            //===========================
            
            // The two midpoints between cleft and capex or cright and capex respectivly. 
            wp = new CoordinateModel { X = (cleft.X+capex.X) / 2, Y = (cleft.Y+capex.Y) / 2, Z = (cleft.Z+capex.Z) / 2 };
            w1 = new CoordinateModel { X = (cright.X + capex.X) / 2, Y = (cright.Y + capex.Y) / 2, Z = (cright.Z + capex.Z) / 2 };
         
            
            // rem and twolength are the XY distances from capex back to each midpoint, half of
            // each leg. onelength keeps the shorter one, and R below never ends up larger than it.
            rem = SolvarixCogo.FindXYdistance(wp, capex);
            twolength = SolvarixCogo.FindXYdistance(w1, capex);
            angle = FindDegAngleBisection(capex, cleft, cright);

            // If the first bisection angle is 90 or more, the angle is taken again with the legs
            // swapped and rotate becomes false. This flag later decides which of the two clothoid
            // halves has its Y negated.
            rotate = true;
            if (angle >= 90)
            {
                angle = FindDegAngleBisection(capex, cright, cleft);
                rotate = false;
            }

            // A1 = sqrt(gamma/90) is the argument handed to Fresnel, which returns Y1 then X1 in
            // that out order. For example, angle 45 gives gamma 45, A1 ≈ 0.7071 and Tangent 1.
            double gamma = 90 - angle;
            var Tangent = Math.Tan(SolvarixUnits.DegreesToRadians(angle));
            var A1 = Math.Sqrt(gamma / 90);
            var Y1 = 0.0;
            var X1 = 0.0;
            var onelength = rem < twolength ? rem : twolength; // length of the shortest one.
            Fresnel(A1, out Y1, out X1);

            if (autoradius == true)
            {
                // Substituting L into R = L*X1 + L*Y1/Tangent gives exactly onelength. The tangent
                // points therefore sit at the shorter half-leg distance from capex on both legs.
                L = onelength * Tangent / (Y1 + Tangent * X1);
                R = L * X1 + L * Y1 / Tangent;
                wp = getinterpolatedpoint(capex, cleft, R);
                w1 = getinterpolatedpoint(capex, cright, R);
            }
            else
            {
                // With a fixed radius, the clothoid length is L = π*radius*A1. This test rejects
                // the radius when onelength <= L*X1, and the onelength < R test below rejects it
                // when R passes the shorter half-leg. In either case the unrounded corner is
                // appended.
                if (onelength / (Math.PI * A1 * X1) <= radius)
                {
                    elements.Add(wp);
                    elements.Add(capex);
                    elements.Add(w1);
                    return true; // not valid, just return.
                }
                else
                {
                    L = Math.PI * radius * A1;
                    R = L * X1 + L * Y1 / Tangent;

                    if(onelength < R)
                    {
                        elements.Add(wp);
                        elements.Add(capex);
                        elements.Add(w1);
                        return true; // not valid, just return.
                    }
                    // wp and w1 are rebuilt from capex and R. From here on they are each half's
                    // starting frame point and the source of its Z.
                    wp = getinterpolatedpoint(capex, cleft, R); // parsing coordinates plus calculated radius (R)
                    w1 = getinterpolatedpoint(capex, cright, R);
                }
            }

            clothoidLenght = L;

            // n is A1*L/elementsize truncated, and A is then reset to A1/n so that n steps end
            // exactly at A1. For example, A1 = 0.5, L = 20 and elementsize = 1 give 0.05, so n =
            // 10 and A = 0.05.
            A = elementsize / L;
            // Whole arch length devided to the length of one element.
            n = (int)decimal.Truncate((decimal)(A1 / A));

            // One element length.
            A = A1 / n;

            // A list that keeps all clothoid points.
            List<CoordinateModel> cloth = new List<CoordinateModel>();
           
            // Calculate clothoid points and adds them in the list.
            FresnelPoints(clothoidLenght, A, n, ref cloth);

            // The same clothoid points are placed twice, once in the frame from wp toward capex
            // and once from w1 toward capex. The w1 half is added in reverse order with the
            // opposite Y sign to the first half, so the appended points run from the wp side round
            // to the w1 side.
            if (rotate == true)
            {
                // Getting rotate parameters.
                SolvarixCogo.SetRotate(wp.X, wp.Y, capex.X, capex.Y, out RotateRecord k);

                for (int i = 0; i < cloth.Count; ++i)
                {
                    cnw2 = cloth[i];
                    SolvarixCogo.RotateFromHor(cnw2.X, cnw2.Y, k, out xw1, out yw1);
                    // Z is not interpolated: each generated point takes the Z of its half's
                    // starting point.
                    cnwp = new CoordinateModel { X = xw1, Y = yw1, Z = wp.Z };
                    elements.Add(cnwp);
                }

                SolvarixCogo.SetRotate(w1.X, w1.Y, capex.X, capex.Y, out k);
                for (int i = cloth.Count - 1; i >= 0; i--)
                {
                    cnw2 = cloth[i];
                    SolvarixCogo.RotateFromHor(cnw2.X, -cnw2.Y, k, out xw1, out yw1);
                    cnw1 = new CoordinateModel { X = xw1, Y = yw1, Z = w1.Z };
                    elements.Add(cnw1);
                }

            }
            else
            {
                SolvarixCogo.SetRotate(wp.X, wp.Y, capex.X, capex.Y, out RotateRecord k);

                for (int i = 0; i < cloth.Count; ++i)
                {
                    cnw2 = cloth[i];
                    SolvarixCogo.RotateFromHor(cnw2.X, -cnw2.Y, k, out xw2, out yw2);
                    cnw1 = new CoordinateModel { X = xw2, Y = yw2, Z = wp.Z };
                    elements.Add(cnw1);
                }

                SolvarixCogo.SetRotate(w1.X, w1.Y, capex.X, capex.Y, out k);
                for (int i = cloth.Count - 1; i >= 0; i--)
                {
                    cnw2 = cloth[i];
                    SolvarixCogo.RotateFromHor(cnw2.X, cnw2.Y, k, out xw2, out yw2);
                    cnw1 = new CoordinateModel { X = xw2, Y = yw2, Z = w1.Z };
                    elements.Add(cnw1);
                }

            }
            return true;
        }
        #endregion

        #region Rotate of rectangles
        /// <summary>
        /// Calculate pole coordinates of rotated rectangle
        /// </summary>
        public static void RotRect2Coords(CoordinateModel c1, CoordinateModel c2, double ht,
            out CoordinateModel c3, out CoordinateModel c4)
        {
            // Object declarations
            // -------------------
            RotateRecord k;
            double x2, y2, x4, y4;
            //
            // End of Object declarations
            // ==========================
            c3 = new CoordinateModel();
            // The frame runs from c1 to c2, and the corners are the local points (0, ht) and
            // (k.Hypotenuse, ht), i.e. both ends of the edge pushed across by ht. c4 pairs with c1
            // and takes its Z; c3 pairs with c2.
            c4 = new CoordinateModel();
            c3.Z = c2.Z;
            c4.Z = c1.Z;

            SolvarixCogo.SetRotate(c1.X, c1.Y, c2.X, c2.Y, out k);
            SolvarixCogo.RotateFromHor(0, ht, k, out x4, out y4);
            c4.X = x4;
            c4.Y = y4;

            SolvarixCogo.RotateFromHor(k.Hypotenuse, ht, k, out x2, out y2);
            c3.X = x2;
            c3.Y = y2;

            return;
        }
        #endregion

        #region "Is collinear"
        public static bool Iscolinear(CoordinateModel a, CoordinateModel b, CoordinateModel c)
        {
                // Object declarations
                //--------------------
                RotateRecord r;
                double xn, yn;
                double d;
                //
                // End of Object declarations
                //===========================

                SolvarixCogo.SetRotate(a.X, a.Y, b.X, b.Y, out r);

                // c is moved into the frame of a→b, and d is its offset across that line. The 1e-8
                // tolerance is absolute in coordinate units and does not scale with how far apart
                // the points are.
                SolvarixCogo.RotateToHor(c.X, c.Y, r, out xn, out d);
                if (Math.Abs(d) < 0.00000001)
                {
                    return true;
                }

            return false;
        }
        #endregion

        /// <summary>
        /// Calculates the element size of a symbol by dividing the elementSize with
        /// the wideth of a symbol. Symbols are defined from 0-1.
        /// </summary>
        public static double symbolelementsize(TransformRecord T, double elementSize)
        {
            // Divides only when Width is positive; otherwise elementSize comes back unchanged. For
            // example, elementSize 0.5 with Width 10 gives 0.05.
            if (T.Width > 0)
                return elementSize / (T.Width > 0 ? T.Width : T.Height);
            else
                return elementSize;
        }

        /// <summary>
        /// Produces points on the circle around Coordinate0, from StartAngle to EndAngle in
        /// increasing degrees. elements sets the intended number of steps.
        /// </summary>
        public static List<CoordinateModel> PolyArc(ArcRecordModel ark, int elements)
        {
            //
            // ArcRecordModel = {public class ArcRecordModel Coordinate0, Coordinate1, Radius, StartAngle, EndAngle}
            //
            List<CoordinateModel> polyarc = new List<CoordinateModel>();
            CoordinateModel line = new CoordinateModel();
            
            CoordinateModel start = new CoordinateModel();

            /// <summary>
            /// Arcs that are degenerate are just lines.
            /// </summary>
            if (ark.Degenerate == true)
            {
                // A degenerate arc yields only Coordinate0 and Coordinate1; radius and angles are
                // not used.
                polyarc.Add(SolvarixCogo.CloneCoordinateModel(ark.Coordinate0));
                polyarc.Add(SolvarixCogo.CloneCoordinateModel(ark.Coordinate1));
                return polyarc;
            }
            
            // Both angles converted to upper hand
            var sa = ark.StartAngle;
            var fa = ark.EndAngle;

            // sa is raised until it is non-negative, and fa until it is not below sa, so the sweep
            // always runs upward. For example, StartAngle -30 and EndAngle 10 become 330 and 370,
            // a 40 degree sweep.
            while (sa < 0)
            {
                sa += 360;
            }
            
            while (fa < sa)
            {
                fa += 360;
            }

            start.X = ark.Coordinate0.X + ark.Radius * SolvarixMath.cos_degree(sa);
            start.Y = ark.Coordinate0.Y + ark.Radius * SolvarixMath.sin_degree(sa);
            start.Z = ark.Coordinate0.Z;
            polyarc.Add(SolvarixCogo.CloneCoordinateModel(start));

            // The step is the sweep divided by elements, capped at 90 and set to 1 for a zero
            // sweep so the loop still advances. The 40 degree example with elements 4 steps by 10
            // through 330, 340, …, 370. elements 0 gives an infinite step, which the cap turns
            // into 90.
            var an = (fa - sa) / elements;
            if (an > 90) { an = 90;  }
            if (an == 0) { an = 1;  }

            double ang;
            double costhet;
            double sinthet;

            // The loop begins at sa itself, so its first point lands on the start angle again,
            // this time through GetLkpSinAndCos rather than cos_degree and sin_degree.
            for (ang = sa; ang <= fa; ang += an)
            {
                GetLkpSinAndCos(out sinthet, out costhet, ang, 2);

                line.X = ark.Coordinate0.X + ark.Radius * costhet;
                line.Y = ark.Coordinate0.Y + ark.Radius * sinthet;
                line.Z = ark.Coordinate0.Z;

                polyarc.Add(SolvarixCogo.CloneCoordinateModel(line));
            }

            /// <summary>
            /// Ending arc contribution.
            /// </summary>
            if (!ang.Equals(fa))
            {
                // The loop only stops once ang has passed fa, so this adds a point at exactly fa
                // after the last stepped angle.
                GetLkpSinAndCos(out sinthet, out costhet, fa, 2);
                line.X = ark.Coordinate0.X + ark.Radius * costhet;
                line.Y = ark.Coordinate0.Y + ark.Radius * sinthet;
                line.Z = ark.Coordinate0.Z;
                polyarc.Add(SolvarixCogo.CloneCoordinateModel(line));
            }

            return polyarc;
     
        }

    }
}
