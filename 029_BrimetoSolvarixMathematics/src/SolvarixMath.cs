using System;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Mathematics
{
    public static class SolvarixMath
    {
        /// <summary>
        /// The value is scaled by twice the factor and truncated, then 1 is added and the result
        /// halved. This rounds to the nearest unit, with halves going away from zero for positive
        /// values. For example, 1.3 with factor 1 gives 2.6, then 2, then 3, then 1.
        /// </summary>
        public static int convert_Surveyunit_to_XIunit(double value, int XIfactor)
        {
            int retVal = 0;
            try
            {
                value *= XIfactor * 2;
                long l1 = (long)value;
                // The increment is skipped when bit 31 of the truncated value is set.
                if ((l1 & 0x80000000L) == 0L)
                    l1++;
                retVal = (int)(l1 >> 1);
            }
            catch (Exception)
            {
            }
            return retVal;
        }

        public static double convert_XIunit_to_Surveyunit(int mm, int XIfactor)
        {
            return ((double)mm) / ((double)XIfactor);
        }

        // method to convert a mathematical angle into its bearing equivilant or vice versa
        public static double ConvertToBearing(double mathsangle)
        {
            // Bearings run clockwise from north and maths angles run anticlockwise from east, so
            // 450 - a converts either way. For example, 90 becomes 0 and 0 becomes 90.
            double _convertedangle = 450d - mathsangle;
            // The result is normalised to the range [0, 360).
            while (_convertedangle >= 360d)
                _convertedangle -= 360d;
            while (_convertedangle < 0d)
                _convertedangle += 360d;

            return _convertedangle;
        }

        // Methods to convert a mathematical angle into its bearing equivalent or vice versa.
        public static double ConvertToMathsAngle(double bearingangle) => ConvertToBearing(bearingangle);

        // This method rounds a double up or down to its whole number.
        public static double round(double val)
        {
            double _dRetVal = Math.Floor(val);
            // Halves round upward, so -2.5 gives -2.
            if (val - _dRetVal >= 0.5)
            {
                _dRetVal = Math.Ceiling(val);
            }

            return _dRetVal;
        }

        // methods to return the square, square root and absolute of a value
        public static double sqr(double val) => val * val;

        public static double sqrt(double val)
        {
            const double c_dZero = 0.0;
            // Zero and negative inputs, and NaN, return 0 instead of NaN.
            if (val > c_dZero)
                return Math.Sqrt(val);
            return c_dZero;
        }

        public static double abs(double val) => Math.Abs(val);

        public static int iabs(int val)
        {
            if (0 > val)
                val = -val;
            return val;
        }

        public static double fabs(double val) => Math.Abs(val);

        // methods to calculate trigonometric expressions in degrees
        public static double cos_degree(double ang) => Math.Cos(Math.PI * ang / 180.0);

        public static double sin_degree(double ang) => Math.Sin(Math.PI * ang / 180.0);

        // methods to calculate trigonometric expressions in radians
        public static double cos(double ang) => Math.Cos(ang);

        public static double sin(double ang) => Math.Sin(ang);

        // method to calculate the sin and cos of an angle simultaneously
        public static void sincos(double angle, ref double sinangle, ref double cosangle)
        {
            // The angle is in half-turns, so it is multiplied by π. An angle of 1 means 180
            // degrees.
            sinangle = Math.Sin(angle * Math.PI);
            cosangle = Math.Cos(angle * Math.PI);
        }

        // method to calculate the arctan of two arguments
        public static double arktan(double x, double y) => Math.Atan2(x, y) / Math.PI;

        public static bool identicalxy(CoordinateModel a, CoordinateModel b)
        {
            double _x = a.X;
            double _otherX = b.X;
            // Exact floating-point equality is used here, with no tolerance.
            if (_x == _otherX)
            {
                if (a.Y == b.Y)
                {
                    return true;
                }

                return false;
            }

            return false;
        }

        // Determine if the endpoints (references) of newly created/modified entities are coincident within tolerance.
        public static bool coincidentxy(CoordinateModel a, CoordinateModel b)
        {
            double offset = Math.Abs(a.X - b.X);
            double c_Tolerance = SolvarixUnits.c_tol;
            // Both axes are compared independently against c_tol, which makes this a square
            // window, not a circle.
            if (offset < c_Tolerance)
            {
                if (Math.Abs(a.Y - b.Y) < SolvarixUnits.c_tol)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Like coincidentxy, with the heights also within c_tol.
        /// </summary>
        public static bool coincidentxyz(CoordinateModel a, CoordinateModel b)
        {
            return coincidentxy(a, b) && Math.Abs(a.Z - b.Z) < SolvarixUnits.c_tol;
        }

        public static bool VirtuallyIdenticalXYCoord(CoordinateModel a, CoordinateModel b)
        {
            double deltaX = a.X - b.X;
            double deltaY = a.Y - b.Y;
            // This uses a fixed square tolerance of 0.0005 on each axis.
            return Math.Abs(deltaX) < 0.0005 && Math.Abs(deltaY) < 0.0005;
        }

        public static bool NearbyXYCoord(CoordinateModel a, CoordinateModel b, double tolerance)
        {
            return Math.Abs(a.X - b.X) < tolerance && Math.Abs(a.Y - b.Y) < tolerance;
        }

        /// <summary>
        /// Latitude and longitude are expected in radians, within ±π/2 and ±π.
        /// </summary>
        public static bool EarthCoordOK(EarthCoordinateModel data)
        {
            double value = Math.Abs(data.Latitude);
            if (value > Math.PI / 2)
                return false;

            if (Math.Abs(data.Longitude) > Math.PI)
                return false;

            return true;
        }

        /// <summary>
        /// This returns the index of the first coordinate within tolerance of c, or -1 if none is.
        /// </summary>
        public static int FindCoordIndex(CoordinateModel c, System.Collections.Generic.List<CoordinateModel> coords)
        {
            for (int i = 0; i < coords.Count; i++)
            {
                if (coincidentxy(c, coords[i]))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// The indices of every coordinate within tolerance of c, in list order; empty if none is.
        /// A polyline that passes a point twice gives both positions.
        /// </summary>
        public static System.Collections.Generic.List<int> FindCoordIndices(CoordinateModel c, System.Collections.Generic.List<CoordinateModel> coords)
        {
            var indices = new System.Collections.Generic.List<int>();
            for (int i = 0; i < coords.Count; i++)
            {
                if (coincidentxy(c, coords[i]))
                    indices.Add(i);
            }
            return indices;
        }
    }
}
