using RestSharp.Serializers;
using System.Collections.Generic;

namespace Brimeto.Connect.Maps.Model
{
    /// <summary>
    /// An object representing the spatial work spaces.
    /// </summary>
    public class SpatialWorkSpacesModel
    {
        /// <summary>
        /// Total Number of spatial workspaces within the project.
        /// </summary>
        [SerializeAsAttribute(Name = "total")]
        public long Total { get; set; }

        /// <summary>
        /// SpatialWorkspaces items.
        /// </summary>
        [SerializeAsAttribute(Name = "items")]
        public List<SpatialWorkSpaceItem> Items { get; set; }

        /// <summary>
        /// The ETag for the resource specified.
        /// The eTag allows optimistic concurrency checks. For a "GET" operation, a value is returned. For an "UPDATE" operation, the caller specifies the eTag.
        /// </summary>
        [SerializeAsAttribute(Name = "eTag")]
        public string ETag { get; set; }
    }
}
