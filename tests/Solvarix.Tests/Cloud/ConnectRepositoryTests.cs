using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client.Models;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Model.Processor;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Cloud.Sync.Repositories;
using Brimeto.Solvarix.DependencyInjection;
using Microsoft.EntityFrameworkCore;
using Solvarix.Tests.Storage;
using Xunit;

namespace Solvarix.Tests.Cloud
{
    /// <summary>
    /// The Connect jobs through the Connect repository as RepositoryManager creates and calls it
    /// (A3 login, A4 logout, C1 sync into the project cache, C3 download, C4 templates and user
    /// coordinate systems, B6 delete, C5 project creation), against a Connect service on
    /// 127.0.0.1 reached through the app's Connect address setting.
    /// </summary>
    [Collection("DependencyManager")]
    public class ConnectRepositoryTests : IDisposable
    {
        /// <summary>
        /// A 70000-byte survey body with a repeating, non-constant pattern (i=1 gives 7, i=36 gives
        /// 252 % 251 = 1). Any dropped, reordered or reversed bytes therefore fail the
        /// byte-for-byte comparisons.
        /// </summary>
        internal static readonly byte[] PdtBytes = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7 % 251)).ToArray();

        readonly ConnectTestService service = new ConnectTestService();
        /// <summary>
        /// The temporary app folders registered for this test; they are disposed after the service
        /// in Dispose.
        /// </summary>
        readonly TempFolders folders;
        readonly ConnectTestService.StoredProject project;

        public ConnectRepositoryTests()
        {
            // Clears services registered by an earlier test so that Register below starts from an
            // empty container.
            DependencyManager.ResetService();
            // Points the app's Connect address setting at the service and returns the folders the
            // repository writes into.
            folders = ConnectServices.Register(service.Server.BaseUri);
            // Creates the project cache database schema, so the first sync has tables to write
            // into.
            new ProjectCacheContext().Database.EnsureCreated();

            // A Connect project with one survey, a template archive, a user coordinate system and a user CSV format.
            project = service.AddSurveyProject(PdtBytes);
            // Each folder is added under the project root with null content. The file is then
            // added inside that folder by using the folder entry's identifier as the parent.
            var root = project.Project.RootFolderIdentifier;
            var templates = service.AddFile(project, root, "SolvarixTemplates", null);
            // A template archive whose entry names match the archive's base name "site"; the
            // template tests expect "site" and "site.fxl" to be unpacked.
            service.AddFile(project, templates.Entry.Identifier, "site.tzp", Zip(("site", "lookup"), ("site.fxl", "<features/>")));
            // A file in the template folder that is not an archive, so the test can show it is not
            // copied into the config folder.
            service.AddFile(project, templates.Entry.Identifier, "notes.txt", Encoding.UTF8.GetBytes("not a template"));
            var crs = service.AddFile(project, root, "SolvarixUserCoordSystems", null);
            service.AddFile(project, crs.Entry.Identifier, "zone.jxl", Encoding.UTF8.GetBytes("<JOBFile/>"));
            var csv = service.AddFile(project, root, "SolvarixUserCsv", null);
            service.AddFile(project, csv.Entry.Identifier, "Stakeout.csv", Encoding.UTF8.GetBytes("P,N,E"));
        }

        /// <summary>
        /// Stops the service before resetting the container and deleting the folders.
        /// </summary>
        public void Dispose()
        {
            service.Dispose();
            DependencyManager.ResetService();
            folders.Dispose();
        }

        /// <summary>
        /// Builds an in-memory zip with one text entry per tuple, used for template archives.
        /// </summary>
        static byte[] Zip(params (string Name, string Text)[] entries)
        {
            var stream = new MemoryStream();
            // leaveOpen is true so the MemoryStream survives the archive's disposal. Disposing the
            // archive is what writes the zip's central directory, so ToArray must come after this
            // block.
            using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                foreach (var entry in entries)
                {
                    // The writer is disposed at the end of each iteration, which flushes and
                    // closes that entry before the next one is created.
                    using var writer = new StreamWriter(archive.CreateEntry(entry.Name).Open());
                    writer.Write(entry.Text);
                }
            }
            return stream.ToArray();
        }

        /// <summary>
        /// Reads the cache through a fresh context, so it sees what the repository committed and
        /// not any tracked state.
        /// </summary>
        static async Task<List<SolvarixProjectModel>> CachedProjects()
        {
            await using var context = await ProjectCacheContext.GetProjectCacheAsync();
            // The local and cloud parts are loaded explicitly so the assertions can read them from
            // each cached project.
            return await context.SolvarixProjectModels.Include(p => p.SolvarixProjectLocalModel).Include(p => p.SolvarixProjectCloudModel).ToListAsync();
        }

        /// <summary>
        /// Signs in and syncs, asserting that both succeed, so a broken setup fails here rather
        /// than later in the test. When a list is given, the handler is attached before sync so the
        /// added event raised by sync is recorded.
        /// </summary>
        async Task<IRepository> SignedInAndSynced(List<Guid> added = null)
        {
            IRepository repository = new BrimetoConnectRepository();
            if (added != null)
            {
                repository.SolvarixProjectAddedGuid += (s, id) => added.Add(id);
            }
            Assert.Equal(LoginStatus.LoginSuccessful, (await repository.LoginAsync(CancellationToken.None)).LoginStatus);
            Assert.True(await repository.SyncNow(CancellationToken.None));
            return repository;
        }

        [Fact]
        public async Task Sync_C1_B1_PutsTheConnectSurveyInTheProjectCache()
        {
            var added = new List<Guid>();
            await SignedInAndSynced(added);

            // The seeded survey yields exactly one cached project. Its cloud part must be the
            // Connect-specific model for the identifier checks below.
            var cached = Assert.Single(await CachedProjects());
            var cloud = Assert.IsType<BrimetoConnectSolvarixProjectCloudModel>(cached.SolvarixProjectCloudModel);
            Assert.Equal("job1", cached.Name);
            Assert.Equal(Path.Combine(folders.MySolvarixDir, "job1.pdt"), cached.PdtFilePath);
            Assert.Equal(project.Project.Identifier, cloud.BrimetoConnectProjectIdentifier);
            Assert.Equal("Roads", cloud.ProjectGroupName);
            Assert.Equal("t1", cloud.BrimetoConnectTodoIdentifier);
            Assert.Equal(project.Files.Single(f => f.Entry.Name == "job1.pdt").Entry.Identifier, cloud.BrimetoConnectFileIdentifier);
            // The file's modification time on Connect is carried into the cache unchanged, with a
            // zero offset.
            Assert.Equal(new DateTimeOffset(2026, 3, 1, 0, 0, 0, TimeSpan.Zero), cloud.LastModifiedOnCloud);
            Assert.Equal(new[] { cached.Id }, added);
        }

        [Fact]
        public async Task Download_C3_WritesThePdtByteIdenticalAndMarksTheTodoInProgress()
        {
            var repository = await SignedInAndSynced();

            // Downloads using the cached model from sync. The returned model carries the local
            // path that was written.
            var downloaded = await repository.DownloadPdtFile(Assert.Single(await CachedProjects()), null);

            Assert.Equal(Path.Combine(folders.MySolvarixDir, "job1.pdt"), downloaded.PdtFilePath);
            Assert.Equal(PdtBytes, File.ReadAllBytes(downloaded.PdtFilePath));
            Assert.Equal("IN_PROGRESS", project.Todos.Single(t => t.Identifier == "t1").Status);
        }

        [Fact]
        public async Task Save_C2_UploadsTheChangedPdtAndResolvesTheTodo()
        {
            var repository = await SignedInAndSynced();
            var downloaded = await repository.DownloadPdtFile(Assert.Single(await CachedProjects()), null);
            // The reversed bytes differ from the original, so the upload check cannot pass on the
            // old content.
            var changed = PdtBytes.Reverse().ToArray();
            File.WriteAllBytes(downloaded.PdtFilePath, changed);

            // Saving uploads the changed file. The test then reads the survey entry that is not
            // marked deleted, because the service may keep a deleted earlier entry of the same
            // name.
            Assert.Equal(UploadStatus.UploadSuccessful, await repository.SaveSolvarixProjectModel(downloaded, null, false));

            Assert.Equal(changed, project.Files.Single(f => f.Entry.Name == "job1.pdt" && !f.Entry.IsDeleted).Content);
            Assert.Equal("RESOLVED", project.Todos.Single(t => t.Identifier == "t1").Status);
            // A model carrying only a path that the repository has nothing for is answered with
            // UploadFailedNoData rather than an upload.
            Assert.Equal(UploadStatus.UploadFailedNoData, await repository.SaveSolvarixProjectModel(new SolvarixProjectModel { PdtFilePath = "elsewhere.pdt" }, null, false));
        }

        /// <summary>A project job2 made by the project file worker from a template; gives its .pdt path.</summary>
        private async Task<string> NewSurvey()
        {
            // Writes the "site" template into the folders before the file worker creates job2 from
            // it.
            var diagnostics = new RecordingDiagnostics();
            TestTemplate.WriteGlobal(diagnostics, folders, "site");
            await new Brimeto.Solvarix.Storage.Pdt11.PdtFileWorker(diagnostics, folders, "job2", folders.MySolvarixDir).CreateNew("site", "new job", "north", "osm",
                "UTM", "32N", "ETRS89", "EGM08", 120.0, Brimeto.Solvarix.Storage.Core.Types.AreaHeightReductionType.FixedHeight, true, new byte[] { 1 },
                Brimeto.Solvarix.Storage.Core.Types.ProjectionReductionType.ScaleFactor, "100");
            // The path is composed here from the name given to the worker and its target folder,
            // not read back from CreateNew.
            var pdtPath = Path.Combine(folders.MySolvarixDir, "job2.pdt");
            return pdtPath;
        }

        [Fact]
        public async Task Publish_C2_UploadsANewSurveyWithItsTemplateAndRefusesItTwice()
        {
            var repository = await SignedInAndSynced();
            var pdtPath = await NewSurvey();
            var pdtBytes = File.ReadAllBytes(pdtPath);
            var survey = new SolvarixProjectModel { Name = "job2", PdtFilePath = pdtPath, SolvarixProjectLocalModel = new SolvarixProjectLocalModel { Comment = "north field" } };
            // The upload target is the seeded Connect project, identified by its identifier.
            var option = new UploadOptionModel { Identifier = project.Project.Identifier };

            Assert.Equal(CreationStatus.Successful, await repository.CreateSolvarixProjectModel(survey, null, false, option));

            var folder = project.Files.Single(f => f.Entry.Name == "job2");
            // A new survey goes into its own folder named after it, placed in the project's
            // "Solvarix" folder.
            Assert.Equal(project.Files.Single(f => f.Entry.Name == "Solvarix").Entry.Identifier, folder.Entry.ParentIdentifier);
            var pdt = project.Files.Single(f => f.Entry.Name == "job2.pdt");
            Assert.Equal(folder.Entry.Identifier, pdt.Entry.ParentIdentifier);
            Assert.Equal(pdtBytes, pdt.Content);
            // A template file is uploaded next to the survey and carries the local comment as an
            // H8 line.
            Assert.Contains("H8,\"north field\"", Encoding.UTF8.GetString(project.Files.Single(f => f.Entry.Name == "$Template.unv").Content));
            var todo = project.Todos.Single(t => t.Title == "job2");
            Assert.Equal(new[] { pdt.Entry.Identifier }, todo.FileIdentifiers);
            var cached = (await CachedProjects()).Single(p => p.Name == "job2");
            Assert.Equal(todo.Identifier, ((BrimetoConnectSolvarixProjectCloudModel)cached.SolvarixProjectCloudModel).BrimetoConnectTodoIdentifier);

            // A second publish of the same name is refused because the survey now exists.
            Assert.Equal(CreationStatus.FailedSolvarixProjectAlreadyExists, await repository.CreateSolvarixProjectModel(survey, null, false, option));
        }

        [Fact]
        public async Task Publish_C2_RefusedForALiveTodoOfItsNameIsPublishedOnceThatTodoIsRemoved()
        {
            // A todo of the survey's name, made on Connect without a survey file.
            project.Todos.Add(new TodoEntry { Identifier = "t9", Title = "job2", Status = "OPEN", ModifiedOn = DateTime.UtcNow });
            var repository = await SignedInAndSynced();
            var pdtPath = await NewSurvey();
            var survey = new SolvarixProjectModel { Name = "job2", PdtFilePath = pdtPath, SolvarixProjectLocalModel = new SolvarixProjectLocalModel() };
            var option = new UploadOptionModel { Identifier = project.Project.Identifier };

            Assert.Equal(CreationStatus.FailedSolvarixProjectAlreadyExists, await repository.CreateSolvarixProjectModel(survey, null, false, option));
            // The todo removed on Connect, the next sync brings its removal.
            project.Todos.Single(t => t.Identifier == "t9").IsDeleted = true;
            Assert.True(await repository.SyncNow(CancellationToken.None));
            Assert.Equal(CreationStatus.Successful, await repository.CreateSolvarixProjectModel(survey, null, false, option));

            Assert.Equal(File.ReadAllBytes(pdtPath), project.Files.Single(f => f.Entry.Name == "job2.pdt").Content);
        }

        [Fact]
        public async Task Delete_B6_RemovesTheSurveyOnConnectAndFromTheCache()
        {
            var repository = await SignedInAndSynced();
            var removed = new List<Guid>();
            repository.SolvarixProjectRemovedGuid += (s, id) => removed.Add(id);
            var cached = Assert.Single(await CachedProjects());

            await repository.DeleteSolvarixProjectModel(cached);

            Assert.True(project.Todos.Single(t => t.Identifier == "t1").IsDeleted);
            Assert.True(project.Files.Single(f => f.Entry.Name == "job1").Entry.IsDeleted);
            Assert.True(project.Files.Single(f => f.Entry.Name == "job1.pdt").Entry.IsDeleted);
            // The shared "Solvarix" folder stays, since it is not one survey's folder.
            Assert.False(project.Files.Single(f => f.Entry.Name == "Solvarix").Entry.IsDeleted);
            Assert.Empty(await CachedProjects());
            Assert.Equal(new[] { cached.Id }, removed);
            // A sync after the delete does not bring the deleted survey back into the cache.
            Assert.True(await repository.SyncNow(CancellationToken.None));
            Assert.Empty(await CachedProjects());
        }

        [Fact]
        public async Task Templates_C4_AreUnpackedIntoConfigFilesAndUserCoordinateSystemsIntoGeodata()
        {
            var repository = await SignedInAndSynced();
            // Sync yields one upload option, named after the Connect project's group and
            // identified by the project's identifier.
            var option = Assert.Single(await repository.GetUploadOptionModelList());
            Assert.Equal(("Roads", project.Project.Identifier), (option.Name, option.Identifier));

            Assert.True(await repository.DownloadTemplateFiles(option, (type, message, index, count, progress) => { }));
            Assert.True(await repository.DownloadUserCoordinateSystemFiles(option, (type, message, index, count, progress) => { }));

            Assert.Equal("lookup", File.ReadAllText(Path.Combine(folders.ConfigFilesDir, "site")));
            Assert.Equal("<features/>", File.ReadAllText(Path.Combine(folders.ConfigFilesDir, "site.fxl")));
            // notes.txt is not a template archive, so nothing is unpacked from it.
            Assert.False(File.Exists(Path.Combine(folders.ConfigFilesDir, "notes.txt")));
            Assert.Equal("<JOBFile/>", File.ReadAllText(Path.Combine(folders.GeodataDir, "zone.jxl")));
            // Stakeout.csv in the user CSV folder becomes one ToUserCsv type described by its file
            // name without the extension.
            var csvType = Assert.Single(await repository.GetUserCsvFileTypes(Assert.Single(await CachedProjects()), null));
            Assert.Equal((ProcessType.ToUserCsv, "Stakeout"), (csvType.ProcessType, csvType.Description));
        }

        [Fact]
        public async Task Templates_C4_ArchiveWithoutItsNamedEntryIsRejected()
        {
            var templates = project.Files.Single(f => f.Entry.Name == "site.tzp");
            // The archive no longer contains an entry named after the archive, "site".
            templates.Content = Zip(("other.fxl", "<features/>"));
            var repository = await SignedInAndSynced();

            Assert.False(await repository.DownloadTemplateFiles(new UploadOptionModel { Identifier = project.Project.Identifier }, (type, message, index, count, progress) => { }));

            Assert.False(File.Exists(Path.Combine(folders.ConfigFilesDir, "other.fxl")));
            // The rejection raises an error toast with the corruptedTemplateDetected key, and
            // nothing from the archive is extracted.
            Assert.Contains(Solvarix.Tests.Maps.MapsServices.Notifications.Toasts, t => t.Item1 == "corruptedTemplateDetected" && t.Item2 == Brimeto.Solvarix.Core.Model.TypesAndEnums.ToastType.Error);
        }

        [Fact]
        public async Task CreateProject_C5_CreatesItWithTheChosenLicenceAndASolvarixFolder()
        {
            // Two licences are offered; the test picks lic-2 to show that the choice, not the
            // first one, is used.
            service.Licenses.Add(new License { Identifier = "lic-1", Uses = 5 });
            service.Licenses.Add(new License { Identifier = "lic-2", Uses = 20, Expiry = new DateTime(2027, 1, 1) });
            var repository = await SignedInAndSynced();
            var licence = (await repository.GetBrimetoConnectLicenses()).Single(l => l.Id == "lic-2");
            var region = Assert.Single(await repository.GetBrimetoConnectRegions());
            Assert.Equal("northAmerica", region.ServerLocation);

            // Creates a Connect project named "Solvarix projects" with the chosen licence and a
            // "Solvarix" folder directly under its root.
            Assert.True(await repository.CreateBrimetoConnectProject(region, licence));

            var created = service.Projects.Single(p => p.Project.Name == "Solvarix projects");
            Assert.Equal("lic-2", created.Project.License.Identifier);
            Assert.Equal(created.Project.RootFolderIdentifier, Assert.Single(created.Files, f => f.Entry.Name == "Solvarix").Entry.ParentIdentifier);
            // Creation also writes a .storage file in a local folder named after the new project's
            // identifier.
            Assert.True(File.Exists(Path.Combine(folders.BrimetoConnectDir, created.Project.Identifier, ".storage")));
        }

        [Fact]
        public async Task Login_A3_RefusedTokenIsReportedAsFailedLogin()
        {
            // The service refuses this token, so both sign-in and login verification report
            // LoginFailed.
            ConnectAuthentication.Token = "expired";
            IRepository repository = new BrimetoConnectRepository();

            Assert.Equal(LoginStatus.LoginFailed, (await repository.LoginAsync(CancellationToken.None)).LoginStatus);
            Assert.Equal(LoginStatus.LoginFailed, (await repository.VerifyLogin(new CloudLoginModel())).LoginStatus);
        }

        [Fact]
        public async Task Logout_A4_SignsTheUserOut()
        {
            var repository = await SignedInAndSynced();

            await repository.Logout();

            // The service counts logouts, and exactly one reached it.
            Assert.Equal(1, ConnectAuthentication.Logouts);
        }

        [Fact]
        public async Task Sync_ServerDown_FailsAndKeepsTheCache()
        {
            var repository = await SignedInAndSynced();
            // Stopping the service takes the server away mid-session.
            service.Dispose();

            // The failed sync returns false but leaves the cached project in place, and no upload
            // options are offered.
            Assert.False(await repository.SyncNow(CancellationToken.None));

            Assert.Single(await CachedProjects());
            Assert.Empty(await repository.GetUploadOptionModelList());
        }
    }
}
