using System;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Mathematics
{
    /// <summary>
    /// Static unit conversions for angles, distances, time and speed. Every conversion factor is a
    /// public static field that callers read directly; the values are those of Core.Tools'
    /// SolvarixUnits.
    /// </summary>
    public static class SolvarixUnits
    {
        public static double RadiansPerDegree = 0.01745329252;
        public static double DegreesPerRadian = 57.295779513;
        public static double METRES_TO_USFEET = 3.280833333333333;
        public static double METRES_TO_FEET = 3.280839895013124;
        public static double FEET_TO_USFEET = 0.999998;
        public static double USFEET_TO_FEET = 1.000002000004;
        public static double USFEET_TO_METRES = 0.3048006096012192;
        public static double FEET_TO_METRES = 0.3048;
        public static double MILE_TO_METRES = 1609.344;

        public static double c_tol = 0.001; // tolerance for float comparison.

        public static double knotstomph = 1.152;
        public static double knotstokmph = 1.85;

        /// <summary>
        /// Converts dms to radians
        /// </summary>
        /// <param name="angle"></param>
        /// <param name="D"></param>
        /// <param name="M"></param>
        /// <param name="S"></param>
        public static void ConvertToRadians(out double angle, int D, int M, double S)
        {
            bool isneg = false;

            if (D < 0)
            {
                isneg = true;
                D = Brimeto.Solvarix.Mathematics.SolvarixMath.iabs(D);
                M = Brimeto.Solvarix.Mathematics.SolvarixMath.iabs(M);
                S = Brimeto.Solvarix.Mathematics.SolvarixMath.abs(S);
            }

            angle = D + (M / 60.0) + (S / 3600.0);
            if (isneg == true)
                angle = -angle;

            angle = DegreesToRadians(angle);
        }
        /// <summary>
        /// Converst a angle in degree to radians
        /// </summary>
        /// <param name="degs">the value in degrees</param>
        /// <returns>the value in radians</returns>
        public static double DegreesToRadians(double degs)
        {
            return degs * Math.PI / 180.0;
        }

        /// <summary>
        /// Converst a angle in degree to gons.
        /// </summary>
        /// <param name="degs">the angle in degrees</param>
        /// <returns>the angle in gons</returns>
        public static double DegreesToGons(double degs)
        {
            // There are 400 gons in a full circle against 360 degrees, so 90 degrees is 100 gons.
            return degs * 10.0 / 9.0;
        }

        /// <summary>
        /// Convert gons to degrees
        /// </summary>
        /// <param name="gons">the value in gons</param>
        /// <returns>the value in degrees</returns>
        public static double GonsToDegrees(double gons)
        {
            return gons * 9.0 / 10.0;
        }

        /// <summary>
        /// Convert gons to radians
        /// </summary>
        /// <param name="gons">the value in gons</param>
        /// <returns>the value in radians</returns>
        public static double GonsToRadians(double gons)
        {
            return gons * Math.PI / 200.0;
        }

        /// <summary>
        /// Converts a angle in mils to decimal degrees
        /// </summary>
        /// <param name="mils">angle in mils</param>
        /// <returns></returns>
        public static double MilsToDegrees(double mils)
        {
            // There are 6400 mils in a full circle, so 1600 mils is 90 degrees.
            return mils * 9.0 / 160.0;
        }

        /// <summary>
        /// Convert radians to decimal degrees
        /// </summary>
        /// <param name="Rads">the value in radians</param>
        /// <returns>the value in degrees</returns>
        public static double RadiansToDegrees(double Rads)
        {
            return Rads * 180.0 / Math.PI;
        }

        /// <summary>
        /// Convert radians to gons
        /// </summary>
        /// <param name="Rads">the angle in radians</param>
        /// <returns>the angle in gons</returns>
        public static double RadiansToGons(double Rads)
        {
            return (Rads * 200.0) / Math.PI;
        }

        /// <summary>
        /// The input is packed as D.MMSS, not as decimal degrees. For example, 12.3045 splits into
        /// 12, 30 and 45, giving 12.5125 degrees. The int cast truncates toward zero, so for a
        /// negative input all three parts carry the sign.
        /// </summary>
        public static double DecimalDegreesToRadians(double degs)
        {
            int Dd = (int)degs; // degrees
            double Mm = (degs - Dd) * 100.0;
            double Ss = (Mm - (int)Mm) * 100.0;
            Mm = (int)Mm;

            degs = Dd + (Mm / 60.0) + (Ss / 3600.0);

            return DegreesToRadians(degs);
        }

        /// <summary>
        /// Given an angle in Radians, will convert it to D.M.S format.
        /// </summary>
        /// <param name="D">Degrees</param>
        /// <param name="M">Minutes</param>
        /// <param name="S">Seconds</param>
        /// <param name="isNegative">If the angle is negative</param>
        /// <param name="angle">angle in radians</param>
        public static void ConvertToDMS(out int D, out int M, out double S, out bool isNegative, double angle)
        {
            //Express the angle as a DEGREES value
            if (angle < 0)
                isNegative = true;
            else
                isNegative = false;

            // The sign is kept only in isNegative. The magnitude is wrapped into [0, 360), so -370
            // degrees comes out as 10 with isNegative true.
            double mAngleInDegrees = RadiansToDegrees(Math.Abs(angle));

            while (mAngleInDegrees >= 360)
                mAngleInDegrees = mAngleInDegrees - 360;

            // Just incase we are a bit off due to rounding error
            while (mAngleInDegrees < 0)
                mAngleInDegrees = mAngleInDegrees + 360;

            //Calculate the Degrees, minutes and seconds
            D = (int)(Math.Floor(mAngleInDegrees));

            M = (int)(Math.Floor(60.0 * (mAngleInDegrees - D)));

            // These are the seconds left after the whole minutes are taken off. For 12.5125
            // degrees this gives D=12, M=30 and S of about 45.
            S = 60.0 * 60.0 * (mAngleInDegrees - D) - ((int)(Math.Floor(60.0 * (mAngleInDegrees - D))) * 60.0);
        }

        /// <summary>
        /// Writes D/1,M/1,S/100 with seconds rounded to hundredths. The sign from ConvertToDMS is
        /// not written, so the hemisphere must be carried separately.
        /// </summary>
        public static string ConvertToDmsForImage(double angle)
        {
            int mdegree = 0;
            int mminute = 0;
            var msecond = 0.0;
            var risneg = false;
            SolvarixUnits.ConvertToDMS(out mdegree, out mminute, out msecond, out risneg, angle);
            var strdms = string.Format("{0}/1,{1}/1,{2}/100", mdegree, mminute, Math.Round(100.0 * msecond, 0));
            return strdms;
        }

        public static string ConvertAltitudeToDmsForImage(double altitude)
        {
            // The value is written in hundredths with its sign kept, so 12.3456 becomes
            // "1235/100".
            var strdms = string.Format("{0}/100", Math.Round(100.0 * altitude, 0));
            return strdms;
        }

        /// <summary>
        /// Converts a decimal angle into degree, minute, seconds, and whether it is negative.
        /// </summary>
        /// <param name="DegreesIn">Angle to be converted</param>
        /// <param name="Degrees">Number of Degrees</param>
        /// <param name="Minutes">Number of Minutes</param>
        /// <param name="Seconds">Number of Seconds</param>
        /// <param name="isneg">Indicates if the angle is negative (true) or not (false)</param>
        public static void DegreesToDegreeParts(double DegreesIn, ref double Degrees, ref double Minutes, ref double Seconds, ref bool isneg)
        {
            double minutes;

            isneg = false;

            if (DegreesIn < 0)
            {
                isneg = true;
                DegreesIn = (-DegreesIn);
            }

            Degrees = Math.Floor(DegreesIn);

            minutes = ((DegreesIn - Degrees) * 60.0);

            Minutes = Math.Floor(minutes);

            Seconds = ((minutes - Minutes) * 60.0);
        }

        public static double ConvertToDegree(double angle, angleunittype angleunittype)
        {
            switch (angleunittype)
            {
                case angleunittype.DECIMALDEGREE:
                    return angle;
                case angleunittype.GONS:
                    return GonsToDegrees(angle);
                case angleunittype.MILS:
                    return MilsToDegrees(angle);
                case angleunittype.RADIANS:
                    return RadiansToDegrees(angle);
                case angleunittype.NONE:
                case angleunittype.DMS:
                    // DMS and NONE have no single decimal value here, so -1 is returned, as it is
                    // for any unlisted unit.
                    return -1;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Converst from UsSurveyFeet and UsSurveyUnit to meter.
        /// </summary>
        /// <param name="insurveyunits"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static double ConvertToMetres(double insurveyunits, DistUnitType type)
        {
            switch (type)
            {
                // Straightforward conversions first.
                // These only have 1 equivelent

                case DistUnitType.USFEET:
                    return (insurveyunits * USFEET_TO_METRES);
                case DistUnitType.FEET:
                    return (insurveyunits * FEET_TO_METRES);
                case DistUnitType.Miles:
                    #region MILES
                    {
                        return ((insurveyunits * MILE_TO_METRES));
                    }
                    #endregion
                case DistUnitType.METRES:
                    {
                        // nothing can be converted faster...
                        return insurveyunits;
                    }
            }

            // Any type not listed above, inches included, is returned unchanged.
            return insurveyunits;
        }

        /// <summary>
        /// Converts a distance from metres to another distance unit
        /// </summary>
        /// <param name="inmetres">The distance in metres</param>
        /// <param name="type">The distance unit to convert it to</param>
        public static double ConvertToSurveyUnits(double inmetres, DistUnitType type)
        {
            switch (type)
            {
                case DistUnitType.USFEET:
                    return inmetres * METRES_TO_USFEET;
                case DistUnitType.UsSurveyInches:
                    return inmetres * METRES_TO_USFEET * 12.0;
                case DistUnitType.FEET:
                    return inmetres * METRES_TO_FEET;
                case DistUnitType.Inches:
                    return inmetres * METRES_TO_FEET * 12.0;
                // Miles, Metres and any other unlisted type come back unchanged.
                default:
                    return inmetres;
            }
        }

        /// <summary>
        /// Converts survey coordinates to true coordinates
        /// </summary>
        /// <param name="c"></param>
        /// <param name="type"></param>
        /// <param name="ENegate"></param>
        /// <param name="NNegate"></param>
        /// <param name="useBrimetoGeodeticLibrary"></param>
        public static void ConvertFromSurveyUnits(ref CoordinateModel c, DistUnitType type, bool ENegate, bool NNegate, bool useBrimetoGeodeticLibrary)
        {
            // Only feet and US survey feet are scaled back to metres. Every other unit type leaves
            // X, Y and Z as they were.
            if (type == DistUnitType.USFEET)
            {
                c.X = c.X / METRES_TO_USFEET;
                c.Y = c.Y / METRES_TO_USFEET;
                c.Z = c.Z / METRES_TO_USFEET;
            }
            else if ((type == DistUnitType.FEET))
            {
                c.X = c.X / METRES_TO_FEET;
                c.Y = c.Y / METRES_TO_FEET;
                c.Z = c.Z / METRES_TO_FEET;
            }

            // These modifications are for the NON GEODETIC coordinate 
            // calculations. Usually, East and North increase to the 
            // right of the screen and north is north. 
            //
            // For geodetic calculations, the coordinate refer to rotation through
            // the poles and meridian.

            if (!useBrimetoGeodeticLibrary)
            {
                if (ENegate == true)
                {
                    c.X = -c.X;
                }
                if (NNegate == true)
                {
                    c.Y = -c.Y;
                }
            }
        }

        public static bool WithinTol(double valu)
        {
            // This is a fixed band of 1e-5 either side of zero, inclusive.
            return Math.Abs(valu) <= 1e-5;
        }

        /// <summary>
        /// The input is packed as hhmmss. For example, 123045 gives 12*3600 + 30*60 + 45 = 45045
        /// seconds. Fractional seconds pass through.
        /// </summary>
        public static double ConvertFromHMStoS(double hms)
        {
            double hours = Math.Floor(hms / 10000.0);
            hms -= 10000.0 * hours;
            double minutes = Math.Floor(hms / 100.0);
            hms -= 100.0 * minutes;
            double secs = hms;
            return 3600.0 * hours + 60.0 * minutes + secs;
        }

        public static void ConvertFromStoHMS(double seconds, out int h, out int m, out double s)
        {
            TimeSpan timeSpan = TimeSpan.FromSeconds(seconds);
            // TimeSpan.Hours is the hour of the day only, so whole days are dropped. s is always a
            // whole number, because TimeSpan.Seconds is an int. For example, 90061.5 s gives 1, 1,
            // 1.
            h = timeSpan.Hours;
            m = timeSpan.Minutes;
            s = timeSpan.Seconds;
        }

        public static double KnotsToMPH(double knots)
        {
            return knots * SolvarixUnits.knotstomph;
        }

        public static double KnotsTokmph(double knots)
        {
            return knots * SolvarixUnits.knotstokmph;
        }
    }
}
