/*
 * Holds a planar position as easting, northing and level in doubles, with NaN on all three axes
 * marking an invalid point, and writes each axis as invariant-culture fixed-point text. Copying
 * through the copy constructor or Copyfrom turns a NaN level into 0.0. A copy of Invalid therefore
 * keeps NaN easting and northing and still fails IsValid.
 */
using System;
using System.Globalization;

namespace Brimeto.Solvarix.MapView.Core
{
    public class PlaneCoordinate
    {
        public double easting;
        public double northing;
        public double level;

        /// <summary>
        /// Builds a new instance on every read, so a caller can change the result without affecting
        /// later reads.
        /// </summary>
        public static PlaneCoordinate Invalid
        {
            get
            {
                return new PlaneCoordinate(double.NaN, double.NaN, double.NaN);
            }
        }

        public static PlaneCoordinate Zero
        {
            get
            {
                return new PlaneCoordinate(0.0, 0.0, 0.0);
            }
        }

        public PlaneCoordinate(double east, double north, double height)
        {
            this.easting = east;
            this.northing = north;
            this.level = double.IsNaN(this.level) ? 0.0 : height;
        }

        public PlaneCoordinate(PlaneCoordinate c1)
        {
            this.easting = c1.easting;
            this.northing = c1.northing;
            this.level = double.IsNaN(c1.level) ? 0.0 : c1.level;
        }

        public bool IsValid()
        {
            return
                !double.IsNaN(this.easting)
                && !double.IsNaN(this.northing)
                && !double.IsNaN(this.level);
        }

        /// <summary>
        /// Equal when no axis differs by more than the tolerance.
        /// </summary>
        public bool IsEqual(PlaneCoordinate c1, double tolerance)
        {
            // With tolerance 0.01, (1.000, 2.000, 0) and (1.005, 2.004, 0) compare equal because
            // each difference is at most 0.01. A NaN on any axis of either point makes that
            // comparison false, so such a point never compares equal.
            return Math.Abs(this.easting - c1.easting) <= tolerance
                && Math.Abs(this.northing - c1.northing) <= tolerance
                && Math.Abs(this.level - c1.level) <= tolerance;
        }

        public void Copyfrom(PlaneCoordinate c1)
        {
            this.easting = c1.easting;
            this.northing = c1.northing;
            this.level = double.IsNaN(c1.level) ? 0.0 : c1.level;
        }

        public string xformatted()
        {
            return this.easting.ToString("F3", (IFormatProvider)NumberFormatInfo.InvariantInfo);
        }

        public string yformatted()
        {
            return this.northing.ToString("F3", (IFormatProvider)NumberFormatInfo.InvariantInfo);
        }

        public string zformatted()
        {
            return this.level.ToString("F3", (IFormatProvider)NumberFormatInfo.InvariantInfo);
        }

        public string zformatted(int decimals)
        {
            // Builds a standard fixed-point format string, so 2 gives "F2" and a level of 3.14159
            // prints as 3.14.
            string format = "F" + decimals.ToString();
            return this.level.ToString(format, (IFormatProvider)NumberFormatInfo.InvariantInfo);
        }

        public override string ToString()
        {
            return this.xformatted() + "," + this.yformatted() + "," + this.zformatted();
        }
    }
}
