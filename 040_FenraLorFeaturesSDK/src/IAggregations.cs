using System.Threading.Tasks;
using FenraLor.Features.API;

namespace FenraLor.Features.SDK
{
    /// <summary>
    /// Retrieves summary level statistics for fetching the min, max, average, or sum of a data field.
    /// Statistics are based on the features that are returned by the filter.
    /// </summary>
    public interface IAggregations
    {
        /// <summary>
        /// Retrieves summary level statistics for fetching the min, max, average, or sum of a data field.
        /// Statistics are based on the features that are returned by the filter.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="field">The field to calculate the aggregation.</param>
        /// <param name="aggregation">The aggregation to perform.</param>
        /// <param name="clauses">Advanced filter on features, usually a result of using the <see cref="Clause"/> class.</param>
        /// <param name="type">Limit the calculation to a particular type of Feature.</param>
        /// <returns>An aggregation for a particular field.</returns>
        Task<AggregationResponse> GetAsync(string projectId, string field, AggregationOperator aggregation, Clause[] clauses = null, string type = null);

        /// <summary>
        /// Retrieves summary level statistics for fetching the min, max, average, or sum of a data field.
        /// Statistics are based on the features that are returned by the filter.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="field">The field to calculate the aggregation.</param>
        /// <param name="aggregation">The aggregation to perform.</param>
        /// <param name="filter">A filter expression that may contain logical operators like AND, OR, comparison operators like > or =, and other functions allowed in a filter.</param>
        /// <returns>An aggregation for a particular field.</returns>
        Task<AggregationResponse> GetAsync(string projectId, string field, AggregationOperator aggregation, string filter = null);

        /// <summary>
        /// Retrieves summary level statistics for fetching the min, max, average, or sum of one or more data fields based on a filter.
        /// Statistics are based on the features that are returned by the filter.
        /// </summary>
        /// <param name="projectId">The 38 character globally unique ID for the Project.</param>
        /// <param name="aggregations">Details about the aggregations requested.</param>
        /// <returns>An aggregation for multiple fields and multiple projects.</returns>
        Task<BulkAggregationResponse> GetAsync(string projectId, BulkAggregation aggregations);
    }
}
