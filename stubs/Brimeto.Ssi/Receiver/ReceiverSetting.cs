// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): what the stand-in receiver reports.
// There is no receiver on this machine; the sensor answers with the position, precision, satellites and solution
// type of this setting: the one a caller sets (ReceiverSetting.Current) or else the one read from a small text file
// (the path in the environment variable BRIMETO_SSI_RECEIVER, else ssi-receiver.txt next to the program). Without a
// setting no receiver answers and connecting fails.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;

namespace Brimeto.Ssi
{
    /// <summary>One tracked satellite of the setting; elevation and azimuth in degrees, signal to noise in dB-Hz.</summary>
    public class SatelliteSetting
    {
        public SatelliteType SatelliteType { get; set; }
        public int Number { get; set; }
        public double Elevation { get; set; }
        public double Azimuth { get; set; }
        public double Snr { get; set; }
        public bool Used { get; set; }
    }

    /// <summary>
    /// The receiver's answer. File form, one "key = value" a line, '#' starts a comment: name, model, serial, firmware,
    /// latitude and longitude (degrees), height (metres above the ellipsoid), horizontalPrecision and verticalPrecision
    /// (metres), solution (a SolutionType name), pdop, hdop, vdop, correctionAge (seconds), interval (milliseconds
    /// between epochs), battery (percent), and one "satellite = Type Number Elevation Azimuth Snr [used]" line per
    /// satellite. A value that is not given is not reported.
    /// </summary>
    public class ReceiverSetting
    {
        public const string FileVariable = "BRIMETO_SSI_RECEIVER";
        public const string DefaultFileName = "ssi-receiver.txt";

        public static ReceiverSetting Current { get; set; }

        public string Name { get; set; }
        public string Model { get; set; }
        public string SerialNumber { get; set; }
        public string Firmware { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public double? Height { get; set; }
        public double? HorizontalPrecision { get; set; }
        public double? VerticalPrecision { get; set; }
        public SolutionType? SolutionType { get; set; }
        public double? PDOP { get; set; }
        public double? HDOP { get; set; }
        public double? VDOP { get; set; }
        public double? CorrectionAge { get; set; }
        public int? Interval { get; set; }
        public double? BatteryLevel { get; set; }
        public List<SatelliteSetting> Satellites { get; } = new List<SatelliteSetting>();

        /// <summary>The setting in force: Current, else the file; null when there is neither.</summary>
        public static ReceiverSetting Find()
        {
            if (Current != null)
                return Current;
            string path = Environment.GetEnvironmentVariable(FileVariable);
            if (string.IsNullOrEmpty(path))
                path = Path.Combine(AppContext.BaseDirectory, DefaultFileName);
            return File.Exists(path) ? Load(path) : null;
        }

        public static ReceiverSetting Load(string path)
        {
            ReceiverSetting setting = new ReceiverSetting();
            int lineNumber = 0;
            foreach (string rawLine in File.ReadAllLines(path))
            {
                lineNumber++;
                string line = rawLine;
                int comment = line.IndexOf('#');
                if (comment >= 0)
                    line = line.Substring(0, comment);
                if (line.Trim().Length == 0)
                    continue;
                int equals = line.IndexOf('=');
                if (equals < 0)
                    throw new FormatException(path + "(" + lineNumber + "): expected key = value");
                string key = line.Substring(0, equals).Trim().ToLowerInvariant();
                string value = line.Substring(equals + 1).Trim();
                try
                {
                    setting.Set(key, value);
                }
                catch (Exception ex) when (!(ex is FormatException))
                {
                    throw new FormatException(path + "(" + lineNumber + "): " + ex.Message, ex);
                }
            }
            return setting;
        }

        private void Set(string key, string value)
        {
            switch (key)
            {
                case "name": Name = value; break;
                case "model": Model = value; break;
                case "serial": SerialNumber = value; break;
                case "firmware": Firmware = value; break;
                case "latitude": Latitude = Number(value); break;
                case "longitude": Longitude = Number(value); break;
                case "height": Height = Number(value); break;
                case "horizontalprecision": HorizontalPrecision = Number(value); break;
                case "verticalprecision": VerticalPrecision = Number(value); break;
                case "solution": SolutionType = (SolutionType)Enum.Parse(typeof(SolutionType), value, true); break;
                case "pdop": PDOP = Number(value); break;
                case "hdop": HDOP = Number(value); break;
                case "vdop": VDOP = Number(value); break;
                case "correctionage": CorrectionAge = Number(value); break;
                case "interval": Interval = int.Parse(value, CultureInfo.InvariantCulture); break;
                case "battery": BatteryLevel = Number(value); break;
                case "satellite": Satellites.Add(Satellite(value)); break;
                default: throw new FormatException("unknown key " + key);
            }
        }

        private static double Number(string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static SatelliteSetting Satellite(string value)
        {
            string[] parts = value.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 5)
                throw new FormatException("satellite = Type Number Elevation Azimuth Snr [used]");
            return new SatelliteSetting
            {
                SatelliteType = (SatelliteType)Enum.Parse(typeof(SatelliteType), parts[0], true),
                Number = int.Parse(parts[1], CultureInfo.InvariantCulture),
                Elevation = Number(parts[2]),
                Azimuth = Number(parts[3]),
                Snr = Number(parts[4]),
                Used = parts.Length > 5 && parts[5].Equals("used", StringComparison.OrdinalIgnoreCase)
            };
        }
    }
}
