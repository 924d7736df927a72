/*
 * Converts map projection types to byte codes 0 to 13 and back through two mirror switch tables.
 * Both directions fall back to MapGridOfAust and its code 0, so unknown input ends up looking like
 * that projection instead of raising an error.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public static class projectiontypeconv
    {
        /// <summary>
        /// Codes follow the order of the cases, from 0 for MapGridOfAust up to 13 for Ortho.
        /// Changing one number means changing the matching case in Toprojectiontype too.
        /// </summary>
        public static byte ToByte(ProjectionType projctntype)
        {
            switch (projctntype)
            {
                case ProjectionType.MapGridOfAust:
                    return 0;
                case ProjectionType.TransverseMercator:
                    return 1;
                case ProjectionType.Lambert:
                    return 2;
                case ProjectionType.UTM:
                    return 3;
                case ProjectionType.WorldMercator:
                    return 4;
                case ProjectionType.Polyconic:
                    return 5;
                case ProjectionType.Lambert2Parallel:
                    return 6;
                case ProjectionType.SpaceSkewMercator:
                    return 7;
                case ProjectionType.NoProjection:
                    return 8;
                case ProjectionType.NewZealand:
                    return 9;
                case ProjectionType.Swedish:
                    return 10;
                case ProjectionType.Stereographic:
                    return 11;
                case ProjectionType.AzimuthalConic:
                    return 12;
                case ProjectionType.Ortho:
                    return 13;
                // An unlisted projection is written as 0, so on reading it comes back as
                // MapGridOfAust.
                default:
                    return 0;
            }
        }
        public static ProjectionType Toprojectiontype(byte projctnbyte)
        {
            // Each byte from 0 to 13 gives back the type that ToByte wrote for it; for example, 3
            // gives UTM, and ToByte(UTM) gives 3.
            switch (projctnbyte)
            {
                case 0:
                    return ProjectionType.MapGridOfAust;
                case 1:
                    return ProjectionType.TransverseMercator;
                case 2:
                    return ProjectionType.Lambert;
                case 3:
                    return ProjectionType.UTM;
                case 4:
                    return ProjectionType.WorldMercator;
                case 5:
                    return ProjectionType.Polyconic;
                case 6:
                    return ProjectionType.Lambert2Parallel;
                case 7:
                    return ProjectionType.SpaceSkewMercator;
                case 8:
                    return ProjectionType.NoProjection;
                case 9:
                    return ProjectionType.NewZealand;
                case 10:
                    return ProjectionType.Swedish;
                case 11:
                    return ProjectionType.Stereographic;
                case 12:
                    return ProjectionType.AzimuthalConic;
                case 13:
                    return ProjectionType.Ortho;
                // Bytes 14 to 255 read as MapGridOfAust, the same result as 0.
                default:
                    return ProjectionType.MapGridOfAust;
            }
        }
    }
}
