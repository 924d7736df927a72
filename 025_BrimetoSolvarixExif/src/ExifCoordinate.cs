using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;

namespace Brimeto.Solvarix.Exif
{
    // ExifCoordinate (Lat/Lon/Alt) contain DMS strings (degrees minutes seconds) instead of decimal numbers.
    public class ExifCoordinate
    {
        private readonly earthcoord _earthCoord;

        public earthcoord EarthCoord => _earthCoord;

        /// <summary>
        /// Latitude and longitude are held in radians, as the degree properties show by converting
        /// them, and the DMS text is built from that radian value.
        /// </summary>
        public string Latitude => SolvarixUnits.ConvertToDmsForImage(EarthCoord.lat);
        public double LatitudeDegree => SolvarixUnits.RadiansToDegrees(EarthCoord.lat);
        /// <summary>
        /// Zero counts as north. The sign is carried by this reference letter, so the hemisphere is
        /// read from here.
        /// </summary>
        public string LatitudeRef => EarthCoord.lat < 0 ? "S" : "N";


        public string Longitude => SolvarixUnits.ConvertToDmsForImage(EarthCoord.lon);
        public double LongitudeDegree => SolvarixUnits.RadiansToDegrees(EarthCoord.lon);
        public string LongitudeRef => EarthCoord.lon < 0 ? "W" : "E";


        public string Altitude => SolvarixUnits.ConvertAltitudeToDmsForImage(EarthCoord.alt);
        /// <summary>
        /// EXIF altitude reference: "0" means at or above sea level and "1" below, so zero altitude
        /// gives "0".
        /// </summary>
        public string AltitudeRef => EarthCoord.alt < 0 ? "1" : "0";

        public ExifCoordinate(earthcoord earthcoord)
        {
            _earthCoord = earthcoord;
        }

        public ExifCoordinate(string latitude, string latitudeRef, string longitude, string longitudeRef,
            string altitude, string altitudeRef)
        {
            // The reverse of the properties: EXIF rationals back to radians (lat/lon) and metres,
            // the sign taken from the reference letters. A missing tag gives 0.
            double lat = SolvarixUnits.DegreesToRadians(RationalsToValue(latitude));
            double lon = SolvarixUnits.DegreesToRadians(RationalsToValue(longitude));
            // EXIF altitude is unsigned and its sign is the reference; the writer may also sign the
            // value, so the magnitude is taken before the reference is applied.
            double alt = System.Math.Abs(RationalsToValue(altitude));
            if (latitudeRef == "S")
                lat = -lat;
            if (longitudeRef == "W")
                lon = -lon;
            if (altitudeRef == "1")
                alt = -alt;
            _earthCoord.setto(lat, lon, alt);
        }

        /// <summary>
        /// Reads EXIF rationals "a/b[,c/d[,e/f]]" as degrees, minutes and seconds (each part worth
        /// 1/60 of the one before); a single rational is read as its value. "12/1,30/1,0/100" gives
        /// 12.5 and "1234/100" gives 12.34.
        /// </summary>
        internal static double RationalsToValue(string rationals)
        {
            if (string.IsNullOrEmpty(rationals))
                return 0.0;
            double value = 0.0;
            double unit = 1.0;
            foreach (string part in rationals.Split(','))
            {
                string[] fraction = part.Split('/');
                double numerator = double.Parse(fraction[0], System.Globalization.CultureInfo.InvariantCulture);
                double denominator = fraction.Length > 1 ? double.Parse(fraction[1], System.Globalization.CultureInfo.InvariantCulture) : 1.0;
                value += numerator / denominator * unit;
                unit /= 60.0;
            }
            return value;
        }
    }
}
