/*
 * Converts an image azimuth between a number and EXIF text: one constructor takes the value, the
 * other parses rational text, and ImageDirection formats it back.
 */
using Brimeto.Solvarix.Core.Tools;

namespace Brimeto.Solvarix.Exif
{
    // ImageDirection contains DMS string (degrees minutes seconds) instead of decimal numbers.
    public class ExifImageDirection
    {
        private readonly double _azimuth;

        public string ImageDirection => SolvarixUnits.ConvertAltitudeToDmsForImage(_azimuth);
        public string ImageDirectionRef => "T";

        public ExifImageDirection(double azimuth)
        {
            _azimuth = azimuth;
        }

        public ExifImageDirection(string imageDirection, string imageDirectionRef)
        {
            // A single rational such as "1234/100" gives 12.34, and null or empty text gives 0.
            _azimuth = ExifCoordinate.RationalsToValue(imageDirection);
        }
    }
}
