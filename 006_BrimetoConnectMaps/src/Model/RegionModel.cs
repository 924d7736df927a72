using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
    /// <summary>
    /// An object representing the region.
    /// </summary>
    public class RegionModel
    {
        /// <summary>
        /// The supported locationId.
        /// </summary>
        [SerializeAsAttribute(Name = "locationId")]
        public string LocationId { get; set; }

        /// <summary>
        /// The service node URL.
        /// </summary>
        [SerializeAsAttribute(Name = "mapsAPIUri")]
        public string MapsApiUri { get; set; }

        /// <summary>
        /// The master service node URL.
        /// </summary>
        [SerializeAsAttribute(Name = "mapsAPIMasterUri")]
        public string MapsApiMasterUri { get; set; }

        /// <summary>
        /// The service node url.
        /// </summary>
        [SerializeAsAttribute(Name = "featuresAPIUri")]
        public string FeaturesApiUri { get; set; }

        /// <summary>
        /// The supporting tile URL.
        /// </summary>
        [SerializeAsAttribute(Name = "tilesUri")]
        public string TilesUri { get; set; }

        /// <summary>
        /// The service node URL.
        /// </summary>
        [SerializeAsAttribute(Name = "connectAPIUri")]
        public string ConnectApiUri { get; set; }

        /// <summary>
        /// The master service node URL.
        /// </summary>
        [SerializeAsAttribute(Name = "connectAPIMasterUri")]
        public string ConnectApiMasterUri { get; set; }

        /// <summary>
        /// The brimeto cloud coordinates service node URL.
        /// </summary>
        [SerializeAsAttribute(Name = "coordinatesAPIUri")]
        public string CoordinatesApiUri { get; set; }

    }
}
