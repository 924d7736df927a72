/*
 * Sends typed property-set, definition, library, policy and change-set requests to a remote HTTP
 * service and turns the replies into typed result objects. Each public operation hands a request
 * object to a shared SendAsync helper, which validates it, resolves its URI against the configured
 * service URI, lets the request add its own data to a request builder from the single shared HTTP
 * client, sends it and deserializes the reply body. The string-URI overloads take another path:
 * they serialize an optional body to JSON, infer GET or POST and send through the same HTTP
 * client. The constructor must run first, since it builds that client from the config and
 * credentials, and Dispose releases it, after which no call should be made.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client.Common;
using Brimeto.Connect.Client.Common.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Brimeto.Connect.Client;
using System.Text;
using System;
using System.Collections.Generic;

namespace Brimeto.Connect.PSet.Client
{
    /// <summary>
    /// Client whose every network call goes through one BrimetoConnectHttpClient built in the
    /// constructor, so one instance can serve many calls and must be disposed once when done.
    /// </summary>
    public class PSetClient : IPSetClient
    {
        #region "  Members   "

        /// <summary>
        /// Created once in the constructor from Config and CredentialsProvider and released only in
        /// Dispose(bool); every request builder in this class comes from it.
        /// </summary>
        private readonly BrimetoConnectHttpClient httpClient;

        #endregion "  Members   "

        #region "  Constructor   "

        /// <summary>
        ///     Primary constructor.
        /// </summary>
        public PSetClient(PSetClientConfig config, ICredentialsProvider credentialsProvider)
        {
            // Both arguments are checked before anything is stored or built, so a failed
            // construction leaves no HTTP client to dispose.
            if (config == null)
            {
                throw new ArgumentNullException(nameof(config));
            }

            if (credentialsProvider == null)
            {
                throw new ArgumentNullException(nameof(credentialsProvider));
            }

            // Config is assigned before the user agent is changed because the HTTP client created
            // below reads this same config object.
            Config = config;
            // Adds a client tag plus the version of the assembly holding PSetClient to the
            // config's user-agent list; the change is made on the caller's config object itself,
            // so a config passed to a second client gets the tag added again.
            Config.UserAgent.Add("tc-client-pset/" + PlatformInformation.GetClientVersion(typeof(PSetClient)));
            CredentialsProvider = credentialsProvider;
            // Must come after Config and CredentialsProvider are set, because both are handed to
            // the factory; replacing CredentialsProvider later does not rebuild this client.
            this.httpClient = BrimetoConnectHttpClient.Create(Config, CredentialsProvider);
        }

        #endregion "  Constructor   "
        /// <inheritdoc/>
        public IClientConfig Config { get; private set; }

        /// <inheritdoc/>
        /// <remarks>
        ///     May be null if operating in an anonymous mode.
        /// </remarks>
        public ICredentialsProvider CredentialsProvider { get; set; }

        #region "   IDisposable   "

        /// <summary>
        /// Standard dispose pattern: disposing is true when called from Dispose(), and only then is
        /// the managed HTTP client released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // When disposing is false, managed objects such as the HTTP client are left alone, as
            // they may already have been finalized.
            if (disposing)
            {
                httpClient.Dispose();
            }
        }

        /// <summary>
        ///     Dispose of the client.
        /// </summary>
        public void Dispose()
        {
            // Releases the HTTP client through the shared virtual path so a subclass override of
            // Dispose(bool) also runs.
            Dispose(true);
            // Tells the runtime that no finalizer work is left for this object once it has been
            // disposed explicitly.
            GC.SuppressFinalize(this);
        }

        #endregion "   IDisposable   "

        #region "   IPSetClient   "


        /// <inheritdoc/>
        public async Task<BatchGetResponse> BatchGetAsync(BatchGetRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Like most operations below, this is a thin wrapper: SendAsync validates, builds,
            // sends and deserializes the reply body into the named response type.
            return await this.SendAsync<BatchGetResponse>(request, cancellationToken).ConfigureAwait(false);
        }


        /// <inheritdoc/>
        public async Task<ChangeSetResponse> GetChangeSetStatusAsync(GetChangeSetStatusRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<ChangeSetResponse>(request, cancellationToken).ConfigureAwait(false);
        }


        /// <inheritdoc/>
        public async Task<PSetModel> CreateChangeSetAsync(CreateChangeSetRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Uses the lower-level SendRequestAsync instead of SendAsync<T> because the reply type
            // depends on the status code, which must be read before the body.
            using (HttpResponseMessage response = await SendRequestAsync(request, cancellationToken).ConfigureAwait(false))
            {
                // 201 Created means the change set came back inline in the body, so it is read as
                // ChangeSetResponseInline.
                if (response.StatusCode == System.Net.HttpStatusCode.Created)
                {
                    return await response.Content.ReadAsAsync<ChangeSetResponseInline>(cancellationToken).ConfigureAwait(false);
                }
                else if (response.StatusCode == System.Net.HttpStatusCode.Accepted)
                {
                    // 202 Accepted means the service took the change set for later processing, so
                    // the body is read as ChangeSetResponseAccepted; both types are returned as
                    // PSetModel.
                    return await response.Content.ReadAsAsync<ChangeSetResponseAccepted>(cancellationToken).ConfigureAwait(false);
                }
            }

            // Reached for any status other than 201 or 202 once the response has been disposed;
            // for example a 200 OK ends here with the text of NotImplemented as the error code and
            // the message "Unexpected response type."
            throw new InvalidServiceOperationException(System.Net.HttpStatusCode.NotImplemented.ToString(), "Unexpected response type.");
        }


        /// <inheritdoc/>
        public async Task<ChangeSetResponseInitiated> CreateChangeSetAsync(CreateChangeSetAsyncRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            // This overload is chosen by the CreateChangeSetAsyncRequest type and always reads the
            // body as ChangeSetResponseInitiated, whatever the status code.
            return await this.SendAsync<ChangeSetResponseInitiated>(request, cancellationToken).ConfigureAwait(false);
        }


        #endregion "   IPSetClient   "

        #region "   Helpers   "

        /// <inheritdoc/>
        public async Task SendAsync(PSetRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Sends the request and disposes the response without reading its body; used for
            // operations with no result, such as UpdateLibraryPolicyAsync.
            using (HttpResponseMessage response = await SendRequestAsync(request, cancellationToken).ConfigureAwait(false))
            {}
        }

        /// <inheritdoc/>
        public async Task<TResponse> SendAsync<TResponse>(PSetRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The response is disposed as soon as the body has been deserialized, so the returned
            // object must not depend on the response stream.
            using (HttpResponseMessage response = await SendRequestAsync(request, cancellationToken).ConfigureAwait(false))
            {
                // Deserialization runs on whatever content the builder returned; this method does
                // not check the status code itself.
                return await response.Content.ReadAsAsync<TResponse>(cancellationToken).ConfigureAwait(false);
            }
        }

        /// <summary>
        ///     Send a request to a specific relative or absolute URI.
        /// </summary>
        /// <remarks>
        ///     If the request's URI is not absolute then the Base URI is applied to the request URI.
        /// </remarks>
        /// <param name="uri">
        ///     A relative or absolute URI.
        /// </param>
        /// <param name="method">
        ///     The method used to request the resource. If not specified, then an appropriate method is inferred: if content is specified then <c>POST</c> otherwise <c>GET</c>.
        /// </param>
        /// <param name="body">
        ///     Content to include in the body of the request.
        /// </param>
        /// <param name="queryParameters">
        ///     Parameter to include with the request.
        /// </param>
        /// <param name="cancellationToken">
        ///     (Optional) Cancellation token.
        /// </param>
        /// <typeparam name="RequestType">
        ///     The 1st type parameter.
        /// </typeparam>
        public async Task SendAsync<RequestType>(string uri, RequestType body = default(RequestType), HttpMethod method = null, IDictionary<string, string> queryParameters = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A null URI is rejected here, before any body serialization work is done.
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }

            HttpContent httpContent = null;
            // A body equal to the default of RequestType counts as no body: null for reference
            // types, but also a value such as 0 for int, so SendAsync<int>("x", 0) sends no
            // content and the method falls back to GET.
            if (!EqualityComparer<RequestType>.Default.Equals(body, default(RequestType)))
            {
                // JObject.FromObject needs a body that serializes to a JSON object; a string,
                // number or collection body makes it throw instead of being sent. Formatting.None
                // keeps the JSON on one line with no indentation.
                httpContent = new StringContent(JObject.FromObject(body).ToString(Formatting.None), Encoding.UTF8, "application/json");
                // Replaces the header StringContent set, which was "application/json;
                // charset=utf-8", with a bare "application/json" carrying no charset parameter.
                httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            }

            // The empty block only disposes the response; the reply body is neither read nor
            // checked here.
            using (HttpResponseMessage response = await SendRequestAsync(uri, httpContent, method, queryParameters, cancellationToken).ConfigureAwait(false))
            {}
        }

        /// <summary>
        ///     Send a request to a specific relative or absolute URI and deserialize the response.
        /// </summary>
        /// <remarks>
        ///     If the request's URI is not absolute then the Base URI is applied to the request URI.
        /// </remarks>
        /// <param name="uri">
        ///     A relative or absolute URI.
        /// </param>
        /// <param name="method">
        ///     The method used to request the resource. If not specified, then an appropriate method is inferred: if content is specified then <c>POST</c> otherwise <c>GET</c>.
        /// </param>
        /// <param name="body">
        ///     Content to include in the body of the request.
        /// </param>
        /// <param name="queryParameters">
        ///     Parameter to include with the request.
        /// </param>
        /// <param name="cancellationToken">
        ///     (Optional) Cancellation token.
        /// </param>
        /// <typeparam name="RequestType">
        ///     The 1st type parameter.
        /// </typeparam>
        /// <typeparam name="ResponseType">
        ///     The 2nd type parameter.
        /// </typeparam>
        /// <returns>
        ///     An asynchronous result that yields the response.
        /// </returns>
        public async Task<ResponseType> SendAsync<RequestType, ResponseType>(string uri, RequestType body = default(RequestType), HttpMethod method = null, IDictionary<string, string> queryParameters = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same flow as the overload above, except that the reply body is deserialized into
            // ResponseType before the response is disposed.
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }

            HttpContent httpContent = null;

            // Same default-value rule as above: a default body, including a zero-valued struct,
            // leaves httpContent null so the request goes out as GET unless a method is passed.
            if (!EqualityComparer<RequestType>.Default.Equals(body, default(RequestType)))
            {
              httpContent = new StringContent(JObject.FromObject(body).ToString(Formatting.None), Encoding.UTF8, "application/json");
              httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            }

            // Passes the possibly null content on; the HTTP method is chosen inside
            // SendRequestAsync from whether content is present.
            using (HttpResponseMessage response = await SendRequestAsync(uri, httpContent, method, queryParameters, cancellationToken).ConfigureAwait(false))
            {
                // The body is read inside the using block because the content cannot be read once
                // the response has been disposed.
                return await response.Content.ReadAsAsync<ResponseType>(cancellationToken).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Shared pipeline for every typed request: null check, validation, URI and method from the
        /// request, then the request's standard and custom data, then send.
        /// </summary>
        private async Task<HttpResponseMessage> SendRequestAsync(PSetRequest request, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // Validation runs first so an invalid request throws before any URI is formed or any
            // network call is made.
            request.Validate();

            // The builder gets its absolute URI and HTTP method from the request's URI,
            // AdditionalQueryParameters and Method.
            HttpRequestBuilder requestBuilder = CreateRequestBuilder(request);

            // Each step returns a builder and the result is assigned back, so the custom step
            // works on the builder the standard step produced; dropping the assignment would lose
            // whatever the step returned.
            requestBuilder = request.AddStandardRequestData(requestBuilder);
            requestBuilder = request.AddCustomRequestData(requestBuilder);

            // The response is returned undisposed; each caller owns it and disposes it in a using
            // block.
            return await requestBuilder.SendAsync(cancellationToken).ConfigureAwait(false);
        }


        /// <summary>
        /// Pipeline for the string-URI overloads; unlike the typed path there is no Validate call
        /// and no request object adds data to the builder.
        /// </summary>
        private async Task<HttpResponseMessage> SendRequestAsync(string uri, HttpContent content = null, HttpMethod method = null, IDictionary<string, string> queryParameters = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }

            // A relative URI is joined with the configured service URI, and the query parameters
            // are added in either case.
            Uri requestUri = FormAbsoluteRequestURI(uri, queryParameters);

            // An explicit method always wins; otherwise no content means GET and any content means
            // POST, so passing a body with a null method sends a POST.
            method = method ?? (content == null ? HttpMethod.Get : HttpMethod.Post);

            HttpRequestBuilder requestBuilder = CreateRequestBuilder(requestUri, method);

            // Content is attached only when present, which keeps GET requests without a body.
            if (content != null)
            {
                requestBuilder = requestBuilder.WithContent(content);
            }

            // The response is returned to the caller, which is responsible for disposing it.
            return await requestBuilder.SendAsync(cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        ///     Form a valid combined URI.
        /// </summary>
        /// <param name="requestURI">
        ///     The URI to a resource (may be relative).
        /// </param>
        /// <param name="queryParameters">
        ///     (Optional) parameters for the query.
        /// </param>
        /// <returns>
        ///     The absolute request URI.
        /// </returns>
        private Uri FormAbsoluteRequestURI(string requestURI, IDictionary<string, string> queryParameters)
        {
            // The query string is appended before the absolute-or-relative decision, so both
            // branches below carry the same query.
            var requestURIWithQuery = requestURI.AppendQuery(queryParameters.GetQueryString());

            if (requestURI.StartsWith("http:", StringComparison.OrdinalIgnoreCase) ||
                requestURI.StartsWith("https", StringComparison.OrdinalIgnoreCase))
            {
                Uri requestAbsoluteURI = null;
                // If a string with an http-like prefix fails to parse as absolute, control drops
                // through and it is treated as relative to the service URI.
                if (Uri.TryCreate(requestURIWithQuery, UriKind.Absolute, out requestAbsoluteURI))
                {
                    return requestAbsoluteURI;
                }
            }

            return new Uri(Config.DetermineServiceURI(), requestURIWithQuery);
        }

        /// <summary>
        ///     Create a request builder for a HTTP request.
        /// </summary>
        /// <param name="requestAbsoluteURI">
        ///     The absolute URI to the resource to be requested.
        /// </param>
        /// <param name="requestMethod">
        ///     The request method to use.
        /// </param>
        /// <returns>
        ///     A new HTTP request builder.
        /// </returns>
        private HttpRequestBuilder CreateRequestBuilder(Uri requestAbsoluteURI, HttpMethod requestMethod)
        {
            // Both URI and method must be set; the callers in this class supply an inferred method
            // or the request's Method property.
            if (requestAbsoluteURI == null)
            {
                throw new ArgumentNullException(nameof(requestAbsoluteURI));
            }

            if (requestMethod == null)
            {
                throw new ArgumentNullException(nameof(requestMethod));
            }

            // Every builder comes from the shared HTTP client, so it uses the credentials and user
            // agent that client was built with.
            HttpRequestBuilder requestBuilder = this.httpClient.CreateRequest(requestMethod, requestAbsoluteURI);

            return requestBuilder;
        }

        /// <summary>
        ///     Create a request builder from a request.
        /// </summary>
        /// <param name="request">
        ///     The request to form a HTTP request builder for.
        /// </param>
        /// <returns>
        ///     A new HTTP request builder.
        /// </returns>
        private HttpRequestBuilder CreateRequestBuilder(IRequest request)
        {
            // Kept although SendRequestAsync also checks for null, because this overload can be
            // reached without going through that method.
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // The request's own URI may be relative or absolute; FormAbsoluteRequestURI settles
            // that before the method is attached.
            return CreateRequestBuilder(FormAbsoluteRequestURI(request.URI, request.AdditionalQueryParameters), request.Method);
        }

        #endregion "   Helpers   "

        /// <inheritdoc/>
        public async Task<Definition> GetDefinitionAsync(GetDefinitionRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Each operation from here on is chosen by its request type, and all follow the same
            // SendAsync path with its validation, URI forming and deserialization.
            return await this.SendAsync<Definition>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<DefinitionsPage> ListDefinitionsAsync(ListDefinitionsRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<DefinitionsPage>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<DefinitionsPage> ListDefinitionsAsync(string nextPageURI,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Continues a paged listing: the next-page URI from an earlier DefinitionsPage is
            // wrapped in a GetRequest and goes through the same validated typed path as the first
            // call.
            return await this.SendAsync<DefinitionsPage>(new GetRequest { ResourceURI = nextPageURI }, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<Definition> CreateDefinitionAsync(CreateDefinitionRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<Definition>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<Definition> UpdateDefinitionAsync(UpsertDefinitionRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The service's reply to an update is read back as the resulting Definition.
            return await this.SendAsync<Definition>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<Definition> DeleteDefinitionAsync(DeleteDefinitionRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // A delete still deserializes the reply body as a Definition, so it returns whatever
            // the service sends back for the deleted item.
            return await this.SendAsync<Definition>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<Definition> GetDefinitionBySchemaVersionAsync(GetDefinitionBySchemaVersionRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<Definition>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<ValidationResponsePage> ValidateAgainstSchemaAsync(ValidateAgainstSchemaRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The first page of validation results comes from the request; later pages come
            // through the overload that takes a next-page URI.
            return await this.SendAsync<ValidationResponsePage>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<ValidationResponsePage> ValidateAgainstSchemaAsync(string nextPageURI,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Same paging pattern as the listing methods: the next-page URI is wrapped in a
            // GetRequest.
            return await this.SendAsync<ValidationResponsePage>(new GetRequest { ResourceURI = nextPageURI }, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<SubscribeToResponse> SubscribeToDefinitionAsync(SubscribeToDefinitionRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<SubscribeToResponse>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<Definition> GetDefinitionVersionAsync(GetDefinitionVersionRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<Definition>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<DefinitionsPage> ListDefinitionVersionsAsync(ListDefinitionVersionsRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<DefinitionsPage>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<DefinitionsPage> ListDefinitionVersionsAsync(string nextPageURI,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Fetches a later page of definition versions from a URI returned in an earlier page.
            return await this.SendAsync<DefinitionsPage>(new GetRequest { ResourceURI = nextPageURI }, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<PSet> GetPSetVersionAsync(GetPSetVersionRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<PSet>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<PSetsPage> ListPSetVersionsAsync(ListPSetVersionsRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<PSetsPage>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<PSetsPage> ListPSetVersionsAsync(string nextPageURI,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Fetches a later page of property-set versions from a URI returned in an earlier
            // PSetsPage.
            return await this.SendAsync<PSetsPage>(new GetRequest { ResourceURI = nextPageURI }, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<Library> GetLibraryAsync(GetLibraryRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<Library>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<Library> CreateLibraryAsync(CreateLibraryRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<Library>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<Library> UpdateLibraryAsync(UpsertLibraryRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<Library>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<Library> DeleteLibraryAsync(DeleteLibraryRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Like the other deletes, the reply body is deserialized and returned, here as a
            // Library.
            return await this.SendAsync<Library>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<SubscribeToResponse> SubscribeToLibraryAsync(SubscribeToLibraryRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<SubscribeToResponse>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<Policy> GetLibraryPolicyAsync(GetLibraryPolicyRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Reads a library's policy; the matching update below returns no result.
            return await this.SendAsync<Policy>(request, cancellationToken).ConfigureAwait(false);
        }
 
        /// <inheritdoc/>
        public async Task UpdateLibraryPolicyAsync(UpdateLibraryPolicyRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Uses the SendAsync overload with no result type, so the reply body is discarded once
            // the request succeeds.
            await this.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<UserClaims> GetMeAsync(GetMeRequest request = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The request is optional; when it is null a fresh GetMeRequest is sent, so a call
            // with no arguments still passes validation and URI forming with that request's
            // defaults.
            return await this.SendAsync<UserClaims>(request ?? new GetMeRequest(), cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<SubscribeResponse> SubscribeAsync(SubscribeRequest request = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The same null fallback as GetMeAsync: a missing request becomes a new
            // SubscribeRequest.
            return await this.SendAsync<SubscribeResponse>(request ?? new SubscribeRequest(), cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<PSet> GetPSetAsync(GetPSetRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<PSet>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<PSetsPage> ListPSetsAsync(ListPSetsRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<PSetsPage>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<PSetsPage> ListPSetsAsync(string nextPageURI,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Fetches a later page of property sets from a URI returned in an earlier PSetsPage.
            return await this.SendAsync<PSetsPage>(new GetRequest { ResourceURI = nextPageURI }, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<PSetsPage> ListPSetsOfLinkAsync(ListPSetsOfLinkRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Property sets attached to a link come back in the same PSetsPage shape as the plain
            // listing.
            return await this.SendAsync<PSetsPage>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<PSetsPage> ListPSetsOfLinkAsync(string nextPageURI,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Fetches a later page of link-scoped property sets from a URI returned in an earlier
            // page.
            return await this.SendAsync<PSetsPage>(new GetRequest { ResourceURI = nextPageURI }, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<PSet> PutPSetAsync(PutPSetRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The reply body is deserialized as the stored PSet.
            return await this.SendAsync<PSet>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<PSet> DeletePSetAsync(DeletePSetRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<PSet>(request, cancellationToken).ConfigureAwait(false);
        }

        /// <inheritdoc/>
        public async Task<SubscribeToResponse> SubscribeToPSetAsync(SubscribeToPSetRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return await this.SendAsync<SubscribeToResponse>(request, cancellationToken).ConfigureAwait(false);
        }


        /// <inheritdoc/>
        public async Task<SubscribeToResponse> SubscribeToPSetsOfLinkAsync(SubscribeToPSetsOfLinkRequest request,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Subscriptions to a link's property sets return the same SubscribeToResponse as the
            // other subscribe operations.
            return await this.SendAsync<SubscribeToResponse>(request, cancellationToken).ConfigureAwait(false);
        }
    }
}
