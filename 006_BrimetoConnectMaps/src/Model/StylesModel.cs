/*
 * Wraps a list of StyleItem with a total count and an eTag; Total is a separate field and is not
 * computed from Items.
 */
using RestSharp.Serializers;
using System.Collections.Generic;

namespace Brimeto.Connect.Maps.Model
{
    public class StylesModel
    {
        [SerializeAsAttribute(Name = "total")]
        public long Total { get; set; }
        [SerializeAsAttribute(Name = "items")]
        public List<StyleItem> Items { get; set; }
        [SerializeAsAttribute(Name = "eTag")]
        public string ETag { get; set; }
    }
}
