/*
 * Reads, writes, imports and deletes the features of a project, and edits their metadata and tags,
 * over one RESTHttpClient. Each method builds a relative path plus a URL-encoded query string and
 * calls GET, POST, PUT, PATCH, DELETE or a file upload. It then copies the payload and status code
 * into a FeatureCollectionResponse, or only the status into an HttpStatusCodeResponse. A filter is
 * sent either as a string from the caller or as a Clause array serialized to JSON with the
 * client's serializer settings. Every PATCH also passes a flag computed from the base Uri host.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using FenraLor.Features.API;
using Newtonsoft.Json;
using System.Linq;

namespace FenraLor.Features.SDK
{
    internal class Features : IFeatures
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
        public Features(BrimetoCloud.Authentication.ITokenProvider tokenProvider, IBaseUriProvider uriProvider)
        {
            apiClient = new RESTHttpClient(tokenProvider, uriProvider.BaseUri);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="apiClient">The Features client for all REST API calls.</param>
        public Features(RESTHttpClient apiClient)
        {
            this.apiClient = apiClient;
        }

        /// <inheritdoc />
        public async Task<FeatureCollectionResponse> GetAsync(string projectId, string filter, CoordinateType coordinateType, int? pageStart, int? pageSize, bool? includeSchema)
        {
            // Optional arguments are added only when given: filter when it is non-empty, start and
            // size when they have values. Example: filter "x", pageStart 20 and pageSize 10 give
            // ?filter=x&start=20&size=10&coordinateType=<enum name>.
            var ps = new List<string>();
            if (!String.IsNullOrEmpty(filter))
                ps.Add($"filter={WebUtility.UrlEncode(filter)}");
            if (pageStart.HasValue)
                ps.Add($"start={pageStart.Value}");
            if (pageSize.HasValue)
                ps.Add($"size={pageSize.Value}");
            // coordinateType is always added, so the query string is never empty here.
            ps.Add($"coordinateType={coordinateType}");
            if (includeSchema.HasValue)
                ps.Add("schema=true");

            string query = ps.Count > 0 ? "?" + String.Join("&", ps): String.Empty;

            // The query follows the trailing slash of features/, and the reply is requested as a
            // FeatureCollection.
            var context = await apiClient.GetItem<FeatureCollection>(new Uri($"projects/{projectId}/features/{query}", UriKind.Relative));
            return new FeatureCollectionResponse { FeatureCollection=context.Item1, HttpStatusCode = context.Item2 };
        }


        /// <inheritdoc />
        public async Task<FeatureCollectionResponse> GetAsync(string projectId, FenraLor.Features.API.Clause[] clauses, CoordinateType coordinateType, int? pageStart, int? pageSize, bool? includeSchema, SortBy sortBy, IEnumerable<string> fields)
        {
            var ps = new List<string>();
            // Unlike the string overload, the filter here is the Clause array serialized to JSON
            // with the client's settings, then URL-encoded as one value.
            if(clauses != null)
                ps.Add($"filter={WebUtility.UrlEncode(JsonConvert.SerializeObject(clauses, apiClient.SerializerSettings))}");
            if (pageStart.HasValue)
                ps.Add($"start={pageStart.Value}");
            if (pageSize.HasValue)
                ps.Add($"size={pageSize.Value}");
            ps.Add($"coordinateType={coordinateType}");
            if (includeSchema.HasValue)
                ps.Add("schema=true");
            if(sortBy != null)
                ps.Add($"sortBy={sortBy.ToString()}");
            // Each field name is URL-encoded on its own, and the names are joined by literal
            // commas, so a comma inside a name becomes %2C and does not split it. Example: ["a",
            // "b c"] gives fields=a,b+c; an empty sequence gives fields= with nothing after it.
            if(fields != null)
                ps.Add($"fields=" + string.Join(",", fields.Select(ff => WebUtility.UrlEncode(ff))));

            string query = ps.Count > 0 ? "?" + String.Join("&", ps) : String.Empty;

            var context = await apiClient.GetItem<FeatureCollection>(new Uri($"projects/{projectId}/features/{query}", UriKind.Relative));
            return new FeatureCollectionResponse { FeatureCollection = context.Item1, HttpStatusCode = context.Item2 };
        }

        /// <inheritdoc />
        public async Task<FeatureCollectionResponse> GetAsync(string projectId, Query query)
        {
            // The Query object goes as a PUT body to features/query rather than as query-string
            // parameters.
            var context = await apiClient.PutItem<Query, FeatureCollection>(new Uri($"projects/{projectId}/features/query", UriKind.Relative), query);
            return new FeatureCollectionResponse { FeatureCollection=context.Item1, HttpStatusCode = context.Item2 };
        }


        /// <inheritdoc />
        public async Task<FeatureCollectionResponse> GetScrollAsync(string projectId, Query query, Guid? scrollId)
        {
            // Without a scrollId the POST goes to _scroll/ with no query. With one, the Guid is
            // written in its default hyphenated form as ?scrollId=...
            string qscroll = !scrollId.HasValue ? string.Empty : $"?scrollId={scrollId}";

            var context = await apiClient.PostItem<Query, FeatureCollection>(new Uri($"projects/{projectId}/features/_scroll/{qscroll}", UriKind.Relative), query);
            return new FeatureCollectionResponse { FeatureCollection=context.Item1, HttpStatusCode = context.Item2 };
        }


        /// <inheritdoc />
        public async Task<FeatureCollectionResponse> GetAsync(string projectId, Guid id, CoordinateType coordinateType, bool? includeSchema)
        {
            // Fetches a single feature by id, returned as a FeatureCollection; coordinateType is
            // always sent.
            var ps = new List<string>();
            ps.Add($"coordinateType={coordinateType}");
            if (includeSchema.HasValue)
                ps.Add("schema=true");

            string query = ps.Count > 0 ? "?" + String.Join("&", ps) : String.Empty;

            var context = await apiClient.GetItem<FeatureCollection>(new Uri($"projects/{projectId}/features/{id}/{query}", UriKind.Relative));
            return new FeatureCollectionResponse { FeatureCollection=context.Item1, HttpStatusCode = context.Item2 };

        }


        /// <inheritdoc />
        public async Task<FeatureCollectionResponse> SaveAsync(string projectId, FeatureCollection featureCollection, bool? echo, bool? patch, bool? ignoreConflicts, bool? fireAndForget)
        {
            // echo and fireAndForget are added only when exactly true; null or false leaves them
            // out. The query may then be empty, and the request goes to features/ alone.
            var ps = new List<string>();
            if (echo == true)
                ps.Add("echo=true");
            if (fireAndForget == true)
                ps.Add("fireAndForget=true");

            string query = ps.Count > 0 ? "?" + String.Join("&", ps) : String.Empty;

            // With ignoreConflicts true, the collection's ETags are cleared before it is sent.
            if (ignoreConflicts == true)
                featureCollection.ETags = null;


            // True when the lower-cased base host contains the suffix checked here. It is passed
            // only to PatchItem, so the POST branch does not use it.
            var nettest = apiClient.BaseUri.Host.ToLowerInvariant().Contains(".vendor.example");

            // patch true sends a PATCH with the flag; null or false sends a POST to the same path.
            var context = (patch == true) ?
                await apiClient.PatchItem<FeatureCollection, FeatureCollection>(new Uri($"projects/{projectId}/features/{query}", UriKind.Relative), featureCollection, nettest) :
                await apiClient.PostItem<FeatureCollection, FeatureCollection>(new Uri($"projects/{projectId}/features/{query}", UriKind.Relative), featureCollection);
            return new FeatureCollectionResponse { FeatureCollection=context.Item1, HttpStatusCode = context.Item2 };
        }

        /// <inheritdoc />
        public async Task<FeatureCollectionResponse> SaveAsync(string projectId, string geoJSON, bool? echo, bool? patch, bool? ignoreConflicts, bool? fireAndForget)
        {
            var ps = new List<string>();
            if (echo == true)
                ps.Add("echo=true");
            if (fireAndForget == true)
                ps.Add("fireAndForget=true");

            string query = ps.Count > 0 ? "?" + String.Join("&", ps) : String.Empty;

            // The string is parsed with the client's serializer settings, not those of the GeoJSON
            // helper class, and is then sent the same way as the FeatureCollection overload. If
            // the JSON is the literal null, the result is null, and setting ETags throws when
            // ignoreConflicts is true.
            var featureCollection = Newtonsoft.Json.JsonConvert.DeserializeObject<FeatureCollection>(geoJSON, apiClient.SerializerSettings);

            if (ignoreConflicts == true)
                featureCollection.ETags = null;

            var nettest = apiClient.BaseUri.Host.ToLowerInvariant().Contains(".vendor.example");

            var context = (patch == true) ?
                await apiClient.PatchItem<FeatureCollection, FeatureCollection>(new Uri($"projects/{projectId}/features/{query}", UriKind.Relative), featureCollection, nettest) :
                await apiClient.PostItem<FeatureCollection, FeatureCollection>(new Uri($"projects/{projectId}/features/{query}", UriKind.Relative), featureCollection);
            return new FeatureCollectionResponse { FeatureCollection=context.Item1, HttpStatusCode = context.Item2 };
        }

        /// <inheritdoc />
        public async Task<FeatureCollectionResponse> ImportAsync(string projectId, string geojsonFilePath, bool? echo)
        {
            // Only echo is supported here; true adds ?echo=true after the trailing slash of
            // features/file/.
            string query = echo == true ? "?echo=true" : String.Empty;

            // The file at geojsonFilePath is passed to UploadFile under the name "file"; the path
            // is not checked here.
            var context = await apiClient.UploadFile<FeatureCollection>(new Uri($"projects/{projectId}/features/file/{query}", UriKind.Relative), "file", geojsonFilePath);
            return new FeatureCollectionResponse { FeatureCollection=context.Item1, HttpStatusCode = context.Item2 };
        }

        /// <inheritdoc />
        public async Task<HttpStatusCodeResponse> DeleteAsync(string projectId, FeatureCollection featureCollection, bool permanentDelete = false)
        {
            // permanentDelete picks features/permanentDelete instead of features/ as the target.
            // Both calls pass the collection to DeleteItem, and only the status code comes back.
            var context = !permanentDelete ? 
                await apiClient.DeleteItem<FeatureCollection>(new Uri($"projects/{projectId}/features/", UriKind.Relative), featureCollection) :
                await apiClient.DeleteItem<FeatureCollection>(new Uri($"projects/{projectId}/features/permanentDelete", UriKind.Relative), featureCollection);
            return new HttpStatusCodeResponse { HttpStatusCode = context };
        }

        /// <inheritdoc />
        public async Task<HttpStatusCodeResponse> DeleteAsync(string projectId, Guid id)
        {
            // Deleting by id needs no body; this DeleteItem returns the status code directly, not
            // a tuple.
            var context = await apiClient.DeleteItem(new Uri($"projects/{projectId}/features/{id}", UriKind.Relative));
            return new HttpStatusCodeResponse { HttpStatusCode = context };
        }

        /// <inheritdoc />
        public async Task<HttpStatusCodeResponse> UpdateMetadata(string projectId, FenraLor.Features.API.Clause[] filter, IDictionary<string, object> newOrChangedMetadata)
        {
            // A null filter throws InvalidOperationException before any request is made.
            if (filter == null)
                throw new InvalidOperationException("'filter' is not an optional parameter");

            var ps = new List<string>();
            if (filter != null)
                ps.Add($"filter={WebUtility.UrlEncode(JsonConvert.SerializeObject(filter, apiClient.SerializerSettings))}");
            
            // Computed as in SaveAsync and passed to PatchItem.
            var nettest = apiClient.BaseUri.Host.ToLowerInvariant().Contains(".vendor.example");
            
            string query = ps.Count > 0 ? "?" + string.Join("&", ps) : string.Empty;
            
            // The query is appended straight after metadata with no slash. The new or changed
            // entries go as the PATCH body, and the bool payload is dropped, leaving only Item2's
            // status.
            var context = await apiClient.PatchItem<IDictionary<string, object>, bool>(new Uri($"projects/{projectId}/features/metadata{query}", UriKind.Relative), newOrChangedMetadata, nettest);
            return new HttpStatusCodeResponse { HttpStatusCode = context.Item2 };
        }

        /// <inheritdoc />
        public async Task<HttpStatusCodeResponse> DeleteMetadata(string projectId, FenraLor.Features.API.Clause[] filter, string propertyName)
        {
            if (filter == null)
                throw new InvalidOperationException("'filter' is not an optional parameter");

            var ps = new List<string>();
            if (filter != null)
                ps.Add($"filter={WebUtility.UrlEncode(JsonConvert.SerializeObject(filter, apiClient.SerializerSettings))}");
            // metadataPropertyName is always added after the filter; a null propertyName encodes
            // to null and yields an empty value.
            ps.Add($"metadataPropertyName={WebUtility.UrlEncode(propertyName)}");

            string query = ps.Count > 0 ? "?" + string.Join("&", ps) : string.Empty;

            var context = await apiClient.DeleteItem(new Uri($"projects/{projectId}/features/metadata{query}", UriKind.Relative));
            return new HttpStatusCodeResponse { HttpStatusCode = context };
        }

        /// <inheritdoc />
        public async Task<HttpStatusCodeResponse> AddTag(string projectId, FenraLor.Features.API.Clause[] filter, string tag)
        {
            if (filter == null)
                throw new InvalidOperationException("'filter' is not an optional parameter");

            var nettest = apiClient.BaseUri.Host.ToLowerInvariant().Contains(".vendor.example");
            // To add a tag, the filter travels inside a Query body, while the tag itself is
            // URL-encoded into the query string.
            var query = new Query { Filter = filter };

            var context = await apiClient.PatchItem<Query, bool>(new Uri($"projects/{projectId}/features/tags?tag={WebUtility.UrlEncode(tag)}", UriKind.Relative), query, nettest);
            return new HttpStatusCodeResponse { HttpStatusCode = context.Item2 };
        }

        /// <inheritdoc />
        public async Task<HttpStatusCodeResponse> DeleteTag(string projectId, FenraLor.Features.API.Clause[] filter, string tag)
        {
            if (filter == null)
                throw new InvalidOperationException("'filter' is not an optional parameter");

            // Tag removal uses DELETE with no body, so here the filter goes into the query string
            // as encoded JSON, followed by the tag.
            var ps = new List<string>();
            if (filter != null)
                ps.Add($"filter={WebUtility.UrlEncode(JsonConvert.SerializeObject(filter, apiClient.SerializerSettings))}");
            ps.Add($"tag={WebUtility.UrlEncode(tag)}");

            string query = ps.Count > 0 ? "?" + string.Join("&", ps) : string.Empty;

            var context = await apiClient.DeleteItem(new Uri($"projects/{projectId}/features/tags{query}", UriKind.Relative));
            return new HttpStatusCodeResponse { HttpStatusCode = context };
        }
    }
}
