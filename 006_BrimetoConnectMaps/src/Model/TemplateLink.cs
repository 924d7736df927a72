/*
 * Has the same href, rel and action shape as SpatialWorkSpaceItemLink but is a separate class,
 * used by TemplateItem.Links.
 */
using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
    public class TemplateLink
    {
        [SerializeAsAttribute(Name = "hRef")]
        public string HRef { get; set; }
        [SerializeAsAttribute(Name = "rel")]
        public string Rel { get; set; }
        [SerializeAsAttribute(Name = "action")]
        public string Action { get; set; }
    }
}
