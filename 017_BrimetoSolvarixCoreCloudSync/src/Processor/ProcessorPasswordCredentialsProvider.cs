/*
 * Obtains an OAuth token for a client and a user with username and password, and returns the ID
 * token from it. The constructor checks its three arguments and prepares a token request that
 * starts lazily. GetTokenIdAsync awaits that single shared task, so the HTTP request runs on the
 * first call and later calls reuse its result.
 */
namespace Brimeto.Solvarix.Core.Cloud.Sync.Processor
{
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Threading;
    using System.Threading.Tasks;
    using Brimeto.Identity.OAuth;

    public class ProcessorPasswordCredentialsProvider
    {
        private readonly Uri _uri;

        private readonly ClientCredentials _client;

        private readonly NetworkCredential _user;

        private Lazy<Task<TokenResponse>> _token;

        public ProcessorPasswordCredentialsProvider(Uri uri, ClientCredentials client, NetworkCredential user)
        {
            if (uri == null)
                throw new ArgumentNullException("uri");
            if (client == null)
                throw new ArgumentNullException("client");
            if (user == null)
                throw new ArgumentNullException("user");

            _uri = uri;
            _client = client;
            _user = user;

            // PublicationOnly lets racing threads each run the factory, but only the first task
            // produced is stored and returned to all of them. Because the factory returns a task
            // rather than throwing, a failed request is stored as a faulted task, and later awaits
            // see the same exception.
            _token = new Lazy<Task<TokenResponse>>(() =>
            {
                async Task<TokenResponse> GetToken()
                {
                    // The client is disposed only after the awaited request completes, because the
                    // await sits inside the using block.
                    using (var httpClient = new HttpClient { BaseAddress = _uri })
                    {
                        return await httpClient.AcquireTokenAsync(
                                _client,
                                _user,
                                new[] { "openid", Guid.NewGuid().ToString() }).ConfigureAwait(false);
                    }
                }

                return GetToken();
            }, LazyThreadSafetyMode.PublicationOnly);
        }

        public async Task<string> GetTokenIdAsync()
        {
            var token = await _token.Value;
            // Only the ID token is handed out; the other parts of the token response are dropped
            // here.
            return token.IdToken;
        }

        /// <summary>
        /// Waits of the cloud logins, in milliseconds.
        /// </summary>
        public static class TimeoutMillisConstants
        {
            public const int LogginWebDavCloudWaitingInSec = 1000;
        }
    }
}
