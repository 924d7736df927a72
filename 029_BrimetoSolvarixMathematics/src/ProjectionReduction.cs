/*
 * Scales a measured horizontal distance by a factor built from the offset from the central
 * meridian (Ym), an elevation and, for one type, an azimuth. ReductionInverse divides by the same
 * factor that Reduction multiplies by. The coordinate overloads derive these inputs from points,
 * turn the easting into a scaled kilometre offset with GetDistanceToCentralMeridianKM, and pass
 * them to the scalar overloads. A distance under 0.001 in magnitude comes back unchanged.
 */
using System;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Mathematics
{
    public static class ProjectionReduction
    {
        /// <summary>
        /// Ym is squared, so equal offsets east and west of the meridian give the same factor. For
        /// Horizontal with Ym = 100 the term is 10000 / 8.1485378E7 ≈ 0.000123, which turns 1000
        /// into about 1000.123.
        /// </summary>
        public static double Reduction(ProjectionReductionType Type, double HDist, double Ym, double Hell, double AZ)
        {
            double Sepsi = Math.Abs(HDist);
            double Epsi = 0.001;

            if (Sepsi < Epsi)
                return HDist;

            double Reduction = HDist;

            // Hell is scaled down by 1000 before it enters the Grid term, which also divides it by
            // 6383.
            double HDistKM = Hell / 1000;

            if (HDist == 0)
                return Reduction;

            switch (Type)
            {
                case ProjectionReductionType.Grid:
                    Reduction = HDist * 0.9996 * (1 - (HDistKM / 6383) + (Ym * Ym / 8.1485378E7));
                    break;
                case ProjectionReductionType.Horizontal:
                    Reduction = HDist * (1 + (Ym * Ym / 8.1485378E7));
                    break;
                case ProjectionReductionType.DirectionalGrid:
                    // Math.Cos takes radians, so AZ must be in radians. At AZ = 0 this matches
                    // Horizontal, and at π/2 the correction term drops to zero.
                    Reduction = HDist * (1 + (Ym * Ym * Math.Cos(AZ) / 8.1485378E7));
                    break;
                // Any other type returns HDist unscaled.
                default:
                    return Reduction;
            }
            return Reduction;
        }


        public static double Reduction(ProjectionReductionType Type, double HDist, CoordinateModel C1, CoordinateModel C2, double falseEasting, double zoneOriginScale)
        {
            double Sepsi = Math.Abs(HDist);
            double Epsi = 0.001;

            if (Sepsi < Epsi)
                return HDist;

            // The midpoint easting and elevation stand for the whole line. The azimuth runs from
            // C1 to C2, with Y passed before X to FindAngle.
            double a = ((C1.X + C2.X) / 2);
            double z = ((C1.Z + C2.Z) / 2);
            double Az = SolvarixCogo.FindAngle(C1.Y, C1.X, C2.Y, C2.X);

            a = GetDistanceToCentralMeridianKM(a, falseEasting, zoneOriginScale);
            return Reduction(Type, HDist, a, z, Az);
        }

        /// <summary>
        /// In this single-point variant the caller supplies the azimuth, and C1's easting and
        /// elevation are used directly.
        /// </summary>
        public static double Reduction(ProjectionReductionType Type, double HDist, CoordinateModel C1, double Az, double falseEasting, double zoneOriginScale)
        {
            double Sepsi = Math.Abs(HDist);
            double Epsi = 0.001;

            if (Sepsi < Epsi)
                return HDist;

            double a = C1.X;
            double z = C1.Z;
            a = GetDistanceToCentralMeridianKM(a, falseEasting, zoneOriginScale);
            return Reduction(Type, HDist, a, z, Az);
        }

        /// <summary>
        /// Each branch divides by the factor that Reduction multiplies by. So Reduction followed by
        /// ReductionInverse with the same inputs returns the original distance, up to rounding.
        /// </summary>
        public static double ReductionInverse(ProjectionReductionType Type, double HDist, double Ym, double Hell, double AZ)
        {
            double Sepsi = Math.Abs(HDist);
            double Epsi = 0.001;

            if (Sepsi < Epsi)
                return HDist;

            double Reduction = HDist;

            double HDistKM = Hell / 1000;

            if (HDist == 0)
                return Reduction;

            switch (Type)
            {
                case ProjectionReductionType.Grid:
                    Reduction = HDist / 0.9996 / (1 - (HDistKM / 6383) + (Ym * Ym / 8.1485378E7));
                    break;
                case ProjectionReductionType.Horizontal:
                    Reduction = HDist / (1 + (Ym * Ym / 8.1485378E7));
                    break;
                case ProjectionReductionType.DirectionalGrid:
                    Reduction = HDist / (1 + (Ym * Ym * Math.Cos(AZ) / 8.1485378E7));
                    break;
                default:
                    return Reduction;
            }

            return Reduction;
        }


        public static double ReductionInverse(ProjectionReductionType Type, double HDist, CoordinateModel C1, CoordinateModel C2, double falseEasting, double zoneOriginScale)
        {
            double Sepsi = Math.Abs(HDist);
            double Epsi = 0.001;

            if (Sepsi < Epsi)
                return HDist;

            double a = ((C1.X + C2.X) / 2);
            double z = ((C1.Z + C2.Z) / 2);
            double Az = SolvarixCogo.FindAngle(C1.Y, C1.X, C2.Y, C2.X);

            a = GetDistanceToCentralMeridianKM(a, falseEasting, zoneOriginScale);
            return ReductionInverse(Type, HDist, a, z, Az);
        }

        /// <summary>
        /// For example, an easting of 600000 with a false easting of 500000 and a scale of 0.9996
        /// gives 100 / 0.9996 ≈ 100.04 km.
        /// </summary>
        public static double GetDistanceToCentralMeridianKM(double Easting, double FalseEasting, double Scale)
        {
            return (((Easting - FalseEasting) / 1000) / Scale);
        }

        /// <summary>
        /// This is the same offset as the KM version, left in the easting's own units.
        /// </summary>
        public static double GetDistanceToCentralMeridian(double Easting, double FalseEasting, double Scale)
        {
            return ((Easting - FalseEasting) / Scale);
        }
    }
}
