/*
 * Drives the Connect cloud mode end to end through the repository manager, against a local Connect
 * service holding one survey project. The test logs in, selects Connect while logging out, then
 * syncs. It checks the project cache, downloads the survey and compares its bytes, then deletes
 * the survey on the cloud and reads the service's stored state.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Enums;
using Solvarix.Tests.Cloud;
using Solvarix.Tests.Maps;
using Xunit;

namespace Solvarix.Tests.CloudSync
{
    /// <summary>
    /// Connect chosen as the cloud service and used through the repository manager as the app
    /// does: logged in (A3), its survey listed in the project cache after a sync (C1, B1),
    /// downloaded byte-identical (C3) and deleted on Connect (B6).
    /// </summary>
    [Collection("DependencyManager")]
    public class ConnectSyncTests : IDisposable
    {
        private readonly ConnectTestService service = new ConnectTestService(MapsServices.Token);
        private readonly CloudSyncHost host;
        private readonly ConnectTestService.StoredProject project;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh host and service.
        /// The DependencyManager collection keeps these classes from running in parallel over the
        /// static container. The host is created with the service's address before the survey
        /// project is added.
        /// </summary>
        public ConnectSyncTests()
        {
            host = new CloudSyncHost(connectUri: service.Server.BaseUri);
            project = service.AddSurveyProject(ConnectRepositoryTests.PdtBytes);
        }

        public void Dispose()
        {
            host.Dispose();
            service.Dispose();
        }

        [Fact]
        public async Task ConnectSurveyIsListedDownloadedByteIdenticalAndDeleted()
        {
            var manager = host.Manager;
            // The Connect share service exists only because the host was given connectUri. An
            // empty NetworkCredential is enough, since the sign-in comes from SyncAuthentication.
            var loginModel = new CloudLoginModel { ServiceModel = manager.ShareServices.First(s => s.CloudMode == CloudMode.Connect), NetworkCredential = new NetworkCredential() };
            Assert.Equal(LoginStatus.LoginSuccessful, (await manager.VerifyLogin(loginModel)).LoginStatus);
            // The handler runs during Logout, removes itself so it fires only once, and selects
            // Connect. The following Sync then works against Connect, as the ServiceModel
            // assertion checks.
            void OnLoggingOut(object sender, EventArgs e)
            {
                manager.LoggingOut -= OnLoggingOut;
                new CloudServiceProvider().SelectedServiceModel = loginModel.ServiceModel;
            }
            manager.LoggingOut += OnLoggingOut;
            await manager.Logout();

            await manager.Sync();

            Assert.Equal(CloudMode.Connect, manager.ServiceModel.CloudMode);
            var survey = Assert.Single(await manager.GetSolvarixProjectCache());
            Assert.Equal("job1", survey.Name);
            Assert.Equal("t1", Assert.IsType<BrimetoConnectSolvarixProjectCloudModel>(survey.SolvarixProjectCloudModel).BrimetoConnectTodoIdentifier);

            // The download writes job1.pdt into MySolvarixDir, and its bytes must equal the PDT
            // bytes the project was created with.
            Assert.True(await manager.DownloadSolvarixProject(survey, null));
            Assert.Equal(ConnectRepositoryTests.PdtBytes, File.ReadAllBytes(Path.Combine(host.Folders.MySolvarixDir, "job1.pdt")));

            await manager.DeleteSolvarixProjectModel(survey, DeleteProjectType.DeleteCloud);
            Assert.True(project.Todos.Single(t => t.Identifier == "t1").IsDeleted);
            Assert.True(project.Files.Single(f => f.Entry.Name == "job1.pdt").Entry.IsDeleted);
        }

    }
}
