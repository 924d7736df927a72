using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Connect.SyncHelper.Client.Models;

namespace Brimeto.Connect.SyncHelper.Client
{
    /// <summary>
    /// Structure calls block until every page of all four listings has arrived; permission calls
    /// return one page at a time.
    /// </summary>
    public interface ISyncHelperClient : IClient
    {
        /// <summary>
        /// Gets the project file structure.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="parameters">
        /// The parameters.
        /// Following key-values can be used for advanced filtering:
        /// <ul>
        /// <li>pageSize: number of items to return in each page</li>
        /// <li>cursor: indicator to return next page in pagination</li>
        /// <li>permission: level of permission corresponding to Access Level</li>
        /// <li>name: name of the file or folder</li>
        /// <li>createdOnFrom: earliest created on date in YYYY-MM-DDThh:mm:ssTZD (UTC) format</li>
        /// <li>createdOnTo: latest created on date in YYYY-MM-DDThh:mm:ssTZD (UTC) format</li>
        /// <li>modifiedOnFrom: earliest modified on date in YYYY-MM-DDThh:mm:ssTZD (UTC) format</li>
        /// <li>modifiedOnTo: latest modified on date in YYYY-MM-DDThh:mm:ssTZD (UTC) format</li>
        /// </ul>
        /// </param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// The <see cref="FolderItem" /> collection.
        /// </returns>
        FolderItem[] GetProjectFileStructure(string projectId,
            IDictionary<string, string> parameters = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the folder structure.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="folderId">The folder identifier.</param>
        /// <param name="parameters">
        /// The parameters.
        /// Following key-values can be used for advanced filtering:
        /// <ul>
        /// <li>pageSize: number of items to return in each page</li>
        /// <li>cursor: indicator to return next page in pagination</li>
        /// <li>permission: level of permission corresponding to Access Level</li>
        /// <li>name: name of the file or folder</li>
        /// <li>createdOnFrom: earliest created on date in YYYY-MM-DDThh:mm:ssTZD (UTC) format</li>
        /// <li>createdOnTo: latest created on date in YYYY-MM-DDThh:mm:ssTZD (UTC) format</li>
        /// <li>modifiedOnFrom: earliest modified on date in YYYY-MM-DDThh:mm:ssTZD (UTC) format</li>
        /// <li>modifiedOnTo: latest modified on date in YYYY-MM-DDThh:mm:ssTZD (UTC) format</li>
        /// </ul>
        /// </param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// The <see cref="FolderItem" /> collection.
        /// </returns>
        FolderItem[] GetFolderStructure(string projectId, string folderId,
            IDictionary<string, string> parameters = null, CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the permission heartbeat.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// The <see cref="Heartbeat"/>.
        /// </returns>
        Task<Heartbeat> GetPermissionHeartbeatAsync(string projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Gets the permission events.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="permissionCursor">The permission cursor.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>
        /// The <see cref="FolderPermissionsResponse"/>.
        /// </returns>
        Task<FolderPermissionsResponse> GetPermissionEventsAsync(string projectId, string permissionCursor,
            long? pageSize = default, CancellationToken cancellationToken = default);
    }
}
