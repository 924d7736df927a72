using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client.Exceptions;
using Brimeto.Connect.Client.Models;

namespace Brimeto.Connect.Client
{
    /// <summary>
    /// Client of one project's files and todos.
    /// </summary>
    public interface IProjectClient
    {
        Project Project { get; }

        IFilesClient Files { get; }

        ITodosClient Todos { get; }

        IUsersClient Users { get; }
    }

    public interface IFilesClient
    {
        Task<IQueryResult<FileEntry>> ListAsync(CancellationToken cancellationToken = default(CancellationToken));

        Task<FileEntry> CreateFolderAsync(string parentIdentifier, string name, CancellationToken cancellationToken);

        Task<FileEntry> UploadAsync(string parentIdentifier, string name, Stream content, CancellationToken cancellationToken = default(CancellationToken));

        Task<Stream> DownloadAsync(string identifier, CancellationToken cancellationToken = default(CancellationToken));

        Task DeleteAsync(string identifier, CancellationToken cancellationToken = default(CancellationToken));
    }

    public interface ITodosClient
    {
        Task<IQueryResult<TodoEntry>> ListAsync(CancellationToken cancellationToken = default(CancellationToken));

        Task<TodoEntry> SaveAsync(TodoEntry todo, CancellationToken cancellationToken = default(CancellationToken));
    }

    /// <summary>
    /// The users that are members of the project.
    /// </summary>
    public interface IUsersClient
    {
        Task<IQueryResult<User>> ListAsync(CancellationToken cancellationToken = default(CancellationToken));
    }

    internal class ProjectClient : IProjectClient, IFilesClient, ITodosClient, IUsersClient
    {
        readonly BrimetoConnectClient client;

        public ProjectClient(BrimetoConnectClient client, Project project)
        {
            this.client = client;
            Project = project;
        }

        public Project Project { get; }

        public IFilesClient Files => this;

        public ITodosClient Todos => this;

        public IUsersClient Users => this;

        /// <summary>
        /// A project identifier "p 1" gives "projects/p%201/". A null identifier gives
        /// "projects//".
        /// </summary>
        string Root => "projects/" + Uri.EscapeDataString(Project.Identifier ?? string.Empty) + "/";

        async Task<IQueryResult<FileEntry>> IFilesClient.ListAsync(CancellationToken cancellationToken)
        {
            return new QueryResult<FileEntry>(await client.SendAsync<List<FileEntry>>(HttpMethod.Get, Root + "files", null, cancellationToken));
        }

        public Task<FileEntry> CreateFolderAsync(string parentIdentifier, string name, CancellationToken cancellationToken)
        {
            // A folder is created by posting a FileEntry with IsFolder set and its parent and name
            // filled in.
            return client.SendAsync<FileEntry>(HttpMethod.Post, Root + "folders", new FileEntry { ParentIdentifier = parentIdentifier, Name = name, IsFolder = true }, cancellationToken);
        }

        public async Task<FileEntry> UploadAsync(string parentIdentifier, string name, Stream content, CancellationToken cancellationToken)
        {
            // A null parent is sent as an empty value. A null name makes Uri.EscapeDataString
            // throw ArgumentNullException before any request is sent.
            var relative = Root + "files?parent=" + Uri.EscapeDataString(parentIdentifier ?? string.Empty) + "&name=" + Uri.EscapeDataString(name);
            var request = client.Http.CreateBinaryRequest(HttpMethod.Post, client.Resolve(relative), null).WithContent(new StreamContent(content));
            using (var response = await request.SendAsync(cancellationToken).ConfigureAwait(false))
            {
                // Unlike SendAsync, this path reads the content without a null check, and an empty
                // success reply deserialises to null.
                var text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    throw new ApiRequestException(response.StatusCode, text);
                }
                return Newtonsoft.Json.JsonConvert.DeserializeObject<FileEntry>(text);
            }
        }

        public async Task<Stream> DownloadAsync(string identifier, CancellationToken cancellationToken)
        {
            var request = client.Http.CreateBinaryRequest(HttpMethod.Get, client.Resolve(Root + "files/" + Uri.EscapeDataString(identifier) + "/content"), null);
            // The response is not disposed here because the returned stream reads from it. The
            // caller owns the stream.
            var response = await request.SendAsync(cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                // The error text is the file identifier, not the response body.
                throw new ApiRequestException(response.StatusCode, identifier);
            }
            return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
        }

        public Task DeleteAsync(string identifier, CancellationToken cancellationToken)
        {
            // The type is object because only success matters. An empty reply gives null.
            return client.SendAsync<object>(HttpMethod.Delete, Root + "files/" + Uri.EscapeDataString(identifier), null, cancellationToken);
        }

        async Task<IQueryResult<TodoEntry>> ITodosClient.ListAsync(CancellationToken cancellationToken)
        {
            return new QueryResult<TodoEntry>(await client.SendAsync<List<TodoEntry>>(HttpMethod.Get, Root + "todos", null, cancellationToken));
        }

        async Task<IQueryResult<User>> IUsersClient.ListAsync(CancellationToken cancellationToken)
        {
            return new QueryResult<User>(await client.SendAsync<List<User>>(HttpMethod.Get, Root + "users", null, cancellationToken));
        }

        public Task<TodoEntry> SaveAsync(TodoEntry todo, CancellationToken cancellationToken)
        {
            return client.SendAsync<TodoEntry>(HttpMethod.Post, Root + "todos", todo, cancellationToken);
        }
    }
}
