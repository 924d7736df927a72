/*
 * Groups lists of string ids for related items (realtime corrections, layers, data update jobs,
 * users and map caches), each serialized under its lower-camel name.
 */
using System.Collections.Generic;
using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
    public class SpatialWorkSpaceItemRelationships
    {
        /// <summary>
        /// The lists have no initializer, so each one stays null until it is set, and callers must
        /// check for null before iterating.
        /// </summary>
        [SerializeAsAttribute(Name = "realtimeCorrectionIds")]
        public List<string> RealtimeCorrectionIds { get; set; }
        [SerializeAsAttribute(Name = "layerIds")]
        public List<string> LayerIds { get; set; }
        [SerializeAsAttribute(Name = "dataUpdateJobIds")]
        public List<string> DataUpdateJobIds { get; set; }
        [SerializeAsAttribute(Name = "userIds")]
        public List<string> UserIds { get; set; }
        [SerializeAsAttribute(Name = "mapCacheIds")]
        public List<string> MapCacheIds { get; set; }
    }
}
