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
        }
    }
}
