/*
 * Computes plane positions relative to a baseline from c1 to c2: a point at a chainage and offset,
 * the foot of a perpendicular, and the crossing of two distances. A separate method applies a
 * scaled, rotated 2D transform. The baseline methods build a RotateRecord with SetRotate and work
 * in a local frame where the line runs along X, from 0 at c1 to the hypotenuse at c2. They then
 * map the result back with RotateFromHor. Input distances are first passed through
 * ProjectionReduction so they agree with grid lengths, and heights are interpolated linearly along
 * the line.
 */
#region Usings

using Brimeto.Solvarix.Mathematics.Model;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Types;

#endregion

namespace Brimeto.Solvarix.Mathematics
{
    public static partial class SolvarixCogo
    {
        #region ChainAndOffset

        /// <summary>
        /// Places a point at chain along the line and offset across it. A positive offset goes to
        /// negative local Y.
        /// </summary>
        public static void ChainAndOffset(out CoordinateModel c, CoordinateModel c1, CoordinateModel c2, double chain, double offset, double measured, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
        {
            double xb = ProjectionReduction.Reduction(projectionReductionType, chain, c1, c2, falseEasting, zoneOriginScale);
            double yb = ProjectionReduction.Reduction(projectionReductionType, offset, c1, c2, falseEasting, zoneOriginScale);

            // The measured baseline length is reduced the same way, so it can be compared with the
            // grid length from SetRotate.
            double measuredDistance = ProjectionReduction.Reduction(projectionReductionType, measured, c1, c2, falseEasting, zoneOriginScale);

            // No rotation on zero-length line.
            if (SolvarixMath.coincidentxy(c1, c2))
            {
                // Coincident endpoints give no direction, so chain and offset are added straight
                // to c1's X and Y, with no scaling.
                c = CloneCoordinateModel(c1);
                c.X += xb;
                c.Y -= yb;
                return;
            }

            RotateRecord rotate;
            SetRotate(c1.X, c1.Y, c2.X, c2.Y, out rotate);

            // The scale factor stretches measured distances to the computed line length. For
            // example, a computed 100 and a measured 99.5 give about 1.005, so a chain of 50 lands
            // at 50.25. A measured length of zero or less leaves the factor at 1.
            double sf = measuredDistance > 0.0 ? rotate.Hypotenuse / measuredDistance : 1.0;
            // Z is interpolated at the scaled chain, so a chain of 0 yields c1.Z and a chain equal
            // to the hypotenuse yields c2.Z.
            c = new CoordinateModel
                    {
                        X = xb * sf,
                        Y = -yb * sf,
                        Z = Interpolate(0.0, c1.Z, rotate.Hypotenuse, c2.Z, xb * sf)
                    };

            double xh;
            double yh;
            RotateFromHor(c.X, c.Y, rotate, out xh, out yh);
            c.X = xh;
            c.Y = yh;
        }

        /// <summary>
        /// Same as the overload above, except that positive chooses the side: true keeps the offset
        /// on positive local Y, and false flips it.
        /// </summary>
        public static void ChainAndOffset(out CoordinateModel c, CoordinateModel c1, CoordinateModel c2, double chain, double offset, double measured, bool positive, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
        {
            double xb = ProjectionReduction.Reduction(projectionReductionType, chain, c1, c2, falseEasting, zoneOriginScale);
            double yb = ProjectionReduction.Reduction(projectionReductionType, offset, c1, c2, falseEasting, zoneOriginScale);

            double measuredDistance = ProjectionReduction.Reduction(projectionReductionType, measured, c1, c2, falseEasting, zoneOriginScale);

            // No rotation on zero-length line.
            if (SolvarixMath.coincidentxy(c1, c2))
            {
                // In this branch the reduced offset is added to Y unchanged.
                c = CloneCoordinateModel(c1);
                c.X += xb;
                c.Y += yb;
                return;
            }

            RotateRecord rotate;
            SetRotate(c1.X, c1.Y, c2.X, c2.Y, out rotate);

            double sf = measuredDistance > 0.0 ? rotate.Hypotenuse / measuredDistance : 1.0;
            c = new CoordinateModel
            {
                X = xb * sf,
                Y = yb * sf,
                Z = Interpolate(0.0, c1.Z, rotate.Hypotenuse, c2.Z, xb * sf)
            };

            if (!positive)
            {
                c.Y = -c.Y;
            }
            double xh;
            double yh;
            RotateFromHor(c.X, c.Y, rotate, out xh, out yh);
            c.X = xh;
            c.Y = yh;
        }
        #endregion

        #region Normal

        /// <summary>
        /// Projects c3 onto the line through c1 and c2. Returns false when c3's local Y is zero or
        /// more, and true when it is negative. Coincident c1 and c2 return true, with c set to c1.
        /// </summary>
        public static bool Normal(CoordinateModel c1, CoordinateModel c2, CoordinateModel c3, out CoordinateModel c)
        {
            bool result = true;
            c = c1;
            if (SolvarixMath.coincidentxy(c1, c2))
                return result;
            RotateRecord rotate;
            SetRotate(c1.X, c1.Y, c2.X, c2.Y, out rotate);
            RotateToHor(c3.X, c3.Y, rotate, out double xr, out double yr);
            c.X = xr;
            c.Y = yr;

            if (c.Y >= 0.0)
                result = false;

            // Zeroing local Y drops the point onto the line while keeping its distance along it.
            c.Y = 0.0;
            RotateFromHor(c.X, c.Y, rotate, out double xh, out double yh);
            c.X = xh;
            c.Y = yh;

            c.Z = Interpolate(0.0, c1.Z, rotate.Hypotenuse, c2.Z, c.X);
            return result;
        }
        #endregion

        #region Bilatsub

        /// <summary>
        /// Intersects a circle of reduced radius r1 about c1 with one of reduced radius r2 about
        /// c2. Returns false when the line is shorter than 0.00001 or the circles do not meet.
        /// positive picks which of the two crossings is used.
        /// </summary>
        public static bool Bilatsub(out CoordinateModel c, CoordinateModel c1, CoordinateModel c2, double r1, double r2, bool positive, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
        {
            double xb = ProjectionReduction.Reduction(projectionReductionType, r1, c1, c2, falseEasting, zoneOriginScale);
            double hypotenuse;
            double xh;

            c = c1;

            RotateRecord r;
            SetRotate(c1.X, c1.Y, c2.X, c2.Y, out r);

            double r1r2 = ProjectionReduction.Reduction(projectionReductionType, r2, c1, c2, falseEasting, zoneOriginScale);

            // Check that the length is large enough.
            if (r.Hypotenuse < .00001)
            {
                return false;
            }

            // With c1 at 0 and c2 at H, the crossing has x = (H² + r1² − r2²) / 2H. For example, H
            // = 10, r1 = 6 and r2 = 8 give x = 72 / 20 = 3.6, and y² = 36 − 12.96, so y = 4.8.
            double b = SolvarixMath.sqr(r.Hypotenuse) + SolvarixMath.sqr(xb) - SolvarixMath.sqr(r1r2);
            double a = 2.0 * r.Hypotenuse;

            c.X = b / a;
            c.Z = c1.Z;
            c.Y = SolvarixMath.sqr(xb) - SolvarixMath.sqr(c.X);

            // A negative y² means the circles do not intersect.
            if (c.Y < 0.0)
            {
                return false;
            }

            c.Y = SolvarixMath.sqrt(c.Y);

            if (!positive)
            {
                c.Y = -c.Y;
            }

            // The second output is the grid Y, despite the variable's name.
            RotateFromHor(c.X, c.Y, r, out xh, out hypotenuse);
            c.Y = hypotenuse;
            c.X = xh;
            return true;
        }
        #endregion

        #region TransformGpsToGridCoord

        /// <summary>
        /// Shifts the input by the base point, scales X by Width and Y by Height, rotates the
        /// result, then adds the offsets. Z passes through unchanged.
        /// </summary>
        public static CoordinateModel Transform2DCoord(TransformRecord transRectangle , CoordinateModel inputCoordinate)
        {
            // These steps overwrite the X and Y of inputCoordinate itself.
            inputCoordinate.X -= transRectangle.BaseX;
            inputCoordinate.Y -= transRectangle.BaseY;
            inputCoordinate.Y *= transRectangle.Height;
            inputCoordinate.X *= transRectangle.Width;
            // For example, with base (10, 20), input (12, 23), Width 2 and Height 1, the shifted
            // point is (4, 3). A cosine of 0 and sine of 1 then give (−3, 4) before the offsets
            // are added.
            return new CoordinateModel
            {
                X = inputCoordinate.X * transRectangle.CosRotation - inputCoordinate.Y * transRectangle.SinRotation + transRectangle.XOffset,
                Y = inputCoordinate.Y * transRectangle.CosRotation + inputCoordinate.X * transRectangle.SinRotation + transRectangle.YOffset,
                Z = inputCoordinate.Z
            };
        }

        #endregion
    }
}
