using RestSharp.Serializers;
using System;
using System.Collections.Generic;

namespace Brimeto.Connect.Maps.Model
{
    /// <summary>
    /// An object representing the available projects.
    /// </summary>
    public class ProjectsModel
    {
        /// <summary>
        /// The number of projects available.
        /// </summary>
        [SerializeAsAttribute(Name = "total")]
        public long Total { get; set; }

        /// <summary>
        /// A collection of projects.
        /// </summary>
        [SerializeAsAttribute(Name = "items")]
        public List<ProjectItem> Items { get; set; }

    }
    /// <summary>
    /// An object representing the available project attributes.
    /// </summary>
    public class ProjectItem
    {
        /// <summary>
        /// Name of the project.
        /// </summary>
        [SerializeAsAttribute(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// The date on the office workstation that the project was created.
        /// </summary>
        [SerializeAsAttribute(Name = "createdOn")]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// The date on the office workstation when the project was last modified.
        /// </summary>
        [SerializeAsAttribute(Name = "modifiedOn")]
        public DateTime ModifiedOn { get; set; }

        /// <summary>
        /// The identifier of the root folder file in Connect.
        /// </summary>
        [SerializeAsAttribute(Name = "rootId")]
        public string RootId { get; set; }

        /// <summary>
        /// The description the project.
        /// </summary>
        [SerializeAsAttribute(Name = "description")]
        public string Description { get; set; }

        /// <summary>
        /// The office location of the project.
        /// </summary>
        [SerializeAsAttribute(Name = "location")]
        public string Location { get; set; }

        /// <summary>
        /// The Connect Id of the project.
        /// </summary>
        [SerializeAsAttribute(Name = "id")]
        public string Id { get; set; }

        /// <summary>
        /// The map details of the project; a project placed on the map has a geometry.
        /// </summary>
        [SerializeAsAttribute(Name = "details")]
        public ProjectItemDetails Details { get; set; }
    }
    /// <summary>
    /// The map details of a project.
    /// </summary>
    public class ProjectItemDetails
    {
        /// <summary>
        /// The project's location on the map.
        /// </summary>
        [SerializeAsAttribute(Name = "geometry")]
        public string Geometry { get; set; }
    }
}
