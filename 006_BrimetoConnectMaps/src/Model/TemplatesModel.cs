using RestSharp.Serializers;
using System.Collections.Generic;

namespace Brimeto.Connect.Maps.Model
{
    /// <summary>
    /// One page of templates; Total may exceed the count of Items.
    /// </summary>
    public class TemplatesModel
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
        public List<TemplateItem> Items { get; set; }
        /// <summary>
        /// Gets the eTag
        /// </summary>
        [SerializeAsAttribute(Name = "eTag")]
        public string ETag { get; set; }
    }
}
