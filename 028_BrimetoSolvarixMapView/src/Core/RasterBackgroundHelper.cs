/*
 * Parses strings as doubles with the invariant culture, so a period is the decimal separator
 * whatever the device locale is.
 */
using System;
using System.Globalization;

namespace Brimeto.Solvarix.MapView.Core
{
    public static class RasterBackgroundHelper
    {
        public static bool isvaliddouble(string test)
        {
            if (test == null)
                return false;
            test = test.Trim();
            // Input that is only whitespace is rejected here, before Parse is attempted.
            if (test == "")
                return false;

            try
            {
                double.Parse(test, NumberFormatInfo.InvariantInfo);
            }
            catch
            {
                return false;
            }
            return true;
        }

        public static double getdouble(string test)
        {
            if (test == null)
                return 0.0;
            test = test.Trim();

            try
            {
                return double.Parse(test, NumberFormatInfo.InvariantInfo);
            }
            catch
            {
                // Unparseable non-empty text gives 0.01 rather than 0; for example "abc" returns
                // 0.01, while "" or whitespace only returns 0.0.
                if (test.Length >= 1)
                    return 0.01;

                return 0.0;
            }
        }
    }
}
