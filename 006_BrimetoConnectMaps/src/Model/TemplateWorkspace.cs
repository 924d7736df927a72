/*
 * Minimal workspace reference listed inside a TemplateItem, holding an id, name, description and a
 * status enum.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
    public class TemplateWorkspace
    {
        [SerializeAsAttribute(Name = "id")]
        public string Id { get; set; }
        [SerializeAsAttribute(Name = "name")]
        public string Name { get; set; }
        [SerializeAsAttribute(Name = "description")]
        public string Description { get; set; }
        /// <summary>
        /// StringEnumConverter makes Json.NET carry the status as its name text, not as a number.
        /// </summary>
        [SerializeAsAttribute(Name = "status")]
        [JsonConverter(typeof(StringEnumConverter))]
        public TemplateWorkspaceStatus Status { get; set; }
    }
}
