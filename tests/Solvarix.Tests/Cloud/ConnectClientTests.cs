/*
 * Exercises the HTTP client against a LocalHttpServer that records every request it receives. The
 * three paths covered are a multipart upload with its headers and progress, a retried 503 followed
 * by a single credential refresh after a 401, and a 404 that becomes an
 * InvalidServiceOperationException with no retry. CreateClient points the client's ServiceURI at
 * the local server and gives it TestRetryConfig, whose tiny delays keep retries fast.
 * TestCredentials signs each request with its current bearer token, and on invalidation it
 * switches tokens and counts the call. This lets the tests read from the recorded requests which
 * token each attempt carried.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Common;
using Brimeto.Connect.Client.Common.Http;
using Xunit;

namespace Solvarix.Tests.Cloud
{
    /// <summary>
    /// Retry settings with base and maximum delays of 1 and 5, in whatever unit the client applies,
    /// so retries add almost no time; MaxErrorRetry defaults to 2 and can be set per client.
    /// </summary>
    internal class TestRetryConfig : IRetryConfig
    {
        public int BaseDelay => 1;
        public int MaxDelay => 5;
        public int MaxErrorRetry { get; set; } = 2;
    }

    /// <summary>
    /// Hands out "old" until told the credentials are invalid, then "new".
    /// </summary>
    internal class TestCredentials : ICredentialsProvider
    {
        /// <summary>
        /// Public so a test can read or preset it; every request is signed with "old" until an
        /// invalidation.
        /// </summary>
        public string Token = "old";
        /// <summary>
        /// Counts refreshes; the retry test expects exactly one.
        /// </summary>
        public int Invalidations;

        public Task AuthorizeAsync(HttpRequestMessage request)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Token);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Re-signs the same request with the switched token, so the client's next attempt carries
        /// "Bearer new".
        /// </summary>
        public Task InvalidateAndAuthorizeAsync(HttpRequestMessage request, HttpResponseMessage response)
        {
            Invalidations++;
            Token = "new";
            return AuthorizeAsync(request);
        }
    }

    public class ConnectClientTests
    {
        /// <summary>
        /// Credentials may be null, as in the upload test, where the token is passed to the call
        /// instead.
        /// </summary>
        private static BrimetoConnectHttpClient CreateClient(LocalHttpServer server, ICredentialsProvider credentials, int retries = 2)
        {
            return BrimetoConnectHttpClient.Create(new ClientConfig { ServiceURI = server.BaseUri, RetryConfig = new TestRetryConfig { MaxErrorRetry = retries } }, credentials);
        }

        [Fact]
        public async Task UploadSendsFileWithAuthorizationVersionAndReportsProgress()
        {
            // Every request gets a 201 with a small JSON body, so only the outgoing request is
            // under test.
            using (var server = new LocalHttpServer(request => LocalHttpServer.Response.Json("{\"id\":\"f1\"}", 201)))
            using (var client = CreateClient(server, null))
            {
                // 200000 bytes is large enough for the upload to report progress more than once.
                var path = Path.Combine(Directory.CreateTempSubdirectory("upload").FullName, "survey.job");
                File.WriteAllText(path, new string('x', 200000));
                var reported = new List<int>();
                using var file = File.OpenRead(path);
                // VersionId "v7" is expected to arrive as a quoted If-Match header.
                var upload = new FileUploadRequest { Stream = file, Name = "survey.job", ContentType = "application/octet-stream", VersionId = "v7", Progress = e => reported.Add(e.ProgressPercentage) };

                // The token given here must appear as the bearer header even though the client has
                // no credentials provider.
                using (var response = await client.UploadFileAsync(new Uri(server.BaseUri, "files"), "tok-9", upload, TimeSpan.FromSeconds(10)))
                {
                    Assert.Equal(HttpStatusCode.Created, response.StatusCode);
                }

                // Single also proves that the upload was sent once, not retried.
                var request = server.Requests.Single();
                Assert.Equal("POST", request.Method);
                Assert.Equal("Bearer tok-9", request.Headers["Authorization"]);
                Assert.Equal("\"v7\"", request.Headers["If-Match"]);
                Assert.Contains("tc-client-c/", request.Headers["User-Agent"]);
                Assert.Contains("filename=\"survey.job\"", request.Body);
                Assert.Contains(new string('x', 200000), request.Body);
                // Progress must arrive more than once, end at 100 and never go down; comparing
                // with the sorted list checks the last rule.
                Assert.True(reported.Count > 1);
                Assert.Equal(100, reported.Last());
                Assert.Equal(reported.OrderBy(p => p), reported);
            }
        }

        [Fact]
        public async Task ServerErrorIsRetriedAndInvalidCredentialsRefreshedOnce()
        {
            var calls = 0;
            using (var server = new LocalHttpServer(request =>
            {
                // Interlocked because the handler may run on a server thread; only the very first
                // request gets the 503.
                if (Interlocked.Increment(ref calls) == 1)
                    return LocalHttpServer.Response.Json("{\"errorcode\":\"Busy\",\"message\":\"try later\"}", 503);
                // After the first request, only the refreshed token succeeds; the old one gets a
                // 401.
                return request.Headers["Authorization"] == "Bearer new"
                    ? LocalHttpServer.Response.Json("{\"ok\":true}")
                    : LocalHttpServer.Response.Json("{\"errorcode\":\"InvalidToken\",\"message\":\"expired\"}", 401);
            }))
            {
                var credentials = new TestCredentials();
                using (var client = CreateClient(server, credentials))
                using (var response = await client.CreateRequest(HttpMethod.Get, new Uri(server.BaseUri, "projects")).SendAsync())
                {
                    Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                }

                // 503, then 401 with the old token, then the new token succeeds.
                Assert.Equal(new[] { "Bearer old", "Bearer old", "Bearer new" }, server.Requests.Select(r => r.Headers["Authorization"]));
                // Two failed attempts but one invalidation: the 503 is retried as is, and only the
                // 401 triggers a refresh.
                Assert.Equal(1, credentials.Invalidations);
            }
        }

        [Fact]
        public async Task ClientErrorThrowsServiceErrorWithoutRetry()
        {
            using (var server = new LocalHttpServer(request => LocalHttpServer.Response.Json("{\"errorcode\":\"NotFound\",\"message\":\"no such project\"}", 404)))
            using (var client = CreateClient(server, new TestCredentials()))
            {
                // A 404 is thrown as an error rather than returned as a response.
                var error = await Assert.ThrowsAsync<InvalidServiceOperationException>(() => client.CreateRequest(HttpMethod.Get, new Uri(server.BaseUri, "projects/x")).SendAsync());

                // Code and message come from the JSON body's errorcode and message fields.
                Assert.Equal("NotFound", error.ErrorCode);
                Assert.Equal("no such project", error.Message);
                // The body has no retryable field, and Retryable stays null.
                Assert.Null(error.Retryable);
                // One recorded request proves a 404 is not retried, even with MaxErrorRetry at 2.
                Assert.Single(server.Requests);
            }
        }
    }
}
