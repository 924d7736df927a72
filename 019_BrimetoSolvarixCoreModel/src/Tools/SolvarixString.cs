using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Tools
{
    /// <summary>
    /// Text helpers: values shown in the user's units, unit suffixes, names of point and graphic
    /// types, line splitting, small text files. Distances come in metres and angles in degrees;
    /// numbers are written with a dot in every culture.
    /// </summary>
    public static class SolvarixString
    {
        private static string Fixed(double value, int decimals)
        {
            return value.ToString("F" + Math.Max(0, decimals), CultureInfo.InvariantCulture);
        }

        #region distances

        public static string DisplayDistance(double metres, DistUnitType unit)
        {
            return DisplayDistance(metres, unit, 3);
        }

        public static string DisplayDistance(double metres, DistUnitType unit, int decimals)
        {
            return Fixed(SolvarixUnits.ConvertToSurveyUnits(metres, unit), decimals);
        }

        public static void DisplayDistance(double metres, ref string text, DistUnitType unit)
        {
            text = DisplayDistance(metres, unit, 3);
        }

        public static void DisplayDistance(double metres, ref string text, DistUnitType unit, int decimals)
        {
            text = DisplayDistance(metres, unit, decimals);
        }

        /// <summary>
        /// The distance with 4 decimals.
        /// </summary>
        public static void DisplayDistanceHigh(double metres, out string text, DistUnitType unit)
        {
            text = DisplayDistance(metres, unit, 4);
        }

        /// <summary>
        /// An area in square metres in the square of the distance unit, with 4 decimals.
        /// </summary>
        public static void DisplayAreaHigh(double squareMetres, ref string text, DistUnitType unit)
        {
            double factor = SolvarixUnits.ConvertToSurveyUnits(1.0, unit);
            text = Fixed(squareMetres * factor * factor, 4);
        }

        /// <summary>
        /// Easting, northing and height of c in the horizontal and vertical units.
        /// </summary>
        public static void DisplayCoordinates(Brimeto.Solvarix.Core.Model.TypesAndEnums.coord c, DistUnitType horizontalUnit, DistUnitType verticalUnit, int decimals, ref string easting, ref string northing, ref string height)
        {
            easting = DisplayDistance(c.x, horizontalUnit, decimals);
            northing = DisplayDistance(c.y, horizontalUnit, decimals);
            height = DisplayDistance(c.z, verticalUnit, decimals);
        }

        public static string getunitsShort(DistUnitType unit)
        {
            switch (unit)
            {
                case DistUnitType.FEET:
                    return "ft";
                case DistUnitType.USFEET:
                    return "sft";
                case DistUnitType.Inches:
                    return "in";
                case DistUnitType.UsSurveyInches:
                    return "sin";
                case DistUnitType.Miles:
                    return "mi";
                case DistUnitType.CENTIMETERS:
                    return "cm";
                default:
                    return "m";
            }
        }

        #endregion distances

        #region angles

        /// <summary>
        /// An angle in degrees in the given unit, to about one second of arc.
        /// </summary>
        public static string DisplayAngle(double degrees, angleunittype unit)
        {
            return FormatAngle(degrees, unit, false);
        }

        public static void DisplayAngle(double degrees, ref string text, angleunittype unit)
        {
            text = FormatAngle(degrees, unit, false);
        }

        /// <summary>
        /// As DisplayAngle with more decimals.
        /// </summary>
        public static void DisplayAngleHigh(double degrees, ref string text, angleunittype unit)
        {
            text = FormatAngle(degrees, unit, true);
        }

        private static string FormatAngle(double degrees, angleunittype unit, bool high)
        {
            switch (unit)
            {
                case angleunittype.DECIMALDEGREE:
                    return Fixed(degrees, high ? 8 : 5);
                case angleunittype.GONS:
                    return Fixed(SolvarixUnits.DegreesToGons(degrees), high ? 8 : 4);
                case angleunittype.MILS:
                    return Fixed(degrees * 6400.0 / 360.0, high ? 6 : 2);
                case angleunittype.RADIANS:
                    return Fixed(SolvarixUnits.DegreesToRadians(degrees), high ? 10 : 6);
                default:
                    {
                        SolvarixUnits.ConvertToDMS(out int d, out int m, out double s, out bool isNegative, SolvarixUnits.DegreesToRadians(degrees));
                        string seconds = s.ToString(high ? "00.000" : "00", CultureInfo.InvariantCulture);
                        if (!high && seconds == "60")
                        {
                            // Rounding the seconds up carries into the minutes.
                            seconds = "00";
                            m++;
                            if (m == 60)
                            {
                                m = 0;
                                d++;
                            }
                        }
                        return (isNegative ? "-" : "") + d.ToString(CultureInfo.InvariantCulture) + "°" + m.ToString("00", CultureInfo.InvariantCulture) + "'" + seconds + "\"";
                    }
            }
        }

        public static string getunitsShort(angleunittype unit)
        {
            switch (unit)
            {
                case angleunittype.DECIMALDEGREE:
                    return "°";
                case angleunittype.GONS:
                    return "gon";
                case angleunittype.MILS:
                    return "mil";
                case angleunittype.RADIANS:
                    return "rad";
                default:
                    return "dms";
            }
        }

        /// <summary>
        /// The unit suffix written after a value already in the unit, so degrees show as "°".
        /// </summary>
        public static string getunitsShort2(angleunittype unit)
        {
            if (unit == angleunittype.DMS || unit == angleunittype.DECIMALDEGREE)
            {
                return "°";
            }
            return getunitsShort(unit);
        }

        #endregion angles

        #region names

        /// <summary>
        /// The name of a point type; a number with no PointType member stays a number.
        /// </summary>
        public static string getnodename(int type)
        {
            return ((PointType)type).ToString();
        }

        public static string getgfxname(GraphicType type)
        {
            return type.ToString();
        }

        /// <summary>
        /// The whole number text holds, or defaultValue when it holds none.
        /// </summary>
        public static long getint64(string text, long defaultValue)
        {
            if (!string.IsNullOrEmpty(text) && long.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long value))
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// The leading whole number of text (after blanks), or 0 when it starts with none.
        /// </summary>
        public static int getint(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            Match m = Regex.Match(text, @"^\s*[-+]?\d+");
            if (m.Success && int.TryParse(m.Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
            {
                return value;
            }
            return 0;
        }

        #endregion names

        #region splitting

        /// <summary>
        /// Splits "key=value" at the first '='; false when there is none.
        /// </summary>
        public static bool SplitLineAtEquals(string line, ref string key, ref string value)
        {
            if (line == null)
            {
                return false;
            }
            int eq = line.IndexOf('=');
            if (eq < 0)
            {
                return false;
            }
            key = line.Substring(0, eq);
            value = line.Substring(eq + 1);
            return true;
        }

        /// <summary>
        /// Adds the fields of line between separator characters to fields, empty fields included.
        /// </summary>
        public static void SplitLineTextAtChar(string line, ref List<string> fields, char separator)
        {
            if (fields == null)
            {
                fields = new List<string>();
            }
            if (line == null)
            {
                return;
            }
            fields.AddRange(line.Split(separator));
        }

        public static void SplitLineTextAtCommas(string line, ref List<string> fields)
        {
            SplitLineTextAtChar(line, ref fields, ',');
        }

        public static void SplitLineTextAtSemicolon(string line, ref List<string> fields)
        {
            SplitLineTextAtChar(line, ref fields, ';');
        }

        /// <summary>
        /// Adds the words of line to fields; runs of blanks and tabs count as one separator.
        /// </summary>
        public static void SplitLineTextAtSpaces(string line, ref List<string> fields)
        {
            if (fields == null)
            {
                fields = new List<string>();
            }
            if (line == null)
            {
                return;
            }
            fields.AddRange(line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
        }

        #endregion splitting

        #region checks

        public static bool IsValidIPAddress(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return false;
            }
            if (text.Contains(":"))
            {
                return IPAddress.TryParse(text, out IPAddress v6) && v6.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6;
            }
            string[] parts = text.Split('.');
            if (parts.Length != 4)
            {
                return false;
            }
            foreach (string part in parts)
            {
                if (part.Length == 0 || part.Length > 3 || !byte.TryParse(part, NumberStyles.None, CultureInfo.InvariantCulture, out _))
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsValidHostname(string text)
        {
            return !string.IsNullOrWhiteSpace(text) && Uri.CheckHostName(text) == UriHostNameType.Dns;
        }

        /// <summary>
        /// An absolute http or https address.
        /// </summary>
        public static bool IsValidMapProviderURLAddress(string text)
        {
            return Uri.TryCreate(text, UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        #endregion checks

        #region files

        /// <summary>
        /// The bytes of the file, or null when it cannot be read.
        /// </summary>
        public static byte[] ReadBinaryFile(string path)
        {
            try
            {
                return File.Exists(path) ? File.ReadAllBytes(path) : null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the lines of the file into lines (cleared first); skipEmpty leaves out blank
        /// lines. False when the file cannot be read.
        /// </summary>
        public static bool ReadTextListFromFile(string path, ref List<string> lines, bool skipEmpty)
        {
            if (lines == null)
            {
                lines = new List<string>();
            }
            lines.Clear();
            try
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    if (skipEmpty && string.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }
                    lines.Add(line);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool WriteTextListToFile(string path, List<string> lines)
        {
            return WriteTextListToFile(path, ref lines, true);
        }

        public static bool WriteTextListToFile(string path, ref List<string> lines)
        {
            return WriteTextListToFile(path, ref lines, true);
        }

        /// <summary>
        /// Writes lines to the file, replacing it when overwrite is set and adding to its end
        /// otherwise. False when it cannot be written.
        /// </summary>
        public static bool WriteTextListToFile(string path, ref List<string> lines, bool overwrite)
        {
            try
            {
                if (overwrite)
                {
                    File.WriteAllLines(path, lines ?? new List<string>(), Encoding.UTF8);
                }
                else
                {
                    File.AppendAllLines(path, lines ?? new List<string>(), Encoding.UTF8);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion files
    }
}
