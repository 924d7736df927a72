/*
 * Talks to the Connect core service over JSON HTTP. Every call goes through SendAsync. SendAsync
 * resolves a relative path against the configured base URI, serialises any body, throws
 * ApiRequestException on a non-success status and deserialises the reply. CurrentUser is filled
 * only by InitializeBrimetoConnectUserAsync, and IsTokenValid depends on it. Project-level calls
 * are delegated to ProjectClient instances that share this client's HTTP client and base URI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client.Common;
using Brimeto.Connect.Client.Common.Http;
using Brimeto.Connect.Client.Exceptions;
using Brimeto.Connect.Client.Models;
using Newtonsoft.Json;

namespace Brimeto.Connect.Client
{
    /// <summary>
    /// Configuration of the Connect core service (projects, regions, licences, users).
    /// </summary>
    public class BrimetoConnectClientConfig : ClientConfig
    {
    }

    /// <summary>
    /// Client of the Connect core service, over the Connect HTTP client.
    /// </summary>
    public class BrimetoConnectClient : IClient
    {
        readonly BrimetoConnectHttpClient http;
        readonly Uri baseUri;

        public BrimetoConnectClient(BrimetoConnectClientConfig config, ICredentialsProvider credentialsProvider)
        {
            Config = config;
            baseUri = config.DetermineServiceURI();
            http = BrimetoConnectHttpClient.Create(config, credentialsProvider);
        }

        public IClientConfig Config { get; }

        public User CurrentUser { get; private set; }

        internal BrimetoConnectHttpClient Http => http;

        internal Uri Resolve(string relative)
        {
            // Uri(root, relative) replaces the last path segment when there is no trailing slash.
            // A base ".../api" with "projects" would give ".../projects", but with the slash added
            // it gives ".../api/projects".
            var root = baseUri.AbsoluteUri.EndsWith("/") ? baseUri : new Uri(baseUri.AbsoluteUri + "/");
            return new Uri(root, relative);
        }

        internal async Task<T> SendAsync<T>(HttpMethod method, string relative, object body, CancellationToken cancellationToken)
        {
            var request = http.CreateRequest(method, Resolve(relative), null);
            if (body != null)
            {
                // The body is serialised with Newtonsoft defaults and sent as UTF-8 JSON. A null
                // body sends no content.
                request.WithContent(new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"));
            }
            using (var response = await request.SendAsync(cancellationToken).ConfigureAwait(false))
            {
                var text = response.Content == null ? null : await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    // The exception carries the status code and the raw response text, which may
                    // be null.
                    throw new ApiRequestException(response.StatusCode, text);
                }
                // An empty reply yields default(T), which is null for reference types. This is
                // what lets a DELETE with no body complete without error.
                return string.IsNullOrEmpty(text) ? default(T) : JsonConvert.DeserializeObject<T>(text);
            }
        }

        /// <summary>
        /// This only checks that the user lookup succeeded in this process. It makes no call to the
        /// service.
        /// </summary>
        public bool IsTokenValid()
        {
            return CurrentUser != null;
        }

        /// <summary>
        /// Reads the signed-in user.
        /// </summary>
        public async Task InitializeBrimetoConnectUserAsync(CancellationToken cancellationToken)
        {
            // This must run before IsTokenValid can return true. An empty reply leaves CurrentUser
            // null.
            CurrentUser = await SendAsync<User>(HttpMethod.Get, "users/me", null, cancellationToken);
        }

        public async Task<IQueryResult<Project>> GetProjectsAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            // A null list in the reply becomes an empty result rather than null.
            return new QueryResult<Project>(await SendAsync<List<Project>>(HttpMethod.Get, "projects", null, cancellationToken));
        }

        /// <summary>
        /// The projects the signed-in user belongs to; a filter, when given, is passed as the query.
        /// </summary>
        public async Task<IQueryResult<Project>> GetMyProjects(string filter, CancellationToken cancellationToken)
        {
            // The filter is escaped, so "a b" is sent as "a%20b".
            var relative = string.IsNullOrEmpty(filter) ? "projects/me" : "projects/me?filter=" + Uri.EscapeDataString(filter);
            return new QueryResult<Project>(await SendAsync<List<Project>>(HttpMethod.Get, relative, null, cancellationToken));
        }

        public async Task<Project> CreateProjectAsync(Project project, CancellationToken cancellationToken = default(CancellationToken))
        {
            // It returns the project as the service sends it back, not the object that was passed
            // in.
            return await SendAsync<Project>(HttpMethod.Post, "projects", project, cancellationToken);
        }

        public async Task<IQueryResult<License>> GetLicensesAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return new QueryResult<License>(await SendAsync<List<License>>(HttpMethod.Get, "licenses", null, cancellationToken));
        }

        public async Task<IQueryResult<Region>> GetRegionsAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return new QueryResult<Region>(await SendAsync<List<Region>>(HttpMethod.Get, "regions", null, cancellationToken));
        }

        /// <summary>
        /// The service configuration: the regions the service is offered in.
        /// </summary>
        public Task<IQueryResult<Region>> ReadConfigurationAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            return GetRegionsAsync(cancellationToken);
        }

        public Task<IProjectClient> GetProjectClientAsync(Project project, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (project == null)
            {
                throw new ArgumentNullException(nameof(project));
            }
            // No request is made here. The project client reuses this client for all its calls.
            return Task.FromResult<IProjectClient>(new ProjectClient(this, project));
        }
    }

    public static class BrimetoConnectClientExtensions
    {
        public static Task<IProjectClient> GetProjectClientAsync(BrimetoConnectClient client, Project project, CancellationToken cancellationToken)
        {
            // It forwards to the instance method unchanged.
            return client.GetProjectClientAsync(project, cancellationToken);
        }
    }
}
