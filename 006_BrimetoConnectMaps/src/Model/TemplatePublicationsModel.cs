using RestSharp.Serializers;
using System.Collections.Generic;

namespace Brimeto.Connect.Maps.Model
{
    /// <summary>
    /// One page of template publications; Total may exceed the count of Items.
    /// </summary>
    public class TemplatePublicationsModel
    {
        /// <summary>
        /// Gets the total
        /// </summary>
        [SerializeAsAttribute(Name = "total")]
        public long Total { get; set; }
        /// <summary>
        /// Gets the items
        /// </summary>
        [SerializeAsAttribute(Name = "items")]
        public List<TemplatePublicationItem> Items { get; set; }
        /// <summary>
        /// Gets the eTag
        /// </summary>
        [SerializeAsAttribute(Name = "eTag")]
        public string ETag { get; set; }
    }
}
