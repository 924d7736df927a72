/*
 * Tests the Maps cloud mode through the repository manager against a local HTTP server. Answer
 * serves one region and two projects, only one of them with a point geometry. It also serves two
 * workspaces of that project, only one marked default, and the default workspace's image. The
 * login test shows that VerifyLogin depends on SyncAuthentication.SignedIn. The sync test shows
 * that the cache holds only the default workspace of the placed project, with its ids, region,
 * names, update time and image.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Solvarix.Tests.Cloud;
using Xunit;

namespace Solvarix.Tests.CloudSync
{
    /// <summary>
    /// The Maps cloud service through the repository manager: choosing it logs in with the
    /// user's Brimeto sign-in (A3), and a synchronization lists the default workspaces of the
    /// placed projects of every region (C1); against a local stand-in for the Maps service.
    /// </summary>
    [Collection("DependencyManager")]
    public class MapsSyncTests : IDisposable
    {
        private const string Updated = "2026-03-04T05:06:07Z";
        private readonly LocalHttpServer server;
        private readonly CloudSyncHost host;

        public MapsSyncTests()
        {
            server = new LocalHttpServer(Answer);
            host = new CloudSyncHost(mapsUri: server.BaseUri);
        }

        public void Dispose()
        {
            host.Dispose();
            server.Dispose();
        }

        /// <summary>
        /// Requests are routed by path alone, so every other path, including any request for p2's
        /// workspaces, gets 404.
        /// </summary>
        private static LocalHttpServer.Response Answer(LocalHttpServer.Request request)
        {
            switch (request.Path)
            {
                case "/regions":
                    return LocalHttpServer.Response.Json("[{\"locationId\":\"eu\",\"featuresApiUri\":\"http://127.0.0.1:1/\"}]");
                case "/projects":
                    // p2 has an empty geometry string, which keeps it out of the synced cache.
                    // p1's point geometry keeps it in.
                    return LocalHttpServer.Response.Json("{\"total\":2,\"items\":[" +
                        "{\"id\":\"p1\",\"name\":\"Roads\",\"location\":\"eu\",\"details\":{\"geometry\":\"POINT(8 47)\"}}," +
                        "{\"id\":\"p2\",\"name\":\"Unplaced\",\"location\":\"eu\",\"details\":{\"geometry\":\"\"}}]}");
                case "/projects/p1/spatialworkspaces":
                    // w2 is not default, so only w1 reaches the cache. Both workspaces carry the
                    // same update time.
                    return LocalHttpServer.Response.Json("{\"total\":2,\"items\":[" +
                        "{\"id\":\"w1\",\"name\":\"Bridge\",\"description\":\"survey\",\"default\":true,\"updatedUtc\":\"" + Updated + "\",\"coordinateSystem\":{\"zoneComponentId\":\"z32\"}}," +
                        "{\"id\":\"w2\",\"name\":\"Draft\",\"default\":false,\"updatedUtc\":\"" + Updated + "\",\"coordinateSystem\":{\"zoneComponentId\":\"z32\"}}]}");
                case "/projects/p1/spatialworkspaces/w1/image":
                    return new LocalHttpServer.Response { Body = "PNG", ContentType = "image/png" };
                default:
                    return LocalHttpServer.Response.Json("{}", 404);
            }
        }

        /// <summary>
        /// Built anew on each call from the share service with the Maps mode, which the host listed
        /// in shareservices.txt.
        /// </summary>
        private CloudLoginModel MapsLogin() => new CloudLoginModel
        {
            ServiceModel = host.Manager.ShareServices.First(s => s.CloudMode == CloudMode.BrimetoMaps),
            NetworkCredential = new NetworkCredential()
        };

        [Fact]
        public async Task ChoosingMapsLogsInWithTheBrimetoSignIn()
        {
            // The listing leaves the Maps address empty, yet the service model carries the Maps
            // address the host was given.
            Assert.Equal(server.BaseUri.ToString(), MapsLogin().ServiceModel.Url);
            Assert.Equal(LoginStatus.LoginSuccessful, (await host.Manager.VerifyLogin(MapsLogin())).LoginStatus);

            // Signing out makes the token getters return null, so the same login now fails.
            host.Authentication.SignedIn = false;
            Assert.Equal(LoginStatus.LoginFailed, (await host.Manager.VerifyLogin(MapsLogin())).LoginStatus);
        }

        [Fact]
        public async Task SyncListsTheDefaultWorkspacesOfPlacedProjects()
        {
            var manager = host.Manager;
            // As in the Connect test, the handler runs once during Logout and selects Maps, so the
            // sync that follows runs against this server.
            void OnLoggingOut(object sender, EventArgs e)
            {
                manager.LoggingOut -= OnLoggingOut;
                new CloudServiceProvider().SelectedServiceModel = MapsLogin().ServiceModel;
            }
            manager.LoggingOut += OnLoggingOut;
            await manager.Logout();

            await manager.Sync();

            var project = Assert.Single(await manager.GetSolvarixProjectCache());
            Assert.Equal("Bridge", project.Name);
            // The PDT file name follows the workspace name, not the project name.
            Assert.EndsWith("Bridge.pdt", project.PdtFilePath);
            var cloud = Assert.IsType<BrimetoMapsSolvarixProjectCloudModel>(project.SolvarixProjectCloudModel);
            Assert.Equal("p1", cloud.ProjectId);
            Assert.Equal("w1", cloud.WorkspaceId);
            Assert.Equal("eu", cloud.LocationId);
            // ProjectGroupName comes from the project (Roads), while the cached project's own name
            // comes from the workspace.
            Assert.Equal("Roads", cloud.ProjectGroupName);
            Assert.Equal(DateTimeOffset.Parse(Updated), cloud.LastModifiedOnCloud);
            Assert.Equal("PNG", System.Text.Encoding.UTF8.GetString(cloud.ImageData));
            // Every request, the image one included, carries the bearer token that
            // SyncAuthentication.AuthorizeAsync adds.
            Assert.All(server.Requests, r => Assert.Equal("Bearer " + Maps.MapsServices.Token, r.Headers["Authorization"]));
        }
    }
}
