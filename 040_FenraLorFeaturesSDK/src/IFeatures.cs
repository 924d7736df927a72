using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FenraLor.Features.API;

namespace FenraLor.Features.SDK
{
    /// <summary>
    /// A service that manages all the features for a given project.
    /// </summary>
    public interface IFeatures
    {
        /// <summary>
        /// Get features by filtering, the filters are built on the mapping between the API and the RCS.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="filter">A filter expression that may contain logical operators like AND, OR, comparison operators like > or =, and other functions allowed in a filter.</param>
        /// <param name="coordinateType">Identifies how to return coordinates relative to an underlying coordinate system. LocalGrid means the underlying coordinate system should be used. WGS84 will convert a coordinate system to WGS84 coordinates.</param>
        /// <param name="pageStart">Specified the number of Features to skip to start returning features. Should only be used together with pageSize=x to create a paging mechanism. Use Aggregations to understand how many total features would be returned to implement a good paging mechanism.</param>
        /// <param name="pageSize">Specified the number of Features to return. Should only be used together with pageStart=x to create a paging mechanism.</param>
        /// <param name="includeSchema">Ingnored.</param>
        /// <returns>An awaitable Task that represents the HTTP Response.</returns>
        Task<FeatureCollectionResponse> GetAsync(string projectId, string filter, CoordinateType coordinateType = CoordinateType.Local, int? pageStart = null, int? pageSize = null, bool? includeSchema = null);

        /// <summary>
        /// <para>Get features based on a filter expression. To construct a filter expression, use the factory methods on the <see cref="Clause"/> class.</para>
        /// <para>Use this method if you need to
        /// support advanced queries that include aliases, paging, fields, sort, and other include/exclude features.
        /// </para>
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="clauses">A collection of filter clauses for advanced searches similar to using the <see cref="Clause.And(FenraLor.Features.API.Clause[])"/>.</param>
        /// <param name="coordinateType">Identifies how to return coordinates relative to an underlying coordinate system. LocalGrid means the underlying coordinate system should be used. WGS84 will convert a coordinate system to WGS84 coordinates.</param>
        /// <param name="pageStart">Specified the number of Features to skip to start returning features. Should only be used together with pageSize=x to create a paging mechanism. Use Aggregations to understand how many total features would be returned to implement a good paging mechanism.</param>
        /// <param name="pageSize">Specified the number of Features to return. Should only be used together with pageStart=x to create a paging mechanism.</param>
        /// <param name="includeSchema">Ingnored.</param>
        /// <param name="sortBy">A field to sort the returned collection on.</param>
        /// <param name="fields">One or more fields requested from a Feature. Does not have any effect on geometry.</param>
        /// <returns>An awaitable Task that represents the HTTP Response.</returns>
        Task<FeatureCollectionResponse> GetAsync(string projectId, Clause[] clauses, CoordinateType coordinateType = CoordinateType.Local, int? pageStart = null, int? pageSize = null, bool? includeSchema = null, SortBy sortBy = null, IEnumerable<string> fields = null);

        /// <summary>
        /// This style of query allows you execute complate complex searches.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="query">A query object that give precise control over how returned results are presented.</param>
        /// <returns>An awaitable Task that represents the HTTP Response.</returns>
        Task<FeatureCollectionResponse> GetAsync(string projectId, Query query);

        /// <summary>
        /// Gets a specific feature from the RCS.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="id">The unique identifier for the specific occurrence of the Feature in the RCS.</param>
        /// <param name="coordinateType">Identifies how to return coordinates relative to an underlying coordinate system. LocalGrid means the underlying coordinate system should be used. WGS84 will convert a coordinate system to WGS84 coordinates.</param>
        /// <param name="includeSchema">Ingnored.</param>
        /// <returns>An awaitable Task that represents the HTTP Response.</returns>
        Task<FeatureCollectionResponse> GetAsync(string projectId, Guid id, CoordinateType coordinateType = CoordinateType.Local, bool? includeSchema = null);

        /// <summary>
        /// Performs query and returns a page of query results via an identifier.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="query">A query object that provides comprehensive options for creating a query.</param>
        /// <param name="scrollId">The unique identifier of a previously requested 'scroll'. Can be null for the first scroll query.</param>
        /// <returns>An awaitable Task that represents the HTTP Response.</returns>
        /// <remarks>You must fill out the PageSize of the query to specify how many rows you want returned in a page of results.
        /// If you have more page of results to get you will be given a value in the scroll property on the Feature collection returned from this call.</remarks>
        /// <example>
        /// var response = await client.Features.GetScrollAsync(projectID, new Query() { Selection = new GeospatialExpression(new RangeClause("cellular", 1, 1)), Options = new QueryOptions() { PageSize = 10 } }, null);
        /// </example>
        Task<FeatureCollectionResponse> GetScrollAsync(string projectId, Query query, Guid? scrollId);

        /// <summary>
        /// Saves a list of features in a FeatureCollection to the RCS.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="featureCollection">A list of features to add or replace in the project.</param>
        /// <param name="echo">If true, features returned in the response will include updated version information for Features. Otherwise no Features will be returned.</param>
        /// <param name="patch">If true, the incremental changes made are saved.</param>
        /// <param name="ignoreConflicts">If true, any version conflicts are ignored and saved regardless.</param>
        /// <param name="fireAndForget">If true, don't wait for the Features to be stored in the database before returning. Useful for very large saves that may take a long time and could cause HTTP timeouts.</param>
        /// <returns>An awaitable Task that represents the HTTP Response.</returns>
        Task<FeatureCollectionResponse> SaveAsync(string projectId, FeatureCollection featureCollection, bool? echo = false, bool? patch = false, bool? ignoreConflicts = false, bool? fireAndForget = false);

        /// <summary>
        /// <para>Saves a GeoJSON blob to a project, all properties not in the spec are saved as feature metadata.</para>
        /// <para>This method will save to an existing Feature based on the globalID.</para>
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="geoJSON">A string of GeoJSON text, possibly exported from another project or system.</param>
        /// <param name="echo">If true, features returned in the response will include updated version information for Features. Otherwise no Features will be returned.</param>
        /// <param name="patch">If true, the incremental changes made are saved.</param>
        /// <param name="ignoreConflicts">If true, any version conflicts are ignored and saved regardless.</param>
        /// <param name="fireAndForget">If true, don't wait for the Features to be stored in the database before returning. Useful for very large saves that may take a long time and could cause HTTP timeouts.</param>
        /// <returns>An awaitable Task that represents the HTTP Response.</returns>
        /// <example>
        /// <code>
        /// var reusableProject = await client.Projects.GetAsync("your-project-id");
        /// var response = await client.Features.SaveAsync(reusableProject.ProjectDetails.ProjectId, "{\"type\": \"Feature\",\"geometry\": {\"type\": \"Point\",\"coordinates\": [102.0, 0.0]},\"properties\": {\"name\": \"test01\",\"dataSource\": \"GeoJSON\"}}", echo: true);
        /// Debug.Assert(response.HttpStatusCode == HttpStatusCode.OK);
        /// </code>
        /// </example>
        Task<FeatureCollectionResponse> SaveAsync(string projectId, string geoJSON, bool? echo = false, bool? patch = false, bool? ignoreConflicts = false, bool? fireAndForget = false);

        /// <summary>
        /// <para>Import a GeoJSON blob to a project, all properties not in the spec are saved as feature metadata.</para>
        /// <para>This methods always save a new Feature.</para>
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="geojsonFilePath">A string of GeoJSON text, possibly exported from another project or system.</param>
        /// <param name="echo">If true, features returned in the response will include updated version information for Features. Otherwise no Features will be returned.</param>
        /// <returns>An awaitable Task that represents the HTTP Response.</returns>
        /// <example>
        /// <code>
        /// var reusableProject = await client.Projects.GetAsync("your-project-id");
        /// var response = await client.Features.ImportAsync(reusableProject.ProjectDetails.ProjectId, @"fileName.json", echo: true);
        /// Debug.Assert(response.HttpStatusCode == HttpStatusCode.OK);
        /// </code>
        /// </example>
        Task<FeatureCollectionResponse> ImportAsync(string projectId, string geojsonFilePath, bool? echo = false);

        /// <summary>
        /// Delete features from the RCS using a FeatureCollection as input. Allows for the RCS to soft or permanetly delete.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="featureCollection">A list of features that should be deleted.</param>
        /// <param name="permanentDelete">If true, permanently removes features from the RCS, otherwise adds them to the 'trash' so they can be recovered in the future.</param>
        /// <returns>An HttpStatusCode representing the result of calling this method.</returns>
        Task<HttpStatusCodeResponse> DeleteAsync(string projectId, FeatureCollection featureCollection, bool permanentDelete = false);

        /// <summary>
        /// Delete features from the RCS using an id as input.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="id">The GlobalID of the feature that should be deleted.</param>
        /// <returns>An HttpStatusCode representing the result of calling this method.</returns>
        Task<HttpStatusCodeResponse> DeleteAsync(string projectId, Guid id);

        /// <summary>
        /// Update the data set level metadata with the filter and keep all Feature to Feature relationships.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="filter">Advanced search filter.</param>
        /// <param name="newOrChangedMetadata">Add or modifies these metadata items and leaves all other metadata un-touched.</param>
        /// <returns>An HttpStatusCode representing the result of calling this method.</returns>
        /// <remarks>Use UpdateMetadata and DeleteMetadata to change metadata. Use the Save command to overwrite everything for a Feature including all metadata.</remarks>
        Task<HttpStatusCodeResponse> UpdateMetadata(string projectId, Clause[] filter, IDictionary<string, object> newOrChangedMetadata);

        /// <summary>
        /// Delete any metadata that matched the propertyName argument.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="filter">Advanced search filter.</param>
        /// <param name="propertyName">The name of the property to delete.</param>
        /// <returns>An HttpStatusCode representing the result of calling this method.</returns>
        /// <remarks>Use UpdateMetadata and DeleteMetadata to change metadata. Use the Save command to overwrite everything for a Feature including all metadata.</remarks>
        Task<HttpStatusCodeResponse> DeleteMetadata(string projectId, Clause[] filter, string propertyName);

        /// <summary>
        /// Adds the tag to the query result in a batch.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="filter">Advanced search filter.</param>
        /// <param name="tag">The tag to add.</param>
        /// <returns>An HttpStatusCode representing the result of calling this method.</returns>
        Task<HttpStatusCodeResponse> AddTag(string projectId, Clause[] filter, string tag);

        /// <summary>
        /// Deletes the tag from every Feature provided in the filter.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="filter">Advanced search filter.</param>
        /// <param name="tag">The tag to delete.</param>
        /// <returns>An HttpStatusCode representing the result of calling this method.</returns>
        Task<HttpStatusCodeResponse> DeleteTag(string projectId, Clause[] filter, string tag);
    }
}
