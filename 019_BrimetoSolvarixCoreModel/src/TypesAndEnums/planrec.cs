/*
 * Mirrors geogrec's layout, with easting and northing in place of latitude and longitude and the
 * same validity flags.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct planrec
    {
        public double easting;
        public double northing;
        public double height;
        public bool height_is_valid;
        public double elevation;
        public bool elevation_is_valid;
    }
}
