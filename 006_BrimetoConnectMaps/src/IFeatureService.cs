/*
 * Declares a feature service client that logs in against a base URL and lists projects. It reads a
 * project's features either by a text filter or by a Query with optional paging and coordinate
 * choice. It also posts, patches or deletes whole feature collections within a project.
 */
using System.Threading.Tasks;

using FenraLor.Features.API;
using FenraLor.Features.SDK;


namespace Brimeto.Connect.Maps
{
    public interface IFeatureService
    {
        ProjectsResponse TenantProjects { get; }
        Task<bool> Login(string baseUrl);
        Task<bool> Logout();

        Task<ProjectsResponse> GetProjects();
        Task<FeatureCollectionResponse> GetFeatures(string projectId, string filter = "");
        /// <summary>
        /// Null pageStart and pageSize leave paging to the service. Coordinates default to
        /// Global (EPSG:4326 latitude and longitude).
        /// </summary>
        Task<FeatureCollectionResponse> GetFeatures(
            string projectId,
            Query filter,
            int? pageStart = null,
            int? pageSize = null,
            CoordinateType coordinateType = CoordinateType.Global);
        /// <summary>
        /// Takes no page start, only a page size that defaults to 1000, and uses the same Global
        /// coordinate default as GetFeatures.
        /// </summary>
        Task<FeatureCollectionResponse> GetAllFeatures(string projectId, Query filter, int pageSize = 1000, CoordinateType coordinateType = CoordinateType.Global);

        Task<FeatureCollectionResponse> Post(string projectId, FeatureCollection featureCollection);
        Task<FeatureCollectionResponse> Patch(string projectId, FeatureCollection featureCollection);
        /// <summary>
        /// Delete answers with an HttpStatusCodeResponse, not with the FeatureCollectionResponse
        /// that Post and Patch return.
        /// </summary>
        Task<HttpStatusCodeResponse> Delete(string projectId, FeatureCollection featureCollection);
    }
}
