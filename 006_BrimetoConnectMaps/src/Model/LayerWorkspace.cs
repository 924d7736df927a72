using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
    /// <summary>
    /// An object representing the layer work space
    /// </summary>
    public class LayerWorkspace
    {
        /// <summary>
        /// Id of the layerWorkspace.
        /// </summary>
        [SerializeAsAttribute(Name = "id")]
        public string Id { get; set; }

        ///<summary>
        /// Name layerWorkspace used for project in Connect.
        /// </summary>
        [SerializeAsAttribute(Name = "name")]
        public string Name { get; set; }

        ///<summary>
        /// Description of the layerWorkspace.
        /// </summary>
        [SerializeAsAttribute(Name = "description")]
        public string Description { get; set; }

        ///<summary>
        /// File Id of layer workspace updated in Brimeto Connect.
        /// </summary>
        [SerializeAsAttribute(Name = "connectFileId")]
        public string ConnectFileId { get; set; }

        ///<summary>
        /// The UUID of the layerWorkspace.
        /// </summary>
        [SerializeAsAttribute(Name = "uuid")]
        public System.Guid Uuid { get; set; }

        /// <summary>
        /// Indicates whether the layerWorkspace has a thumbnail image.
        /// </summary>
        [SerializeAsAttribute(Name = "hasThumbnail")]
        public bool HasThumbnail { get; set; }
        
        /// <summary>
        /// BackgroundMap Type of the layerWorkspace.
        /// </summary>
        [SerializeAsAttribute(Name = "backgroundMapType")]
        public string BackgroundMapType { get; set; }

        /// <summary>
        /// Indicates whether this layerWorkspace has been deleted.
        /// </summary>
        [SerializeAsAttribute(Name = "isDeleted")]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Status of the layerWorkspace.
        /// </summary>
        [SerializeAsAttribute(Name = "status")]
        public string Status { get; set; }

    }
}
