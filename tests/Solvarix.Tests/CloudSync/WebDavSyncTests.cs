using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Sync.Repositories;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Storage.Pdt11.InfoXmlWorker;
using Solvarix.Tests.Maps;
using Xunit;

namespace Solvarix.Tests.CloudSync
{
    /// <summary>
    /// The WebDAV cloud jobs through the repository manager as the app calls it: choose the
    /// service and log in (A3, as the user administration dialog does), synchronize the project
    /// list (C1), upload (C2), download (C3), delete, log out (A4); against a WebDAV server on
    /// 127.0.0.1 named in the share-service list.
    /// </summary>
    [Collection("DependencyManager")]
    public class WebDavSyncTests : IDisposable
    {
        private readonly LocalWebDavServer server = new LocalWebDavServer("surveyor", "secret");
        private readonly CloudSyncHost host;

        public WebDavSyncTests()
        {
            host = new CloudSyncHost(webDavUri: server.BaseUri);
        }

        public void Dispose()
        {
            host.Dispose();
            server.Dispose();
        }

        private CloudLoginModel LoginModel(string password, Uri uri = null)
        {
            var service = host.Manager.ShareServices.First(s => s.CloudMode == CloudMode.WebDAV);
            if (uri != null) service.Url = uri.ToString();
            return new CloudLoginModel { ServiceModel = service, NetworkCredential = new NetworkCredential("surveyor", password) };
        }

        /// <summary>
        /// The dialog's switch: verify, log the old session out, store service and credential
        /// when the manager reports the logout, then synchronize.
        /// </summary>
        private async Task<LoginResult> ChooseWebDavAndLogIn()
        {
            var manager = host.Manager;
            var loginModel = LoginModel("secret");
            var result = await manager.VerifyLogin(loginModel);
            if (result?.LoginStatus != LoginStatus.LoginSuccessful) return result;

            void OnLoggingOut(object sender, EventArgs e)
            {
                manager.LoggingOut -= OnLoggingOut;
                new CloudServiceProvider().SelectedServiceModel = loginModel.ServiceModel;
                host.Authentication.SetCredentials(loginModel.ServiceModel.CloudMode, loginModel.NetworkCredential);
            }
            manager.LoggingOut += OnLoggingOut;
            await manager.Logout();
            await manager.Sync();
            return result;
        }

        private string WriteLocalProject(string name, byte[] content)
        {
            var path = Path.Combine(host.Folders.MySolvarixDir, name + ".pdt");
            File.WriteAllBytes(path, content);
            return path;
        }

        private string RemotePath(string file) => server.BaseUri.AbsolutePath + "My Solvarix/" + file;

        [Fact]
        public async Task ChoosingWebDavLogsInAndOpensTheSolvarixFolder()
        {
            var result = await ChooseWebDavAndLogIn();

            Assert.Equal(LoginStatus.LoginSuccessful, result.LoginStatus);
            Assert.Equal(CloudMode.WebDAV, host.Manager.ServiceModel.CloudMode);
            Assert.True(host.Manager.CloudAvailable);
            Assert.Equal("surveyor", host.Authentication.WebDavNetworkCredential.UserName);
            Assert.Contains(server.BaseUri.AbsolutePath + "My Solvarix/", server.Folders.Keys);
        }

        /// <summary>
        /// The repository's first start on a server without the Solvarix folder makes the folder and
        /// uploads into it.
        /// </summary>
        [Fact]
        public async Task FirstStartMakesTheSolvarixFolderAndUploadsIntoIt()
        {
            var loginModel = LoginModel("secret");
            new CloudServiceProvider().SelectedServiceModel = loginModel.ServiceModel;
            host.Authentication.SetCredentials(CloudMode.WebDAV, loginModel.NetworkCredential);
            var repository = new WebDavRepository();
            await repository.InitAsync();

            var path = WriteLocalProject("site", new byte[] { 9 });
            Assert.Equal(CreationStatus.Successful, await repository.CreateSolvarixProjectModel(new SolvarixProjectModel { Name = "site", PdtFilePath = path }, null, false));
            Assert.Equal(new byte[] { 9 }, server.Files[RemotePath("site.pdt")]);
        }

        [Fact]
        public async Task ProjectIsUploadedListedDownloadedByteIdenticalAndDeleted()
        {
            await ChooseWebDavAndLogIn();
            var manager = host.Manager;
            var content = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray();
            var path = WriteLocalProject("site", content);

            // C2: the local project goes up into the Solvarix folder.
            var created = await manager.CreateSolvarixProjectModel(new SolvarixProjectModel { Name = "site", PdtFilePath = path }, null, false);
            Assert.Equal(CreationStatus.Successful, created);
            Assert.Equal(content, server.Files[RemotePath("site.pdt")]);
            // It is listed at once, with its record on the device and its record in the cloud.
            var made = Assert.Single(await manager.GetSolvarixProjectCache());
            Assert.Equal(RemotePath("site.pdt"), ((SolvarixProjectWebDavCloudModel)made.SolvarixProjectCloudModel).Url);
            Assert.NotNull(made.SolvarixProjectLocalModel);

            // C1: a project put on the server by another device is listed by the next sync.
            server.Files[RemotePath("office.pdt")] = new byte[] { 1, 2, 3 };
            await manager.Sync();
            var cache = await manager.GetSolvarixProjectCache();
            var office = cache.Single(p => p.Name == "office");
            Assert.Equal(RemotePath("office.pdt"), ((SolvarixProjectWebDavCloudModel)office.SolvarixProjectCloudModel).Url);
            Assert.Null(office.SolvarixProjectLocalModel);
            var site = cache.Single(p => p.Name == "site");
            Assert.NotNull(site.SolvarixProjectCloudModel);
            Assert.NotNull(site.SolvarixProjectLocalModel);

            // C3: the listed project comes down byte for byte and becomes a local project.
            File.Delete(path);
            Assert.True(await manager.DownloadSolvarixProject(site, null));
            Assert.Equal(content, File.ReadAllBytes(path));
            Assert.True(await manager.DownloadSolvarixProject(office, null));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(host.Folders.MySolvarixDir, "office.pdt")));
            // The download leaves device and server in step: the device's record takes the server copy's time, at once
            // and at the next sync (below).
            async Task<SolvarixProjectModel> Listed(string name) => (await manager.GetSolvarixProjectCache()).Single(p => p.Name == name);
            office = await Listed("office");
            Assert.Equal(office.SolvarixProjectCloudModel.LastModifiedOnCloud, office.SolvarixProjectLocalModel.LastModifiedOnDevice);

            // A project saved on the device (the save writes its time into the project's info) is newer than the
            // server's copy at the next sync, and saved to the cloud it replaces that copy.
            var diagnostics = DependencyManager.Get<IDiagnostics>();
            var info = Path.Combine(host.Folders.TempPath, "site_INFO.xml");
            var saved = DateTimeOffset.UtcNow;
            new InfoXmlFileWorker(diagnostics, info).WriteProjectInfoModel(new ProjectInfoModel { LastModified = saved });
            new OneFile(diagnostics).Many2One(path, new List<string> { info }, false);
            await manager.Sync();
            office = await Listed("office");
            Assert.Equal(office.SolvarixProjectCloudModel.LastModifiedOnCloud, office.SolvarixProjectLocalModel.LastModifiedOnDevice);
            site = await Listed("site");
            Assert.Equal(saved, site.SolvarixProjectLocalModel.LastModifiedOnDevice);
            Assert.True(saved > site.SolvarixProjectCloudModel.LastModifiedOnCloud);
            // The upload, a second after the save (the server's times are of whole seconds).
            await Task.Delay(1000);
            await manager.UpdateSolvarixProjectModel(site, null, false, false);
            Assert.Equal(File.ReadAllBytes(path), server.Files[RemotePath("site.pdt")]);
            // The upload leaves device and server in step (not newer on either side): the device's record takes the
            // server's time of its copy, at once and at the next sync (a restart's); an edit of the comment is a change
            // on the device again.
            site = await Listed("site");
            Assert.True(site.SolvarixProjectCloudModel.LastModifiedOnCloud > saved);
            Assert.Equal(site.SolvarixProjectCloudModel.LastModifiedOnCloud, site.SolvarixProjectLocalModel.LastModifiedOnDevice);
            await manager.Sync();
            site = await Listed("site");
            Assert.Equal(site.SolvarixProjectCloudModel.LastModifiedOnCloud, site.SolvarixProjectLocalModel.LastModifiedOnDevice);
            site.SolvarixProjectLocalModel.Comment = "checked";
            await manager.UpdateSolvarixProjectModel(site, null, false, true);
            site = await Listed("site");
            Assert.True(site.SolvarixProjectLocalModel.LastModifiedOnDevice > site.SolvarixProjectCloudModel.LastModifiedOnCloud);

            // Another device's later copy, of another comment, comes down over the device's own: the device's record
            // takes its comment and the server copy's time, at once and at the next sync.
            new InfoXmlFileWorker(diagnostics, info).WriteProjectInfoModel(new ProjectInfoModel { Description = "scoured", LastModified = saved });
            new OneFile(diagnostics).Many2One(info + ".pdt", new List<string> { info }, false);
            server.Files[RemotePath("site.pdt")] = File.ReadAllBytes(info + ".pdt");
            server.Modified[RemotePath("site.pdt")] = DateTime.UtcNow.AddSeconds(2);
            await manager.Sync();
            Assert.True(await manager.DownloadSolvarixProject(await Listed("site"), null));
            for (var i = 0; i < 2; i++, await manager.Sync())
            {
                site = await Listed("site");
                Assert.Equal("scoured", site.SolvarixProjectLocalModel.Comment);
                Assert.Equal(site.SolvarixProjectCloudModel.LastModifiedOnCloud, site.SolvarixProjectLocalModel.LastModifiedOnDevice);
            }

            // Deleting in the cloud removes the file there; the local copy stays.
            await manager.DeleteSolvarixProjectModel(site, DeleteProjectType.DeleteCloud);
            Assert.False(server.Files.ContainsKey(RemotePath("site.pdt")));
            Assert.True(File.Exists(path));
        }

        /// <summary>
        /// An upload that does not go out (its project has no cloud address) is reported as failed,
        /// and no cloud record is kept for it.
        /// </summary>
        [Fact]
        public async Task UploadThatDoesNotGoOutIsReportedAsFailed()
        {
            await ChooseWebDavAndLogIn();
            var path = WriteLocalProject("site", new byte[] { 9 });
            UpdateResult failed = null;
            host.Manager.UpdateProjectFailed += (s, e) => failed = e;

            await host.Manager.UpdateSolvarixProjectModel(new SolvarixProjectModel { Name = "site", PdtFilePath = path, SolvarixProjectCloudModel = new SolvarixProjectWebDavCloudModel() }, null, false, false);

            Assert.Equal(UploadStatus.UploadFailedFile, failed?.UploadStatusCloud);
            Assert.Empty(server.Files);
            Assert.Empty(await host.Manager.GetSolvarixProjectCache());
        }

        [Fact]
        public async Task LogoutDropsTheCloudServiceAndTheProjectCache()
        {
            await ChooseWebDavAndLogIn();
            server.Files[RemotePath("office.pdt")] = new byte[] { 1 };
            await host.Manager.Sync();
            Assert.NotEmpty(await host.Manager.GetSolvarixProjectCache());
            var loggedOut = false;
            host.Manager.LoggingOut += (s, e) => loggedOut = true;

            await host.Manager.Logout();

            Assert.True(loggedOut);
            Assert.False(host.Manager.CloudAvailable);
            Assert.False(host.Manager.Initialized);
            Assert.Empty(await host.Manager.GetSolvarixProjectCache());
        }

        /// <summary>
        /// The login answers the user sees: a refused password, a server that is not there, a
        /// server that does not let the user write.
        /// </summary>
        [Fact]
        public async Task LoginReportsRefusalMissingServerAndMissingPermission()
        {
            var refused = await host.Manager.VerifyLogin(LoginModel("wrong"));
            Assert.Equal(LoginStatus.LoginFailedWrongCredentials, refused.LoginStatus);

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var downUri = new Uri($"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/dav/");
            probe.Stop();
            var down = await host.Manager.VerifyLogin(LoginModel("secret", downUri));
            Assert.Equal(LoginStatus.LoginFailedNoConnection, down.LoginStatus);

            server.Allow = "OPTIONS, GET, PROPFIND";
            var readOnly = await host.Manager.VerifyLogin(LoginModel("secret", server.BaseUri));
            Assert.Equal(LoginStatus.LoginFailedPermission, readOnly.LoginStatus);
        }

        /// <summary>
        /// A file on the server and a project on the device under the same name are one project;
        /// a file removed from the server takes away only the cloud record of a project the
        /// device still holds.
        /// </summary>
        [Fact]
        public async Task SyncJoinsSameNamedProjectsAndKeepsLocalCopiesOfRemovedOnes()
        {
            var path = WriteLocalProject("site", new byte[] { 9 });
            await ChooseWebDavAndLogIn();
            server.Files[RemotePath("site.pdt")] = new byte[] { 9 };

            await host.Manager.Sync();
            var site = Assert.Single(await host.Manager.GetSolvarixProjectCache());
            Assert.NotNull(site.SolvarixProjectLocalModel);
            Assert.IsType<SolvarixProjectWebDavCloudModel>(site.SolvarixProjectCloudModel);

            // The next sync keeps the known project, lists the server's new one and runs to its end.
            server.Files[RemotePath("office.pdt")] = new byte[] { 1 };
            await host.Manager.Sync();
            Assert.Equal(new[] { "office", "site" }, (await host.Manager.GetSolvarixProjectCache()).Select(p => p.Name).OrderBy(n => n));
            Assert.DoesNotContain(((MapsDiagnostics)DependencyManager.Get<IDiagnostics>()).Messages, m => m.StartsWith("Failed on Sync"));

            // A listing the server fails fails that sync, which takes the cloud as it was, not as empty: both projects stay.
            server.FailingListings = 1;
            await host.Manager.Sync();
            Assert.Equal(new[] { "office", "site" }, (await host.Manager.GetSolvarixProjectCache()).Select(p => p.Name).OrderBy(n => n));

            server.Files.TryRemove(RemotePath("site.pdt"), out _);
            await host.Manager.Sync();
            site = (await host.Manager.GetSolvarixProjectCache()).Single(p => p.Name == "site");
            Assert.NotNull(site.SolvarixProjectLocalModel);
            Assert.Null(site.SolvarixProjectCloudModel);
            Assert.True(File.Exists(path));
        }

        /// <summary>
        /// A stored login the server refuses is reported by the sync; a project made then stays on
        /// the device, listed, though the server refuses its upload. Signed in, its upload, and a project made again
        /// under its name, leave device and server in step, the record with the new project's comment.
        /// </summary>
        [Fact]
        public async Task RefusedLoginIsReportedAndAProjectMadeThenStaysOnTheDevice()
        {
            var loginModel = LoginModel("wrong");
            new CloudServiceProvider().SelectedServiceModel = loginModel.ServiceModel;
            host.Authentication.SetCredentials(CloudMode.WebDAV, loginModel.NetworkCredential);
            LoginResult reported = null;
            host.Manager.LoginOnSyncFailed += (s, e) => reported = e;
            await host.Manager.Sync();
            Assert.Equal(LoginStatus.LoginFailedWrongCredentials, reported?.LoginStatus);

            var path = WriteLocalProject("site", new byte[] { 9 });
            var created = await host.Manager.CreateSolvarixProjectModel(new SolvarixProjectModel { Name = "site", PdtFilePath = path }, null, false);

            Assert.Equal(CreationStatus.FailedUnknown, created);
            Assert.Empty(server.Files);
            var site = Assert.Single(await host.Manager.GetSolvarixProjectCache());
            Assert.NotNull(site.SolvarixProjectLocalModel);
            Assert.Null(site.SolvarixProjectCloudModel);

            // The repository's background logins (one started at each access without a login) run out their tries
            // here, not into the next test's services and servers.
            var log = ((MapsDiagnostics)DependencyManager.Get<IDiagnostics>()).Messages;
            int Logins(string state) => log.ToArray().Count(m => m != null && m.Contains(state + " WebDavRepository"));
            for (var (quiet, until) = (0, DateTime.UtcNow.AddMinutes(1)); quiet < 3 && DateTime.UtcNow < until; await Task.Delay(500))
                quiet = Logins("Started") == Logins("Finished") ? quiet + 1 : 0;

            await ChooseWebDavAndLogIn();
            async Task<SolvarixProjectModel> InStep()
            {
                for (var i = 0; i < 2; i++, await host.Manager.Sync())
                {
                    site = Assert.Single(await host.Manager.GetSolvarixProjectCache());
                    Assert.Equal(File.ReadAllBytes(path), server.Files[RemotePath("site.pdt")]);
                    Assert.Equal(site.SolvarixProjectCloudModel.LastModifiedOnCloud, site.SolvarixProjectLocalModel.LastModifiedOnDevice);
                }
                return site;
            }
            site = Assert.Single(await host.Manager.GetSolvarixProjectCache());
            Assert.Equal(CreationStatus.Successful, await host.Manager.CreateSolvarixProjectModel(site, null, false));
            await InStep();

            var diagnostics = DependencyManager.Get<IDiagnostics>();
            var info = Path.Combine(host.Folders.TempPath, "site_INFO.xml");
            new InfoXmlFileWorker(diagnostics, info).WriteProjectInfoModel(new ProjectInfoModel { Description = "second pass", Tags = "weir" });
            new OneFile(diagnostics).Many2One(path, new List<string> { info }, false);
            Assert.Equal(CreationStatus.Successful, await host.Manager.CreateSolvarixProjectModel(new SolvarixProjectModel { Name = "site", PdtFilePath = path }, null, false));
            site = await InStep();
            Assert.Equal(("second pass", "weir"), (site.SolvarixProjectLocalModel.Comment, site.SolvarixProjectLocalModel.Tags));
        }
    }
}
