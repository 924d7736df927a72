/*
 * Pairs height and elevation each with its own validity flag; in a default instance both flags are
 * false, so neither value counts as valid.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public struct geogrec
    {
        public double latitude;
        public double longitude;
        public double height;
        public bool height_is_valid;
        public double elevation;
        public bool elevation_is_valid;
    }
}
