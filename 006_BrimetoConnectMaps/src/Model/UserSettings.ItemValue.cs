/*
 * Holds one user settings entry, with each property bound to its serialized name through
 * RestSharp's SerializeAs attribute. User entries and map workspace entries share this shape,
 * which is why IsCurrentUser and IsDefault each apply only among their own kind. Most fields are
 * nullable or reference types, so they stay null when an entry lacks them. Center and Filters nest
 * the saved map position and the feature filters.
 */
using Newtonsoft.Json;
using RestSharp.Serializers;
using System;
using System.Collections.Generic;

namespace Brimeto.Connect.Maps.Model
{
    public class UserSettingsItemValue
    {
        [SerializeAsAttribute(Name = "id")] public string Id { get; set; }
        [SerializeAsAttribute(Name = "lastLoggedIn")] public Nullable<DateTimeOffset> LastLoggedIn { get; set; }
        [SerializeAsAttribute(Name = "currentProjectId")] public string CurrentProjectId { get; set; }
        [SerializeAsAttribute(Name = "lastProjectId")] public string LastProjectId { get; set; }
        /// <summary>
        /// These serialized names differ in case from each other and from their properties, and so
        /// does selectedfeatureids. The Name given is the key written out, so changing its case
        /// changes the key.
        /// </summary>
        [SerializeAsAttribute(Name = "currenteuropeprojectid")] public string CurrentEuropeProjectId { get; set; }
        [SerializeAsAttribute(Name = "currentnorthAmericaProjectId")] public string CurrentnorthAmericaProjectId { get; set; }
        [SerializeAsAttribute(Name = "lastprojectregion")] public string LastProjectRegion { get; set; }
        [SerializeAsAttribute(Name = "currentMapWorkspace")] public string CurrentMapWorkspace { get; set; }
        [SerializeAsAttribute(Name = "previousMapWorkspace")] public string PreviousMapWorkspace { get; set; }
        [SerializeAsAttribute(Name = "isFileViewer")] public Nullable<bool> IsFileViewer { get; set; }
        /// <summary>
        /// ShowAllLayers is a number rather than a bool, like IsCurrentUser and IsDefault, so
        /// callers compare it against a value such as 1 instead of reading it as true or false.
        /// </summary>
        [SerializeAsAttribute(Name = "showAllLayers")] public Nullable<long> ShowAllLayers { get; set; }
        [SerializeAsAttribute(Name = "mapProvider")] public string MapProvider { get; set; }
        [SerializeAsAttribute(Name = "mapMode")] public string MapMode { get; set; }
        [SerializeAsAttribute(Name = "visibleLayerIds")] public List<string> VisibleLayerIds { get; set; }
        [SerializeAsAttribute(Name = "setView")] public Nullable<bool> SetView { get; set; }
        [SerializeAsAttribute(Name = "zoom")] public Nullable<long> Zoom { get; set; }
        [SerializeAsAttribute(Name = "center")] public UserSettingsItemCenter Center { get; set; }
        [SerializeAsAttribute(Name = "filters")] public UserSettingsItemFilters Filters { get; set; }
        [SerializeAsAttribute(Name = "selectedfeatureids")] public List<string> SelectedFeatureIds { get; set; }
        [SerializeAsAttribute(Name = "forceUpdate")] public Nullable<bool> ForceUpdate { get; set; }
        /// <summary>
        /// Typed as object or List&lt;object&gt;, these keep whatever value the payload holds
        /// without a dedicated model, and callers must cast before use.
        /// </summary>
        [SerializeAsAttribute(Name = "lastViewedConnectFileVersionIds")] public List<object> LastViewedConnectFileVersionIds { get; set; }
        [SerializeAsAttribute(Name = "fileViewerMapWorkspace")] public object FileViewerMapWorkspace { get; set; }
        /// <summary>
        /// 1 marks the entry of the signed-in user among the "user" settings.
        /// </summary>
        [SerializeAsAttribute(Name = "isCurrentUser")] public Nullable<long> IsCurrentUser { get; set; }
        /// <summary>
        /// 1 marks the default entry among the "mapworkspace" settings.
        /// </summary>
        [SerializeAsAttribute(Name = "isDefault")] public Nullable<long> IsDefault { get; set; }
    }

    /// <summary>
    /// Gives the map center as latitude and longitude. Both are plain doubles, so a center built
    /// without them reads as 0, 0 rather than null.
    /// </summary>
    public class UserSettingsItemCenter
    {
        [SerializeAsAttribute(Name = "lat")] public double Lat { get; set; }
        [SerializeAsAttribute(Name = "lng")] public double Lng { get; set; }
    }

    /// <summary>
    /// Holds the saved feature filters. Only IsNotExported has a concrete type, a non-nullable bool
    /// that defaults to false. The other filter values are object-typed and stay null when not set.
    /// </summary>
    public class UserSettingsItemFilters
    {
        [SerializeAsAttribute(Name = "userids")] public List<object> UserIds { get; set; }
        [SerializeAsAttribute(Name = "fromdate")] public object FromDate { get; set; }
        [SerializeAsAttribute(Name = "todate")] public object ToDate { get; set; }
        [SerializeAsAttribute(Name = "isnotexported")] public bool IsNotExported { get; set; }
        [SerializeAsAttribute(Name = "isexported")] public object IsExported { get; set; }
        [SerializeAsAttribute(Name = "hasnotags")] public object HasNoTags { get; set; }
        [SerializeAsAttribute(Name = "tagslist")] public List<object> TagsList { get; set; }
        [SerializeAsAttribute(Name = "selectedusersinfo")] public object SelectedUsersInfo { get; set; }
        [SerializeAsAttribute(Name = "unassigneduser")] public object UnassignedUser { get; set; }
    }
}
