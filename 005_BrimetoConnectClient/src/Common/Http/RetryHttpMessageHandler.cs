/*
 * A delegating handler that authorizes outgoing requests through an optional credentials provider
 * and turns non-success responses into InvalidServiceOperationException. When retries are
 * configured and request.IsBuffered() holds, sends go through AutoRetrier. Each send may also
 * refresh credentials once after an invalid-credentials error and resend.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Diagnostics;

namespace Brimeto.Connect.Client.Common.Http
{
    public class RetryHttpMessageHandler : DelegatingHandler
    {
        private readonly IRetryConfig config;
        private readonly ICredentialsProvider credentials;

        /// <summary>
        /// Either argument may be null, but not both.
        /// </summary>
        public RetryHttpMessageHandler(IRetryConfig config, ICredentialsProvider credentials = null)
        {
            if (config == null && credentials == null)
            {
                throw new ArgumentNullException(nameof(config), $"At least one argument must be not null");
            }

            this.config = config;
            this.credentials = credentials;
        }

        public RetryHttpMessageHandler(HttpMessageHandler innerHandler, IRetryConfig config, ICredentialsProvider credentials = null) : this(config, credentials)
        {
            InnerHandler = innerHandler;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // Authorization happens once, before any retry; a request that carries the
            // SkipAuthorization property is sent as it is.
            if (credentials != null && !request.Properties.ContainsKey("SkipAuthorization"))
            {
                await credentials.AuthorizeAsync(request).ConfigureAwait(false);
            }

            if (config != null &&
                config.MaxErrorRetry > 0 &&
                request.IsBuffered())
            {
                return await AutoRetrier.ExecuteAsync(() => SendCoreAsync(request, cancellationToken),
                                                      config, cancellationToken).ConfigureAwait(false);
            }

            return await SendCoreAsync(request, cancellationToken).ConfigureAwait(false);
        }

        private async Task<HttpResponseMessage> SendCoreAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Limits the credential refresh to one per SendCoreAsync call, so an
            // invalid-credentials error that comes after the refresh is thrown.
            bool credentialsNotRefreshed = true;
            while (true)
            {
                HttpResponseMessage response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                if (response.IsSuccessStatusCode)
                {
                    return response;
                }

                // The failed response is disposed on every path, including continue, after
                // InvalidateAndAuthorizeAsync has seen it.
                using (response)
                {
                    var error = await InvalidServiceOperationException.FromResponse(response).ConfigureAwait(false);
                    if (error.Retryable != null &&
                        error.Retryable.InvalidCredentials &&
                        credentials != null &&
                        credentialsNotRefreshed &&
                        request.IsBuffered())
                    {
                        Logging.Logger.Log(LogLevel.Warning, () => $"Invalidating credentials after error: {error}");

                        try
                        {
                            await credentials.InvalidateAndAuthorizeAsync(request, response).ConfigureAwait(false);
                            credentialsNotRefreshed = false;
                            continue;
                        }
                        catch (Exception ex)
                        {
                            // A failed refresh does not hide the service error: the refresh
                            // exception is attached to it, and the original error is thrown.
                            Logging.Logger.Log(LogLevel.Error, () => "Error occurred while refreshing the token");
                            error.TokenRefreshException = ex;
                        }
                    }

                    throw error;
                }
            }
        }
    }
}
