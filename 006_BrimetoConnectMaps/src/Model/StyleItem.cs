/*
 * Describes one style: name, image, line colour, style and weight, fill colour and opacity, plus
 * id and eTag, with each property bound to a lower-camel serialized name.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
    public class StyleItem
    {
        [SerializeAsAttribute(Name = "name")]
        public string Name { get; set; }
        [SerializeAsAttribute(Name = "image")]
        public string Image { get; set; }
        /// <summary>
        /// Colours, weight and opacity are whole numbers held as long, and no range is enforced
        /// here.
        /// </summary>
        [SerializeAsAttribute(Name = "lineColor")]
        public long LineColor { get; set; }
        /// <summary>
        /// Json.NET's StringEnumConverter reads and writes LineStyle as the enum member name
        /// instead of its number; the RestSharp attribute only sets the property name.
        /// </summary>
        [SerializeAsAttribute(Name = "lineStyle")]
        [JsonConverter(typeof(StringEnumConverter))]
        public StyleItemLineStyle LineStyle { get; set; }
        [SerializeAsAttribute(Name = "lineWeight")]
        public long LineWeight { get; set; }
        [SerializeAsAttribute(Name = "fillColor")]
        public long FillColor { get; set; }
        [SerializeAsAttribute(Name = "fillOpacity")]
        public long FillOpacity { get; set; }
        [SerializeAsAttribute(Name = "id")]
        public string Id { get; set; }
        [SerializeAsAttribute(Name = "eTag")]
        public string ETag { get; set; }
    }
}
