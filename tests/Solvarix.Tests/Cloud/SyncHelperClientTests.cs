/*
 * Tests the sync-helper client against a local HTTP server. Reading a project's file structure
 * pages through each object type and access level by cursor, then merges every page into one list.
 * A permission heartbeat whose answer has no content starts its cursor at "0". Each test owns its
 * server and disposes the client in a finally block before the server is disposed.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Connect.SyncHelper.Client;
using Brimeto.Connect.SyncHelper.Client.Models;
using Xunit;

namespace Solvarix.Tests.Cloud
{
    public class SyncHelperClientTests
    {
        [Fact]
        public void ProjectStructurePagesByCursorPerAccessLevelAndType()
        {
            // The handler picks its answer from the query. Full-access folders come in two pages,
            // and the first page hands out cursor c1 in X-Cursor. Read-only files come in one
            // page. Every other combination gets 204 with no content.
            using (var server = new LocalHttpServer(request =>
            {
                var type = request.Query("objectType");
                var permission = request.Query("permission");
                if (type == EntityType.Folder && permission == AccessLevel.Full && request.Query("cursor") == "0")
                {
                    var first = LocalHttpServer.Response.Json("[{\"id\":\"f1\",\"nm\":\"Survey\",\"tp\":\"FOLDER\",\"ct\":1500}]");
                    // The header value is JSON-quoted, while the follow-up request is checked for
                    // the bare c1, so the client takes the quotes off.
                    first.Headers["X-Cursor"] = "\"c1\"";
                    return first;
                }
                if (type == EntityType.Folder && permission == AccessLevel.Full)
                    return LocalHttpServer.Response.Json("[{\"id\":\"f2\",\"nm\":\"Photos\",\"tp\":\"FOLDER\"}]");
                if (type == EntityType.File && permission == AccessLevel.Read)
                    return LocalHttpServer.Response.Json("[{\"id\":\"j1\",\"nm\":\"site.job\",\"tp\":\"FILE\",\"sz\":42}]");
                return new LocalHttpServer.Response { Status = 204 };
            }))
            {
                // The trailing slash keeps sync a directory, so the client's request paths resolve
                // under /sync/, as the path assertion expects.
                var client = new SyncHelperClient(new SyncHelperClientConfig { ServiceURI = new Uri(server.BaseUri, "sync/") }, new TestCredentials());
                try
                {
                    var items = client.GetProjectFileStructure("p1");

                    Assert.Equal(new[] { "Survey", "Photos", "site.job" }, items.Select(i => i.Name));
                    Assert.True(items[0].IsFolder);
                    // ct is read as milliseconds since the Unix epoch, so 1500 gives one and a
                    // half seconds past it.
                    Assert.Equal(new DateTimeOffset(1970, 1, 1, 0, 0, 1, 500, TimeSpan.Zero), items[0].CreatedOn);
                    Assert.Equal(42, items[2].Size);
                    Assert.All(server.Requests, r => Assert.Equal("/sync/projects/p1", r.Path));
                    Assert.Contains(server.Requests, r => r.Query("cursor") == "c1");
                    // Five requests in all, one of them the follow-up page at c1. The second
                    // folder page sends no X-Cursor, so paging for that combination stops there.
                    Assert.Equal(5, server.Requests.Length);
                }
                finally
                {
                    client.Dispose();
                }
            }
        }

        [Fact]
        public async Task HeartbeatWithoutContentStartsCursorAtZero()
        {
            using (var server = new LocalHttpServer(request => new LocalHttpServer.Response { Status = 204 }))
            {
                var client = new SyncHelperClient(new SyncHelperClientConfig { ServiceURI = server.BaseUri }, new TestCredentials());
                try
                {
                    var heartbeat = await client.GetPermissionHeartbeatAsync("p1");

                    // A 204 without a body leaves nothing to read a cursor from, so the heartbeat
                    // falls back to "0".
                    Assert.Equal("0", heartbeat.PermissionCursor);
                    Assert.Equal("/projects/p1/permissions", server.Requests.Single().Path);
                }
                finally
                {
                    client.Dispose();
                }
            }
        }
    }
}
