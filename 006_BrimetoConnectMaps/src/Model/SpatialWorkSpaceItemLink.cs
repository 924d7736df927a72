/*
 * Plain link record of href, rel and action strings; the SerializeAs names set the casing,
 * including "hRef" with a capital R.
 */
using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
    public class SpatialWorkSpaceItemLink
    {
        [SerializeAsAttribute(Name = "hRef")]
        public string HRef { get; set; }
        [SerializeAsAttribute(Name = "rel")]
        public string Rel { get; set; }
        [SerializeAsAttribute(Name = "action")]
        public string Action { get; set; }
    }
}
