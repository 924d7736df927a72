using System.Collections.Generic;
using System.Net;
using FenraLor.Features.API;

namespace FenraLor.Features.SDK
{
    /*
     * Defines all the result data types definition for the Features Web API.
     */

    //---------
    // Generic
    //---------

    /// <summary>
    /// Combination of response message and result of an API call that uses a JSON object
    /// as the result payload.
    /// </summary>
    public class HttpStatusCodeResponse
    {
        /// <summary>
        /// The actual HTTP response
        /// </summary>
        public HttpStatusCode HttpStatusCode{ get; set; }


        /// <summary>
        /// Read-only convenience property for checking <see cref="HttpStatusCode"/>.
        /// </summary>
        public bool IsSuccessStatusCode
        {
            // True for 200 through 299 inclusive; a default instance holds 0 and reports false.
            get { return ((int)HttpStatusCode) >= 200 && ((int)HttpStatusCode) < 300; }
        }
    }


    /// <summary>
    /// Combination of response message and result of an API call that uses a <see cref="FeatureCollection"/>
    /// as the result payload.
    /// </summary>
    public class FeatureCollectionResponse : HttpStatusCodeResponse
    {
        /// <summary>
        /// The result payload
        /// </summary>
        public FeatureCollection FeatureCollection{ get; set; }
    }

    /// <summary>
    /// Combination of response message and result of an API call that uses a query result as the result payload.
    /// </summary>
    public class AggregationResponse : HttpStatusCodeResponse
    {
        /// <summary>
        /// The result payload
        /// </summary>
        public object Aggregation { get; set; }
    }

    /// <summary>
    /// Combination of response message and result of an API call that uses a query result as the result payload.
    /// </summary>
    public class BulkAggregationResponse : HttpStatusCodeResponse
    {
        /// <summary>
        /// The result payload
        /// </summary>
        public IDictionary<string, object> Aggregations { get; set; }
    }


    //---------
    // Projects
    //---------

    /// <summary>
    /// Combination of response message and result of an API call that uses <see cref="Project"/>
    /// as the result payload.
    /// </summary>
    public class ProjectResponse : HttpStatusCodeResponse
    {
        /// <summary>
        /// The result payload
        /// </summary>
        public Project Project{ get; set; }
    }

    /// <summary>
    /// Combination of response message and result of an API call that uses <see cref="Project"/>[]
    /// as the result payload.
    /// </summary>
    public class ProjectsResponse : HttpStatusCodeResponse
    {
        /// <summary>
        /// The result payload
        /// </summary>
        public Project[] Projects{ get; set; }
    }
}
