// Stand-in for the outside BrimetoCloud.Authentication sign-in library: builds an HttpClient for
// a base address that sends the provider's token as "Authorization: Bearer <token>".
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace BrimetoCloud.Authentication
{
    public class BearerTokenHttpClientProvider
    {
        private readonly ITokenProvider tokenProvider;

        private readonly Uri baseUri;

        public BearerTokenHttpClientProvider(ITokenProvider tokenProvider, Uri baseUri)
        {
            this.tokenProvider = tokenProvider;
            this.baseUri = baseUri;
        }

        /// <summary>
        /// A new client per call; the caller disposes it. No token leaves the header off.
        /// </summary>
        public async Task<HttpClient> RetrieveClient()
        {
            var client = new HttpClient { BaseAddress = baseUri };
            var token = tokenProvider == null ? null : await tokenProvider.RetrieveToken().ConfigureAwait(false);
            if (!string.IsNullOrEmpty(token))
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            return client;
        }
    }
}
