/*
 * Runs the splash view model's start sequence with the real licensing client registered.
 * StartAndProjectListTests supplies the engine registration, and this class disposes it. The
 * device and sign-in checks are answered through HostCalls.Set. Resume starts the sequence, and
 * the test spins until the sequence ends. It then checks the folders and files the start prepared,
 * and that no page beyond the splash was opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Brimeto.Solvarix.Application.ViewModels.SplashPage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.TypesAndEnums;
using Xunit;

namespace Solvarix.Tests.ViewModels
{
    /// <summary>
    /// A1, the start sequence of SplashPageViewModel.Init up to the licence result.
    /// </summary>
    [Collection("DependencyManager")]
    public class SplashStartTests : IDisposable
    {
        /// <summary>
        /// RealLicensing must be set before StartEngine so the licensing client is registered as
        /// the app registers it rather than recorded.
        /// </summary>
        private readonly StartAndProjectListTests _tests = new StartAndProjectListTests { RealLicensing = true };
        private EngineHost _host;

        public void Dispose() => _tests.Dispose();

        /// <summary>
        /// Polls for up to 20 seconds and returns false on timeout, so the assertion fails instead
        /// of the test hanging.
        /// </summary>
        private static bool SpinUntil(Func<bool> condition) => System.Threading.SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(20));

        private static SplashPageViewModel StartSplash(out Func<bool> ended)
        {
            var vm = new SplashPageViewModel();
            bool started = false;
            // Set on the first ProgressText change, so the end condition below can't be met by the
            // view model's initial state before the sequence has begun.
            vm.PropertyChanged += (s, e) => started |= e.PropertyName == nameof(SplashPageViewModel.ProgressText);
            // As SplashActivity.OnResume.
            vm.Resume();
            // Because && binds tighter than ||, UnsupportedDevice alone ends the wait; otherwise a
            // start must have happened, progress text must be cleared and the login button shown.
            ended = () => started && vm.ProgressText == null && vm.ShowLoginButton || vm.UnsupportedDevice;
            return vm;
        }

        [Fact]
        public void Splash_A1_PreparesTheAppAndStopsAtTheRefusedLicence()
        {
            _tests.StartEngine();
            _host = _tests._host;
            // Answers are keyed by host member name; property getters are answered under their
            // get_ names, as with get_Manufacturer.
            HostCalls.Set("CheckForPermissions", true);
            HostCalls.Set("DetectOpenGLES30", true);
            HostCalls.Set("get_Manufacturer", "test");
            HostCalls.Set("get_EulaScreenRequired", false);
            HostCalls.Set("GetAuthenticated", true);
            _host.Folders.IgnoreDeprecatedMySolvarix = true;

            var vm = StartSplash(out var ended);

            Assert.True(SpinUntil(ended));
            Assert.True(vm.ShowLoginButton);
            Assert.False(vm.Expired);
            Assert.False(vm.UnsupportedDevice);
            Assert.True(Directory.Exists(_host.Folders.GeodataDir));
            Assert.True(File.Exists(Path.Combine(_host.Folders.ConfigFilesDir, "AppDataInfo.bin")));
            Assert.True(File.Exists(Path.Combine(_host.Folders.FixedDir, "CRSBoundingBoxes.xml")));
            // The licence client of 018 (its server stand-in refuses) gives no way on: no project
            // list opens and no licence dialog offers one.
            Assert.Null(HostCalls.Last("ShowLicenseInfoDialog")?[1]);
            Assert.Equal(0, HostCalls.Count("ShowProjectSelectionPage"));
            Assert.Equal(0, HostCalls.Count("ShowEntryPage"));
        }
    }
}
