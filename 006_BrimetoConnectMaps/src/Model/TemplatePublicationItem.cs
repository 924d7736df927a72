/*
 * Records the publication of one template version to a workspace, including the workspace, the
 * template series, version and id, the publication id and a lock flag, plus the item's own id and
 * eTag.
 */
using RestSharp.Serializers;
using System;

namespace Brimeto.Connect.Maps.Model
{
    public class TemplatePublicationItem
    {
        [SerializeAsAttribute(Name = "workspaceId")]
        public string WorkspaceId { get; set; }
        [SerializeAsAttribute(Name = "templateSeriesId")]
        public Guid TemplateSeriesId { get; set; }
        [SerializeAsAttribute(Name = "templateVersion")]
        public long TemplateVersion { get; set; }
        /// <summary>
        /// The serialized name is "templateid" in all lower case, unlike the camel-case names
        /// around it.
        /// </summary>
        [SerializeAsAttribute(Name = "templateid")]
        public string TemplateId { get; set; }
        [SerializeAsAttribute(Name = "publicationId")]
        public Guid PublicationId { get; set; }
        [SerializeAsAttribute(Name = "isLocked")]
        public bool IsLocked { get; set; }
        [SerializeAsAttribute(Name = "id")]
        public string Id { get; set; }
        [SerializeAsAttribute(Name = "eTag")]
        public string ETag { get; set; }
    }
}
