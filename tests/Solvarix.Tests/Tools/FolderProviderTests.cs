/*
 * Checks where the folder provider puts folders, using a subclass that places every platform path
 * under one temporary root and records which folders get the no-media marker. Each test gets a new
 * provider, and Dispose deletes the whole root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Brimeto.Solvarix.Core.Utils.Implementations;
using Xunit;

namespace Solvarix.Tests.Tools
{
    public class FolderProviderTests : IDisposable
    {
        // The platform part of the folder provider, rooted in a temporary folder.
        private class TempFolderProvider : FolderProvider
        {
            /// <summary>
            /// A GUID in "N" format, 32 hex digits with no hyphens, gives each instance a separate
            /// root.
            /// </summary>
            public readonly string Root = Path.Combine(Path.GetTempPath(), "solvarix-folders-" + Guid.NewGuid().ToString("N"));
            public readonly List<string> NoMediaFolders = new List<string>();
            protected override string MySolvarixPath => Path.Combine(Root, "My Solvarix");
            protected override string GeodataPath => Path.Combine(Root, "Geodata");
            protected override string DownloadPath => Path.Combine(Root, "Download");
            protected override string CameraCalibrationPath => Path.Combine(Root, "CamCal");
            public override void AddFolderToMediaGallery(string folderName, bool recursive) { }
            /// <summary>
            /// Records the folder instead of writing a marker, so a test can check which folders
            /// were marked.
            /// </summary>
            protected override void AddNoMediaFile(string folderName) { NoMediaFolders.Add(folderName); }
        }

        private readonly TempFolderProvider _provider = new TempFolderProvider();

        public void Dispose()
        {
            // Directory.Delete throws on a missing folder, and a test may never create the root.
            if (Directory.Exists(_provider.Root))
                Directory.Delete(_provider.Root, true);
        }

        // Reading a folder path creates it with its parents: the configuration files live in
        // My Solvarix/ApplicationData/configfiles.
        [Fact]
        public void ReadingAFolderCreatesItWithItsParents()
        {
            string configFiles = _provider.ConfigFilesDir;

            Assert.Equal(Path.Combine(_provider.Root, "My Solvarix", "ApplicationData", "configfiles"), configFiles);
            Assert.True(Directory.Exists(configFiles));
            // The export folder is also created when its path is read.
            Assert.True(Directory.Exists(_provider.ExportPath));
        }

        // A project's media folder lies under Media and gets the no-media marker; a project name
        // is required.
        [Fact]
        public void ProjectMediaFolderNeedsAProjectName()
        {
            string media = _provider.GetProjectMediaFolder("Survey1");

            Assert.Equal(Path.Combine(_provider.Root, "My Solvarix", "Media", "Survey1"), media);
            Assert.True(Directory.Exists(media));
            // Only the media folder was marked.
            Assert.Equal(new List<string> { media }, _provider.NoMediaFolders);
            // An empty name is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => _provider.GetProjectMediaFolder(""));
        }
    }
}
