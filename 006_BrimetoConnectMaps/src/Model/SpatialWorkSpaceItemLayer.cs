/*
 * Data class for a layer entry, with id, name and source name strings plus a nested template
 * object; RestSharp serializes each property under its lower-camel name.
 */
using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
    public class SpatialWorkSpaceItemLayer
    {
        [SerializeAsAttribute(Name = "id")]
        public string Id { get; set; }
        [SerializeAsAttribute(Name = "name")]
        public string Name { get; set; }
        [SerializeAsAttribute(Name = "sourceName")]
        public string SourceName { get; set; }
        [SerializeAsAttribute(Name = "template")]
        public SpatialWorkspaceItemTemplate Template { get; set; }
    }
}
