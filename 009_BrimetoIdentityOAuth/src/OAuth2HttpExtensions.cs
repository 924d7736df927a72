using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Brimeto.Identity.OAuth
{
    /// <summary>
    /// Provides extension methods to acquire/refresh tokens using HttpClient
    /// </summary>
    public static class OAuth2HttpExtensions
    {
        /// <summary>
        /// Acquires an access token asynchronously using a resource owner's credentials.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="clientCredentials">The client's credentials.</param>
        /// <param name="userCredentials">The resource owner's credentials.</param>
        /// <param name="scopes">The optional requested scopes.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>
        /// A <see cref="Task{T}"/> representing the asynchronous operation.
        /// </returns>
        public static Task<TokenResponse> AcquireTokenAsync(this HttpClient client,
            ClientCredentials clientCredentials, NetworkCredential userCredentials, IEnumerable<string> scopes = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            if (client == null)
                throw new ArgumentNullException("client");
            if (clientCredentials == null)
                throw new ArgumentNullException("clientCredentials");
            if (userCredentials == null)
                throw new ArgumentNullException("userCredentials");

            // A null scope list asks for "openid" alone. An empty list sends an empty scope value,
            // not the default. Several scopes are joined with spaces, e.g. {"openid","email"}
            // becomes "openid email".
            var scope = scopes == null ? "openid" : String.Join(" ", scopes);

            var body = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", "password"),
                new KeyValuePair<string, string>("username", userCredentials.UserName),
                new KeyValuePair<string, string>("password", userCredentials.Password),
                new KeyValuePair<string, string>("tenantDomain", "brimeto.com"),
                new KeyValuePair<string, string>("scope", scope)
            };

            // The client is sent as HTTP Basic, Base64 of UTF-8 "id:secret". For example, Id "app"
            // and Secret "s3" give "app:s3", which encodes to "YXBwOnMz".
            var authorization = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{clientCredentials.Id}:{clientCredentials.Secret}"));

            return client.AcquireTokenAsync(body, authorization, cancellationToken);
        }

        /// <summary>
        /// Acquires an access token asynchronously using an authorization code obtained from the user.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="clientCredentials">The client's credentials.</param>
        /// <param name="code">The authorization code.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>
        /// A <see cref="Task{TResult}"/> representing the asynchronous operation.
        /// </returns>
        public static Task<TokenResponse> AcquireTokenAsync(this HttpClient client, ClientCredentials clientCredentials, string code, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (client == null)
                throw new ArgumentNullException("client");
            if (clientCredentials == null)
                throw new ArgumentNullException("clientCredentials");
            // The code grant must echo the redirect URI, so it is checked before any request is
            // built.
            if (clientCredentials.RedirectUri == null)
                throw new ArgumentException("RedirectUri must be not null", "clientCredentials");
            if (code == null)
                throw new ArgumentNullException("code");

            var authorization = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{clientCredentials.Id}:{clientCredentials.Secret}"));

            // OriginalString sends the URI exactly as the caller gave it, not a normalized form,
            // so it can match the value used when the code was issued.
            var body = new[]
            {
                new KeyValuePair<string, string>("grant_type", "authorization_code"),
                new KeyValuePair<string, string>("code", code),
                new KeyValuePair<string, string>("redirect_uri", clientCredentials.RedirectUri.OriginalString),
                 new KeyValuePair<string, string>("tenantDomain", "brimeto.com")
            };

            return client.AcquireTokenAsync(body, authorization, cancellationToken); ;
        }

        /// <summary>
        /// Refreshes an access token asynchronously.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="clientCredentials">The client's credentials.</param>
        /// <param name="refreshToken">The refresh token.</param>
        /// <param name="cancellationToken">A cancellation token that can be used by other objects or threads to receive notice of cancellation.</param>
        /// <returns>
        /// A <see cref="Task{TResult}"/> representing the asynchronous operation.
        /// </returns>
        public static Task<TokenResponse> RefreshTokenAsync(this HttpClient client, ClientCredentials clientCredentials, string refreshToken, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (client == null)
                throw new ArgumentNullException("client");
            if (clientCredentials == null)
                throw new ArgumentNullException("clientCredentials");
            if (refreshToken == null)
                throw new ArgumentNullException("refreshToken");

            // The refresh grant puts client_id and client_secret in the form body, so it sends no
            // Authorization header.
            var body = new[]
            {
                new KeyValuePair<string, string>("grant_type", "refresh_token"),
                new KeyValuePair<string, string>("refresh_token", refreshToken),
                new KeyValuePair<string, string>("client_id", clientCredentials.Id),
                new KeyValuePair<string, string>("client_secret", clientCredentials.Secret),
                new KeyValuePair<string, string>("tenantDomain", "brimeto.com")
            };

            // A null header value tells the shared helper to leave Authorization off.
            return client.AcquireTokenAsync(body, null, cancellationToken);
        }

        /// <summary>
        /// Shared POST for every grant. It throws TokenException on any non-success status and
        /// otherwise returns the parsed TokenResponse.
        /// </summary>
        static async Task<TokenResponse> AcquireTokenAsync(this HttpClient client, 
            IEnumerable<KeyValuePair<string, string>> body, string authorizationHeader,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // "token" is a relative URI, so the HttpClient needs a BaseAddress. The request goes
            // to BaseAddress plus "token".
            using (var request = new HttpRequestMessage(HttpMethod.Post, "token"))
            {
                request.Content = new FormUrlEncodedContent(body);

                if (authorizationHeader != null)
                    request.Headers.Authorization  = new AuthenticationHeaderValue("basic", authorizationHeader);

                using (request)
                using (var response = await client.SendAsync(request, cancellationToken).ConfigureAwait(false))
                {
                    // On failure, the error body is read as a TokenErrorResponse and raised
                    // together with the numeric status code. A body that cannot be read as that
                    // type fails here instead.
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new TokenException(await response.Content.ReadAsAsync<TokenErrorResponse>(cancellationToken).ConfigureAwait(false),
                            (int)response.StatusCode);
                    }
                    else
                        return await response.Content.ReadAsAsync<TokenResponse>(cancellationToken).ConfigureAwait(false);
                }
            }
        }
    }
}
