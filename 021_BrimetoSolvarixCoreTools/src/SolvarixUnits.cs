/*
 * Converts angles between radians, degrees, gons, mils and degree-minute-second parts, converts
 * distances and coordinates between metres and feet, and turns packed time and speed values into
 * other units. Most angle methods route through degrees or radians: ConvertToDMS feeds
 * ConvertToDmsForImage, and the integer DegreesToDegreeParts wraps the double one. ConvertToDegree
 * reads the current angle unit from the shared model instance. The coordinate methods change a
 * coord in place. The Degrees case and the axis negation consult coordinate-system state, which
 * must be set up before those paths run.
 */
using System;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Tools
{
    public static class SolvarixUnits
    {
        /// <summary>
        /// Only D decides the sign: when D is negative, M and S are taken as absolute values,
        /// summed and then negated, so D=-10, M=30, S=0 gives -10.5 degrees before conversion to
        /// radians. When D is zero, M and S are used with whatever sign they carry.
        /// </summary>
        public static void ConvertToRadians(out double angle, int D, int M, double S)
        {
            bool isneg = false;

            if (D < 0)
            {
                D = SolvarixMath.iabs(D);
                M = SolvarixMath.iabs(M);
                S = SolvarixMath.abs(S);
                isneg = true;
            }

            angle = M;
            angle = D + angle / 60.0 + S / 3600.0;

            if (isneg)
            {
                angle = -angle;
            }

            angle = DegreesToRadians(angle);
        }

        /// <summary>
        /// DegreesToRadians and RadiansToDegrees compute with Math.PI and do not read this field or
        /// DegreesPerRadian.
        /// </summary>
        public static double RadiansPerDegree = 0.01745329252;

        public static double DegreesToRadians(double degs)
        {
            return degs * System.Math.PI / 180.0;
        }

        public static double DegreesPerRadian = 57.295779513;

        /// <summary>
        /// There are 100 gons in a right angle, so 90 degrees becomes 100.
        /// </summary>
        public static double DegreesToGons(double degs)
        {
            return degs * 10.0 / 9.0;
        }

        public static double GonsToDegrees(double gons)
        {
            return gons * 9.0 / 10.0;
        }

        public static double GonsToRadians(double gons)
        {
            return gons * System.Math.PI / 200.0;
        }

        /// <summary>
        /// There are 6400 mils in a full turn, so 6400 * 9 / 160 gives 360 degrees.
        /// </summary>
        public static double MilsToDegrees(double mils)
        {
            return mils * 9.0 / 160.0;
        }

        public static double RadiansToDegrees(double Rads)
        {
            return Rads * 180.0 / System.Math.PI;
        }

        public static double RadiansToGons(double Rads)
        {
            return Rads * 200.0 / System.Math.PI;
        }

        /// <summary>
        /// The input packs degrees, minutes and seconds as D.MMSS rather than true decimal degrees.
        /// For 12.3045, D=12, M=30.45, S=45, and the sum is 12 + 30/60 + 45/3600 = 12.5125 degrees.
        /// Negative input still works because the int cast truncates toward zero, so all parts
        /// share the sign.
        /// </summary>
        public static double DecimalDegreesToRadians(double degs)
        {
            int D = (int)degs;
            double M = (degs - D) * 100.0;
            double S = (M - (int)M) * 100.0;
            M = (int)M;
            degs = D + M / 60.0 + S / 3600.0;
            return DegreesToRadians(degs);
        }

        /// <summary>
        /// The input is in radians. The sign is reported only through isNegative, and the parts
        /// come from the absolute value wrapped below 360 degrees. For example, 370.5 degrees
        /// becomes D=10, M=30, S=0.
        /// </summary>
        public static void ConvertToDMS(out int D, out int M, out double S, out bool isNegative, double angle)
        {
            if (angle < 0)
            {
                isNegative = true;
            }
            else
            {
                isNegative = false;
            }

            angle = RadiansToDegrees(System.Math.Abs(angle));

            while (angle >= 360)
            {
                angle = angle - 360;
            }

            while (angle < 0)
            {
                angle = angle + 360;
            }

            D = (int)System.Math.Floor(angle);
            angle = angle - D;
            angle = 60 * angle;
            M = (int)System.Math.Floor(angle);
            angle = angle - M;
            angle = 60 * angle;
            S = angle;
            return;
        }

        /// <summary>
        /// Builds a comma-separated rational string and drops the sign. Seconds are kept to
        /// hundredths using Math.Round's default midpoint-to-even rule, so 10°30'15.256" becomes
        /// "10/1,30/1,1526/100".
        /// </summary>
        public static string ConvertToDmsForImage(double angle)
        {
            int deg;
            int min;
            double sec;
            bool isN;
            ConvertToDMS(out deg, out min, out sec, out isN, angle);
            return $"{deg}/1,{min}/1,{System.Math.Round(sec * 100, 0)}/100";
        }

        /// <summary>
        /// Keeps the sign and scales to hundredths, so 123.456 becomes "12346/100".
        /// </summary>
        public static string ConvertAltitudeToDmsForImage(double altitude)
        {
            return $"{System.Math.Round(altitude * 100, 0)}/100";
        }

        /// <summary>
        /// Unlike ConvertToDMS, this takes degrees, not radians, and does not wrap values of 360 or
        /// more. The parts are non-negative, with the sign returned in isneg, so -12.5125 gives 12,
        /// 30, about 45, and true.
        /// </summary>
        public static void DegreesToDegreeParts(double DegreesIn, ref double Degrees, ref double Minutes, ref double Seconds, ref bool isneg)
        {
            double dn;
            isneg = false;

            if (DegreesIn < 0)
            {
                isneg = true;
                DegreesIn = -DegreesIn;
            }

            Degrees = System.Math.Floor(DegreesIn);
            dn = (DegreesIn - Degrees) * 60.0;
            Minutes = System.Math.Floor(dn);
            Seconds = (dn - Minutes) * 60.0;
        }

        /// <summary>
        /// Seconds come straight from the double overload. Degrees and minutes are truncated from
        /// its floored values.
        /// </summary>
        public static void DegreesToDegreeParts(double DegreesIn, ref int Degrees, ref int Minutes, ref double Seconds, ref bool isneg)
        {
            double dMinutes = 0.0;
            double dDegrees = 0.0;
            DegreesToDegreeParts(DegreesIn, ref dDegrees, ref dMinutes, ref Seconds, ref isneg);
            Minutes = (int)dMinutes;
            Degrees = (int)dDegrees;
            return;
        }

        /// <summary>
        /// Degrees from degree, minute and second parts; a negative degree part makes the whole
        /// value negative.
        /// </summary>
        public static double DegreePartsToDegrees(double Degrees, double Minutes, double Seconds)
        {
            double degs = System.Math.Abs(Degrees) + Minutes / 60.0 + Seconds / 3600.0;
            // For (-10, 30, 0), degs is 10.5 and the result is -10.5. Minutes and seconds are
            // added with their own sign, so a negative minute part subtracts.
            return Degrees < 0 ? -degs : degs;
        }

        /// <summary>
        /// Interprets the angle in the application's current angle unit. Any unit not listed
        /// returns -1.
        /// </summary>
        public static double ConvertToDegree(double angle)
        {
            switch (Model.Model.Instance.UnitManager.angleunit)
            {
                case angleunittype.DECIMALDEGREE:
                    return angle;
                case angleunittype.GONS:
                    return GonsToDegrees(angle);
                case angleunittype.MILS:
                    return MilsToDegrees(angle);
                case angleunittype.RADIANS:
                    return RadiansToDegrees(angle);
                default:
                    return -1;
            }
        }

        /// <summary>
        /// The US survey foot factors correspond to 1200/3937 metres per foot, and the
        /// international foot is exactly 0.3048 m. Each pair of factors is reciprocal.
        /// </summary>
        public static double METRES_TO_USFEET = 3.280833333333333;
        public static double METRES_TO_FEET = 3.280839895013124;
        public static double FEET_TO_USFEET = 0.999998;
        public static double USFEET_TO_FEET = 1.000002000004;
        public static double USFEET_TO_METRES = 0.3048006096012192;
        public static double FEET_TO_METRES = 0.3048;
        public static double MILE_TO_METRES = 1609.344;

        /// <summary>
        /// Only US feet, international feet and miles are scaled. Every other type, including the
        /// inch types, is returned unchanged.
        /// </summary>
        public static double ConvertToMetres(double insurveyunits, DistUnitType type)
        {
            switch (type)
            {
                case DistUnitType.USFEET:
                    {
                        return insurveyunits * USFEET_TO_METRES;
                    }

                case DistUnitType.FEET:
                    {
                        return insurveyunits * FEET_TO_METRES;
                    }

                case DistUnitType.Miles:
                    {
                        return insurveyunits * MILE_TO_METRES;
                    }

                default:
                    {
                        return insurveyunits;
                    }
            }
        }

        public static double c_tol = 0.001;

        /// <summary>
        /// The inch types scale the matching foot factor by 12, so 1 m becomes about 39.37 US
        /// survey inches.
        /// </summary>
        public static double ConvertToSurveyUnits(double inmetres, DistUnitType type)
        {
            switch (type)
            {
                case DistUnitType.USFEET:
                    {
                        return inmetres * METRES_TO_USFEET;
                    }

                case DistUnitType.UsSurveyInches:
                    {
                        return inmetres * METRES_TO_USFEET * 12.0;
                    }

                case DistUnitType.FEET:
                    {
                        return inmetres * METRES_TO_FEET;
                    }

                case DistUnitType.InternationalFeetAndInches:
                    {
                        return inmetres * METRES_TO_FEET * 12.0;
                    }

                default:
                    {
                        return inmetres;
                    }
            }
        }

        /// <summary>
        /// Works in place. The horizontal switch runs first because its Degrees case replaces z
        /// with the WGS84 altitude. The vertical switch may then rescale that altitude into feet.
        /// In the Degrees case, x receives latitude and y receives longitude, both converted from
        /// radians. Types not listed leave their axes as metres.
        /// </summary>
        public static void ConvertToSurveyUnits(ref coord c, DistUnitType horType, DistUnitType vertType)
        {
            switch (horType)
            {
                case DistUnitType.USFEET:
                    {
                        c.x = c.x * METRES_TO_USFEET;
                        c.y = c.y * METRES_TO_USFEET;
                        break;
                    }

                case DistUnitType.FEET:
                    {
                        c.x = c.x * METRES_TO_FEET;
                        c.y = c.y * METRES_TO_FEET;
                        break;
                    }

                case DistUnitType.Degrees:
                    {
                        earthcoord temp = Model.Model.Instance.ApplicationManager.iSolvarix.CoordinateSystem.DeriveWGS84FromCoordKeepCalibration(c, true);
                        c.x = RadiansToDegrees(temp.lat);
                        c.y = RadiansToDegrees(temp.lon);
                        c.z = temp.alt;
                        break;
                    }
            }

            switch (vertType)
            {
                case DistUnitType.USFEET:
                    {
                        c.z = c.z * METRES_TO_USFEET;
                        break;
                    }

                case DistUnitType.FEET:
                    {
                        c.z = c.z * METRES_TO_FEET;
                        break;
                    }
            }
        }

        /// <summary>
        /// All three axes use one factor. Axis negation happens only when the coordinate system
        /// manager is not using the geodetic library; otherwise the method returns straight after
        /// scaling.
        /// </summary>
        public static void ConvertToSurveyUnits(ref coord c, DistUnitType type, bool ENegate, bool NNegate)
        {
            switch (type)
            {
                case DistUnitType.USFEET:
                    {
                        c.x = c.x * METRES_TO_USFEET;
                        c.y = c.y * METRES_TO_USFEET;
                        c.z = c.z * METRES_TO_USFEET;
                        break;
                    }

                case DistUnitType.FEET:
                    {
                        c.x = c.x * METRES_TO_FEET;
                        c.y = c.y * METRES_TO_FEET;
                        c.z = c.z * METRES_TO_FEET;
                        break;
                    }
            }

            if (DependencyManager.Get<ICoordinateSystemManager>().UseBrimetoGeodeticLibrary)
            {
                return;
            }

            if (ENegate)
            {
                c.x = -c.x;
            }

            if (NNegate)
            {
                c.y = -c.y;
            }
        }

        /// <summary>
        /// Dividing by the same factors and negating the same axes reverses ConvertToSurveyUnits.
        /// This holds when the flags match and the geodetic-library setting has not changed between
        /// the two calls.
        /// </summary>
        public static void ConvertFromSurveyUnits(ref coord c, DistUnitType type, bool ENegate, bool NNegate)
        {
            switch (type)
            {
                case DistUnitType.USFEET:
                    {
                        c.x = c.x / METRES_TO_USFEET;
                        c.y = c.y / METRES_TO_USFEET;
                        c.z = c.z / METRES_TO_USFEET;
                        break;
                    }

                case DistUnitType.FEET:
                    {
                        c.x = c.x / METRES_TO_FEET;
                        c.y = c.y / METRES_TO_FEET;
                        c.z = c.z / METRES_TO_FEET;
                        break;
                    }
            }

            if (DependencyManager.Get<ICoordinateSystemManager>().UseBrimetoGeodeticLibrary)
            {
                return;
            }

            if (ENegate)
            {
                c.x = -c.x;
            }

            if (NNegate)
            {
                c.y = -c.y;
            }
        }

        public static bool WithinTol(double valu)
        {
            // The literal 10e-6 equals 1e-5, so 0.00001 is within tolerance and 0.000011 is not.
            return System.Math.Abs(valu) <= 10e-6;
        }

        /// <summary>
        /// Reads a packed hhmmss value by peeling off hundreds of minutes and ten-thousands of
        /// hours with Floor. For 123045.5: n1=12, the remainder is 3045.5, n2=30 and n3=45.5,
        /// giving 43200 + 1800 + 45.5 = 45045.5 seconds.
        /// </summary>
        public static double ConvertFromHMStoS(double hms)
        {
            double n1 = hms / 10000.0;
            n1 = System.Math.Floor(n1);
            hms -= (10000.0 * n1);

            double n2 = hms / 100.0;
            double n3;
            n2 = System.Math.Floor(n2);
            hms -= (100.0 * n2);
            n3 = hms;
            return ((3600.0 * n1) + (60.0 * n2) + n3);
        }

        // Convert Knots to Miles per hour.
        public static double knotstomph = 1.152;

        /// <summary>
        /// Scales by the public knotstomph field, so 10 knots gives 11.52 mph, and reassigning the
        /// field changes every later result.
        /// </summary>
        public static double KnotsToMPH(double knots)
        {
            return knots * knotstomph;
        }

        // Convert Knots to Kilometres per hour.
        public static double knotstokmph = 1.85;

        /// <summary>
        /// Reads the public knotstokmph field on each call, so 10 knots gives 18.5 km/h.
        /// </summary>
        public static double KnotsTokmph(double knots)
        {
            return knots * knotstokmph;
        }
    }
}
