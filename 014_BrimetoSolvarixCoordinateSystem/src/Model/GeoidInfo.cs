/*
 * Carries a geoid's JSON description: numeric system id, name, file name, datum and
 * coordinate-system EPSG codes, and an Extents value.
 */
using Newtonsoft.Json;

namespace Brimeto.Solvarix.CoordinateSystem.Model
{
    public class GeoidInfo
    {
        [JsonProperty("geoidSystemId")]
        public long GeoidSystemId { get; set; }
        [JsonProperty("geoidName")]
        public string GeoidName { get; set; }
        [JsonProperty("geoidFileName")]
        public string GeoidFileName { get; set; }
        /// <summary>
        /// The datum code sits under the key "datumEPSG"; the code on the next property sits under
        /// "epsg".
        /// </summary>
        [JsonProperty("datumEPSG")]
        public long DatumEpsg { get; set; }
        [JsonProperty("epsg")]
        public long Epsg { get; set; }
        [JsonProperty("extents")]
        public Extents Extents { get; set; }
    }
}
