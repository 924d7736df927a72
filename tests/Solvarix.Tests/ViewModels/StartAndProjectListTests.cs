/*
 * Drives the start, project list and project loading view models against the engine, with the
 * cloud repository manager registered as a singleton. StartEngine builds an EngineHost whose extra
 * registrations add that manager and recording host services. It must run before any project is
 * created, and SplashStartTests calls it too, with RealLicensing set. Projects are written through
 * the engine and renamed on disk. The manager's Sync then puts them in its cache, which the list
 * and loading view models read. Background work is awaited by spinning on view-model state with a
 * timeout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Application.ViewModels.ProjectLoadingPage;
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage;
using Brimeto.Solvarix.Application.ViewModels.SplashPage;
using Brimeto.Solvarix.Core.Base.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Essentials;
using Xunit;
using RepositoryManager = Brimeto.Solvarix.Core.Cloud.Sync.RepositoryManager;

namespace Solvarix.Tests.ViewModels
{
    /// <summary>
    /// The start (A1: splash sequence up to the licence result), the project list with its search
    /// (B1) and the loading page (B3) through their view models, with the cloud repository manager
    /// of 017 and the engine joined as SolvarixApplication joins them.
    /// </summary>
    [Collection("DependencyManager")]
    public class StartAndProjectListTests : IDisposable
    {
        /// <summary>
        /// Internal so SplashStartTests can reach the host after calling StartEngine; null until
        /// then, hence the null-conditional in Dispose.
        /// </summary>
        internal EngineHost _host;

        public void Dispose() => _host?.Dispose();

        /// <summary>
        /// The licence client of 018 as SolvarixApplication registers it, instead of a recording one.
        /// </summary>
        internal bool RealLicensing { get; set; }

        internal void StartEngine()
        {
            // Makes sure an Android application context exists before the real licensing client is
            // registered; an existing one is reused, and the discard only keeps the expression a
            // statement.
            if (RealLicensing)
                _ = global::Android.App.Application.Context ?? new global::Android.App.Application();
            // The lambda runs inside EngineHost's constructor after the common host services are
            // registered and before the engine singleton is added, so these registrations are in
            // place when the engine is resolved.
            _host = new EngineHost(() =>
            {
                DependencyManager.Add<IRepositoryManager, RepositoryManager>(InjectionType.SINGLETON);
                HostCalls.Register(typeof(IAuthenticationHandler));
                // Either the licensing client the app uses, or a recording one whose calls, such
                // as GetLicenseAsync, the tests can count.
                if (RealLicensing)
                    DependencyManager.Add<IBrimetoLicensingV2, Brimeto.Solvarix.Core.Driver.Licensing.BrimetoLicensingV2_Android>(InjectionType.SINGLETON);
                else
                    HostCalls.Register(typeof(IBrimetoLicensingV2));
                HostCalls.Register(typeof(IServiceUrlProvider));
                HostCalls.Register(typeof(IVersionInfo));
                HostCalls.Register(typeof(IAssetHelper));
                HostCalls.Register(typeof(IDeviceName));
                HostCalls.Register(typeof(IEula));
                HostCalls.Register(typeof(ILicensingPreferencesShared));
                HostCalls.Register(typeof(IPermissionHandler));
                HostCalls.Register(typeof(Brimeto.Solvarix.Tools.Interfaces.INativeDependencyLoader));
                DependencyManager.Add<IButtonBarFactory, ButtonBarAndBaseCorrectionTests.CaptionedButtonBarFactory>();
            });
        }

        /// <summary>
        /// Writes a project through the engine under another name (the engine's project file is
        /// named after the project).
        /// </summary>
        private async Task CreateProject(string name)
        {
            // The engine always writes the project under EngineHost.Project, so other names are
            // made by moving that file; each move empties that name before the next call writes it
            // again, so three calls leave three files, and File.Move throws if the target name
            // already exists.
            await _host.CreateProject();
            if (name != EngineHost.Project)
                File.Move(Path.Combine(_host.Folders.MySolvarixDir, EngineHost.Project + ".pdt"), Path.Combine(_host.Folders.MySolvarixDir, name + ".pdt"));
        }

        private static bool SpinUntil(Func<bool> condition) => SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(20));

        [Fact]
        public async Task ProjectList_B1_ListsTheDevicesProjectsAndSearchesByEveryWord()
        {
            StartEngine();
            await CreateProject("road north");
            await CreateProject("road south");
            await CreateProject("field");
            var vm = new SolvarixProjectSelectionViewModel();

            // As the project list fragment: Resume when shown, the list filled from the cache
            // after the first synchronisation found the project files.
            vm.Resume();
            try
            {
                // The list fills in the background after the first synchronisation finds the
                // files, so the test spins until all three appear.
                Assert.True(SpinUntil(() => vm.FilteredSolvarixProjectViewModels.Count == 3));
                // Filtering takes effect at once, ignores case and needs every word to match:
                // "road" keeps two projects, "ROAD north" keeps only "road north", "lake" keeps
                // none and empty text restores all three.
                vm.FilterText = "road";
                Assert.Equal(2, vm.FilteredSolvarixProjectViewModels.Count);
                vm.FilterText = "ROAD north";
                Assert.Equal("road north", Assert.Single(vm.FilteredSolvarixProjectViewModels).Name);
                vm.FilterText = "lake";
                Assert.Empty(vm.FilteredSolvarixProjectViewModels);
                vm.FilterText = "";
                Assert.Equal(3, vm.FilteredSolvarixProjectViewModels.Count);

                // A project file gone from the device leaves the list at the next synchronisation.
                File.Delete(Path.Combine(_host.Folders.MySolvarixDir, "field.pdt"));
                // Sync is awaited, but the view model's list may still update afterwards, so the
                // count is spun on; the unfiltered list is the one checked.
                await DependencyManager.Get<IRepositoryManager>().Sync();
                Assert.True(SpinUntil(() => vm.SolvarixProjectViewModels.Count == 2));
                Assert.DoesNotContain(vm.SolvarixProjectViewModels, p => p.Name == "field");
            }
            finally
            {
                // Pause mirrors Resume and runs even when an assertion throws.
                vm.Pause();
            }
        }

        /// <summary>
        /// Creates the project, syncs so the repository manager finds its file, and returns the Id
        /// its cache gave it; Single throws if the name is missing or listed twice.
        /// </summary>
        private async Task<Guid> RegisteredProject(string name)
        {
            await CreateProject(name);
            var repositoryManager = DependencyManager.Get<IRepositoryManager>();
            await repositoryManager.Sync();
            return (await repositoryManager.GetSolvarixProjectCache()).Single(p => p.Name == name).Id;
        }

        /// <summary>
        /// Runs the loading view model as its activity does and returns the flag passed to
        /// LoadingFinished; TrySetResult keeps only the first result if the event fires again.
        /// </summary>
        private static async Task<bool> Load(ProjectLoadingViewModel vm, bool declineSendingDiagnostics = false)
        {
            var finished = new TaskCompletionSource<bool>();
            vm.LoadingFinished += (s, ok) => finished.TrySetResult(ok);
            // As ProjectLoadingActivity: Init runs off the UI thread.
            _ = Task.Run(vm.Init);
            if (declineSendingDiagnostics)
            {
                // A failed load offers to send the project's backup to support; the user declines.
                Assert.True(SpinUntil(() => HostCalls.Count("ShowSendDiagnostics") > 0));
                // The load must still be waiting on the user's answer while the offer is shown.
                Assert.False(finished.Task.IsCompleted);
                ((Action<int, ChoiceAlertID, object>)HostCalls.Last("ShowSendDiagnostics")[0])(0, ChoiceAlertID.M_KeyInDiag, null);
            }
            // Waits up to 60 seconds; Assert.Same then fails with a plain timeout rather than a
            // hung test.
            var done = await Task.WhenAny(finished.Task, Task.Delay(TimeSpan.FromSeconds(60)));
            Assert.Same(finished.Task, done);
            // The steps are shown through the UI loop; let it run what was posted.
            await MainThread.InvokeOnMainThreadAsync(() => { });
            // The task is already complete here, so Result does not block.
            return finished.Task.Result;
        }

        [Fact]
        public async Task ProjectLoading_B3_OpensTheProjectStepByStep()
        {
            StartEngine();
            var id = await RegisteredProject(EngineHost.Project);
            // ProjectId picks the cached project to load and must be an Id the repository manager
            // returned.
            var vm = new ProjectLoadingViewModel { ProjectId = id };

            Assert.True(await Load(vm));

            Assert.Equal(EngineHost.Project, _host.S.ProjectName);
            Assert.Equal(id, vm.SolvarixProjectViewModel.Id);
            Assert.False(vm.SolvarixProjectViewModel.IsLoadingProject);
            // Keyed by step type; ToDictionary throws if a step type appears twice.
            var steps = vm.LoadProjectStepViewModels.ToDictionary(s => s.LoadProjectStepType, s => s.LoadProjectStepStatus);
            Assert.Equal(LoadProjectStepStatus.Finished, steps[LoadProjectStepType.Verify]);
            Assert.Equal(LoadProjectStepStatus.Finished, steps[LoadProjectStepType.Loading]);
            Assert.Equal(LoadProjectStepStatus.Finished, steps[LoadProjectStepType.Template]);
            Assert.Equal(LoadProjectStepStatus.Finished, steps[LoadProjectStepType.Crs]);
            Assert.Equal(LoadProjectStepStatus.Finished, steps[LoadProjectStepType.Tgl]);
            // Every step before the map is Finished on success, while StartingMap is still
            // InProgress when loading reports its result.
            Assert.Equal(LoadProjectStepStatus.InProgress, steps[LoadProjectStepType.StartingMap]);
        }

        [Fact]
        public async Task ProjectLoading_AnUnreadableProjectFileEndsAsFailedAfterTheBackupOffer()
        {
            StartEngine();
            var id = await RegisteredProject("broken");
            // Overwritten after the sync, so the cache still lists the project but its file no
            // longer holds a readable project.
            File.WriteAllText(Path.Combine(_host.Folders.MySolvarixDir, "broken.pdt"), "not a project");
            var vm = new ProjectLoadingViewModel { ProjectId = id };

            Assert.False(await Load(vm, declineSendingDiagnostics: true));

            var message = HostCalls.Last("SendSolvarixNotification");
            Assert.NotNull(message);
            // The notification's second recorded argument is its toast type.
            Assert.Equal(ToastType.Error, message[1]);
            // On failure a CancelLoading step joins the step list.
            Assert.Contains(vm.LoadProjectStepViewModels, s => s.LoadProjectStepType == LoadProjectStepType.CancelLoading);
            Assert.Equal(1, HostCalls.Count("ShowSendDiagnostics"));
        }

        [Fact]
        public void Splash_StopsWithoutPermissionsOrOnAnUnsupportedDevice()
        {
            StartEngine();
            // Without permissions the splash stops at the login button, and no licence is
            // requested.
            HostCalls.Set("CheckForPermissions", false);
            var vm = new SplashPageViewModel();
            vm.Resume();
            Assert.True(SpinUntil(() => vm.ShowLoginButton));
            Assert.Equal(0, HostCalls.Count("GetLicenseAsync"));

            // DetectOpenGLES30 is never set in this test, so its recorded answer is the default
            // false.
            HostCalls.Set("CheckForPermissions", true);
            _host.Folders.IgnoreDeprecatedMySolvarix = true;
            // No OpenGL ES 3.0: the device is turned away before sign-in.
            vm.SignInCommand.Execute(null);
            Assert.True(SpinUntil(() => vm.UnsupportedDevice));
            Assert.Equal(0, HostCalls.Count("GetAuthenticated"));
            Assert.Equal(0, HostCalls.Count("GetLicenseAsync"));
        }
    }
}
