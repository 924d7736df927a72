using RestSharp.Serializers;
using System.Collections.Generic;

namespace Brimeto.Connect.Maps.Model
{
    /// <summary>
    /// An object representing all maps images.
    /// </summary>
    public class MapsImageModel
    {
        /// <summary>
        /// UUID of the image in the database.
        /// </summary>
        [SerializeAsAttribute(Name = "uuid")]
        public string Uuid { get; set; }

        /// <summary>
        /// A URL that the client can upload the original image data to.
        /// </summary>
        [SerializeAsAttribute(Name = "uploadUrl")]
        public string UploadUrl { get; set; }

        /// <summary>
        /// A URL that the client can upload the image thumbnail to.
        /// </summary>
        [SerializeAsAttribute(Name = "thumbnailUploadUrl")]
        public string ThumbnailUploadUrl { get; set; }

        /// <summary>
        /// A URL that the client can download the original image data from.
        /// </summary>
        [SerializeAsAttribute(Name = "downloadUrl")]
        public string DownloadUrl { get; set; }

        /// <summary>
        /// A URL that the client can download the image thumbnail from.
        /// </summary>
        [SerializeAsAttribute(Name = "thumbnailDownloadUrl")]
        public string ThumbnailDownloadUrl { get; set; }

        /// <summary>
        /// A list of REST links for this baseMap, such as "self".
        /// </summary>
        [SerializeAsAttribute(Name = "links")]
        public List<MapsLink> Links { get; set; }

        /// <summary>
        /// File Id for the BackgroundMap.
        /// </summary>
        [SerializeAsAttribute(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// The ETag for the resource specified.
        /// The eTag allows optimistic concurrency checks. For a "GET" operation, a value is returned. For an "UPDATE" operation, the caller specifies the eTag.
        /// </summary>
        [SerializeAsAttribute(Name = "eTag")]
        public string ETag { get; set; }
    }
    /// <summary>
    ///  An object representing a maps link.
    /// </summary>
    public class MapsLink
    {
        /// <summary>
        /// The URI for the resource.
        /// </summary>
        [SerializeAsAttribute(Name = "hRef")]
        public string HRef { get; set; }
        /// <summary>
        /// The purpose of the link.
        /// </summary>
        [SerializeAsAttribute(Name = "rel")]
        public string Rel { get; set; }
        /// <summary>
        /// The HTTP method that should be used for the link (optional).
        /// Defaults to GET.
        /// </summary>
        [SerializeAsAttribute(Name = "action")]
        public string Action { get; set; }
    }

    /// <summary>
    /// An object representing a Maps Image Uuid.
    /// </summary>
    public class ImageUuid
    {
        /// <summary>
        /// UUID of the image in the database.
        /// </summary>
        [SerializeAsAttribute(Name = "uuid")]
        public string Uuid { get; set; }
    }
}
