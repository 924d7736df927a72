/*
 * Builds a one-tree project file through PdtFileWorker, exports it with GeoJsonWorker, and checks
 * the JSON and copied media under ExportPath. ProjectWithATree writes the test template, creates
 * project "farm" from it and reads it back with a second worker, so data and template load as from
 * disk before the tree is added in memory. The export takes the photo name from the record and
 * copies that file from the project's media folder into a folder beside the JSON.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.GeoJson;
using Brimeto.Solvarix.Storage.Pdt11;
using Newtonsoft.Json.Linq;
using Solvarix.Tests.Storage;
using Xunit;

namespace Solvarix.Tests.Maps
{
    /// <summary>
    /// Export of a project as GeoJSON with its media (job D2): a small project made with 034's
    /// workers is written by 032's GeoJsonWorker to ExportPath.
    /// </summary>
    public class StorageGeoJsonTests : IDisposable
    {
        /// <summary>
        /// Collects messages from every worker in a test; the outside-folder test searches it.
        /// </summary>
        private readonly RecordingDiagnostics diagnostics = new RecordingDiagnostics();
        /// <summary>
        /// Temporary folder tree for template, project, media and export, removed in Dispose after
        /// each test.
        /// </summary>
        private readonly TempFolders folders = new TempFolders();

        public void Dispose() => folders.Dispose();

        /// <summary>
        /// A project from the test template with one tree: a node, its symbol on the Vegetation
        /// layer and a GIS record whose Photo field names the given media.
        /// </summary>
        private async Task<PdtFileWorker> ProjectWithATree(string photo)
        {
            // The template must exist as "site" before CreateNew, which takes that name as its
            // first argument.
            TestTemplate.WriteGlobal(diagnostics, folders, "site");
            var creator = new PdtFileWorker(diagnostics, folders, "farm", folders.MySolvarixDir);
            await creator.CreateNew("site", "", "", "osm", "UTM", "32N", "ETRS89", "EGM08", 0.0,
                AreaHeightReductionType.FixedHeight, false, new byte[0], ProjectionReductionType.ScaleFactor, "1");
            // A second worker reads the just-created project so that ProjectDataContainer and
            // TemplateDataContainer are filled.
            var project = new PdtFileWorker(diagnostics, folders, "farm", folders.MySolvarixDir);
            Assert.Equal(LoadingError.NoError, await project.ReadAll(CancellationToken.None));

            // Single() needs the test template to hold exactly one definition. The added Photo
            // element is typed photo, so the record's Photo value names a media file.
            project.TemplateDataContainer.GisDefinitionModelList.Single().DefinitionElementModelList.Add(
                new GisDefinitionStringElementModel { Name = "Photo", GisType = "photo", SystemType = typeof(string) });
            var data = project.ProjectDataContainer;
            data.NodeList.Add(new FreeNodeModel { Index = 0, Coordinate = new CoordinateModel { X = 1000.5, Y = 2000.25, Z = 12 } });
            data.GraphicModelList.Add(new SymbolGraphicModel
            {
                NodeIndices = new List<int> { 0 },
                LayerIndex = data.LayerModelList.FindIndex(l => l.Name == "Vegetation")
            });
            data.GisDataModelList.Add(new GisRecordModel
            {
                TableName = "Tree",
                SolvarixGuid = "55555555-5555-5555-5555-555555555555",
                SolvarixGraphicIdList = new List<int> { 0 },
                SolvarixDeleted = GisStatusModes.GIS_NEW,
                GisRecordValueList = new List<GisRecordValueModel>
                {
                    new GisRecordValueStringModel { Name = "Species", Value = "oak" },
                    new GisRecordValueDoubleModel { Name = "Height", Value = 12.5 },
                    new GisRecordValueStringModel { Name = "Photo", Value = photo }
                }
            });
            return project;
        }

        /// <summary>
        /// "eu" comes out as metadata common_location, and both distance units are metres.
        /// </summary>
        private GeoJsonWorker Worker() =>
            new GeoJsonWorker(diagnostics, folders, "farm", "eu", DistUnitType.METRES, DistUnitType.METRES);

        [Fact]
        public async Task ProjectIsWrittenAsGeoJsonWithItsMedia()
        {
            var project = await ProjectWithATree("tree.jpg");
            // Three known bytes in the project media folder let the test compare the copy byte for
            // byte.
            File.WriteAllBytes(Path.Combine(folders.GetProjectMediaFolder("farm"), "tree.jpg"), new byte[] { 1, 2, 3 });

            Assert.True(await Worker().WriteAll(project.ProjectDataContainer, project.TemplateDataContainer));

            var json = JObject.Parse(File.ReadAllText(Path.Combine(folders.ExportPath, "farm.json")));
            var feature = (JObject)json["features"].Single();
            Assert.Equal("55555555-5555-5555-5555-555555555555", (string)feature["id"]);
            Assert.Equal("Point", (string)feature["geometry"]["type"]);
            Assert.Equal(new[] { 1000.5, 2000.25, 12.0 }, feature["geometry"]["coordinates"].Values<double>().ToArray());
            // Property names come out lowercased (Species becomes species, Height becomes height),
            // and Height stays a number.
            Assert.Equal("oak", (string)feature["properties"]["species"]);
            Assert.Equal(12.5, (double)feature["properties"]["height"]);
            Assert.Equal("tree.jpg", (string)feature["properties"]["photo"]);
            Assert.Equal("Point", (string)feature["metadata"]["geometry_type"]);
            Assert.Equal("eu", (string)feature["metadata"]["common_location"]);
            // Media lands in a folder named after the project, beside farm.json.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(folders.ExportPath, "farm", "tree.jpg")));
        }

        [Fact]
        public async Task MediaOutsideTheProjectFolderIsNotCopied()
        {
            var project = await ProjectWithATree("../secret.jpg");
            // "../secret.jpg" resolves to the parent of the media folder, where the file really is
            // written. Only the folder check keeps it from being copied.
            File.WriteAllBytes(Path.Combine(folders.GetProjectMediaFolder("farm"), "..", "secret.jpg"), new byte[] { 9 });

            // Export still returns true: a media path outside the folder is logged, not fatal.
            Assert.True(await Worker().WriteAll(project.ProjectDataContainer, project.TemplateDataContainer));

            Assert.False(File.Exists(Path.Combine(folders.ExportPath, "secret.jpg")));
            Assert.Contains(diagnostics.Messages, m => m.Contains("media file not within project folder: ../secret.jpg"));
        }
    }
}
