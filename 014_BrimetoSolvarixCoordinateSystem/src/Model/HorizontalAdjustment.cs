/*
 * Carries a horizontal adjustment as JSON: an east/north origin, rotation, scale and east/north
 * translation, all held as whole-number long values, plus a null-adjustment flag.
 */
using Newtonsoft.Json;

namespace Brimeto.Solvarix.CoordinateSystem.Model
{
    public class HorizontalAdjustment
    {
        [JsonProperty("originEast")]
        public long OriginEast { get; set; }

        [JsonProperty("originNorth")]
        public long OriginNorth { get; set; }

        [JsonProperty("rotation")]
        public long Rotation { get; set; }

        [JsonProperty("scale")]
        public long Scale { get; set; }

        [JsonProperty("translationEast")]
        public long TranslationEast { get; set; }

        [JsonProperty("translationNorth")]
        public long TranslationNorth { get; set; }

        /// <summary>
        /// This flag is stored on its own; nothing in this class sets it from the numeric values or
        /// checks it against them.
        /// </summary>
        [JsonProperty("isNullAdjustment")]
        public bool IsNullAdjustment { get; set; }
    }
}
