/*
 * Holds the template details nested inside a layer entry: identity, series and version,
 * publication and lock flags, name, and geometry type and colour.
 */
using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
    public class SpatialWorkspaceItemTemplate
    {
        [SerializeAsAttribute(Name = "id")]
        public string Id { get; set; }
        [SerializeAsAttribute(Name = "seriesId")]
        public string SeriesId { get; set; }
        /// <summary>
        /// Version is a long, while Id and SeriesId stay strings here, unlike TemplateItem, where
        /// SeriesId is a Guid.
        /// </summary>
        [SerializeAsAttribute(Name = "version")]
        public long Version { get; set; }
        [SerializeAsAttribute(Name = "isPublished")]
        public bool IsPublished { get; set; }
        [SerializeAsAttribute(Name = "templateName")]
        public string TemplateName { get; set; }
        [SerializeAsAttribute(Name = "geometryType")]
        public string GeometryType { get; set; }
        /// <summary>
        /// The C# name ends in Rgb, but the serialized name keeps "HexRGB" in capitals.
        /// </summary>
        [SerializeAsAttribute(Name = "geometryColorHexRGB")]
        public string GeometryColorHexRgb { get; set; }
        [SerializeAsAttribute(Name = "isLocked")]
        public bool IsLocked { get; set; }
    }
}
