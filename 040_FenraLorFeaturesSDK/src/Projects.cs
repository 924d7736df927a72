/*
 * Lists, reads, creates and removes projects through one RESTHttpClient. Each reply's payload and
 * status code are turned into a ProjectResponse or ProjectsResponse, except for removal, which
 * reduces the status to a bool.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using BrimetoCloud;
using BrimetoCloud.Authentication;
using FenraLor.Features.API;

namespace FenraLor.Features.SDK
{
    /// <summary>
    /// Implementation of <see cref="IProjects"/> API reference.
    /// </summary>
    internal class Projects : IProjects
    {
        /// <summary>
        /// Built from the token provider and the provider's BaseUri, or supplied through the second
        /// constructor.
        /// </summary>
        private readonly RESTHttpClient apiClient;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tokenProvider">The bearer token provider callback to retrieve an Authorization token.</param>
        /// <param name="uriProvider">The DataX Features API endpoint provider callback.</param>
        public Projects(ITokenProvider tokenProvider, IBaseUriProvider uriProvider)
        {
            apiClient = new RESTHttpClient(tokenProvider, uriProvider.BaseUri);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="apiClient">The Features client for all REST API calls.</param>
        public Projects(RESTHttpClient apiClient)
        {
            this.apiClient = apiClient;
        }

        /// <inheritdoc />
        public async Task<ProjectsResponse> ListAsync(string nameLike = null)
        {
            // nameLike is URL-encoded; null or empty sends projects/ with no query.
            var query = string.IsNullOrEmpty(nameLike) ? string.Empty : "?nameLike=" + WebUtility.UrlEncode(nameLike);

            var projectResponse = await apiClient.GetItem<Project[]>(new Uri($"projects/{query}", UriKind.Relative));
            return new ProjectsResponse { Projects = projectResponse.Item1, HttpStatusCode = projectResponse.Item2 };
        }


        /// <inheritdoc />
        public async Task<ProjectResponse> GetAsync(string projectId)
        {
            // projectId is placed in the path as given, without URL-encoding.
            var projectResponse = await apiClient.GetItem<Project>(new Uri($"projects/{projectId}", UriKind.Relative));
            return new ProjectResponse { Project = projectResponse.Item1, HttpStatusCode = projectResponse.Item2 };
        }

        /// <inheritdoc />
        public async Task<ProjectResponse> AddAsync(string projectId)
        {
            // The id goes into the query string unencoded, and a bool false is posted as the body;
            // the Project payload comes back in Item1.
            var projectResponse = await apiClient.PostItem<bool, Project>(new Uri($"projects?projectId={projectId}", UriKind.Relative), false);
            return new ProjectResponse { Project = projectResponse.Item1, HttpStatusCode = projectResponse.Item2 };
        }

        /// <inheritdoc />
        public async Task<bool> RemoveAsync(string projectId)
        {
            // Only an exact 200 OK returns true. Any other status, including 204 No Content,
            // returns false, and the code itself is discarded.
            var response = await apiClient.DeleteItem(new Uri($"projects/{projectId}", UriKind.Relative));
            return response == System.Net.HttpStatusCode.OK;
        }
    }
}
