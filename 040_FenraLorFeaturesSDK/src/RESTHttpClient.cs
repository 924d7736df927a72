using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using BrimetoCloud.Authentication;
using FenraLor.Features.API.Converters;

namespace FenraLor.Features.SDK
{
    /// <summary>
    /// Provides HTTP operations for REST data service.
    /// </summary>
    public class RESTHttpClient
    {
        /// <summary>
        /// Each call builds a fresh authenticated client from this provider, so no HttpClient is
        /// kept between calls.
        /// </summary>
        private readonly ITokenProvider tokenProvider;

        /// <summary>
        /// Creates a client configured for use with bearer token authentication.
        /// </summary>
        /// <param name="tokenProvider">An ITokenProvider.</param>
        /// <param name="baseUri">The base URI for API calls.</param>
        public RESTHttpClient(ITokenProvider tokenProvider, Uri baseUri)
        {
            this.tokenProvider = tokenProvider;
            BaseUri = baseUri;
        }

        /// <summary>
        /// The base URI for API calls.
        /// </summary>
        public Uri BaseUri { get; private set; }

        /// <summary>
        /// JSON serializer settings.
        /// </summary>
        public JsonSerializerSettings SerializerSettings
        {
            get
            {
                // A new settings object is built on every read, so a caller who changes the
                // returned instance does not affect later requests. Enums are written as camelCase
                // strings and integer enum values are rejected. Dictionary keys keep their
                // original casing. Null members are left out of the output.
                return new JsonSerializerSettings
                {
                    Converters = new List<JsonConverter> { new StringEnumConverter(new CamelCaseNamingStrategy(), false), new GeometryCreationConverter(), new ClauseCreationConverter() },
                    ContractResolver = new DefaultContractResolver { NamingStrategy = new DefaultNamingStrategy { ProcessDictionaryKeys = false } },
                    Formatting = Formatting.None,
                    ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                    NullValueHandling = NullValueHandling.Ignore
                };
            }
        }

        /// <summary>
        /// Downloads a file. Use this method for files that are not accessed through a POST action.
        /// </summary>
        /// <param name="route">The relative URI to access the resource.</param>
        /// <param name="downloadPath">The file path to store the downloaded file.</param>
        /// <returns>The HTTP status code from the call.</returns>
        public async Task<System.Net.HttpStatusCode> DownloadFile(Uri route, string downloadPath)
        {
            // The client is created and disposed inside each call, so nothing about a connection
            // outlives this download.
            using (var client = await new BearerTokenHttpClientProvider(tokenProvider, BaseUri).RetrieveClient().ConfigureAwait(false))
            {
                using (var request = new HttpRequestMessage(HttpMethod.Get, route))
                {
                    using (var result = await client.SendAsync(request).ConfigureAwait(false))
                    {
                        // NotModified counts as success here, along with OK. Any other status
                        // leaves the target file untouched and only returns the code.
                        if (result.StatusCode == System.Net.HttpStatusCode.OK || result.StatusCode == System.Net.HttpStatusCode.NotModified)
                        {
                            // FileMode.Create truncates an existing file at this path.
                            // FileShare.None blocks other access while the copy runs.
                            var localStream = new FileStream(downloadPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                            // The stream is closed in a finally block, which runs whether the copy
                            // completes or faults.
                            try { await result.Content.CopyToAsync(localStream).ConfigureAwait(false); } finally { localStream.Close(); }
                        }

                        return result.StatusCode;
                    }
                }
            }
        }

        /// <summary>
        /// Downloads a file. Use this method to download files whose contents are reflected in the method signature.
        /// </summary>
        /// <typeparam name="T">The type of data to send with the request.</typeparam>
        /// <param name="route">The relative URI to access the resource.</param>
        /// <param name="downloadPath">The file path to store the downloaded file.</param>
        /// <param name="parameters">The data to send with the request.</param>
        /// <returns>The HTTP status code from the call.</returns>
        public async Task<System.Net.HttpStatusCode> DownloadFile<T>(Uri route, string downloadPath, T parameters)
        {
            // The parameters are serialized before a client is requested, so a serialization error
            // happens before any network call.
            var json = JsonConvert.SerializeObject(parameters, SerializerSettings);
            using (var client = await new BearerTokenHttpClientProvider(tokenProvider, BaseUri).RetrieveClient().ConfigureAwait(false))
            {
                using (var result = await client.PostAsync(route, new StringContent(json, Encoding.UTF8, "application/json")).ConfigureAwait(false))
                {
                    // Only OK writes the file in this POST overload. Unlike the GET overload,
                    // NotModified does not count.
                    if (result.StatusCode == System.Net.HttpStatusCode.OK)
                    {
                        var localStream = new FileStream(downloadPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None);
                        try { await result.Content.CopyToAsync(localStream).ConfigureAwait(false); } finally { localStream.Close(); }
                    }

                    return result.StatusCode;
                }
            }
        }

        /// <summary>
        /// Gets a JSON formatted string representing an object.
        /// </summary>
        /// <param name="route">The relative URI to access the object.</param>
        /// <returns>A typed object and the HTTP status code for the call.</returns>
        public async Task<Tuple<string, System.Net.HttpStatusCode>> GetItemAsString(Uri route)
        {
            string result = null;
            using (var client = await new BearerTokenHttpClientProvider(tokenProvider, BaseUri).RetrieveClient().ConfigureAwait(false))
            {
                using (var response = await client.GetAsync(route).ConfigureAwait(false))
                {
                    // On a non-success status the body is not read, and the tuple carries a null
                    // string with the status code.
                    if (response.IsSuccessStatusCode)
                    {
                        result = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    }
                    return new Tuple<string, System.Net.HttpStatusCode>(result, response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Gets an object and deserializes it to a C# one based on the type passed in.
        /// </summary>
        /// <param name="route">The relative URI to access the object.</param>
        /// <typeparam name="T">The type of data expected in the response body.</typeparam>
        /// <returns>A typed object and the HTTP status code for the call.</returns>
        public async Task<Tuple<T, System.Net.HttpStatusCode>> GetItem<T>(Uri route)
        {
            T result = default(T);
            using (var client = await new BearerTokenHttpClientProvider(tokenProvider, BaseUri).RetrieveClient().ConfigureAwait(false))
            {
                using (var response = await client.GetAsync(route).ConfigureAwait(false))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        string stringResult = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        // The response is read with the same settings used for sending, so string
                        // enums and the geometry and clause converters apply in both directions.
                        result = JsonConvert.DeserializeObject<T>(stringResult, SerializerSettings);
                    }

                    return new Tuple<T, System.Net.HttpStatusCode>(result, response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Post an item to the server.
        /// </summary>
        /// <param name="route">The relative URI to access the object.</param>
        /// <param name="item">The item to post.</param>
        /// <typeparam name="T">The type of item being posted.</typeparam>
        /// <typeparam name="Result">The type of response expected.</typeparam>
        /// <returns>The HTTP status code for the call.</returns>
        public async Task<Tuple<Result, System.Net.HttpStatusCode>> PostItem<T, Result>(Uri route, T item)
        {
            Result returnedItem = default(Result);

            using (var client = await new BearerTokenHttpClientProvider(tokenProvider, BaseUri).RetrieveClient().ConfigureAwait(false))
            {
                HttpResponseMessage response;
                string stringItem;
                // A string item is sent unchanged and is expected to be JSON already. Any other
                // item is serialized with SerializerSettings.
                if ((stringItem = item as string) != null)
                {
                    response = await client.PostAsync(route, new StringContent(stringItem, Encoding.UTF8, "application/json"))
                        .ConfigureAwait(false);
                }
                else
                {
                    // PostAsJsonAsync feels a bit 'heavy' and hides the settings, serializations details so lets create our own content
                    var content = new StringContent(JsonConvert.SerializeObject(item, SerializerSettings), Encoding.UTF8, "application/json");
                    response = await client.PostAsync(route, content)
                        .ConfigureAwait(false);
                }
                using (response)
                {
                    if (response.IsSuccessStatusCode)
                    {
                        string stringResponse = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        returnedItem = JsonConvert.DeserializeObject<Result>(stringResponse, SerializerSettings);
                    }

                    return new Tuple<Result, System.Net.HttpStatusCode>(returnedItem, response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Put an item to the server.
        /// </summary>
        /// <param name="route">The relative URI to access the object.</param>
        /// <param name="item">The item to put.</param>
        /// <typeparam name="T">The type of item being put.</typeparam>
        /// <typeparam name="Result">The type of response expected.</typeparam>
        /// <returns>The HTTP status code for the call.</returns>
        public async Task<Tuple<Result, System.Net.HttpStatusCode>> PutItem<T, Result>(Uri route, T item)
        {
            Result returnedItem = default(Result);

            using (var client = await new BearerTokenHttpClientProvider(tokenProvider, BaseUri).RetrieveClient().ConfigureAwait(false))
            {
                HttpResponseMessage response;
                string stringItem;
                if ((stringItem = item as string) != null)
                {
                    response = await client.PutAsync(route, new StringContent(stringItem, Encoding.UTF8, "application/json")).ConfigureAwait(false);
                }
                else
                {
                    // This path uses a formatter that carries only the string enum converter, not
                    // SerializerSettings. Null members are therefore written, and the geometry and
                    // clause converters are not applied to the request body.
                    response = await client.PutAsync(route, item, new JsonMediaTypeFormatter { SerializerSettings = new JsonSerializerSettings { Converters = new List<JsonConverter> { new StringEnumConverter(new CamelCaseNamingStrategy(), false) } } }).ConfigureAwait(false);
                }
                using (response)
                {
                    if (response.IsSuccessStatusCode)
                    {
                        string stringResponse = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        returnedItem = JsonConvert.DeserializeObject<Result>(stringResponse, SerializerSettings);
                    }

                    return new Tuple<Result, System.Net.HttpStatusCode>(returnedItem, response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Put an item to the server.
        /// </summary>
        /// <param name="route">The relative URI to access the object.</param>
        /// <param name="item">The item to put.</param>
        /// <returns>The HTTP status code for the call.</returns>
        public async Task<System.Net.HttpStatusCode> PutItem<T>(Uri route, T item)
        {
            System.Net.HttpStatusCode result;

            using (var client = await new BearerTokenHttpClientProvider(tokenProvider, BaseUri).RetrieveClient().ConfigureAwait(false))
            {
                HttpResponseMessage response;
                string stringItem;
                if ((stringItem = item as string) != null)
                {
                    response = await client.PutAsync(route, new StringContent(stringItem, Encoding.UTF8, "application/json")).ConfigureAwait(false);
                }
                else
                {
                    // Same formatter as the generic PutItem with a result type. The response body
                    // is ignored and only the status code is kept.
                    response = await client.PutAsync(route, item, new JsonMediaTypeFormatter { SerializerSettings = new JsonSerializerSettings { Converters = new List<JsonConverter> { new StringEnumConverter(new CamelCaseNamingStrategy(), false) } } }).ConfigureAwait(false);
                }
                using (response)
                {
                    result = response.StatusCode;
                }
            }

            return result;
        }

        /// <summary>
        /// Patch an item to the server.
        /// </summary>
        /// <param name="route">The relative URI to access the object.</param>
        /// <param name="item">The item to patch.</param>
        /// <param name="xOverrideForPatch">Indicates whether to use the X-HTTP-Method-Override header</param>
        /// <typeparam name="T">The type of item being patched.</typeparam>
        /// <typeparam name="Result">The type of response expected.</typeparam>
        /// <returns>The HTTP status code for the call.</returns>
        public async Task<Tuple<Result, System.Net.HttpStatusCode>> PatchItem<T, Result>(Uri route, T item, bool xOverrideForPatch = false)
        {
            Result returnedItem = default(Result);

            HttpRequestMessage message;
            // When the override is requested, the request goes out as POST and the header names
            // PATCH, for servers or intermediaries that do not accept the PATCH verb.
            if (xOverrideForPatch)
            {
                message = new HttpRequestMessage(new HttpMethod("POST"), route);
                message.Headers.Add("X-Http-Method-Override", "PATCH");
            }
            else
            {
                message = new HttpRequestMessage(new HttpMethod("PATCH"), route);
            }
            
            string stringItem;
            if ((stringItem = item as string) != null)
            {
                message.Content = new StringContent(stringItem, Encoding.UTF8, "application/json");
            }
            else
            {
                // Unlike PutItem, the patch body uses the full SerializerSettings, so null members
                // are left out.
                message.Content = new StringContent(JsonConvert.SerializeObject(item, SerializerSettings), Encoding.UTF8, "application/json");
            }

            // The message is built before a client is requested, so a serialization error happens
            // before any network call.
            using (var client = await new BearerTokenHttpClientProvider(tokenProvider, BaseUri).RetrieveClient().ConfigureAwait(false))
            {
                using (var response = await client.SendAsync(message).ConfigureAwait(false))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        string stringResponse = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                        returnedItem = JsonConvert.DeserializeObject<Result>(stringResponse, SerializerSettings);
                    }

                    return new Tuple<Result, System.Net.HttpStatusCode>(returnedItem, response.StatusCode);
                }
            }
        }

        /// <summary>
        /// Delete an item from the server.
        /// </summary>
        /// <param name="route">The relative URI to access the object.</param>
        /// <param name="item">The item to delete.</param>
        /// <typeparam name="T">The type of item being deleted.</typeparam>
        /// <returns>The HTTP status code for the call.</returns>
        public async Task<System.Net.HttpStatusCode> DeleteItem<T>(Uri route, T item)
        {
            // DELETE is sent with a JSON body, so the server can identify what to delete from the
            // content rather than from the route alone.
            using (var message = new HttpRequestMessage(HttpMethod.Delete, route))
            {
                string stringItem;
                if ((stringItem = item as string) != null)
                {
                    message.Content = new StringContent(stringItem, Encoding.UTF8, "application/json");
                }
                else
                {
                    message.Content = new StringContent(
                        JsonConvert.SerializeObject(item, SerializerSettings),
                        Encoding.UTF8,
                        "application/json");
                }

                // The message is disposed by the outer using block, after the response has been
                // disposed.
                using (var client = await new BearerTokenHttpClientProvider(tokenProvider, BaseUri).RetrieveClient().ConfigureAwait(false))
                {
                    using (var response = await client.SendAsync(message).ConfigureAwait(false))
                    {
                        return response.StatusCode;
                    }
                }
            }
        }

        /// <summary>
        /// Delete an item from the server.
        /// </summary>
        /// <param name="route">The relative URI to access the object.</param>
        /// <returns>The HTTP status code for the call.</returns>
        public async Task<System.Net.HttpStatusCode> DeleteItem(Uri route)
        {
            using (var client = await new BearerTokenHttpClientProvider(tokenProvider, BaseUri).RetrieveClient().ConfigureAwait(false))
            {
                using (var response = await client.DeleteAsync(route).ConfigureAwait(false))
                {
                    return response.StatusCode;
                }
            }
        }

        /// <summary>
        /// Upload a file to a specified uri.
        /// </summary>
        /// <typeparam name="T">The type of object expected in the response.</typeparam>
        /// <param name="route">The relative URI to access the file.</param>
        /// <param name="name">The name of the field specifying the file.</param>
        /// <param name="filePath">The file to upload.</param>
        /// <returns>The response, if any.</returns>
        public async Task<Tuple<T, System.Net.HttpStatusCode>> UploadFile<T>(Uri route, string name, string filePath)
        {
            T item = default(T);
            // The multipart boundary includes the current time formatted with the invariant
            // culture, so its text does not depend on the machine's locale.
            using (var content = new MultipartFormDataContent("Upload----" + DateTime.Now.ToString(CultureInfo.InvariantCulture)))
            {
                // The whole file is read into memory before sending. A missing or unreadable file
                // throws before any request is made.
                var fileBytes = File.ReadAllBytes(filePath);
                var memstream = new MemoryStream(fileBytes);
                var streamContent = new StreamContent(memstream);
                // The part is added under the given field name, with only the file's name (no
                // directory) as the file name.
                content.Add(streamContent, name, Path.GetFileName(filePath));
                using (var client = await new BearerTokenHttpClientProvider(tokenProvider, BaseUri).RetrieveClient().ConfigureAwait(false))
                {
                    // Uploads use PUT with multipart content, not POST.
                    using (var response = await client.PutAsync(route, content).ConfigureAwait(false))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            var itemContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                            item = JsonConvert.DeserializeObject<T>(itemContent, SerializerSettings);
                        }

                        return new Tuple<T, System.Net.HttpStatusCode>(item, response.StatusCode);
                    }
                }
            }
        }

        /// <summary>
        /// Upload a file to a specified uri.
        /// </summary>
        /// <param name="route">The relative URI to access the file.</param>
        /// <param name="name">The name of the field specifying the file.</param>
        /// <param name="filePath">The file to upload.</param>
        /// <returns>The HTTP status code from the response.</returns>
        public async Task<System.Net.HttpStatusCode> UploadFile(Uri route, string name, string filePath)
        {
            using (var content = new MultipartFormDataContent("Upload----" + DateTime.Now.ToString(CultureInfo.InvariantCulture)))
            {
                // Same upload steps as the generic overload, but the response body is ignored.
                var fileBytes = File.ReadAllBytes(filePath);
                var memstream = new MemoryStream(fileBytes);
                var streamContent = new StreamContent(memstream);
                content.Add(streamContent, name, Path.GetFileName(filePath));
                using (var client = await new BearerTokenHttpClientProvider(tokenProvider, BaseUri).RetrieveClient().ConfigureAwait(false))
                {
                    using (var response = await client.PutAsync(route, content).ConfigureAwait(false))
                    {
                        return response.StatusCode;
                    }
                }
            }
        }
    }
}
