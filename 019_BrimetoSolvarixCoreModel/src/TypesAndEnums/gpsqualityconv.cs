/*
 * Gives GPS quality values a display label and a byte code, and turns the byte code back into the
 * enum. ToByte and Togpsquality are mirror tables over 0 to 16, so a listed quality survives a
 * round trip. ToString is for display only and cannot be reversed.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public static class gpsqualityconv
    {
        /// <summary>
        /// The label is short display text that can differ from the enum name; for example, WAAS
        /// shows as SBAS and GPS as Autonom.
        /// </summary>
        public static string ToString(GpsQuality quality)
        {
            switch (quality)
            {
                case GpsQuality.GPS:
                    return "Autonom";
                case GpsQuality.DGPS:
                    return "Diff.3D";
                case GpsQuality.Float:
                    return "Float";
                case GpsQuality.Fixed:
                    return "Fixed";
                // FloatRTX and FixedRTX share the label RTX, so the label alone does not tell
                // which of them it came from.
                case GpsQuality.FloatRTX:
                case GpsQuality.FixedRTX:
                    return "RTX";
                case GpsQuality.HPN:
                    return "HPN";
                case GpsQuality.WAAS:
                    return "SBAS";
                case GpsQuality.XFill:
                    return "XFill";
                case GpsQuality.XFillRTX:
                    return "XFillRTX";
                default:
                    // Values without a case, such as MANUAL or NotSet, show the enum's own name.
                    return quality.ToString();
            }
        }

        public static byte ToByte(GpsQuality gpsqualtype)
        {
            switch (gpsqualtype)
            {
                case GpsQuality.NotSet: return 0;
                case GpsQuality.GPS: return 1;
                case GpsQuality.DGPS: return 2;
                case GpsQuality.Float: return 3;
                case GpsQuality.Fixed: return 4;
                case GpsQuality.MANUAL: return 5;
                case GpsQuality.HPN: return 6;
                case GpsQuality.WAAS: return 7;
                case GpsQuality.Converged: return 8;
                case GpsQuality.Converging: return 9;
                case GpsQuality.IOnly: return 10;
                case GpsQuality.WorkingFix: return 11;
                case GpsQuality.TestMode: return 12;
                case GpsQuality.FloatRTX: return 13;
                case GpsQuality.FixedRTX: return 14;
                case GpsQuality.XFill: return 15; // File only
                case GpsQuality.XFillRTX: return 16; // Cloud only
                // An unlisted quality is written as 0, which Togpsquality reads back as NotSet.
                default: return 0;
            }
        }

        public static GpsQuality Togpsquality(byte gpsqualbyte)
        {
            // Bytes 17 to 255 have no case and come back as NotSet, the same result as 0.
            switch (gpsqualbyte)
            {
                case 0: return GpsQuality.NotSet;
                case 1: return GpsQuality.GPS;
                case 2: return GpsQuality.DGPS;
                case 3: return GpsQuality.Float;
                case 4: return GpsQuality.Fixed;
                case 5: return GpsQuality.MANUAL;
                case 6: return GpsQuality.HPN;
                case 7: return GpsQuality.WAAS;
                case 8: return GpsQuality.Converged;
                case 9: return GpsQuality.Converging;
                case 10: return GpsQuality.IOnly;
                case 11: return GpsQuality.WorkingFix;
                case 12: return GpsQuality.TestMode;
                case 13: return GpsQuality.FloatRTX;
                case 14: return GpsQuality.FixedRTX;
                case 15: return GpsQuality.XFill;  // File only
                case 16: return GpsQuality.XFillRTX; // Cloud only
                default: return GpsQuality.NotSet;
            }
        }
    }
}
