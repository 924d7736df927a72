/*
 * Exercises the OAuth token extensions on HttpClient against a LocalHttpServer. A password grant
 * and a refresh must both post to /token and return the id tokens the server sends, and an error
 * reply must come back as a TokenException. The assertions fix the shape of each request: the
 * password grant carries the client credentials in an Authorization header, while the refresh
 * sends no header and puts the client secret in the form body.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Brimeto.Identity.OAuth;
using Xunit;

namespace Solvarix.Tests.Cloud
{
    public class OAuthTests
    {
        private static readonly ClientCredentials Client = new ClientCredentials("app", "s3");

        [Fact]
        public async Task PasswordGrantThenRefreshReturnTheIdTokens()
        {
            // The handler tells the two grants apart by grant_type in the form body; the refresh
            // reply holds only an id token.
            using (var server = new LocalHttpServer(request =>
                request.Body.Contains("grant_type=password")
                    ? LocalHttpServer.Response.Json("{\"id_token\":\"id-1\",\"access_token\":\"a-1\",\"refresh_token\":\"r-1\"}")
                    : LocalHttpServer.Response.Json("{\"id_token\":\"id-2\"}")))
            using (var http = new HttpClient { BaseAddress = server.BaseUri })
            {
                var token = await http.AcquireTokenAsync(Client, new NetworkCredential("ann", "pw"), new[] { "openid", "email" });
                var refreshed = await http.RefreshTokenAsync(Client, "r-1");

                Assert.Equal("id-1", token.IdToken);
                Assert.Equal("id-2", refreshed.IdToken);
                var grant = server.Requests[0];
                Assert.Equal("/token", grant.Path);
                Assert.Equal("basic YXBwOnMz", grant.Headers["Authorization"]);
                Assert.Contains("username=ann", grant.Body);
                // The space between the two scopes is form-encoded as a plus sign.
                Assert.Contains("scope=openid+email", grant.Body);
                var refresh = server.Requests[1];
                Assert.Null(refresh.Headers["Authorization"]);
                Assert.Contains("refresh_token=r-1", refresh.Body);
                Assert.Contains("client_secret=s3", refresh.Body);
            }
        }

        [Fact]
        public async Task ErrorResponseThrowsTokenExceptionWithStatusAndError()
        {
            using (var server = new LocalHttpServer(request =>
                LocalHttpServer.Response.Json("{\"error\":\"invalid_grant\",\"error_description\":\"expired\"}", 400)))
            using (var http = new HttpClient { BaseAddress = server.BaseUri })
            {
                var error = await Assert.ThrowsAsync<TokenException>(() => http.RefreshTokenAsync(Client, "old"));

                Assert.Equal(400, error.HttpStatusCode);
                Assert.Equal("invalid_grant", error.Response.Error);
                // The message is built from both the error and the error_description fields.
                Assert.Equal("Error 'invalid_grant' acquiring token: 'expired'", error.ToString());
            }
        }
    }
}
