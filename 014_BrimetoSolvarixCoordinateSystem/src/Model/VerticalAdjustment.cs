/*
 * Carries a vertical adjustment as JSON: a constant term, an east/north origin, east and north
 * slopes, and a null-adjustment flag.
 */
using Newtonsoft.Json;

namespace Brimeto.Solvarix.CoordinateSystem.Model
{
    public class VerticalAdjustment
    {
        [JsonProperty("constantAdjustment")]
        public long ConstantAdjustment { get; set; }

        [JsonProperty("originEast")]
        public long OriginEast { get; set; }

        [JsonProperty("originNorth")]
        public long OriginNorth { get; set; }

        /// <summary>
        /// The slopes are long, so they can hold only whole numbers.
        /// </summary>
        [JsonProperty("slopeEast")]
        public long SlopeEast { get; set; }

        [JsonProperty("slopeNorth")]
        public long SlopeNorth { get; set; }

        [JsonProperty("isNullAdjustment")]
        public bool IsNullAdjustment { get; set; }
    }
}
