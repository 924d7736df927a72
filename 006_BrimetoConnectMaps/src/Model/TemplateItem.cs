/*
 * Represents a template as a versioned item in a series, carrying its template body, deletion
 * flag, workspaces, links, status, id and eTag. The workspace and link lists reuse the
 * TemplateWorkspace and TemplateLink types.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using RestSharp.Serializers;
using System;
using System.Collections.Generic;

namespace Brimeto.Connect.Maps.Model
{
    public class TemplateItem
    {
        /// <summary>
        /// SeriesId is a Guid rather than a string, so an absent value leaves Guid.Empty by
        /// default.
        /// </summary>
        [SerializeAsAttribute(Name = "seriesId")]
        public Guid SeriesId { get; set; }
        [SerializeAsAttribute(Name = "version")]
        public long Version { get; set; }
        [SerializeAsAttribute(Name = "template")]
        public TemplateItemTemplate Template { get; set; }
        [SerializeAsAttribute(Name = "isDeleted")]
        public bool IsDeleted { get; set; }
        [SerializeAsAttribute(Name = "workspaces")]
        public List<TemplateWorkspace> Workspaces { get; set; }
        [SerializeAsAttribute(Name = "links")]
        public List<TemplateLink> Links { get; set; }
        /// <summary>
        /// Status goes through StringEnumConverter, so Json.NET uses the member name of
        /// TemplateItemStatus rather than its integer value.
        /// </summary>
        [SerializeAsAttribute(Name = "status")]
        [JsonConverter(typeof(StringEnumConverter))]
        public TemplateItemStatus Status { get; set; }
        [SerializeAsAttribute(Name = "id")]
        public string Id { get; set; }
        [SerializeAsAttribute(Name = "eTag")]
        public string ETag { get; set; }
    }
}
