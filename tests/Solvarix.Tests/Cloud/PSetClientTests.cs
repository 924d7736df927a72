/*
 * Checks the PSet client against a LocalHttpServer. Listing follows the absolute next link across
 * pages and hands each page to a callback, and a single PSet is fetched by a link escaped into the
 * path. A service error reply becomes an InvalidServiceOperationException carrying its message. A
 * 201 change-set reply is read, while a 200 reply is rejected with error code NotImplemented.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Connect.PSet;
using Brimeto.Connect.PSet.Client;
using Xunit;

namespace Solvarix.Tests.Cloud
{
    public class PSetClientTests
    {
        [Fact]
        public async Task ListFollowsNextPagesAndGetReadsThePSet()
        {
            // Declared before assignment so the handler lambda can read server.BaseUri when
            // building the next link; no request arrives before the assignment completes.
            LocalHttpServer server = null;
            server = new LocalHttpServer(request =>
            {
                if (request.Path == "/v1/libraries/lib1/definitions/def1/psets" && request.Query("page") == null)
                    return LocalHttpServer.Response.Json("{\"items\":[{\"link\":\"a\"}],\"next\":\"" + server.BaseUri + "v1/libraries/lib1/definitions/def1/psets?page=2\"}");
                if (request.Path == "/v1/libraries/lib1/definitions/def1/psets")
                    return LocalHttpServer.Response.Json("{\"items\":[{\"link\":\"b\"}]}");
                if (request.Path == "/v1/libraries/lib1/definitions/def1/psets/tc%3A%2F%2Fpoint%2F7")
                    return LocalHttpServer.Response.Json("{\"link\":\"tc://point/7\",\"props\":{\"height\":1.8}}");
                return LocalHttpServer.Response.Json("{\"errorcode\":\"NotFound\",\"message\":\"missing\"}", 404);
            });
            using (server)
            {
                var client = new PSetClient(new PSetClientConfig { ServiceURI = new Uri(server.BaseUri, "v1/") }, new TestCredentials());
                try
                {
                    var pages = new List<PSetsPage>();
                    await client.ListAllPSetsAsync(new ListPSetsRequest { LibraryId = "lib1", DefinitionId = "def1", Link = "tc://point", Deleted = false }, pages.Add);
                    var pset = await client.GetPSetAsync(new GetPSetRequest { LibraryId = "lib1", DefinitionId = "def1", Link = "tc://point/7" });

                    Assert.Equal(new[] { "a", "b" }, pages.Select(p => (string)p.AdditionalProperties["items"][0]["link"]));
                    var first = server.Requests[0];
                    Assert.Equal("tc://point", first.Query("link"));
                    Assert.Equal("false", first.Query("deleted"));
                    // The expected header shows the bearer token that TestCredentials supplies.
                    Assert.Equal("Bearer old", first.Headers["Authorization"]);
                    Assert.Equal(1.8, (double)pset.AdditionalProperties["props"]["height"]);

                    // The library route falls through to the 404 reply, whose message becomes the
                    // exception's Message.
                    var error = await Assert.ThrowsAsync<InvalidServiceOperationException>(() => client.GetLibraryAsync(new GetLibraryRequest { LibraryId = "none" }));
                    Assert.Equal("missing", error.Message);
                }
                finally
                {
                    client.Dispose();
                }
            }
        }

        [Fact]
        public async Task ChangeSetReplyOtherThanCreatedOrAcceptedIsRejected()
        {
            // A request with mode=inline is answered 201; any other request gets 200.
            using (var server = new LocalHttpServer(request => request.Query("mode") == "inline"
                ? LocalHttpServer.Response.Json("{\"changes\":1}", 201)
                : LocalHttpServer.Response.Json("{}", 200)))
            {
                var client = new PSetClient(new PSetClientConfig { ServiceURI = server.BaseUri }, new TestCredentials());
                try
                {
                    var inline = await client.CreateChangeSetAsync(new InlineChangeSetRequest());
                    var error = await Assert.ThrowsAsync<InvalidServiceOperationException>(() => client.CreateChangeSetAsync(new CreateChangeSetRequest()));

                    Assert.IsType<ChangeSetResponseInline>(inline);
                    Assert.Equal("NotImplemented", error.ErrorCode);
                    Assert.Equal("POST", server.Requests[0].Method);
                }
                finally
                {
                    client.Dispose();
                }
            }
        }

        /// <summary>
        /// Adds the mode=inline query parameter so the handler answers this request with 201.
        /// </summary>
        private class InlineChangeSetRequest : CreateChangeSetRequest
        {
            public override IDictionary<string, string> AdditionalQueryParameters => new Dictionary<string, string> { { "mode", "inline" } };
        }
    }
}
