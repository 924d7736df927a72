using RestSharp.Serializers;
using System;
using System.Collections.Generic;

namespace Brimeto.Connect.Maps.Model
{
    /// <summary>
    /// An object representing the spatial work space item.
    /// </summary>
    public class SpatialWorkSpaceItem
    {
        /// <summary>
        /// Name of the spatialWorkspace used for project in Connect.
        /// </summary>
        [SerializeAsAttribute(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Description of the spatialWorkspace.
        /// </summary>
        [SerializeAsAttribute(Name = "description")]
        public string Description { get; set; }

        /// <summary>
        /// File Id of spatialWorkspace updated in Brimeto Connect.
        /// </summary>
        [SerializeAsAttribute(Name = "connectFileId")]
        public string ConnectFileId { get; set; }

        /// <summary>
        /// The UUID of the spatialWorkspace.
        /// </summary>
        [SerializeAsAttribute(Name = "uuid")]
        public Guid Uuid { get; set; }

        /// <summary>
        /// Indicates whether the spatialWorkspace has a thumbnail image.
        /// </summary>
        [SerializeAsAttribute(Name = "hasThumbnail")]
        public bool HasThumbnail { get; set; }

        /// <summary>
        /// BackgroundMap Type of the spatialWorkspace.
        /// </summary>
        [SerializeAsAttribute(Name = "backgroundMapType")]
        public string BackgroundMapType { get; set; }

        /// <summary>
        /// Indicates whether this spatialWorkspace has been deleted.
        /// </summary>
        [SerializeAsAttribute(Name = "isDeleted")]
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Coordinate System Information.
        /// </summary>
        [SerializeAsAttribute(Name = "coordinateSystem")]
        public CoordinateSystem CoordinateSystem { get; set; }

        /// <summary>
        /// Bounds that describe the extents of the spatialWorkspace.
        /// </summary>
        [SerializeAsAttribute(Name = "bounds")]
        public SpatialWorkSpaceItemBounds Bounds { get; set; }

        /// <summary>
        /// Name of the tectonic plate that the spatialWorkspace resides in.
        /// </summary>
        [SerializeAsAttribute(Name = "tectonicPlate")]
        public string TectonicPlate { get; set; }

        /// <summary>
        /// Relationships to other resource collections.
        /// </summary>
        [SerializeAsAttribute(Name = "relationships")]
        public SpatialWorkSpaceItemRelationships Relationships { get; set; }

        /// <summary>
        /// The layers contained within the map file.
        /// </summary>
        [SerializeAsAttribute(Name = "layers")]
        public List<SpatialWorkSpaceItemLayer> Layers { get; set; }

        /// <summary>
        /// The date and time when the spatialWorkspace was created.
        /// </summary>
        [SerializeAsAttribute(Name = "createdUtc")]
        public DateTimeOffset CreatedUtc { get; set; }

        /// <summary>
        /// The date and time when the spatialWorkspace was last updated.
        /// </summary>
        [SerializeAsAttribute(Name = "updatedUtc")]
        public DateTimeOffset UpdatedUtc { get; set; }

        /// <summary>
        /// The date and time when the spatialWorkspace was last published/updated.
        /// </summary>
        [SerializeAsAttribute(Name = "publicationUpdatedUtc")]
        public DateTimeOffset PublicationUpdatedUtc { get; set; }

        /// <summary>
        /// A list of REST links for this baseMap, such as "self".
        /// </summary>
        [SerializeAsAttribute(Name = "links")]
        public List<SpatialWorkSpaceItemLink> Links { get; set; }

        /// <summary>
        /// The status of the spatialWorkspace.
        /// MAPDATA - means the spatialWorkspace has mapdata and is ready to be displayed in a map.
        /// NOTUPLOADED - means the spatialWorkspace is ready to be uploaded.
        /// PROCESSING - means the image is being processed.
        /// PROCESSED - means the image has been processed and is ready to be viewed.
        /// DELETED - means the image has been marked for deletion and will be removed from the spatialWorkspaces collection.
        /// </summary>
        [SerializeAsAttribute(Name = "status")]
        public string Status { get; set; }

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

        /// <summary>
        /// True for the project's default spatialWorkspace.
        /// </summary>
        [SerializeAsAttribute(Name = "default")]
        public bool Default { get; set; }
    }
    /// <summary>
    /// An object representing maps coordinate system component id fileds for x,y and Z
    /// </summary>
    public class CoordinateSystem
    {
        /// <summary>
        /// Identifier for zone group component of the coordinate system.
        /// </summary>
        [SerializeAsAttribute(Name = "zoneGroupComponentId")]
        public string ZoneGroupComponentId { get; set; }

        /// <summary>
        /// zoneComponentId of Coordinate System Information.
        /// </summary>
        [SerializeAsAttribute(Name = "zoneComponentId")]
        public string ZoneComponentId { get; set; }

        /// <summary>
        /// Identifier of the datum component of the coordinate system.
        /// </summary>
        [SerializeAsAttribute(Name = "datumComponentId")]
        public string DatumComponentId { get; set; }

        /// <summary>
        /// Identifier of the geoid component of the coordinate system.
        /// </summary>
        [SerializeAsAttribute(Name = "geoidComponentId")]
        public string GeoidComponentId { get; set; }

        /// <summary>
        /// Horizontal unit of the coordinate system.
        /// </summary>
        [SerializeAsAttribute(Name = "horizontalUnit")]
        public string HorizontalUnit { get; set; }

        /// <summary>
        /// Vertical unit of the coordinate system.
        /// </summary>
        [SerializeAsAttribute(Name = "verticalUnit")]
        public string VerticalUnit { get; set; }

        /// <summary>
        /// Unique identifier given to each cscm version
        /// </summary>
        [SerializeAsAttribute(Name = "cscmresourceid")]
        public string CscmResourceId { get; set; }
    }

    /// <summary>
    /// An object representing the the spatial workspace bounds latitude and longitude fields.
    /// </summary>
    public class SpatialWorkSpaceItemBounds
    {
        /// <summary>
        /// Latitude North  in radians as a floating point number.
        /// </summary>
        [SerializeAsAttribute(Name = "latitudeNorth")]
        public Double LatitudeNorth { get; set; }

        /// <summary>
        /// Latitude South in radians as a floating point number.
        /// </summary>
        [SerializeAsAttribute(Name = "latitudeSouth")]
        public Double LatitudeSouth { get; set; }

        /// <summary>
        /// Longitude East in radians as a floating point number.
        /// </summary>
        [SerializeAsAttribute(Name = "longitudeEast")]
        public Double LongitudeEast { get; set; }

        /// <summary>
        /// Longitude West in radians as a floating point number.
        /// </summary>
        [SerializeAsAttribute(Name = "longitudeWest")]
        public Double LongitudeWest { get; set; }
    }
}
