using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Brimeto.Solvarix.StringExtension.Type;

namespace Brimeto.Solvarix.StringExtension
{
    /// <summary>
    /// Conversions between the app's text fields and file lines and numbers. Numbers are written
    /// and read with '.' as the decimal point whatever the device language.
    /// </summary>
    public static class SolvarixStringExtension
    {
        public static bool ConvertToDouble(this string value, out double result)
        {
            result = 0.0;
            if (string.IsNullOrWhiteSpace(value))
                return false;
            return double.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result);
        }

        public static double ConvertToDouble(this string value, double defaultValue)
        {
            return ConvertToDouble(value, out double result) ? result : defaultValue;
        }

        /// <summary>
        /// An empty format gives the shortest text that reads back to the same value.
        /// </summary>
        public static string ConvertToString(this double value, string format)
        {
            return value.ToString(string.IsNullOrEmpty(format) ? "R" : format, CultureInfo.InvariantCulture);
        }

        public static bool getdouble(string value, ref double result)
        {
            if (!ConvertToDouble(value, out double parsed))
                return false;
            result = parsed;
            return true;
        }

        /// <summary>
        /// Text that is no number gives 0.
        /// </summary>
        public static double getdouble(string value)
        {
            return ConvertToDouble(value, 0.0);
        }

        public static bool isvaliddouble(string value)
        {
            return ConvertToDouble(value, out _);
        }

        public static bool isvalidint(string value)
        {
            return !string.IsNullOrWhiteSpace(value) && int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// Keeps the digits only, e.g. "PT-0012a" gives "0012".
        /// </summary>
        public static string RemoveNonNumeric(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            return new string(value.Where(char.IsDigit).ToArray());
        }

        /// <summary>
        /// Splits a line at the separator and trims each part; a part in double quotes keeps
        /// separators inside it and loses the quotes. "A, \"b,c\", 2" gives A, b,c and 2.
        /// </summary>
        public static void SplitLineTextAtChar(string line, ref List<string> parts, char separator)
        {
            if (parts == null)
                parts = new List<string>();
            if (line == null)
                return;

            var current = new StringBuilder();
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (c == separator && !quoted)
                {
                    parts.Add(current.ToString().Trim());
                    current.Clear();
                }
                else
                {
                    current.Append(c);
                }
            }
            parts.Add(current.ToString().Trim());
        }

        /// <summary>
        /// The lines of a text file; a missing file gives an empty list.
        /// </summary>
        public static List<string> ReadTextListFromFile(string path)
        {
            var lines = new List<string>();
            ReadTextListFromFile(path, ref lines);
            return lines;
        }

        public static bool ReadTextListFromFile(string path, ref List<string> lines)
        {
            if (lines == null)
                lines = new List<string>();
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return false;
            lines.AddRange(File.ReadAllLines(path));
            return true;
        }

        /// <summary>
        /// Reads an angle in degrees from text: a plain number is decimal degrees; degrees,
        /// minutes and seconds may be separated by °, ', ", : or blanks. A trailing or leading
        /// S or W, or a minus sign, makes the angle negative. The unit type names the form the
        /// text was shown in; both forms are accepted.
        /// </summary>
        public static bool ConvertToAngle(ref double value, string text, displayangleunittype type)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;

            string s = text.Trim().ToUpperInvariant();
            bool negative = false;
            if (s.IndexOfAny(new[] { 'S', 'W' }) >= 0)
                negative = true;
            s = s.Trim('N', 'S', 'E', 'W', ' ');
            if (s.StartsWith("-"))
            {
                negative = !negative;
                s = s.Substring(1);
            }

            string[] parts = s.Split(new[] { '°', '\'', '"', ':', ' ', '\u2032', '\u2033' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0 || parts.Length > 3)
                return false;

            double degrees = 0.0;
            double factor = 1.0;
            foreach (string part in parts)
            {
                if (!ConvertToDouble(part, out double number) || number < 0)
                    return false;
                degrees += number * factor;
                factor /= 60.0;
            }

            value = negative ? -degrees : degrees;
            return true;
        }

        /// <summary>
        /// Shows an angle given in radians as degrees: decimal with 8 places, or degrees, minutes
        /// and seconds with 5 places; the Lat/Lon forms show the hemisphere letter instead of the
        /// sign.
        /// </summary>
        public static void DisplayAngle(double radians, out string text, displayangleunittype type)
        {
            double degrees = radians * 180.0 / Math.PI;
            switch (type)
            {
                case displayangleunittype.dms:
                    text = (degrees < 0 ? "-" : string.Empty) + DegMinSec(Math.Abs(degrees));
                    break;
                case displayangleunittype.LatDegMinSec:
                    text = DegMinSec(Math.Abs(degrees)) + (degrees < 0 ? "S" : "N");
                    break;
                case displayangleunittype.LonDegMinSec:
                    text = DegMinSec(Math.Abs(degrees)) + (degrees < 0 ? "W" : "E");
                    break;
                default:
                    text = degrees.ToString("F8", CultureInfo.InvariantCulture);
                    break;
            }
        }

        private static string DegMinSec(double degrees)
        {
            int d = (int)Math.Floor(degrees);
            double minutesTotal = (degrees - d) * 60.0;
            int m = (int)Math.Floor(minutesTotal);
            double sec = Math.Round((minutesTotal - m) * 60.0, 5);
            if (sec >= 60.0)
            {
                sec = 0.0;
                m++;
            }
            if (m >= 60)
            {
                m = 0;
                d++;
            }
            return string.Format(CultureInfo.InvariantCulture, "{0}°{1:00}'{2:00.00000}\"", d, m, sec);
        }

        /// <summary>
        /// Shows a distance given in metres in the survey unit with 3 decimals: feet, US survey feet and their
        /// inches are converted; metres and every other unit show the metres.
        /// </summary>
        public static void DisplayDistance(this double metres, out string text, Brimeto.Solvarix.Storage.Core.Types.DistUnitType unit)
        {
            const double metresToFeet = 1.0 / 0.3048;
            const double metresToUsFeet = 3937.0 / 1200.0;
            double value;
            switch (unit)
            {
                case Brimeto.Solvarix.Storage.Core.Types.DistUnitType.FEET:
                    value = metres * metresToFeet;
                    break;
                case Brimeto.Solvarix.Storage.Core.Types.DistUnitType.Inches:
                    value = metres * metresToFeet * 12.0;
                    break;
                case Brimeto.Solvarix.Storage.Core.Types.DistUnitType.USFEET:
                    value = metres * metresToUsFeet;
                    break;
                case Brimeto.Solvarix.Storage.Core.Types.DistUnitType.UsSurveyInches:
                    value = metres * metresToUsFeet * 12.0;
                    break;
                default:
                    value = metres;
                    break;
            }
            text = value.ToString("F3", CultureInfo.InvariantCulture);
        }
    }
}
