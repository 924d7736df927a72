/*
 * Gathers process-wide settings in one class. It holds static diagnostic flags, tolerances, the
 * current datum and an export culture, which any code may read or change at run time. It also
 * holds compile-time constants for coordinate formatting, command codes and asset versions.
 */
using System.Globalization;

using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Mathematics;

namespace Brimeto.Solvarix.Core.Model
{
    public class Constants
    {
        public static bool REAdiag1 = false;
        public static bool REAdiag2 = false;
        public static bool REAdiag3 = false;
        public static bool REAdiag4 = false;
        public static bool REAdiag5 = false;
        public static bool REAdiag6 = false;
        public static bool REAdiag7 = false;
        public static bool ReplayDiag = false;
        public static bool REAdiagMapView = false;
        public static bool REAallowAdjust = false;

        public static double TOLprismoffset = 0.05;

        /// <summary>
        /// A single datumrec instance, shared by everything that reads this static field.
        /// </summary>
        public static datumrec current_datum = new datumrec();
        public static double TOLERANCE_DEGREES = 0.00005;
        public static double TOLERANCE = 0.001;
        static public int rightshifts = 0;

        /// <summary>
        /// These two must agree: "F3" formats with three decimals, so 1.23456 becomes "1.235".
        /// </summary>
        public const string coord_accuracy_string = "F3";
        public const int coord_accuracy_int = 3;

        /// <summary>
        /// en-GB writes a period as the decimal separator, so text formatted with it does not
        /// follow the device culture.
        /// </summary>
        public static CultureInfo expCult = new CultureInfo("en-GB");

        public const int CALIBRATIONNotExpiring = -20000;

        public const bool UseTravFixA = true;
        public const bool UseTravFixB = true;

        public const int DigitsForAreaCut = 4;
        public const int Start_CatalystOnDemand = 1000;
        public const int Start_CalibrateIMU = 2000;
        public const int ReplaceGraphics = 999;
        public const int SplitLineGraphics = 9999;

        /// <summary>
        /// Because these are const, their values are compiled into each caller, and changing them
        /// means rebuilding the dependent assemblies.
        /// </summary>
        public const int AssetVersion = 87;
        public const int AssetMapsVersion = 14;

        public const int defaultZoomLevelShowNodes = 15;

        public const string BLANKMAPBACKGROUND = "None";
        public const string DEFAULTMAPLAYER = "Google Maps";
    }
}
