/*
 * Carries a local site's JSON parameters: northing and easting offsets, a ground scale factor, a
 * site location as latitude, longitude and height, and flags for a computed scale factor, a null
 * site and validity.
 */
using Newtonsoft.Json;

namespace Brimeto.Solvarix.CoordinateSystem.Model
{
    public class LocalSiteParameters
    {
        [JsonProperty("northingOffset")]
        public long NorthingOffset { get; set; }

        [JsonProperty("eastingOffset")]
        public long EastingOffset { get; set; }
        
        /// <summary>
        /// The JSON key has a lowercase "f", unlike the "ScaleFactor" spelling in the flag key
        /// below.
        /// </summary>
        [JsonProperty("groundScalefactor")]
        public long GroundScalefactor { get; set; }

        [JsonProperty("locationLatitude")]
        public long LocationLatitude { get; set; }

        [JsonProperty("locationLongitude")]
        public long LocationLongitude { get; set; }

        [JsonProperty("locationHeight")]
        public long LocationHeight { get; set; }
        
        [JsonProperty("isGroundScaleFactorComputed")]
        public bool IsGroundScaleFactorComputed { get; set; }
        
        [JsonProperty("isNullSite")]
        public bool IsNullSite { get; set; }

        /// <summary>
        /// Like the other flags, this is a stored value; this class does not derive it from the
        /// other fields.
        /// </summary>
        [JsonProperty ("isValid")]
        public bool IsValid { get; set; }    
        
    }
}
