/*
 * Calls to the object sync service through one BrimetoConnectHttpClient, which the constructor
 * builds and Dispose releases. GetProjectFileStructure and GetFolderStructure validate their ids
 * and pass them to GetStructure. GetStructure starts four paged listings at once, folders and
 * files at full and at read access, and blocks until all of them finish. Each listing in
 * GetFolderItems loops over GetFolderItemPage, feeding one page's X-Cursor header into the next
 * request until no cursor comes back. The two permission calls query the permissions endpoints
 * directly and return a single response each.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Common;
using Brimeto.Connect.Client.Common.Http;
using Brimeto.Connect.SyncHelper.Client.Models;
using FolderItemsResponse = Brimeto.Connect.SyncHelper.Client.Models.FolderItemsResponse;

namespace Brimeto.Connect.SyncHelper.Client
{
    public class SyncHelperClient : ISyncHelperClient
    {
        /// <summary>
        /// Created once in the constructor with the config's user agents, shared by every request,
        /// and disposed with the client.
        /// </summary>
        private readonly BrimetoConnectHttpClient httpClient;
        /// <summary>
        /// Response header that carries the next-page cursor as a JSON string, which is why it is
        /// parsed with JsonConvert.
        /// </summary>
        private const string Cursor = "X-Cursor";
        private const string ProjectsPath = "projects";

        public SyncHelperClient(SyncHelperClientConfig config, ICredentialsProvider credentialsProvider)
        {
            if (config == null)
            {
                throw new ArgumentNullException(nameof(config));
            }

            // Either an explicit service address or a region to resolve one from is required; with
            // neither, construction fails here.
            if (config.ServiceURI == null && string.IsNullOrEmpty(config.Region))
            {
                throw new ArgumentException(nameof(config));
            }

            if (credentialsProvider == null)
            {
                throw new ArgumentNullException(nameof(credentialsProvider));
            }

            this.Config = config;
            this.CredentialsProvider = credentialsProvider;
            // Added before the HTTP client is built so the loop below copies it too; the config's
            // list changes in place, so each client built from the same config appends another
            // entry.
            this.Config.UserAgent.Add($"tc-client-objectsynchelper/{PlatformInformation.GetClientVersion(typeof(SyncHelperClient))}");
            this.httpClient = BrimetoConnectHttpClient.Create(this.Config, this.CredentialsProvider);

            foreach (var userAgent in this.Config.UserAgent)
            {
                this.httpClient.AddUserAgent(userAgent);
            }
        }

        public IClientConfig Config { get; private set; }

        public ICredentialsProvider CredentialsProvider { get; set; }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing false nothing is released; only the managed HTTP client is disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.httpClient.Dispose();
            }
        }

        public FolderItem[] GetFolderStructure(string projectId, string folderId,
            IDictionary<string, string> parameters = default, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(projectId))
            {
                throw new ArgumentException(nameof(projectId));
            }

            if (string.IsNullOrEmpty(folderId))
            {
                throw new ArgumentException(nameof(folderId));
            }

            // A folder id narrows the listing to that folder's path under the project.
            return GetStructure(projectId, folderId, parameters, cancellationToken);
        }

        public FolderItem[] GetProjectFileStructure(string projectId,
            IDictionary<string, string> parameters = default, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(projectId))
            {
                throw new ArgumentException(nameof(projectId));
            }

            // A null folder id makes GetFolderItemPage use the project path without a folders
            // segment.
            return GetStructure(projectId, null, parameters, cancellationToken);
        }

        public async Task<FolderPermissionsResponse> GetPermissionEventsAsync(string projectId, string permissionCursor,
            long? pageSize = default, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(projectId))
            {
                throw new ArgumentException(nameof(projectId));
            }

            if (string.IsNullOrEmpty(permissionCursor))
            {
                throw new ArgumentException(nameof(permissionCursor));
            }

            // Relative Uri resolution: the service address needs a trailing slash for projects to
            // be appended rather than replace its last path segment; for example, .../api/ gives
            // .../api/projects.
            var baseUri = new Uri(this.Config.DetermineServiceURI(), ProjectsPath);
            var path = string.Format(CultureInfo.InvariantCulture, "{0}/{1}/permissions/objects", baseUri, projectId);
            // The cursor comes from a heartbeat or from an earlier events page, and it must be
            // non-empty as checked above.
            var query = string.Format(CultureInfo.InvariantCulture, "permissionTs={0}", permissionCursor);
            path = path.AppendQuery(query);

            if (pageSize != null)
            {
                var pageSizeQuery = string.Format(CultureInfo.InvariantCulture, "pageSize={0}", pageSize);
                path = path.AppendQuery(pageSizeQuery);
            }

            using (var response = await this.httpClient.CreateRequest(HttpMethod.Get, new Uri(path))
                .SendAsync(cancellationToken).ConfigureAwait(false))
            {
                var result = new FolderPermissionsResponse
                {
                    FolderPermissions = await response.Content.ReadAsAsync<FolderPermissions[]>(cancellationToken).ConfigureAwait(false)
                };

                // Cursor stays null when the header is absent; when present, only its first value
                // is used.
                if (response.Headers.Contains(Cursor))
                {
                    result.Cursor = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(response.Headers.GetValues(Cursor).FirstOrDefault());
                }

                return result;
            }
        }

        public async Task<Heartbeat> GetPermissionHeartbeatAsync(string projectId, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(projectId))
            {
                throw new ArgumentException(nameof(projectId));
            }

            var baseUri = new Uri(this.Config.DetermineServiceURI(), ProjectsPath);
            var path = string.Format(CultureInfo.InvariantCulture, "{0}/{1}/permissions", baseUri, projectId);
            using (var response = await this.httpClient.CreateRequest(HttpMethod.Get, new Uri(path))
                .SendAsync(cancellationToken).ConfigureAwait(false))
            {
                // With no content there is no stored cursor, so "0" is returned, giving the caller
                // a non-empty cursor that GetPermissionEventsAsync will accept.
                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    return new Heartbeat
                    {
                        PermissionCursor = "0"
                    };
                }
                else
                {
                    return await response.Content.ReadAsAsync<Heartbeat>(cancellationToken).ConfigureAwait(false);
                }
            }
        }

        /// <summary>
        /// Gathers every page for one object type and permission level into one list. The first
        /// page uses cursor "0", and each non-empty cursor that comes back drives the next request.
        /// </summary>
        internal async Task<List<FolderItem>> GetFolderItems(string projectId, string folderId, string type,
            long? pageSize = default, string permission = default, IDictionary<string, string> parameters = default,
            CancellationToken cancellationToken = default)
        {
            var folderItems = new List<FolderItem>();
            var hasMore = false;
            var cursor = "0";
            // The first request starts before the loop so the do-while can await it at the top;
            // each later request starts at the end of the pass that read the previous cursor.
            var request = GetFolderItemPage(projectId, folderId, type, cursor, pageSize, permission, parameters, cancellationToken);

            do
            {
                var response = await request.ConfigureAwait(false);
                if (response != null)
                {
                    folderItems.AddRange(response.FolderItems);
                    cursor = response.Cursor;
                    // A 204 page has a null Cursor, which adds its empty array and then ends the
                    // loop.
                    hasMore = !string.IsNullOrEmpty(response.Cursor);
                }

                if (hasMore)
                {
                    request = GetFolderItemPage(projectId, folderId, type, cursor, pageSize, permission, parameters, cancellationToken);
                }
            }
            while (hasMore);

            return folderItems;
        }

        /// <summary>
        /// The four listings share the same ids, parameters and token and are merged in a fixed
        /// order: full-access folders, read folders, full-access files, then read files.
        /// </summary>
        private FolderItem[] GetStructure(string projectId, string folderId,
            IDictionary<string, string> parameters = default, CancellationToken cancellationToken = default)
        {
            var folderItems = new List<FolderItem>();

            // add all folders with FULL_ACCESS
            var fullAccessFolders = GetFolderItems(projectId, folderId, EntityType.Folder,
                permission: AccessLevel.Full, parameters: parameters, cancellationToken: cancellationToken);

            // add all folders with READ
            var readFolders = GetFolderItems(projectId, folderId, EntityType.Folder,
                permission: AccessLevel.Read, parameters: parameters, cancellationToken: cancellationToken);

            // add all files with FULL_ACCESS
            var fullAccessFiles = GetFolderItems(projectId, folderId, EntityType.File,
                permission: AccessLevel.Full, parameters: parameters, cancellationToken: cancellationToken);

            // add all files with READ
            var readFiles = GetFolderItems(projectId, folderId, EntityType.File,
                permission: AccessLevel.Read, parameters: parameters, cancellationToken: cancellationToken);

            // Blocks the calling thread until all four finish, and a failure in any listing
            // surfaces here as an AggregateException. The awaits inside use ConfigureAwait(false),
            // so their continuations do not need the blocked thread's context.
            Task.WaitAll(fullAccessFolders, readFolders, fullAccessFiles, readFiles);
            folderItems.AddRange(fullAccessFolders.Result);
            folderItems.AddRange(readFolders.Result);
            folderItems.AddRange(fullAccessFiles.Result);
            folderItems.AddRange(readFiles.Result);

            return folderItems.ToArray();
        }

        /// <summary>
        /// Builds one page request: the project path with an optional folder segment, then
        /// pageSize, cursor and the filter parameters as query strings. It returns the parsed items
        /// and the X-Cursor header.
        /// </summary>
        private async Task<FolderItemsResponse> GetFolderItemPage(string projectId, string folderId, string type,
            string cursor, long? pageSize = default, string permission = default,
            IDictionary<string, string> parameters = default,
            CancellationToken cancellationToken = default)
        {
            var baseUri = new Uri(this.Config.DetermineServiceURI(), ProjectsPath);
            // For example, project p1 gives .../projects/p1, and folder f2 adds /folders/f2.
            var path = $"{string.Format(CultureInfo.InvariantCulture, "{0}/{1}", baseUri, projectId)}";
            if (!string.IsNullOrEmpty(folderId))
            {
                path += $"/folders/{folderId}";
            }

            // Works on a copy because objectType and permission are added per request, while the
            // caller's dictionary is reused for every page and all four listings.
            if (parameters == null)
            {
                parameters = new Dictionary<string, string>();
            }
            else
            {
                parameters = new Dictionary<string, string>(parameters);
            }

            // Dictionary.Add throws if the caller's parameters already hold objectType, or
            // permission when one is given, so callers cannot pass those keys.
            parameters.Add("objectType", type);
            if (!string.IsNullOrEmpty(permission))
            {
                parameters.Add("permission", permission);
            }

            if (pageSize != null)
            {
                var pageSizeQuery = string.Format(CultureInfo.InvariantCulture, "pageSize={0}", pageSize);
                path = path.AppendQuery(pageSizeQuery);
            }

            // The cursor is always sent, with "0" on the first page.
            var cursorQuery = string.Format(CultureInfo.InvariantCulture, "cursor={0}", cursor);
            path = path.AppendQuery(cursorQuery);

            var keyValuePairQuery = UriUtils.GetQueryString(parameters);
            path = path.AppendQuery(keyValuePairQuery);

            using (var response = await this.httpClient.CreateRequest(HttpMethod.Get, new Uri(path))
                .SendAsync(cancellationToken).ConfigureAwait(false))
            {
                var result = new FolderItemsResponse();

                // A 204 keeps the empty array and null cursor, which ends paging in
                // GetFolderItems.
                if (response.StatusCode != HttpStatusCode.NoContent)
                {
                    result.FolderItems = await response.Content.ReadAsAsync<FolderItem[]>(cancellationToken).ConfigureAwait(false);
                    if (response.Headers.Contains(Cursor))
                    {
                        result.Cursor = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(response.Headers.GetValues(Cursor).FirstOrDefault());
                    }
                }

                return result;
            }
        }
    }
}
