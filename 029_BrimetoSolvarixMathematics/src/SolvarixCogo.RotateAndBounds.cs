namespace Brimeto.Solvarix.Mathematics
{
    using System;
    using System.Collections.Generic;
    using Brimeto.Solvarix.Mathematics.Model;
    using Brimeto.Solvarix.Storage.Core.Model;
    using Brimeto.Solvarix.Storage.Core.Types;

    /// <summary>
    /// Static class for providing Cogo functions
    /// </summary>
    public static partial class SolvarixCogo
    {
        /// <summary>
        /// ArcCircularTo3Pts: Derives the start, middle and end coordinates of
        /// a circular arc. For a degenerate arc the two end coordinates of the
        /// arc record and their midpoint are used.
        /// </summary>
        /// <param name="c0">Coordinate at the start of the circular arc</param>
        /// <param name="c1">Coordinate at the midpoint of the circular arc</param>
        /// <param name="c2">Coordinate at the end point of the circular arc</param>
        /// <param name="arcRecord">Arc record which contains the details of the circular arc considered.</param>
        public static void ArcCircularTo3Pts(ref CoordinateModel c0, ref CoordinateModel c1, ref CoordinateModel c2, ArcRecordModel arcRecord)
        {
            if (arcRecord.Degenerate)
            {
                // In the degenerate case Coordinate0 and Coordinate1 are the two ends, and the
                // middle point is their straight-line midpoint.
                c0 = arcRecord.Coordinate0;
                c2 = arcRecord.Coordinate1;
                c1.X = 0.5 * (c0.X + c2.X);
                c1.Y = 0.5 * (c0.Y + c2.Y);
                c1.Z = 0.5 * (c0.Z + c2.Z);
            }
            else
            {
                // In this branch Coordinate0 is the arc centre, and each point is centre plus
                // radius at the angle in degrees. The end points are taken before the end angle is
                // shifted, which does not matter because adding 360 leaves cos and sin unchanged.
                c0.X = arcRecord.Coordinate0.X + arcRecord.Radius * SolvarixMath.cos_degree(arcRecord.StartAngle);
                c0.Y = arcRecord.Coordinate0.Y + arcRecord.Radius * SolvarixMath.sin_degree(arcRecord.StartAngle);
                // All three points take the centre's Z, so the arc is treated as flat.
                c0.Z = arcRecord.Coordinate0.Z;
                c2.X = arcRecord.Coordinate0.X + arcRecord.Radius * SolvarixMath.cos_degree(arcRecord.EndAngle);
                c2.Y = arcRecord.Coordinate0.Y + arcRecord.Radius * SolvarixMath.sin_degree(arcRecord.EndAngle);
                c2.Z = arcRecord.Coordinate0.Z;
                // The end angle is raised past the start so the midpoint lies on the
                // counterclockwise sweep from start to end. For example, start 350 and end 10
                // become 350 and 370, giving 360 (the point at 0°) rather than 180 on the far side
                // of the circle.
                while (arcRecord.EndAngle < arcRecord.StartAngle)
                {
                    arcRecord.EndAngle += 360.0;
                }

                double ave_angle = 0.5 * (arcRecord.EndAngle + arcRecord.StartAngle);
                c1.X = arcRecord.Coordinate0.X + arcRecord.Radius * SolvarixMath.cos_degree(ave_angle);
                c1.Y = arcRecord.Coordinate0.Y + arcRecord.Radius * SolvarixMath.sin_degree(ave_angle);
                c1.Z = arcRecord.Coordinate0.Z;
            }
        }

        /// <summary>
        /// SetRotate:  Defines parameters used in rotating coordinates from
        /// horizontal to another plane.  RotateFromHor is used to perform
        /// the actual coordinate rotation.  In the case of sideslope transitions,
        /// where both cut (back) and fill (fore) sideslopes prevail, SetRotate
        /// may be called multiple times to perform the necessary rotations of
        /// intersection coordinates that include sideslope offset vectors.
        /// </summary>
        /// <param name="x0">x-ordinate of coordinate from which a rotated coordinate vector is to emanate</param>
        /// <param name="y0">y-ordinate of coordinate from which a rotated coordinate vector is to emanate</param>
        /// <param name="x1">Arbitrary x-ordinate lying along the desired transverse slope line</param>
        /// <param name="y1">Arbitrary y-ordinate lying along the desired transverse slope line</param>
        /// <param name="rotateRecord">Output: Rotation data</param>
        public static void SetRotate(double x0, double y0, double x1, double y1, out RotateRecord rotateRecord)
        {
            rotateRecord = new RotateRecord();

            rotateRecord.OrgX = x0;
            rotateRecord.OrgY = y0;
            x1 -= x0;
            y1 -= y0;
            // This holds the squared length until the zero check. Zero means the two points
            // coincide and there is no direction.
            rotateRecord.Hypotenuse = x1 * x1 + y1 * y1;
            if (rotateRecord.Hypotenuse <= 0.0)
            {
                // For coincident points the rotation falls back to identity (cos 1, sin 0), and a
                // small nonzero hypotenuse is stored instead of zero.
                rotateRecord.Hypotenuse = 1.0e-8;
                rotateRecord.CoSinusAngle = 1.0;
                rotateRecord.SinusAngle = 0.0;
                return;
            }

            rotateRecord.Hypotenuse = SolvarixMath.sqrt(rotateRecord.Hypotenuse);
            // Unit direction vector from the origin towards (x1,y1). For example, an offset of
            // (3,4) gives hypotenuse 5, cos 0.6 and sin 0.8.
            rotateRecord.CoSinusAngle = x1 / rotateRecord.Hypotenuse;
            rotateRecord.SinusAngle = y1 / rotateRecord.Hypotenuse;
        }

        /// <summary>
        /// RotateFromHor:  Rotates x and y intersection coordinates with respect
        /// to a specified origin, using cosine and sine of angle made relative to
        /// horizontal by a sideslope vector, assumed to lie along a straight line
        /// originating at the specified origin point.
        /// </summary>
        /// <param name="x">Horizontal ordinate</param>
        /// <param name="y">Vertical ordinate</param>
        /// <param name="rotateRecord">Rotation information</param>
        /// <param name="rotx">rotated x</param>
        /// <param name="roty">rotated y</param>
        public static void RotateFromHor(double x, double y, RotateRecord rotateRecord, out double rotx, out double roty)
        {
            // Counterclockwise rotation by the angle set in SetRotate, then translation to the
            // origin. With cos 0.6 and sin 0.8, the point (1,0) maps to (OrgX+0.6, OrgY+0.8).
            rotx = x * rotateRecord.CoSinusAngle - y * rotateRecord.SinusAngle;
            rotx = rotx + rotateRecord.OrgX;

            roty = y * rotateRecord.CoSinusAngle + x * rotateRecord.SinusAngle;
            roty = roty + rotateRecord.OrgY;
        }

        /// <summary>
        /// Interpolate: Simple linear interpolation with error checking.
        /// </summary>
        /// <param name="x1">x-ordinate on lower bound</param>
        /// <param name="y1">y-ordinate on lower bound</param>
        /// <param name="x2">x-ordinate on upper bound</param>
        /// <param name="y2">y-ordinate on upper bound</param>
        /// <param name="x">x-ordinate of interpolation target</param>
        /// <returns>y ordinate</returns>
        public static double Interpolate(double x1, double y1, double x2, double y2, double x)
        {
            // Assign y, but check for near-zero delta-x on length.
            if (SolvarixMath.abs(x2 - x1) < 1.0E-10)
            {
                // Returns 0 when x1 and x2 are within 1e-10 of each other, so this result cannot
                // be told apart from a real interpolated 0.
                return 0;
            }

            // Straight-line formula. It also extrapolates when x lies outside x1..x2. For example,
            // (0,10) to (4,30) at x=1 gives 10 + 1*20/4 = 15.
            double y = y1 + ((x - x1) * (y2 - y1) / (x2 - x1));

            return y;
        }

        /// <summary>
        /// Interpolate: Simple linear interpolation with error checking.
        /// </summary>
        /// <param name="x1">x-ordinate on lower bound</param>
        /// <param name="y1">y-ordinate on lower bound</param>
        /// <param name="x2">x-ordinate on upper bound</param>
        /// <param name="y2">y-ordinate on upper bound</param>
        /// <param name="x">x-ordinate of interpolation target</param>
        /// <param name="y">Interpolated y-ordinate</param>
        /// <returns>A value indicating whether the interpolation was successful or not</returns>
        public static bool Interpolate(double x1, double y1, double x2, double y2, double x, out double y)
        {
            // y is assigned before the check so the out value is defined even when false is
            // returned.
            y = 0.0;

            // Assign y, but check for near-zero delta-x on length.
            if (SolvarixMath.abs(x2 - x1) < 0.0000000001)
            {
                return false;
            }

            y = y1 + ((x - x1) * (y2 - y1) / (x2 - x1));
            return true;
        }

        /// <summary>
        /// setboundbox:   Sets the specified edges of a boundbox as appropriate
        /// for a seed in creating a global boundbox, i.e., maximum becomes
        /// minimum and minimum becomes maximum.
        /// </summary>
        /// <returns>Rectangular box model</returns>
        public static RectangleBoxModel setboundbox()
        {
            // The seed is inverted, with the maximum at -HUGEVAL and the minimum at +HUGEVAL, so
            // the first coordinate added replaces both extremes.
            double bignum = Constants.HUGEVAL;

            RectangleBoxModel b1 = new RectangleBoxModel()
            {
                MaximumCoordinateModel = new CoordinateModel() { X = -bignum, Y = -bignum, Z = -bignum },
                MinimumCoordinateModel = new CoordinateModel() { X = bignum, Y = bignum, Z = bignum }
            };

            return b1;
        }

        /// <summary>
        /// updateboundboxbyRect: Sets the specified edges of a boundbox as
        /// appropriate given a calling input boundbox and the running boundbox.
        /// </summary>
        /// <param name="global">Global rectangle box</param>
        /// <param name="current">current rectangle box</param>
        public static void updateboundboxbyRect(ref RectangleBoxModel global, RectangleBoxModel current)
        {
            // Adding the two opposite corners is enough to cover the whole axis-aligned rectangle.
            global = updateboundbox(global, current.MinimumCoordinateModel);
            global = updateboundbox(global, current.MaximumCoordinateModel);
        }

        /// <summary>
        /// updateIboundbox: Sets the specified edges of an IBBOXREC structure to
        /// include an input coordinate (x,y).
        /// </summary>
        /// <param name="R">Rectangular box record</param>
        /// <param name="x">x value</param>
        /// <param name="y">y value</param>
        public static void updateIboundbox(ref IBoxRecord R, int x, int y)
        {
            // The four tests are independent rather than else-if, so a single point can move both
            // the minimum and the maximum edge of an axis.
            if (x < R.Left)
            {
                R.Left = x;
            }

            if (y < R.Bottom)
            {
                R.Bottom = y;
            }

            if (x > R.Right)
            {
                R.Right = x;
            }

            if (y > R.Top)
            {
                R.Top = y;
            }
        }

        /// <summary>
        /// Update @global by adding @current
        /// </summary>
        /// <param name="Global">Current global bounding box</param>
        /// <param name="current">Current alignment bounding box to add to the global</param>
        public static void updateIboundboxbyIRect(ref IBoxRecord Global, IBoxRecord current)
        {
            // Feeding in the lower-left and upper-right corners extends Global to enclose all of
            // current.
            updateIboundbox(ref Global, current.Left, current.Bottom);
            updateIboundbox(ref Global, current.Right, current.Top);
        }

        /// <summary>
        /// GetPolyBound: Computes bounding box for a polygon.
        /// </summary>
        /// <param name="poly">A collection 3d coordinates which outline a polygon</param>
        /// <returns>Rectangular box model</returns>
        public static RectangleBoxModel GetPolyBound(List<CoordinateModel> poly)
        {
            RectangleBoxModel b1 = new RectangleBoxModel();
            b1 = setboundbox();

            // An empty list leaves the inverted seed box, with minimum greater than maximum.
            foreach (var coordinate in poly)
            {
                b1 = updateboundbox(b1, coordinate);
            }

            return b1;
        }

        /// <summary>
        /// Bearing: Computes coordinates given a distance and bearing from a
        /// given x- and y-coordinate.
        /// </summary>
        /// <param name="c1">Coordinates model: Firsts coordinates</param>
        /// <param name="bearing">Bearing in degrees</param>
        /// <param name="distance">Distance</param>
        /// <param name="c">Coordinate model</param>
        /// <param name="projectionReductionType">Projection reduction type</param>
        /// <param name="falseEasting">False easting</param>
        /// <param name="zoneOriginScale">Zone origin scale</param>
        public static void Bearing(CoordinateModel c1, double bearing, double distance, out CoordinateModel c, ProjectionReductionType projectionReductionType, double falseEasting, double zoneOriginScale)
        {
            c = c1;

            // A zero distance returns the start point as it is and skips the projection reduction.
            if (distance.Equals(0.0))
            {
                return;
            }

            // Converts a bearing measured clockwise from north into an angle measured
            // counterclockwise from east. Bearing 0 gives 450 (north, 90°) and bearing 90 gives
            // 360 (east, 0°).
            double bear = 450.0 - bearing;
            // This only brings values above 360 down. Smaller or negative results still give the
            // right cos and sin, because trig is periodic.
            while (bear > 360.0)
            {
                bear -= 360.0;
            }

            // The reduction is given the angle in radians, while the cos_degree and sin_degree
            // calls below take degrees.
            double scaledistance = ProjectionReduction.Reduction(projectionReductionType, distance, c1, SolvarixUnits.DegreesToRadians(bear), falseEasting, zoneOriginScale);
            double x = scaledistance * SolvarixMath.cos_degree(bear);
            double y = scaledistance * SolvarixMath.sin_degree(bear);

            c.X += x;
            c.Y += y;
        }
    }
}
