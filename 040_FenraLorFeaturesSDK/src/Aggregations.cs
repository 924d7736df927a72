/*
 * Builds requests for feature aggregations in a project and wraps each reply in an
 * AggregationResponse or BulkAggregationResponse. The two single-aggregation overloads put their
 * arguments in a query string on a GET to the aggregations path. The bulk overload sends a
 * BulkAggregation body by PUT. All three go through one RESTHttpClient and copy its payload
 * (Item1) and status code (Item2) into the result.
 */
using System;
using System.Linq;
using System.Net;
using FenraLor.Features.API;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace FenraLor.Features.SDK
{
    internal class Aggregations : IAggregations
    {
        /// <summary>
        /// Built from the token provider and the provider's BaseUri by the first constructor, or
        /// supplied by the caller through the second.
        /// </summary>
        private readonly RESTHttpClient apiClient;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tokenProvider">The bearer token provider callback to retrieve an Authorization token.</param>
        /// <param name="uriProvider">The DataX Features API endpoint provider callback.</param>
        public Aggregations(BrimetoCloud.Authentication.ITokenProvider tokenProvider, IBaseUriProvider uriProvider)
        {
            apiClient = new RESTHttpClient(tokenProvider, uriProvider.BaseUri);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="brideroApiClient">The BrideRo client for all REST API calls.</param>
        public Aggregations(RESTHttpClient brideroApiClient)
        {
            apiClient = brideroApiClient;
        }

        /// <inheritdoc />
        public async System.Threading.Tasks.Task<AggregationResponse> GetAsync(string projectId, string field, AggregationOperator aggregation, FenraLor.Features.API.Clause[] clauses = null, string type=null)
        {
            // field and aggregation are always added, so the query always begins with '?'.
            // Example: field "road type" gives field=road+type, and the aggregation enum is
            // written unencoded by its member name.
            var ps = new List<string>();
            ps.Add($"field={WebUtility.UrlEncode(field)}");
            ps.Add($"aggregation={aggregation}");
            // The clauses are serialized to JSON with the client's serializer settings, then
            // URL-encoded as one filter value; null clauses leave filter out.
            if(clauses != null)
                ps.Add($"filter={WebUtility.UrlEncode(JsonConvert.SerializeObject(clauses, apiClient.SerializerSettings))}");
            if(!string.IsNullOrEmpty(type))
                ps.Add($"type={WebUtility.UrlEncode(type)}");

            string query = ps.Count > 0 ? "?" + string.Join("&", ps) : string.Empty;

            // The payload is requested as object, so Aggregation reaches the caller untyped.
            var context = await apiClient.GetItem<object>(new Uri($"projects/{projectId}/features/aggregations/{query}", UriKind.Relative));
            return new AggregationResponse { Aggregation=context.Item1, HttpStatusCode = context.Item2 };
        }

        /// <inheritdoc />
        public async System.Threading.Tasks.Task<AggregationResponse> GetAsync(string projectId, string field, AggregationOperator aggregation, string filter = null)
        {
            var ps = new List<string>();
            ps.Add($"field={WebUtility.UrlEncode(field)}");
            ps.Add($"aggregation={aggregation}");
            // Here the filter is a string built by the caller and is only URL-encoded; null or
            // empty leaves it out.
            if (!string.IsNullOrEmpty(filter))
                ps.Add($"filter={WebUtility.UrlEncode(filter)}");

            string query = ps.Count > 0 ? "?" + string.Join("&", ps) : string.Empty;

            var context = await apiClient.GetItem<object>(new Uri($"projects/{projectId}/features/aggregations/{query}", UriKind.Relative));
            return new AggregationResponse { Aggregation = context.Item1, HttpStatusCode = context.Item2 };
        }

        /// <inheritdoc />
        public async System.Threading.Tasks.Task<BulkAggregationResponse> GetAsync(string projectId, BulkAggregation aggregations)
        {
            // The BulkAggregation goes as the PUT body; a null result payload gives null
            // Aggregations, and the status code is still returned.
            var context = await apiClient.PutItem<BulkAggregation, BulkAggregationResult>(new Uri($"projects/{projectId}/features/aggregations", UriKind.Relative), aggregations);
            return new BulkAggregationResponse { Aggregations = context.Item1?.Aggregations, HttpStatusCode = context.Item2 };
        }
    }
}
