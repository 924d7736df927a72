/*
 * Declares an asynchronous client contract for a maps service. It covers signing out, switching to
 * a location, and reading users, user settings, projects, workspaces, styles, layers, templates
 * and their publications. It also covers updating a workspace timestamp and moving images. Most
 * workspace-level calls take a project id together with a workspace id.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Maps.Model;

namespace Brimeto.Connect.Maps
{
    public interface IConnectMaps
    {
        string LocationId { get; }
        Task<bool> Logout();
        /// <summary>
        /// This is the only call that takes a cancellation token. It yields an IConnectMaps
        /// instance for the given location id, and LocationId is the property through which an
        /// instance exposes a location.
        /// </summary>
        Task<IConnectMaps> LoginRegion(string locationId, CancellationToken cancellationToken);
        Task<CurrentUser> GetCurrentUser();
        Task<ProjectsModel> GetProjects();
        Task<List<RegionModel>> GetRegions();
        Task<UserSettings> GetUserSettings();
        Task<UserSettingsItem> GetUserSettingsUser();
        Task<UserSettingsItem> GetUserSettingsWorkspace(string workSpaceId);
        Task<SpatialWorkSpacesModel> GetWorkSpaces(string projectId);
        Task<SpatialWorkSpaceItem> GetWorkspace(string projectId, string workspaceId);
        Task<SpatialWorkSpaceItem> UpdateWorkspace(string projectId, string workspaceId, DateTimeOffset updated);
        Task<StylesModel> GetStyles(string projectId);
        Task<LayersModel> GetLayers(string projectId, string workspaceId);
        Task<TemplatesModel> GetTemplates(string projectId, string workspaceId);
        Task<TemplateItem> GetTemplate(string projectId, string templateId);
        Task<TemplatePublicationsModel> GetTemplatePublications(string projectId, string workspaceId);
        /// <summary>
        /// GetImageData hands back the bytes in memory, while GetWorkspaceImage writes to
        /// destinationFileName and reports the outcome as a bool.
        /// </summary>
        Task<byte[]> GetImageData(string projectId, string workspaceId);
        Task<bool> GetWorkspaceImage(string projectId, string workspaceId, string destinationFileName);
        /// <summary>
        /// CreateImageRef names an image by a Guid. DownloadImage and UploadImage instead pair a
        /// URL with a local file name and report the outcome as a bool.
        /// </summary>
        Task<MapsImageModel> CreateImageRef(string projectId, Guid imageGuid);
        Task<bool> DownloadImage(string url, string destinationFileName);
        Task<bool> UploadImage(string imageFileName, string url);
    }
}
