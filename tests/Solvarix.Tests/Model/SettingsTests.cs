/*
 * Checks that configuration entries written through config are saved to, and read back from,
 * whichever folder the registered folder provider reports as Settings. SettingsFolder is
 * registered in DependencyManager as the only IFolderProvider and exposes the static Root, so each
 * test points config at dirA or dirB just by assigning Root. The constructor creates both
 * temporary folders and rebuilds the dependency registrations before each test. Dispose undoes
 * every piece of shared state the tests touch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using Xunit;

namespace Solvarix.Tests.Model
{
    /// <summary>
    /// A folder provider whose settings folder the test chooses; config asks only for Settings.
    /// </summary>
    public sealed class SettingsFolder : IFolderProvider
    {
        /// <summary>
        /// Static because DependencyManager creates the single instance, so the tests can reach the
        /// folder config will use only through this field. It stays null until a test sets it.
        /// </summary>
        public static string Root;

        public string Settings => Root;

        public bool IgnoreDeprecatedMySolvarix { get; set; }
        /// <summary>
        /// Every member except Settings throws, so a config path that needs any other folder fails
        /// the test instead of writing somewhere unplanned.
        /// </summary>
        public string DeprecatedMySolvarixPath => throw new NotSupportedException();
        public string MySolvarixDir => throw new NotSupportedException();
        public string TempPath => throw new NotSupportedException();
        public string GeodataDir => throw new NotSupportedException();
        public string CameraCalibrationDir => throw new NotSupportedException();
        public string BrimetoConnectDir => throw new NotSupportedException();
        public string ConfigFilesDir => throw new NotSupportedException();
        public string FixedDir => throw new NotSupportedException();
        public string WavDir => throw new NotSupportedException();
        public string NtripDir => throw new NotSupportedException();
        public string LogFileDir => throw new NotSupportedException();
        public string ApplicationData => throw new NotSupportedException();
        public string PostProcessPath => throw new NotSupportedException();
        public string XFiles => throw new NotSupportedException();
        public string BackupOldFormat => throw new NotSupportedException();
        public string Backup => throw new NotSupportedException();
        public string ExportPath => throw new NotSupportedException();
        public string SolvarixWMS => throw new NotSupportedException();
        public string Mosaics => throw new NotSupportedException();
        public string Calibrations => throw new NotSupportedException();
        public List<string> SdCardRootDirectories => throw new NotSupportedException();
        public string GetProjectMediaFolder(string projectName) => throw new NotSupportedException();
        public void DeleteProjectMediaFolder(string projectName) => throw new NotSupportedException();
        public void AddFolderToMediaGallery(string folderName, bool recursive) => throw new NotSupportedException();
        public void AddFileToMediaGallery(string pathAndFileName) => throw new NotSupportedException();
        public void RemoveFileFromMediaGallery(string pathAndFileName) => throw new NotSupportedException();
    }

    /// <summary>
    /// Tests in the same xUnit collection run one after another, which stops these tests from
    /// racing on DependencyManager and on the static Root.
    /// </summary>
    [Collection("DependencyManager")]
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own pair of empty
        /// folders. The "N" format gives the Guid as 32 hex digits without hyphens.
        /// </summary>
        private readonly string dirA = Path.Combine(Path.GetTempPath(), "solvarix-cfg-" + Guid.NewGuid().ToString("N"));
        private readonly string dirB = Path.Combine(Path.GetTempPath(), "solvarix-cfg-" + Guid.NewGuid().ToString("N"));

        public SettingsTests()
        {
            Directory.CreateDirectory(dirA);
            Directory.CreateDirectory(dirB);
            // The provider is registered between the reset and FinishInitialization, so config
            // resolves SettingsFolder and not a registration left behind by another test.
            DependencyManager.ResetService();
            DependencyManager.Add<IFolderProvider, SettingsFolder>(InjectionType.SingleInstance);
            DependencyManager.FinishInitialization();
        }

        public void Dispose()
        {
            // Cleared even when an assertion failed while saving was inhibited, so later tests do
            // not silently skip writing.
            config.inhibitsave = false;
            SettingsFolder.Root = null;
            DependencyManager.ResetService();
            Directory.Delete(dirA, true);
            Directory.Delete(dirB, true);
        }

        // The job: settings changed in one session are read back from the settings file later.
        [Fact]
        public void SettingsAreSavedAndReadBackFromTheSettingsFolder()
        {
            SettingsFolder.Root = dirA;
            config.UpdateEntry(ConfigurationKeyEnum.DistanceUnit.ToString(), DistUnitType.FEET);
            config.UpdateEntry(ConfigurationKeyEnum.GPSP7_elev.ToString(), 7.5);
            config.inhibitsave = true;
            config.UpdateEntry(ConfigurationKeyEnum.GPSP7_fixmode.ToString(), 2);
            config.inhibitsave = false;

            SettingsFolder.Root = dirB;
            // dirB holds no settings file, so the lookup falls back to the default passed in, 5.0,
            // even though 7.5 was saved a moment ago under dirA.
            Assert.Equal(5.0, config.FindEntry(ConfigurationKeyEnum.GPSP7_elev.ToString(), 5.0));

            SettingsFolder.Root = dirA;
            DistUnitType unit = DistUnitType.METRES;
            // This overload reports whether the key was found and writes the stored value into
            // unit only in that case.
            Assert.True(config.FindEntry(ConfigurationKeyEnum.DistanceUnit.ToString(), ref unit));
            Assert.Equal(DistUnitType.FEET, unit);
            Assert.Equal(7.5, config.FindEntry(ConfigurationKeyEnum.GPSP7_elev.ToString(), 5.0));
            // Changed while saving was inhibited, so never written.
            Assert.Equal(0, config.FindEntry(ConfigurationKeyEnum.GPSP7_fixmode.ToString(), 0));
        }

        [Fact]
        public void EntryThatDoesNotReadAsTheTypeLeavesTheValue()
        {
            SettingsFolder.Root = dirA;
            // Stores a string under a key that the other test reads as a double.
            config.UpdateEntry("GPSP7_elev", "high");

            double elev = 5.0;
            // "high" does not read as a double, so FindEntry returns false and elev keeps its 5.0.
            Assert.False(config.FindEntry("GPSP7_elev", ref elev));
            Assert.Equal(5.0, elev);
        }
    }
}
