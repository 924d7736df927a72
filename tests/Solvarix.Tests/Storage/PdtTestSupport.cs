using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;

namespace Solvarix.Tests.Storage
{
    /// <summary>
    /// Diagnostics for the storage tests: keeps every common message so a test can see what a
    /// worker reported.
    /// </summary>
    internal sealed class RecordingDiagnostics : IDiagnostics
    {
        /// <summary>
        /// Filled in call order by the four CommonDiagnostics overloads below and by nothing else,
        /// so a test can assert on the exact contents.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        public void CommonDiagnostics(string comment, DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal) => Messages.Add(comment);
        public void CommonDiagnostics(string source, string message, DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal) => Messages.Add(source + ": " + message);
        /// <summary>
        /// With a null exception the null-conditional gives an empty text, so the entry ends in ":
        /// ". With the default empty message the entry starts with ": ".
        /// </summary>
        public void CommonDiagnostics(Exception exception, string message = "", DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal) => Messages.Add(message + ": " + exception?.Message);
        /// <summary>
        /// Joins the list with "; ", so source "A" with ["x", "y"] is stored as "A: x; y". A null
        /// list makes string.Join throw.
        /// </summary>
        public void CommonDiagnostics(string source, List<string> messageList, DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal) => Messages.Add(source + ": " + string.Join("; ", messageList));

        /// <summary>
        /// This channel and all the ones below are no-ops, so anything sent to them cannot be
        /// asserted on.
        /// </summary>
        public void TSDiagnostics(string comment) { }
        public void GNSSDiagnostics(string comment) { }
        public void GNSSDiagnostics(string source, string message) { }
        public void GNSSDiagnostics(Exception exception, string message = "") { }
        public void PerformanceDiagnostics(string comment) { }
        public void ResectionDiagnostics(string comment) { }
        public void LaunchpadDiagnostics(string comment) { }
        public void LaunchpadDiagnostics(string source, string message) { }
        public void LaunchpadDiagnostics(Exception exception, string message = "") { }
        public void MemoryDiagnostics(string comment) { }
        public void MemoryDiagnostics(string source, string message) { }
        public void MapDiagnosticsStart() { }
        public void MapDiagnosticsStop() { }
        public void MapDiagnostics(string comment) { }
        public void MapDiagnostics(string source, string message) { }
        public void MapDiagnostics(Exception ex, string message = "") { }
        public void SaveProjectDiagnosticsStart(string projectName, string caller) { }
        /// <summary>
        /// Always reports that there is no unfinished save-diagnostics file.
        /// </summary>
        public bool CheckForUnfinishedProjectDiagnosticFile() => false;
        public void SaveProjectDiagnosticsFinish(bool successful, string caller) { }
        public void SaveProjectDiagnostics(Dictionary<string, string> content) { }
        public void ClearLoggingFiles(int days) { }
        public void CommonEvent(string function, IDictionary<string, string> parameters = null) { }
        public void tpdiagwriteClocked(string s) { }
        public ITelviTroParam GetLogParam() => null;
        /// <summary>
        /// Integer division truncates: 3,000,000 bytes is about 2.86 MiB and returns 2.
        /// </summary>
        public int ToMBytes(long bytes) => (int)(bytes / (1024 * 1024));
        public void tpdiagwrite(string s) { }
        public void tpdiagstart() { }
        public void DiagnosticsId(string userId) { }
        public ILoggingConfig LoggingConfig { get; } = new Brimeto.Solvarix.Diagnostics.LoggingConfig();
        public DiagnosticsLevel DiagnosticsLevel { get; set; }
        public bool GNSSdiagstarted => false;
        public string DeviceName { get; set; }
        public string DeviceSerial { get; set; }
        public string OsReleaseVersion { get; set; }
        public string OsSdkVersion { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DeviceArchitecture { get; set; }
        public string AppVersion { get; set; }
        public int AppBuildNumber { get; set; }
        public string UserId => null;
        public string LicenseType { get; set; }
        public string StartTime => null;
        /// <summary>
        /// Both send methods return an already completed task and send nothing.
        /// </summary>
        public Task SendDiagnosticFilesToSolvarix(string address, string comment, bool crash, string diagnosticLabel) => Task.CompletedTask;
        public Task SendStoreDiagnosticsToSolvarix(string address, string comment, string backupPath) => Task.CompletedTask;
        public void SetupTELVITRO(bool? isProductionEnvironment) { }
        public void Dispose() { }
    }

    /// <summary>
    /// The app's folders under one temporary root, removed on dispose.
    /// </summary>
    internal sealed class TempFolders : IFolderProvider, IDisposable
    {
        public TempFolders()
        {
            // The GUID in "N" form (32 hex digits, no hyphens) gives each instance its own root,
            // so parallel tests never share files.
            Root = Path.Combine(Path.GetTempPath(), "solvarix-pdt-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
        }

        public string Root { get; }

        /// <summary>
        /// Combines the parts under Root and creates the directory on every call. CreateDirectory
        /// does nothing on an existing directory, so repeated reads of a property are harmless, but
        /// every read touches the disk.
        /// </summary>
        private string Dir(params string[] parts)
        {
            var path = Path.Combine(Root, Path.Combine(parts));
            Directory.CreateDirectory(path);
            return path;
        }

        public bool IgnoreDeprecatedMySolvarix { get; set; }
        /// <summary>
        /// Unlike the other paths, this one does not go through Dir, so it is never created here.
        /// </summary>
        public string DeprecatedMySolvarixPath => Path.Combine(Root, "deprecated");
        public string MySolvarixDir => Dir("My Solvarix");
        public string TempPath => Dir("~temp");
        public string GeodataDir => Dir("Geodata");
        public string CameraCalibrationDir => Dir("CamCal");
        public string BrimetoConnectDir => Dir("My Solvarix", "Brimeto Connect Projects");
        public string ConfigFilesDir => Dir("My Solvarix", "ApplicationData", "configfiles");
        public string FixedDir => Dir("My Solvarix", "fixed");
        public string WavDir => Dir("My Solvarix", "wav");
        public string NtripDir => Dir("My Solvarix", "ntrip");
        public string LogFileDir => Dir("My Solvarix", "log");
        public string ApplicationData => Dir("My Solvarix", "ApplicationData");
        public string Settings => Dir("My Solvarix", "settings");
        public string PostProcessPath => Dir("My Solvarix", "postprocess");
        public string XFiles => Dir("My Solvarix", "xfiles");
        public string BackupOldFormat => Dir("My Solvarix", "backup_old_format");
        public string Backup => Dir("My Solvarix", "backup");
        public string ExportPath => Dir("My Solvarix", "export");
        public string SolvarixWMS => Dir("My Solvarix", "wms");
        public string Mosaics => Dir("My Solvarix", "mosaics");
        public string Calibrations => Dir("My Solvarix", "calibrations");
        /// <summary>
        /// Returns a new empty list on each read, so no SD card roots exist in the tests.
        /// </summary>
        public List<string> SdCardRootDirectories => new List<string>();
        public string GetProjectMediaFolder(string projectName) => Dir("My Solvarix", "media", projectName);
        /// <summary>
        /// Does nothing, so a media folder made by GetProjectMediaFolder stays until Dispose
        /// removes the whole root.
        /// </summary>
        public void DeleteProjectMediaFolder(string projectName) { }
        public void AddFolderToMediaGallery(string folderName, bool recursive) { }
        public void AddFileToMediaGallery(string pathAndFileName) { }
        public void RemoveFileFromMediaGallery(string pathAndFileName) { }

        public void Dispose()
        {
            // Recursively deletes the root and every folder made under it. An IOException, such as
            // one from a file still open, is swallowed so it does not fail the test; other
            // exception types still propagate.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Writes a global template (lookup file, GIS schema, features, symbols, layers and styles)
    /// into ConfigFilesDir through the template workers.
    /// </summary>
    internal static class TestTemplate
    {
        /// <summary>
        /// Every file name carries shortName, and the files refer to each other only by name: group
        /// g1, layer Vegetation, style Hedge and GIS table Tree. Renaming any item means renaming
        /// its uses in the other files too.
        /// </summary>
        public static void WriteGlobal(IDiagnostics diagnostics, TempFolders folders, string shortName)
        {
            string dir = folders.ConfigFilesDir;

            // Defines table Tree with a Species string of at most 40 characters and a Height
            // double in metres. The feature below refers to this table by its Name.
            var gis = new TemplateGisFileWorker(diagnostics, Path.Combine(dir, "gis_" + shortName + ".xsd"));
            gis.WriteAll(new List<GisDefinitionModel>
            {
                new GisDefinitionModel
                {
                    Name = "Tree",
                    Label = "Trees",
                    DefinitionElementModelList = new List<GisDefinitionElementModel>
                    {
                        new GisDefinitionStringElementModel { Name = "Species", SystemType = typeof(string), MaxLength = 40 },
                        new GisDefinitionDecimalElementModel { Name = "Height", SystemType = typeof(double), Units = "m" }
                    }
                }
            });

            var lsg = new TemplateLsgFileWorker(diagnostics);
            // The layer points at this group twice, by GroupId "g1" and by GroupName "Nature", so
            // both must stay in step.
            lsg.GroupModelList.Add(new Brimeto.Solvarix.Storage.Core.Model.Group.GroupModel { ExternalId = "g1", Name = "Nature", Visible = true });
            lsg.LayerModelList.Add(new LayerModel { ExternalId = "l1", Name = "Vegetation", Visibility = true, Priority = 1, GroupId = "g1", GroupName = "Nature", LayerColor = Color.FromArgb(0, 128, 0) });
            lsg.StyleModelList.Add(new StylePolyLineModel { ExternalId = "s1", Name = "Hedge", LineColor = Color.FromArgb(0, 100, 0), LineStyle = "<Solid Line>", PenLength = 1, PenWidth = 1, PenThickness = 0.5 });
            // Runs before WriteAll, so whatever it adds to the worker's lists goes into the same
            // file.
            lsg.CreateDefaultPointAndLineStyles();
            lsg.WriteAll(Path.Combine(dir, "lsgpl_" + shortName + ".txt"));

            // Feature TREE ties the layer, the style and the GIS table together purely by their
            // names.
            new TemplateFeatureFileWorker(diagnostics, new TemplateDataContainer()).WriteFeatureGroupModelList(
                Path.Combine(dir, "features_" + shortName + ".txt"),
                new List<FeatureGroupModel>
                {
                    new FeatureGroupModel
                    {
                        Name = "Nature",
                        FeatureModelList = new List<FeatureModel>
                        {
                            new FeatureModel { Name = "TREE", LayerName = "Vegetation", StyleName = "Hedge", GisName = "Tree" }
                        }
                    }
                });

            var symbols = new PdnFileWorker(diagnostics, folders, Path.Combine(dir, "symbol_" + shortName + ".sdn"));
            // Defines a unit-square symbol: anchors at (0,0) and (1,1), a bound over the same
            // square, a base point at its centre (0.5,0.5), and no drawing elements.
            symbols.ProjectDataContainer.SymbolModelList.Add(new BaseSymbolModel
            {
                Name = "TreeSymbol",
                BaseX = 0.5,
                BaseY = 0.5,
                Anchor1 = new CoordinateModel(),
                Anchor2 = new CoordinateModel { X = 1, Y = 1 },
                Bound = new RectangleBoxModel { MinimumCoordinateModel = new CoordinateModel(), MaximumCoordinateModel = new CoordinateModel { X = 1, Y = 1 } },
                SymbolElements = new List<SymbolElementModel>()
            });
            symbols.WriteAllSymbols();

            // The index file is written last. It holds the V=11 line and each component's file
            // name without its extension. With shortName "abc" it names features_abc, lsgpl_abc,
            // symbol_abc and gis_abc, matching the files written above.
            File.WriteAllLines(Path.Combine(dir, "template." + shortName + ".txt"), new[]
            {
                "V=11",
                "F=features_" + shortName,
                "LSG=lsgpl_" + shortName,
                "S=symbol_" + shortName,
                "G=gis_" + shortName
            });
        }
    }
}
