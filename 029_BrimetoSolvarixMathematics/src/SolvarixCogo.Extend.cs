/*
 * Coordinate geometry routines that place a point on the line through two known points, or measure
 * a point's position against such a line. Extend passes the requested distance through
 * ProjectionReduction before it places the point. ChainAndOffset passes its measured chain and
 * offset through ReductionInverse afterwards, so both need the same reduction type, false easting
 * and scale. HiddenPoint checks observed inputs and builds its result from one or more Extend3D
 * calls. Each of those calls scales a direction vector by a ratio of supplied distances.
 */
using System;
using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Mathematics
{
    public static partial class SolvarixCogo
    {
        public static void Extend(
            out CoordinateModel c,
            CoordinateModel c1,
            CoordinateModel c2,
            double xextend,
            bool IsSlope,
            ProjectionReductionType projectionReductionType,
            double falseEasting,
            double zoneOriginScale
        )
        {
            double d, z, z1, p2p1;
            RotateRecord r;
            double u;

            // The extension is reduced with c1 and c2 passed in, so the reduction can depend on
            // where the line lies; u, not xextend, is the distance applied below.
            u = ProjectionReduction.Reduction(
                projectionReductionType,
                xextend,
                c1,
                c2,
                falseEasting,
                zoneOriginScale);

            c = new CoordinateModel();

            // With no horizontal direction, the point is pushed u along +X from c1 and keeps c1's
            // height.
            if (SolvarixMath.coincidentxy(c1, c2))
            {
                c = CloneCoordinateModel(c1);
                c.X += u;
                c.Z = c1.Z;
                return;
            }

            if (IsSlope)
            {
                d = Distancexyz(c1, c2);
                // Ratio of the new length from c1 to the c1–c2 slope length: d = 10 and u = 2 give
                // 1.2, which places the point 2 beyond c2 along the 3D line, grade included.
                p2p1 = (d + u) / d;

                c.X = c1.X + (c2.X - c1.X) * p2p1;
                c.Y = c1.Y + (c2.Y - c1.Y) * p2p1;
                c.Z = c1.Z + (c2.Z - c1.Z) * p2p1;
            }
            else
            {
                // In the horizontal case the point is set at Hypotenuse + u on the axis of the
                // frame built from c1 and c2, then rotated back. Its height is copied from c2, not
                // extrapolated.
                SetRotate(c1.X, c1.Y, c2.X, c2.Y, out r);
                c.Z = c2.Z;
                c.X = r.Hypotenuse + u;
                c.Y = 0;
                RotateFromHor(c.X, c.Y, r, out z, out z1);
                c.X = z;
                c.Y = z1;
            }
        }

        public static void Extend3D(
            out CoordinateModel P,
            CoordinateModel P1,
            CoordinateModel P2,
            double Extend,
            double P1P2)
        {
            double[] PP1P2 = new double[3];
            double n;

            P = new CoordinateModel();

            PP1P2[0] = P2.X - P1.X;
            PP1P2[1] = P2.Y - P1.Y;
            PP1P2[2] = P2.Z - P1.Z;

            // The direction vector is scaled by the supplied P1P2, not the measured distance, so
            // observed distances drive the result: P1P2 = 10 and Extend = 5 give factor 1.5. A
            // zero P1P2 divides by zero; HiddenPoint returns 4 before calling when a supplied
            // distance is zero.
            n = Extend + P1P2;
            P.X = P1.X + PP1P2[0] * n / P1P2;
            P.Y = P1.Y + PP1P2[1] * n / P1P2;
            P.Z = P1.Z + PP1P2[2] * n / P1P2;
        }

        /// <summary>
        /// Returns 0 on success. It returns 1 for either an unknown Mode or a control mismatch, in
        /// which case the point is still computed. It returns 3 when a point is not alive, 4 when
        /// an extension or distance is zero, and 5 when two points are closer than 0.02.
        /// </summary>
        public static int HiddenPoint(
            out CoordinateModel c,
            int Mode,
            CoordinateModel c1,
            CoordinateModel c2,
            CoordinateModel c3,
            CoordinateModel c4,
            double Extend,
            double Dist12,
            double Dist23,
            double Dist34,
            double Tollerance)
        {
            double Dist;
            int Res = 0;

            CoordinateModel c12 = new CoordinateModel(),
                            c34 = new CoordinateModel(),
                            c23p = new CoordinateModel();

            c = new CoordinateModel();

            switch (Mode)
            {
                case 1:
                    if (!IsAlive(c1) || !IsAlive(c2))
                        return 3;
                    if (Extend.Equals(0) || Dist12.Equals(0))
                        return 4;
                    if (Math.Abs(Dist = Distancexyz(c1, c2)) < 0.02)
                        return 5;
                    // A Tollerance of zero or less skips the check. A mismatch only sets Res = 1
                    // and does not stop the calculation.
                    if (Tollerance > 0 && Math.Abs(Dist12 - Dist) > Tollerance)
                    {
                        Res = 1; // Control
                    }
                    Extend3D(out c, c1, c2, Extend, Dist12);

                    break;

                case 2:
                    if (!IsAlive(c1) || !IsAlive(c2) || !IsAlive(c3))
                        return 3;
                    if (Extend.Equals(0) || Dist12.Equals(0) || Dist23.Equals(0))
                        return 4;

                    if (Math.Abs(Dist = Distancexyz(c1, c2)) < 0.02)
                        return 5;
                    if (Tollerance > 0 && Math.Abs(Dist12 - Dist) > Tollerance)
                    {
                        Res = 1; // Control
                    }
                    // Mode 2 averages three estimates of one point. The first runs from c1 through
                    // c2, with the extension grown by Dist23 to pass c3; the second runs from c1
                    // through c3, and the third from c2 through c3.
                    Extend3D(out c12, c1, c2, Extend + Dist23, Dist12);

                    if (Math.Abs(Dist = Distancexyz(c1, c3)) < .02)
                        return 5;
                    if (Tollerance > 0 && Math.Abs(Dist12 + Dist23 - Dist) > Tollerance)
                    {
                        Res = 1; // Control
                    }

                    Extend3D(out c34, c1, c3, Extend, (Dist12 + Dist23));
                    // c holds the sum of the first two estimates until the third is added and the
                    // total is divided by 3 below.
                    c.X = c12.X + c34.X;
                    c.Y = c12.Y + c34.Y;
                    c.Z = c12.Z + c34.Z;

                    if (Math.Abs(Dist = Distancexyz(c2, c3)) < .02)
                        return 5;
                    if (Tollerance > 0 && Math.Abs(Dist23 - Dist) > Tollerance)
                    {
                        Res = 1; // Control
                    }
                    Extend3D(out c23p, c2, c3, Extend, Dist23);

                    c.X = (c.X + c23p.X) / 3.0;
                    c.Y = (c.Y + c23p.Y) / 3.0;
                    c.Z = (c.Z + c23p.Z) / 3.0;
                    break;

                default:
                    return 1;
            }
            return Res;
        }

        public static ChainOffset ChainAndOffset(
            CoordinateModel anchor1, 
            CoordinateModel anchor2,
            CoordinateModel c,
            ProjectionReductionType projectionReductionType,
            double falseEasting,
            double zoneOriginScale)
        {
            RotateRecord r;
            double ch = 0.0, of;

            ChainOffset chainOffset = new ChainOffset(0, 0, 0);

            if (!SolvarixMath.coincidentxy(anchor1, anchor2))
            {
                chainOffset.Chain = Constants.HUGEVAL;

                SetRotate(anchor1.X, anchor1.Y, anchor2.X, anchor2.Y, out r);
                RotateToHor(c.X, c.Y, r, out ch, out of);
                // Height of the anchor line at the projected chain, interpolated linearly: with
                // Hypotenuse 100, ch 25 and Z rising from 10 to 14 it gives 11.
                chainOffset.VerticalOffset = anchor1.Z + ch / r.Hypotenuse * (anchor2.Z - anchor1.Z);

                chainOffset.Chain = ch;
                // The sign is flipped from the rotated coordinate, so Offset's sign is the reverse
                // of of.
                chainOffset.Offset = -of;
                // Chain and Offset each go through ReductionInverse with the anchor line, undoing
                // the kind of reduction Extend applies.
                chainOffset.Chain = ProjectionReduction.ReductionInverse(
                    projectionReductionType, 
                    chainOffset.Chain, 
                    anchor1, 
                    anchor2, 
                    falseEasting, 
                    zoneOriginScale);

                chainOffset.Offset = ProjectionReduction.ReductionInverse(
                    projectionReductionType,
                    chainOffset.Offset,
                    anchor1,
                    anchor2,
                    falseEasting,
                    zoneOriginScale);
            }
            else
            {
                // Coincident anchors give no direction, so Chain stays 0. The whole horizontal
                // distance from anchor1 becomes the offset, inverse-reduced against anchor1 and c.
                double lenOfP1P2 = SolvarixMath.sqrt(SolvarixMath.sqr(anchor1.X - c.X) + SolvarixMath.sqr(anchor1.Y - c.Y));

                chainOffset.Offset = lenOfP1P2;
                chainOffset.VerticalOffset = anchor1.Z;
                chainOffset.Offset = ProjectionReduction.ReductionInverse(
                    projectionReductionType,
                    chainOffset.Offset,
                    anchor1,
                    c,
                    falseEasting,
                    zoneOriginScale);
            }

            return chainOffset;
        }
    }
}
