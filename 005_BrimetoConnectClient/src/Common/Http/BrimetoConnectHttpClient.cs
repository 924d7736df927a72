/*
 * Wraps two HttpClient instances that share one handler pipeline: objectClient for general
 * requests, which takes the configured timeout, and fileClient for binary transfers, which has no
 * client timeout. Create builds the pipeline, placing a RetryHttpMessageHandler ahead of the
 * configured handlers when retries or credentials are set, then applies the timeout and the extra
 * user-agent entries. The constructor adds the default User-Agent entries and the identification
 * headers to both clients, and AddUserAgent keeps the two lists in step. The upload methods build
 * multipart or raw stream content, wrap it so it reports progress, and cancel the send when no
 * progress arrives within the given timeout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Handlers;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client.Common;
using Brimeto.Connect.Client.Common.IO;
using Brimeto.Diagnostics;

namespace Brimeto.Connect.Client.Common.Http
{
    internal class BrimetoConnectHttpClient : IDisposable
    {
        /// <summary>
        /// Used whenever neither the config nor an obsolete constructor supplies an inner handler;
        /// each call creates a new HttpClientHandler.
        /// </summary>
        private static readonly Func<HttpMessageHandler> DefaultHandlerFactory = CreateDefaultHttpClientHandler;
        private const string InstallationIdHeader = "X-TC-INSTALLATION-ID";
        private const string ApplicationIdHeader = "X-BrimetoConnect-Client";
        /// <summary>
        /// Carries the configured timeout, and is the client whose User-Agent list is checked for
        /// duplicates.
        /// </summary>
        private readonly HttpClient objectClient;
        /// <summary>
        /// Used for binary requests and every upload; since its timeout is disabled, uploads depend
        /// on their own cancellation timers.
        /// </summary>
        private readonly HttpClient fileClient;

        /// <summary>
        /// Both obsolete constructors leave Config null and apply no timeout, retry handler or
        /// config user agents; only the defaults added by the private constructor are set.
        /// </summary>
        [Obsolete("Use the Create() factory method instead, to apply all the configuration parameters.")]
        public BrimetoConnectHttpClient(HttpMessageHandler innerHandler, params DelegatingHandler[] handlers)
            : this(HttpClientFactory.CreatePipeline(innerHandler ?? DefaultHandlerFactory(), handlers.AsEnumerable()))
        { }

        [Obsolete("Use the Create() factory instead to apply all the configuration parameters.")]
        public BrimetoConnectHttpClient(HttpMessageHandler innerHandler, IEnumerable<DelegatingHandler> handlers)
            : this(HttpClientFactory.CreatePipeline(innerHandler ?? DefaultHandlerFactory(), handlers))
        { }

        /// <summary>
        /// Both clients wrap the same pipeline instance, so every handler in it, including any
        /// retry and authorization handler, sees the requests of either client.
        /// </summary>
        private BrimetoConnectHttpClient(HttpMessageHandler pipeline)
        {
            objectClient = new HttpClient(pipeline);
            fileClient = new HttpClient(pipeline);

            // disable timeout - http client timeout is not granular enough for us
            fileClient.Timeout = TimeSpan.FromMilliseconds(-1);

            // add some information about the platform and the client itself to the default request headers
            TryAddUserAgentHeader("tc-client-c", () => PlatformInformation.GetClientVersion(typeof(IClient)));
            TryAddUserAgentHeader("FxVersion", PlatformInformation.GetFrameworkVersion);
            TryAddUserAgentHeader("os", PlatformInformation.GetOSName);
            TryAddUserAgentHeader("os_version", PlatformInformation.GetOSVersion);
            TryAddUserAgentHeader("arch", () => PlatformInformation.GetArch());

            // Unlike the user-agent entries, these become plain headers, and a null or empty value
            // is skipped with a warning.
            TryAddHeader(InstallationIdHeader, Installation.GetApplicationInstallationId);
            TryAddHeader(ApplicationIdHeader, PlatformInformation.GetApplicationIdHeader);
        }

        /// <summary>
        /// Set only by Create.
        /// </summary>
        public IClientConfig Config { get; private set; }

        public static BrimetoConnectHttpClient Create(IClientConfig config, ICredentialsProvider credentials = null)
        {
            if (config == null)
            {
                throw new ArgumentNullException(nameof(config));
            }

            IEnumerable<DelegatingHandler> handlers;
            // && binds tighter than ||, so the retry handler is added when retries are positive or
            // when credentials are given on their own. For example, MaxErrorRetry 0 with a
            // credentials provider still adds it, for authorization only. A null RetryConfig with
            // no credentials adds nothing, which also keeps the handler's constructor from
            // throwing.
            if (config.RetryConfig != null && config.RetryConfig.MaxErrorRetry > 0 ||
                credentials != null)
            {
                // Listing the retry handler first makes it the outermost handler, so each retry or
                // re-authorization passes again through the configured handlers.
                handlers = new[]
                {
                    new RetryHttpMessageHandler(config.RetryConfig, credentials),
                }.Concat(config.HttpHandlers);
            }
            else
            {
                handlers = config.HttpHandlers;
            }

            var client = new BrimetoConnectHttpClient(HttpClientFactory.CreatePipeline(config.InnerHandler ??
                                                                                DefaultHandlerFactory(),
                                                                                handlers));
            client.Config = config;

            // The timeout applies only to objectClient; fileClient stays without a client timeout.
            if (client.Config.Timeout.HasValue)
            {
                client.objectClient.Timeout = config.Timeout.Value;
            }

            // Config entries go through ProductInfoHeaderValue.Parse, which throws FormatException
            // on malformed text. An entry whose product name matches an existing one, such as a
            // default 'os', is skipped and does not replace it.
            foreach (var userAgent in client.Config.UserAgent)
            {
                client.AddUserAgent(userAgent);
            }

            return client;
        }

        /// <summary>
        /// Adds a custom user-agent entry to those that were created by default when the instance was instantiated.
        /// An entry whose product name is already present is not added again.
        /// </summary>
        /// <param name="productName">
        /// The HTTP product token name.
        /// </param>
        /// <param name="version">
        /// The HTTP product token version.
        /// </param>
        public void AddUserAgent(string productName, string version)
        {
            var entry = HttpHeaderExtensions.CreateProductInfoHeader(productName, version);
            AddUserAgent(entry);
        }

        /// <summary>
        /// Parses text such as 'MyApp/1.2'. An unparsable value throws here, while a failing
        /// default entry is only logged.
        /// </summary>
        public void AddUserAgent(string userAgent)
        {
            var entry = ProductInfoHeaderValue.Parse(userAgent);
            AddUserAgent(entry);
        }

        /// <summary>
        /// Uses objectClient, so the configured timeout applies, and sets a bearer token and a JSON
        /// Accept header.
        /// </summary>
        public HttpRequestBuilder CreateRequest(HttpMethod method, Uri requestUri, string accessToken)
        {
            return new HttpRequestBuilder(objectClient, method, requestUri)
                   .WithAuthBearer(accessToken)
                   .AcceptJson();
        }

        /// <summary>
        /// Adds neither an authorization header nor an Accept header.
        /// </summary>
        public HttpRequestBuilder CreateRequest(HttpMethod method, Uri requestUri)
        {
            return new HttpRequestBuilder(objectClient, method, requestUri);
        }

        /// <summary>
        /// Uses fileClient, so there is no client timeout and no Accept header; only the caller's
        /// cancellation bounds the request.
        /// </summary>
        public HttpRequestBuilder CreateBinaryRequest(HttpMethod method, Uri requestUri, string accessToken)
        {
            return new HttpRequestBuilder(fileClient, method, requestUri)
                   .WithAuthBearer(accessToken);
        }

        public HttpRequestBuilder CreateBinaryRequest(HttpMethod method, Uri requestUri)
        {
            return new HttpRequestBuilder(fileClient, method, requestUri);
        }

        /// <summary>
        /// Posts the file as a single 'file' part of a multipart form. The timeout bounds the idle
        /// time between progress reports, not the whole upload, and the caller's token can still
        /// cancel at any time through the linked source.
        /// </summary>
        public async Task<HttpResponseMessage> UploadFileAsync(Uri requestUri, string accessToken, FileUploadRequest request, TimeSpan timeout, int bufferSize = 81920, CancellationToken cancellationToken = default(CancellationToken))
        {
            using (var timeoutCts = new CancellationTokenSource())
            using (var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutCts.Token))
            {
                var content = new MultipartFormDataContent();

                string versionId = null;
                if (request.VersionId != null)
                {
                    // The version id is quoted to form an entity tag for If-Match, so abc becomes
                    // "abc"; with no version id, null is passed on.
                    versionId = $"\"{request.VersionId}\"";
                }

                var fileContent = CreateFileContent(request.Stream, request.Name, request.ContentType, bufferSize);
                content.Add(new HttpContentWithProgress(fileContent, arg =>
                {
                    // Each report first resets the timer. After the call-back, the full timeout
                    // restarts unless the upload has reached 100 percent, so a 30-second timeout
                    // cancels only after 30 seconds without a report. After 100 percent the timer
                    // is left at Constants.Infinite while the response is awaited.
                    timeoutCts.CancelAfter(Constants.Infinite);

                    if (request.Progress != null)
                    {
                        request.Progress(arg);
                    }

                    if (arg.ProgressPercentage < 100)
                    {
                        timeoutCts.CancelAfter(timeout);
                    }
                }));

                // Starting the timer before sending means an upload that never reports progress
                // still cancels after the timeout.
                timeoutCts.CancelAfter(timeout);

                // Awaiting inside the using blocks keeps both token sources alive until the
                // response content has been read.
                return await new HttpRequestBuilder(fileClient, HttpMethod.Post, requestUri)
                             .WithAuthBearer(accessToken)
                             .AcceptJson()
                             .IfMatch(versionId)
                             .WithContent(content)
                             .SendAsync(HttpCompletionOption.ResponseContentRead, linkedCts.Token)
                             .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Sends the raw stream by PUT with no content type; the request's name, content type and
        /// version id are not used.
        /// </summary>
        public async Task<HttpResponseMessage> UploadFileContentAsync(Uri requestUri, string accessToken, FileUploadRequest request, TimeSpan timeout, int bufferSize = 81920, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await UploadWithProgressAsync(HttpMethod.Put, requestUri, accessToken, request.Stream, null, timeout, bufferSize, request.Progress, cancellationToken);
        }

        /// <summary>
        /// Passes no token, so the upload is built with SkipAuthorization and uses the default
        /// buffer size.
        /// </summary>
        public async Task<HttpResponseMessage> UploadFileContentAsync(Uri requestUri, Stream stream, TimeSpan timeout, Action<HttpProgressEventArgs> progress, CancellationToken cancellationToken = default(CancellationToken))
        {
            return await UploadWithProgressAsync(HttpMethod.Put, requestUri, null, stream, null, timeout, progress: progress, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Unlike the other uploads, this one sets no timeout timer, and fileClient has none, so
        /// only cancellationToken stops a stalled upload. The part is always named imageData with
        /// file name image.jpg, whatever contentType says.
        /// </summary>
        public Task<HttpResponseMessage> UploadThumbnailAsync(Uri requestUri, string accessToken, Stream stream, string contentType, Action<HttpProgressEventArgs> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var multipartContent = new MultipartFormDataContent();
            var streamContent = new StreamContent(stream, 81920);
            streamContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                                                       {
                                                           Name = "\"imageData\"",
                                                           FileName = "\"image.jpg\"",
                                                       };

            streamContent.Headers.ContentType = new MediaTypeHeaderValue(contentType);

            // Progress wrapping is skipped when no call-back is given.
            HttpContent content = progress != null
                                  ? new HttpContentWithProgress(streamContent, progress)
                                  : (HttpContent)streamContent;
            multipartContent.Add(content);

            return new HttpRequestBuilder(fileClient, HttpMethod.Post, requestUri)
                   .WithAuthBearer(accessToken)
                   .AcceptJson()
                   .WithContent(multipartContent)
                   .SendAsync(HttpCompletionOption.ResponseContentRead, cancellationToken);
        }

        /// <summary>
        /// Shared by the PUT uploads. It uses the same idle-timeout scheme as UploadFileAsync, but
        /// sends the stream as the whole body rather than as a multipart part.
        /// </summary>
        public async Task<HttpResponseMessage> UploadWithProgressAsync(HttpMethod method, Uri requestUri, string accessToken, Stream stream, string contentType, TimeSpan timeout, int bufferSize = 81920, Action<HttpProgressEventArgs> progress = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var contentStream = new StreamContent(stream, bufferSize);

            if (contentType != null)
            {
                contentStream.Headers.ContentType = new MediaTypeHeaderValue(contentType);
            }

            using (var timeoutCts = new CancellationTokenSource())
            using (var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeoutCts.Token))
            {
                var content = new HttpContentWithProgress(contentStream, arg =>
                {
                    timeoutCts.CancelAfter(Constants.Infinite);

                    if (progress != null)
                    {
                        progress(arg);
                    }

                    if (arg.ProgressPercentage < 100)
                    {
                        timeoutCts.CancelAfter(timeout);
                    }
                });

                timeoutCts.CancelAfter(timeout);

                // A null or empty token builds the request with SkipAuthorization() instead of a
                // bearer header.
                if (string.IsNullOrEmpty(accessToken))
                {
                    return await new HttpRequestBuilder(fileClient, method, requestUri)
                                 .SkipAuthorization()
                                 .AcceptJson()
                                 .WithContent(content)
                                 .SendAsync(HttpCompletionOption.ResponseContentRead, linkedCts.Token)
                                 .ConfigureAwait(false);
                }
                else
                {
                    return await new HttpRequestBuilder(fileClient, method, requestUri)
                                 .WithAuthBearer(accessToken)
                                 .AcceptJson()
                                 .WithContent(content)
                                 .SendAsync(HttpCompletionOption.ResponseContentRead, linkedCts.Token)
                                 .ConfigureAwait(false);
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes both clients together.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                objectClient.Dispose();
                fileClient.Dispose();
            }
        }

        /// <summary>
        /// Quotes are placed around the part name and the file name, so 'report.pdf' is sent as
        /// filename="report.pdf". Content-Type is left unset when contentType is null.
        /// </summary>
        private static StreamContent CreateFileContent(Stream stream, string fileName, string contentType, int bufferSize)
        {
            var fileContent = new StreamContent(stream, bufferSize);
            fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                                                     {
                                                         Name = "\"file\"",
                                                         FileName = "\"" + fileName + "\"",
                                                     };
            if (contentType != null)
            {
                fileContent.Headers.ContentType = new MediaTypeHeaderValue(contentType);
            }

            return fileContent;
        }

        /// <summary>
        /// Turns on gzip and deflate decoding only where the platform handler supports it.
        /// </summary>
        private static HttpMessageHandler CreateDefaultHttpClientHandler()
        {
            var handler = new HttpClientHandler();

            if (handler.SupportsAutomaticDecompression)
            {
                handler.AutomaticDecompression =
                    System.Net.DecompressionMethods.GZip |
                    System.Net.DecompressionMethods.Deflate;
            }

            return handler;
        }

        /// <summary>
        /// Any failure, whether in the lookup or in building the entry, is logged as a warning, so
        /// one unavailable platform value costs only its own entry.
        /// </summary>
        private void TryAddUserAgentHeader(string productName, Func<string> getValue)
        {
            try
            {
                var value = getValue();

                Logging.Logger.Log(LogLevel.Debug, () => $"Adding UserAgent entry '{productName}/{value}'");
                var entry = HttpHeaderExtensions.CreateProductInfoHeader(productName, value);
                AddUserAgent(entry);
            }
            catch (Exception e)
            {
                // NOTE: only log
                Logging.Logger.Log(LogLevel.Warning, () => $"Failed to add '{productName}' UserAgent info entry. Error: {e}");
            }
        }

        /// <summary>
        /// Duplicates are detected on objectClient only, comparing product names
        /// case-insensitively, so 'OS/10' is dropped when an 'os' entry exists. A new entry is then
        /// added to both clients so their lists match.
        /// </summary>
        private void AddUserAgent(ProductInfoHeaderValue entry)
        {
            var uaCollection = objectClient.DefaultRequestHeaders.UserAgent;
            var hasValue = uaCollection.Any(hv => hv.Product.Name.Equals(entry.Product.Name, StringComparison.OrdinalIgnoreCase));
            if (hasValue)
            {
                return;
            }

            uaCollection.Add(entry);
            fileClient.DefaultRequestHeaders.UserAgent.Add(entry);
        }

        /// <summary>
        /// DefaultRequestHeaders.Add rejects an invalid name or value with an exception, which is
        /// caught and logged in the same way as a failing lookup.
        /// </summary>
        private void TryAddHeader(string name, Func<string> getValue)
        {
            try
            {
                var value = getValue();
                Logging.Logger.Log(LogLevel.Debug, () => $"Adding header '{name}/{value}'");

                if (!string.IsNullOrEmpty(value))
                {
                    objectClient.DefaultRequestHeaders.Add(name, value);
                    fileClient.DefaultRequestHeaders.Add(name, value);
                }
                else
                {
                    Logging.Logger.Log(LogLevel.Warning, () => $"The '{name}' header value is null");
                }
            }
            catch (Exception e)
            {
                // NOTE: only log
                Logging.Logger.Log(LogLevel.Warning, () => $"Failed to add '{name}' header. Error: {e}");
            }
        }
    }
}
