/*
 * Runs the coordinate-system database check against a local server that reports version 12 and
 * serves a matching XML database. A newer version replaces the device copy in FixedDir and writes
 * a second copy to GeodataDir, then shows a success toast. An equal version downloads nothing. A
 * download that is not XML leaves the device copy alone and shows a warning toast.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Solvarix.Tests.Cloud;
using Xunit;

namespace Solvarix.Tests.CloudSync
{
    /// <summary>
    /// Coordinate-system database update (job C7) as the manager's synchronization runs it: the
    /// coordinate-system service on 127.0.0.1 (the service address the app sets) reports its
    /// database version, and a newer database replaces the device's.
    /// </summary>
    [Collection("DependencyManager")]
    public class CoordinateSystemDatabaseSyncTests : IDisposable
    {
        /// <summary>
        /// The version attribute here must match the version the server reports, so that after an
        /// update the device reads 12 as current.
        /// </summary>
        private const string Database = "<CoordSystemDatabase databaseVersion=\"12\"><Zone id=\"z32\"/></CoordSystemDatabase>";
        private readonly LocalHttpServer server;
        private readonly CloudSyncHost host;

        public CoordinateSystemDatabaseSyncTests()
        {
            // Only two paths are served: the version query and the database. Anything else gets
            // 404.
            server = new LocalHttpServer(request =>
                request.Path == "/coordinatesystems/versionInfo" ? LocalHttpServer.Response.Json("{\"coordSystemDatabaseVersion\":\"12\"}")
                : request.Path == "/coordinatesystems/database" ? new LocalHttpServer.Response { Body = Database, ContentType = "application/xml" }
                : LocalHttpServer.Response.Json("{}", 404));
            host = new CloudSyncHost();
            // The service address is set only after the host exists, because the host's
            // constructor resets the container.
            CoordinateSystemService.Instance(true, false).ServiceUrl = server.BaseUri.ToString();
        }

        public void Dispose()
        {
            // Points the shared service away from this server before the server is disposed, so
            // later tests do not reach it.
            CoordinateSystemService.Instance(true, false).ServiceUrl = string.Empty;
            host.Dispose();
            server.Dispose();
        }

        private string LocalDatabase => Path.Combine(host.Folders.FixedDir, TGLConfigData.crsDatabaseName);

        [Fact]
        public async Task NewerDatabaseOnTheServiceReplacesTheDevicesOne()
        {
            // Version 11 against the server's 12 makes the check download the database.
            File.WriteAllText(LocalDatabase, "<CoordSystemDatabase databaseVersion=\"11\"/>");

            await host.Manager.CoordinateSystemDatabaseRepository.CheckAndUpdateCoordinateSystemDatabaseFile(CancellationToken.None);

            Assert.Equal(Database, File.ReadAllText(LocalDatabase));
            Assert.Equal(Database, File.ReadAllText(Path.Combine(host.Folders.GeodataDir, "CoordSystemDatabase.xml")));
            Assert.Contains(host.Notifications.Toasts, t => t.Item1 == "CSS_UpdateSucessful" && t.Item2 == ToastType.Success);
            // download.xml holds the download while it is checked. It must be gone once the
            // database has replaced the device copy.
            Assert.False(File.Exists(Path.Combine(host.Folders.FixedDir, "download.xml")));
        }

        /// <summary>
        /// An equal version downloads nothing; a database that is not XML leaves the device's
        /// copy and tells the user the update failed.
        /// </summary>
        [Fact]
        public async Task SameVersionKeepsTheDatabaseAndABrokenDownloadIsReported()
        {
            const string local = "<CoordSystemDatabase databaseVersion=\"12\"/>";
            File.WriteAllText(LocalDatabase, local);
            // Both sides report 12, so the check stops after the version query.
            await host.Manager.CoordinateSystemDatabaseRepository.CheckAndUpdateCoordinateSystemDatabaseFile(CancellationToken.None);
            Assert.Equal(local, File.ReadAllText(LocalDatabase));
            Assert.DoesNotContain(server.Requests, r => r.Path == "/coordinatesystems/database");

            // This server reports 13, so a download is attempted, but its body is plain text and
            // cannot be read as the database.
            var broken = new LocalHttpServer(request => request.Path == "/coordinatesystems/versionInfo"
                ? LocalHttpServer.Response.Json("{\"coordSystemDatabaseVersion\":\"13\"}")
                : new LocalHttpServer.Response { Body = "not xml", ContentType = "text/plain" });
            using (broken)
            {
                // The shared service is pointed at the broken server only inside the using block.
                // The class Dispose later clears the address.
                CoordinateSystemService.Instance(false, false).ServiceUrl = broken.BaseUri.ToString();
                await host.Manager.CoordinateSystemDatabaseRepository.CheckAndUpdateCoordinateSystemDatabaseFile(CancellationToken.None);
            }
            Assert.Equal(local, File.ReadAllText(LocalDatabase));
            Assert.Contains(host.Notifications.Toasts, t => t.Item1 == "CSS_UpdateFailed" && t.Item2 == ToastType.Warning);
        }
    }
}
