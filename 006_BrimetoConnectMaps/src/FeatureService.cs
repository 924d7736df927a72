using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using BrimetoCloud.Authentication;
using FenraLor.Features.API;
using FenraLor.Features.SDK;

namespace Brimeto.Connect.Maps
{
    /// <summary>
    /// Provides feature-related services for Brimeto Connect, including project retrieval, 
    /// feature query, patching, and deletion operations.
    /// </summary>
    public class FeatureService : IFeatureService
    {
        #region Members

        // Provides the base URI for 
        // Brimeto Connect feature service requests. 
        // Initialized with environment and region information.
        private readonly DefaultBaseUriProvider defaultBaseUriProvider = new DefaultBaseUriProvider("PROD", "northAmerica");

        // Holds the current feature service client instance. 
        // Used to interact with 
        // the Brimeto Connect Features API.
        private FenraLor.Features.SDK.Client client;

        // Holds the authentication handler instance. 
        // Used to retrieve valid access tokens 
        // for API requests via the dependency injection manager.
        private readonly IAuthenticationHandler authHandler;

        // Stores the current user's tenant projects 
        // as a ProjectsResponse object.
        private ProjectsResponse tenantProjects;

        /// <summary>
        /// Gets or sets the current user's tenant projects.
        /// </summary>
        public ProjectsResponse TenantProjects
        {
            get => tenantProjects;
            private set => tenantProjects = value;
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FeatureService"/> class,
        /// and retrieves the authentication handler from the dependency injection manager.
        /// </summary>
        public FeatureService()
        {
            authHandler = DependencyManager.Get<IAuthenticationHandler>();
        }

        /// <summary>
        /// Asynchronously retrieves all projects for the current tenant 
        /// and stores them in the <see cref="TenantProjects"/> property.
        /// </summary>
        /// <returns>The <see cref="ProjectsResponse"/> containing tenant projects.</returns>
        public async Task<ProjectsResponse> GetProjects()
        {
            // The client must already have been created by InitService; the result is also cached
            // in TenantProjects.
            TenantProjects = await client.Projects.ListAsync();
            return TenantProjects;
        }

        private async Task<Boolean> InitService(String featureServiceUrl)
        {
            String token = await authHandler.GetAccessToken();

            // The token is fixed when the client is created, so a later token needs a new client.
            var tokenProvider = new FixedTokenProvider(token);

            // A null or empty URL falls back to the shared default provider.
            if (!String.IsNullOrEmpty(featureServiceUrl))
            {
                client = new FenraLor.Features.SDK.Client(tokenProvider, new DefaultBaseUriProvider(new Uri(featureServiceUrl)));
            }
            else
            {
                client = new FenraLor.Features.SDK.Client(tokenProvider, defaultBaseUriProvider);
            }

            // The client is built even without a token; the result only reports whether a
            // non-empty token was obtained.
            return !String.IsNullOrEmpty(token);
        }

        /// <summary>
        /// Creates the feature service client for the given base URL with the current access token.
        /// </summary>
        /// <param name="baseUrl">The feature service URL; null or empty uses the default one.</param>
        /// <returns>True if an access token was obtained.</returns>
        public async Task<bool> Login(string baseUrl)
        {
            return await InitService(baseUrl);
        }

        /// <summary>
        /// Drops the client and the cached tenant projects.
        /// </summary>
        public async Task<bool> Logout()
        {
            client = null;
            TenantProjects = null;
            return true;
        }

        /// <summary>
        /// Asynchronously retrieves the features of a project matching a raw filter string.
        /// </summary>
        /// <param name="projectId">The unique identifier of the project.</param>
        /// <param name="filter">(Optional)The filter expression; empty for all features.</param>
        /// <returns>The <see cref="FeatureCollectionResponse"/>.</returns>
        public async Task<FeatureCollectionResponse> GetFeatures(string projectId, string filter = "")
        {
            return await client.Features.GetAsync(projectId, filter);
        }

        /// <summary>
        /// Asynchronously retrieves one page of features for a specified project.
        /// </summary>
        /// <param name="projectId">The unique identifier of the project.</param>
        /// <param name="filter">The query filter to apply.</param>
        /// <param name="pageStart">(Optional)The offset of the first feature.</param>
        /// <param name="pageSize">(Optional)The number of features per request.</param>
        /// <param name="coordinateType">(Optional)The coordinate type. Default is Global.</param>
        /// <returns>The <see cref="FeatureCollectionResponse"/>.</returns>
        public async Task<FeatureCollectionResponse> GetFeatures(string projectId, Query filter, int? pageStart = null, int? pageSize = null, CoordinateType coordinateType = CoordinateType.Global)
        {
            return await client.Features.GetAsync(projectId, filter.Filter, coordinateType, pageStart, pageSize);
        }

        /// <summary>
        /// Asynchronously retrieves all features for a specified project, with optional filter and paging.
        /// </summary>
        /// <param name="projectId">The unique identifier of the project.</param>
        /// <param name="filter">(Optional)The query filter to apply.</param>
        /// <param name="pageSize">(Optional)The page size (number of features per request). Default is 1000.</param>
        /// <param name="coordinateType">(Optional)The coordinate type. Default is Global.</param>
        /// <returns>The combined <see cref="FeatureCollectionResponse"/> with all retrieved features.</returns>
        public async Task<FeatureCollectionResponse> GetAllFeatures(string projectId, Query filter, int pageSize = 1000, CoordinateType coordinateType = CoordinateType.Global)
        {
            var start = 0;
            // The first page always starts at offset 0. The filter argument is dereferenced, so it
            // must not be null.
            FeatureCollectionResponse result = await client.Features.GetAsync(projectId, filter.Filter, coordinateType, start, pageSize);

            // Without a feature collection there is nothing to page through, so the first response
            // is returned unchanged.
            if (result.FeatureCollection == null)
            {
                return result;
            }

            while (true)
            {
                var total = result.FeatureCollection.Total;
                // Another page is requested while the reported total exceeds the current offset
                // plus the page size the server reported. For example, with total 2500 and
                // pageSize 1000, the offsets are 0, 1000 and 2000. At 2000, 2000 + 1000 is not
                // below 2500, so three requests are made in all.
                var shouldGetNextPage = total > start + result.FeatureCollection.PageSize;

                if (!shouldGetNextPage)
                {
                    break;
                }

                // The offset advances by the requested page size, not by the size the server
                // reported.
                start += pageSize;

                var pageResult = await client.Features.GetAsync(projectId, filter.Filter, coordinateType, start, pageSize);

                // Later pages are appended to the first response, so the returned object keeps the
                // first page's metadata and lists features in request order.
                result.FeatureCollection.Features.AddRange(pageResult.FeatureCollection.Features);

                foreach (var item in pageResult.FeatureCollection.ETags)
                {
                    // ETags from every page are merged into the first page's map. A key already
                    // present there takes the later page's value.
                    result.FeatureCollection.ETags[item.Key] = item.Value;
                }
            }

            return result;
        }

        /// <summary>
        /// Asynchronously adds the features in the specified feature collection.
        /// </summary>
        /// <param name="projectId">The unique identifier of the project.</param>
        /// <param name="featureCollection">The feature collection containing the new features (GeoJSON format).</param>
        /// <returns>The <see cref="FeatureCollectionResponse"/>.</returns>
        public async Task<FeatureCollectionResponse> Post(string projectId, FeatureCollection featureCollection)
        {
            var result = await client.Features.SaveAsync(projectId, featureCollection, false, false, false, false);

            return result;
        }

        /// <summary>
        /// Asynchronously saves all features in the specified feature collection.
        /// </summary>
        /// <param name="projectId">The unique identifier of the project.</param>
        /// <param name="featureCollection">The feature collection containing the features (GeoJSON format).</param>
        /// <returns>The updated <see cref="FeatureCollectionResponse"/>.</returns>
        public async Task<FeatureCollectionResponse> Patch(string projectId, FeatureCollection featureCollection)
        {
            // The positional flags are passed as given to SaveAsync for every feature in the
            // collection.
            var result = await client.Features.SaveAsync(projectId, featureCollection, false, true, false, false);

            return result;
        }

        /// <summary>
        /// Asynchronously deletes all features in the specified feature collection.
        /// </summary>
        /// <param name="projectId">The unique identifier of the project.</param>
        /// <param name="featureCollection">The feature collection containing the features (GeoJSON format).</param>
        /// <returns>The <see cref="HttpStatusCodeResponse"/> indicating the result of the delete operation.</returns>
        public async Task<HttpStatusCodeResponse> Delete(string projectId, FeatureCollection featureCollection)
        {
            HttpStatusCodeResponse result = null;

            // The whole collection is sent in one delete request, and the status response is
            // returned as received.
            result = await client.Features.DeleteAsync(projectId, featureCollection, false);

            return result;
        }
    }
}
