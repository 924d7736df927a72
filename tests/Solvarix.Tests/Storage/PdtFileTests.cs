/*
 * Tests the project storage layer by writing files through its workers and reading them back. The
 * end-to-end tests write a global template named "site" and create a project from it, which packs
 * the project into a .pdt package. They then delete the unpacked files, so a fresh PdtFileWorker
 * has to unpack the package before it can read. The other tests call one worker each, covering
 * OneFile packing, the .pdn project file, the DATA and INFO XML files, and the template's feature,
 * layer and GIS files. xUnit builds a new instance of the class for each test, so each test gets
 * its own diagnostics and temporary folders, and Dispose clears them afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Construction;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Model.PointData;
using Brimeto.Solvarix.Storage.Core.Model.Projection;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Model.Verify;
using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Storage.Pdt11.DataXmlWorker;
using Brimeto.Solvarix.Storage.Pdt11.InfoXmlWorker;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Xunit;

namespace Solvarix.Tests.Storage
{
    /// <summary>
    /// Project files (D5): a new project is created from a template, packed, unpacked and read
    /// back; the project, info and template files are written and read through 034's workers.
    /// </summary>
    public class PdtFileTests : IDisposable
    {
        /// <summary>
        /// Collects the messages the workers report; the damaged-package test asserts on the exact
        /// text recorded here.
        /// </summary>
        private readonly RecordingDiagnostics diagnostics = new RecordingDiagnostics();
        /// <summary>
        /// Serves as the folder provider for every worker, so all paths (MySolvarixDir,
        /// ConfigFilesDir, Root, media folders) stay inside this test's temporary tree.
        /// </summary>
        private readonly TempFolders folders = new TempFolders();

        /// <summary>
        /// Runs after each test because xUnit disposes the per-test instance, leaving the temporary
        /// tree to TempFolders to remove.
        /// </summary>
        public void Dispose() => folders.Dispose();

        /// <summary>
        /// Creates a project from template "site" with fixed settings that the tests later read
        /// back. "osm" becomes Wms.Source, the four projection names become the selected system,
        /// zone, datum and geoid, and 120.0 becomes AvgProjectionHeight. The bytes 1, 2, 3 become
        /// BrimetoSettings, and pointNumberId becomes PointData.IdString. The global template must
        /// already be written, so callers run TestTemplate.WriteGlobal first.
        /// </summary>
        private Task CreateProject(string projectName, string comments, string tags, string pointNumberId)
        {
            var creator = new PdtFileWorker(diagnostics, folders, projectName, folders.MySolvarixDir);
            return creator.CreateNew("site", comments, tags, "osm", "UTM", "32N", "ETRS89", "EGM08", 120.0,
                AreaHeightReductionType.FixedHeight, true, new byte[] { 1, 2, 3 }, ProjectionReductionType.ScaleFactor,
                pointNumberId);
        }

        /// <summary>
        /// Matches by prefix, so "job1" catches job1.pdn and job1_INFO.xml. Every match except
        /// files ending in .pdt is deleted.
        /// </summary>
        private static void DeleteUnpackedFiles(string folder, string projectName)
        {
            // Only the package stays, so a read has to unpack everything it uses.
            foreach (var file in Directory.GetFiles(folder, projectName + "*").Where(f => !f.EndsWith(".pdt")))
                File.Delete(file);
        }

        [Fact]
        public async Task CreateNew_PacksProjectThatReadAllUnpacksAndReads()
        {
            // The project created below copies this template's codes, layers and GIS schema, which
            // the last three assertions check.
            TestTemplate.WriteGlobal(diagnostics, folders, "site");

            // Point numbering starts at "100" here, which comes back as PointData.IdString.
            await CreateProject("job1", "first job", "north", "100");

            // CreateNew must leave the packed file in MySolvarixDir; only then is deleting the
            // unpacked files a real test of unpacking.
            Assert.True(File.Exists(Path.Combine(folders.MySolvarixDir, "job1.pdt")));
            DeleteUnpackedFiles(folders.MySolvarixDir, "job1");

            // Uses a new worker rather than the creator, so nothing read can come from the
            // creator's memory.
            var reader = new PdtFileWorker(diagnostics, folders, "job1", folders.MySolvarixDir);
            var error = await reader.ReadAll(CancellationToken.None);

            // ReadAll reports failure through a LoadingError value rather than by throwing, so
            // NoError is the only success value.
            Assert.Equal(LoadingError.NoError, error);
            var project = reader.ProjectDataContainer;
            Assert.Equal("first job", project.ProjectInfoModel.Description);
            Assert.Equal("north", project.ProjectInfoModel.Tags);
            // IsType both checks the runtime type and returns it cast, giving access to the
            // projection-specific properties.
            var projection = Assert.IsType<TglProjectionPropertyModel>(project.ProjectionProperty);
            // Compares all four projection names in one tuple, so any single mismatch shows the
            // whole set in the failure.
            Assert.Equal(("UTM", "32N", "ETRS89", "EGM08"), (projection.SystemSelected, projection.ZoneSelected, projection.DatumSelected, projection.GeoidSelected));
            Assert.Equal(new byte[] { 1, 2, 3 }, projection.BrimetoSettings);
            Assert.Equal(ProjectionReductionType.ScaleFactor, projection.ProjectionReductionType);
            Assert.Equal("100", project.PointData.IdString);
            Assert.Equal(120.0, project.SurveyStaticProperty.AvgProjectionHeight);
            Assert.Equal("osm", project.Wms.Source);
            // The template's codes, layers and GIS schema come with the project.
            Assert.Equal("TREE", Assert.Single(reader.TemplateDataContainer.FeatureGroupModelList.Single().FeatureModelList).Name);
            // Contains rather than Single: the project's layer list may hold layers besides the
            // template's "Vegetation".
            Assert.Contains(project.LayerModelList, l => l.Name == "Vegetation");
            Assert.Equal("Tree", Assert.Single(reader.TemplateDataContainer.GisDefinitionModelList).Name);
        }

        [Fact]
        public async Task SavedProject_ReadsBackWithTheSameNodesCodesGisDataAndInfo()
        {
            // The project needs the global template to exist before CreateProject.
            TestTemplate.WriteGlobal(diagnostics, folders, "site");
            // Saving needs a loaded project, so the test creates one first and then reads it back
            // in full.
            await CreateProject("job2", "road survey", "south", "1");

            // The same worker is used to read, edit and write, so WriteAll saves the containers
            // that ReadAll filled.
            var worker = new PdtFileWorker(diagnostics, folders, "job2", folders.MySolvarixDir);
            Assert.Equal(LoadingError.NoError, await worker.ReadAll(CancellationToken.None));
            // One GUID ties the node to the GIS record, whose SolvarixGuid holds its string form.
            var nodeGuid = Guid.NewGuid();
            // The node gets Index 0, matching its position in the list; the point record and the
            // graphic id list below both refer to index 0.
            worker.ProjectDataContainer.NodeList.Add(new FreeNodeModel
            {
                Index = 0, Guid = nodeGuid, TimeStamp = 42,
                Coordinate = new CoordinateModel { X = 1000.5, Y = 2000.25, Z = 12.125 },
                PinCoordinate = new CoordinateModel()
            });
            // Links point code "TREE" and the string "oak" to node 0 through NodeIndex.
            worker.ProjectDataContainer.PointData.PointDataFormat.PointDataRecordModelList.Add(
                new PointDataRecordModel { Id = 1, IdString = "1", NodeIndex = 0, PointCode = "TREE", PointKey = "k", Strings = new List<string> { "oak" } });
            // Changes the info description so the test can show the INFO file is written again by
            // WriteAll.
            worker.ProjectDataContainer.ProjectInfoModel.Description = "road survey, day 2";
            // "Tree" is the GIS table in the test template; its values hold one string and one
            // double.
            worker.ProjectDataContainer.GisDataModelList.Add(new GisRecordModel
            {
                TableName = "Tree", SolvarixId = 1, SolvarixGraphicIdList = new List<int> { 0 }, SolvarixGuid = nodeGuid.ToString(),
                GisRecordValueList = new List<GisRecordValueModel>
                {
                    new GisRecordValueStringModel { Name = "Species", Value = "oak" },
                    new GisRecordValueDoubleModel { Name = "Height", Value = 12.5 }
                }
            });

            // WriteAll returns whether the save worked, and it must repack the .pdt, because the
            // unpacked files are deleted next.
            Assert.True(worker.WriteAll());
            // Without this delete, the read could pick up the files WriteAll left unpacked rather
            // than the package.
            DeleteUnpackedFiles(folders.MySolvarixDir, "job2");

            // A fresh reader sees only what the package holds.
            var reader = new PdtFileWorker(diagnostics, folders, "job2", folders.MySolvarixDir);
            Assert.Equal(LoadingError.NoError, await reader.ReadAll(CancellationToken.None));
            // Exactly one node comes back: the new project had none, and one was added.
            var node = Assert.IsType<FreeNodeModel>(Assert.Single(reader.ProjectDataContainer.NodeList));
            Assert.Equal(nodeGuid, node.Guid);
            // The fractions .5, .25 and .125 are exact in binary, so exact equality checks that
            // the coordinates are stored without rounding.
            Assert.Equal((1000.5, 2000.25, 12.125), (node.Coordinate.X, node.Coordinate.Y, node.Coordinate.Z));
            var record = Assert.Single(reader.ProjectDataContainer.PointData.PointDataFormat.PointDataRecordModelList);
            Assert.Equal(("TREE", "1", "oak"), (record.PointCode, record.IdString, record.Strings.Single()));
            // Shows that the INFO file was written again with the edited description.
            Assert.Equal("road survey, day 2", reader.ProjectDataContainer.ProjectInfoModel.Description);
            // Exactly one GIS record is expected, the one added before saving.
            var gisRecord = Assert.Single(reader.ProjectDataContainer.GisDataModelList);
            // Casts by position, so the value list must come back in its written order: string at
            // index 0, double at index 1.
            Assert.Equal(("Tree", "oak", 12.5), (gisRecord.TableName,
                ((GisRecordValueStringModel)gisRecord.GisRecordValueList[0]).Value, ((GisRecordValueDoubleModel)gisRecord.GisRecordValueList[1]).Value));
        }

        [Fact]
        public async Task AutoCreateTemplate_RebuildsAMissingTemplateFromTheProject()
        {
            // The template is needed only to create the project; it is deleted again below.
            TestTemplate.WriteGlobal(diagnostics, folders, "site");
            // The project's layers, such as "Vegetation", are what AutoCreateTemplate rebuilds
            // from.
            await CreateProject("job3", "lost template", "east", "1");
            // Neither the project's local template nor the global one is left.
            foreach (var file in Directory.GetFiles(folders.MySolvarixDir, "job3.*").Where(f => !f.EndsWith(".pdn") && !f.EndsWith(".pdt")))
                File.Delete(file);
            // Removes the global template too, so the rebuilt template can only come from the
            // project's .pdn and .pdt.
            File.Delete(Path.Combine(folders.ConfigFilesDir, "template.site.txt"));

            // The worker is given "job3" both as project and template name.
            await new TemplateFileWorker(diagnostics, folders, "job3", "job3").AutoCreateTemplate("job3");

            // A separate worker reads the rebuilt files, so the check does not depend on state
            // held by the worker that rebuilt them.
            var reader = new TemplateFileWorker(diagnostics, folders, "job3", "site");
            // ReadAll fills the given DeserializeDataResult with one read status per template
            // part.
            var result = await reader.ReadAll(new DeserializeDataResult());
            // Only the template definition and layer statuses are checked, because the project is
            // the only source for the rebuild.
            Assert.Equal(FileReadStatusType.Success, result.TemplateDefinition);
            Assert.Equal(FileReadStatusType.Success, result.Lsg);
            // The layers come from the project's own data.
            Assert.Contains(reader.TemplateDataContainer.LayerModelList, l => l.Name == "Vegetation");
        }

        [Fact]
        public void Many2One_One2Many_GivesBackTheFiles()
        {
            // Separate source and target folders make sure the extracted files come from the
            // package and not from the originals.
            string source = Path.Combine(folders.Root, "source");
            string target = Path.Combine(folders.Root, "target");
            Directory.CreateDirectory(source);
            Directory.CreateDirectory(target);
            string text = Path.Combine(source, "pack.pdn");
            string info = Path.Combine(source, "pack_INFO.xml");
            // The explicit cast keeps the low byte, so the bytes cycle through many values: i = 37
            // gives 259, stored as 3. A wrong offset or truncation would show in the byte
            // comparison.
            var bytes = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(text, bytes);
            // A tiny XML body is enough, because this test checks the bytes and does not parse the
            // XML.
            File.WriteAllText(info, "<SolvarixInfoFile/>");

            var oneFile = new OneFile(diagnostics);
            // Packs both files into pack.pdt; SavedOk carries the outcome.
            Assert.True(oneFile.Many2One(Path.Combine(source, "pack.pdt"), new List<string> { text, info }, false).SavedOk);
            // One2Many returns the paths it wrote into the target folder, which the next
            // assertions inspect.
            var files = oneFile.One2Many(Path.Combine(source, "pack.pdt"), SolvarixConversion.SurveyFileExtensionList(true), target);

            // Sorting with ordinal comparison removes any dependence on return order: '.' (46)
            // sorts before '_' (95), so pack.pdn comes first.
            Assert.Equal(new[] { "pack.pdn", "pack_INFO.xml" }, files.Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            // Compares every byte of the 3000-byte file, not just its length.
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(target, "pack.pdn")));
            Assert.Equal("<SolvarixInfoFile/>", File.ReadAllText(Path.Combine(target, "pack_INFO.xml")));
        }

        [Fact]
        public void Many2One_FailedWrite_KeepsTheExistingPackage()
        {
            // Any three bytes will do, since packing treats the content as opaque.
            string pdn = Path.Combine(folders.Root, "pack.pdn");
            File.WriteAllBytes(pdn, new byte[] { 1, 2, 3 });
            // The package goes into MySolvarixDir, while its source stays in Root.
            string pdt = Path.Combine(folders.MySolvarixDir, "pack.pdt");
            var oneFile = new OneFile(diagnostics);
            // This first pack must succeed, to give an existing package that the failed write must
            // leave alone.
            Assert.True(oneFile.Many2One(pdt, new List<string> { pdn }, false).SavedOk);
            // Keeps the package's bytes for comparison after the failed repack.
            var saved = File.ReadAllBytes(pdt);

            // A source that is gone when it is packed makes both attempts fail part way.
            Assert.False(oneFile.Many2One(pdt, new List<string> { pdn, Path.Combine(folders.Root, "gone.xml") }, false).SavedOk);

            // Byte equality shows that the failed Many2One left the earlier package exactly as it
            // was.
            Assert.Equal(saved, File.ReadAllBytes(pdt));
        }

        [Fact]
        public async Task PdnFileWorker_WriteAll_ReadAll_KeepsNodesGraphicsPointDataAndChecks()
        {
            // A worker without a project name is enough here, because it is only used to build a
            // new project container in memory.
            var creator = new PdtFileWorker(diagnostics, folders);
            // The last argument "7" becomes PointData.IdString, checked after the read.
            var project = creator.CreateProjectDataForNew(new SurveyStaticPropertyModel { FileNameTemplate = "a.tem" },
                "osm", "UTM", "33N", "WGS84", "", null, ProjectionReductionType.None, "7");
            // Kept aside to check that the GNSS node's GUID survives the round trip.
            var gnssGuid = Guid.NewGuid();
            // Three node types at indices 0 to 2; the read checks them by list position, so their
            // order must be kept.
            project.NodeList.Add(new BearingNodeModel { Index = 0, Guid = Guid.NewGuid(), Base = 1, Distance = 12.5, Azimuth = 45 });
            project.NodeList.Add(new GnssNodeModel
            {
                Index = 1, Guid = gnssGuid,
                GnssRecord = new GnssRecord { AntennaHeight = 1.8, Wgs84 = new EarthCoordinateModel { Latitude = 48.1, Longitude = 11.5, Altitude = 520 }, Preset = "RTK" }
            });
            // A total-station node whose H value the read checks.
            project.NodeList.Add(new TotalStationNodeModel { Index = 2, Guid = Guid.NewGuid(), D = 33.3, H = 101.5, StaffHt = 1.3 });
            // The polyline uses all three nodes, and FillMe is set, so both the index list and the
            // flag are checked after the read.
            project.GraphicModelList.Add(new PolyLineGraphicModel
            {
                BoxRectangle = new RectangleBoxModel { MinimumCoordinateModel = new CoordinateModel(), MaximumCoordinateModel = new CoordinateModel { X = 5, Y = 5 } },
                NodeIndices = new List<int> { 0, 1, 2 }, FillMe = true, Guid = Guid.NewGuid()
            });
            // A text graphic on node 1; the read checks its text.
            project.GraphicModelList.Add(new TextGraphicModel
            {
                BoxRectangle = new RectangleBoxModel { MinimumCoordinateModel = new CoordinateModel(), MaximumCoordinateModel = new CoordinateModel() },
                NodeIndices = new List<int> { 1 }, TextSpecification = new TextSpecification { Text = "Gate", FontName = "Arial", Height = 2.5 }
            });
            // An accepted stake's check, kept on its target: passive, not included, naming the staked point.
            project.VerifyObjectList.Add(new VerifyObjectModel
            {
                IncludePin = true, NodeIndex = 0,
                VerifyCheckRecordModels = new List<VerifyCheckRecordModel> { new VerifyCheckRecordModel { NodeIndex = 1, FlagType = VerifyType.STAKEOUT, Mode = VerifyAcceptMode.accept } }
            });
            // Only the .pdn is written here, and no package, so PdnFileWorker is tested on its
            // own.
            string pdnPath = Path.Combine(folders.MySolvarixDir, "p.pdn");

            // The container is set through the initializer before WriteAll, which writes it to
            // pdnPath.
            new PdnFileWorker(diagnostics, folders, pdnPath) { ProjectDataContainer = project }.WriteAll();
            // A new worker with no container reads the file from scratch.
            var reader = new PdnFileWorker(diagnostics, folders, pdnPath);
            // Success is checked below through ReadWriteFileStatus rather than through a return
            // value.
            await reader.ReadAll();

            // Finish means the read reached the end of the file.
            Assert.Equal(ReadWriteFileStatusType.Finish, reader.ReadWriteFileStatus);
            // A file written by this worker must read back as version V4002.
            Assert.Equal(PdnVersion.V4002, reader.PdnVersion);
            var nodes = reader.ProjectDataContainer.NodeList;
            Assert.Equal(12.5, Assert.IsType<BearingNodeModel>(nodes[0]).Distance);
            var gnss = Assert.IsType<GnssNodeModel>(nodes[1]);
            Assert.Equal((gnssGuid, 1.8, 48.1, "RTK"), (gnss.Guid, gnss.GnssRecord.AntennaHeight, gnss.GnssRecord.Wgs84.Latitude, gnss.GnssRecord.Preset));
            Assert.Equal(101.5, Assert.IsType<TotalStationNodeModel>(nodes[2]).H);
            var polyLine = Assert.IsType<PolyLineGraphicModel>(reader.ProjectDataContainer.GraphicModelList[0]);
            Assert.Equal(new List<int> { 0, 1, 2 }, polyLine.NodeIndices);
            Assert.True(polyLine.FillMe);
            Assert.Equal("Gate", Assert.IsType<TextGraphicModel>(reader.ProjectDataContainer.GraphicModelList[1]).TextSpecification.Text);
            // "7" comes from the CreateProjectDataForNew call.
            Assert.Equal("7", reader.ProjectDataContainer.PointData.IdString);
            // The WMS source was written after the nodes and graphics, so reading it correctly
            // also shows the reader stayed aligned through those sections.
            Assert.Equal("osm", reader.ProjectDataContainer.Wms.Source);
            // Exactly one verify object, holding exactly one check record.
            var check = Assert.Single(Assert.Single(reader.ProjectDataContainer.VerifyObjectList).VerifyCheckRecordModels);
            // The check must name node 1, the staked point, while belonging to the object on node
            // 0.
            Assert.Equal((1, VerifyType.STAKEOUT, VerifyAcceptMode.accept, false), (check.NodeIndex, check.FlagType, check.Mode, check.Include));
        }

        [Fact]
        public async Task PdnFileWorker_WriteAll_ReadAll_StaysAlignedPastConstructionsAndMediaItDoesNotKeep()
        {
            // Starts from a new project with no nodes, so only the construction and media sections
            // are tested.
            var project = new PdtFileWorker(diagnostics, folders).CreateProjectDataForNew(new SurveyStaticPropertyModel(),
                "osm", "UTM", "33N", "WGS84", "", null, ProjectionReductionType.None, "7");
            // A perpendicular is not kept on read, the parallel after it is.
            project.BaseConstructionModelList.Add(new ParallelConstructionModel { ConstructionType = ConstructType.Perpendicular, NodeIndex1 = 1, NodeIndex2 = 2 });
            // Only this parallel construction survives, so its values (3, 4 and 1.5) show that the
            // reader did not get misaligned after dropping the first one.
            project.BaseConstructionModelList.Add(new ParallelConstructionModel { ConstructionType = ConstructType.Parallel, NodeIndex1 = 3, NodeIndex2 = 4, Offset = 1.5 });
            // A laser scan is stored but not unpacked, the photo after it is.
            string media = folders.GetProjectMediaFolder("m");
            // Both media files must be in the project's media folder when WriteAll runs, so they
            // can be stored.
            File.WriteAllBytes(Path.Combine(media, "scan.e57"), new byte[] { 9, 9, 9 });
            // Four distinct bytes, so the restored photo can be compared byte for byte.
            File.WriteAllBytes(Path.Combine(media, "a.jpg"), new byte[] { 1, 2, 3, 4 });
            project.MediaFileList.Add(new MediaFileModel { FileName = "scan.e57", CapsuleType = CapsuleType.LaserScan });
            project.MediaFileList.Add(new MediaFileModel { FileName = "a.jpg", CapsuleType = CapsuleType.Photo });
            // Its own .pdn name, so this project does not mix with other files in MySolvarixDir.
            string pdnPath = Path.Combine(folders.MySolvarixDir, "m.pdn");

            // Stores both constructions and both media files in the .pdn.
            new PdnFileWorker(diagnostics, folders, pdnPath) { ProjectDataContainer = project }.WriteAll();
            // Deleting the photo means the file checked after the read can only have been restored
            // from the .pdn.
            File.Delete(Path.Combine(media, "a.jpg"));
            var reader = new PdnFileWorker(diagnostics, folders, pdnPath);
            await reader.ReadAll();

            // Finish shows the read reached the end despite the dropped construction and the
            // skipped scan.
            Assert.Equal(ReadWriteFileStatusType.Finish, reader.ReadWriteFileStatus);
            // Single requires the perpendicular to be gone and only the parallel left.
            var kept = Assert.IsType<ParallelConstructionModel>(Assert.Single(reader.ProjectDataContainer.BaseConstructionModelList));
            Assert.Equal((3, 4, 1.5), (kept.NodeIndex1, kept.NodeIndex2, kept.Offset));
            // The photo has been written back from the project file with its four bytes.
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, File.ReadAllBytes(Path.Combine(media, "a.jpg")));
            // The WMS source is read after the media section, so getting "osm" shows the reader
            // stayed aligned.
            Assert.Equal("osm", reader.ProjectDataContainer.Wms.Source);
        }

        [Fact]
        public void DataXmlFileWorker_ReadsBackDecimalsWrittenWithAnExponent()
        {
            // The _DATA.xml file is read and written here directly, without a package.
            string path = Path.Combine(folders.MySolvarixDir, "d_DATA.xml");
            // The worker gets the GIS definitions, so it knows "Height" in table "Tree" is a
            // decimal field.
            var worker = new DataXmlFileWorker(diagnostics, path, new List<GisDefinitionModel>
            {
                new GisDefinitionModel { Name = "Tree", DefinitionElementModelList = new List<GisDefinitionElementModel> { new GisDefinitionDecimalElementModel { Name = "Height" } } }
            });
            // Written as "1E-05" and "1.5E+20".
            worker.WriteGisDataModelList(new[] { 0.00001, 1.5e20 }.Select(v => new GisRecordModel
            {
                TableName = "Tree", GisRecordValueList = new List<GisRecordValueModel> { new GisRecordValueDoubleModel { Name = "Height", Value = v } }
            }).ToList());

            // Each read record holds one double value; the cast fails if the field comes back as
            // another value type.
            var values = worker.ReadGisDataModelList().Select(r => ((GisRecordValueDoubleModel)r.GisRecordValueList.Single()).Value);

            // Value is a nullable double, so the expected array is double? as well; exact equality
            // shows the exponent forms were parsed without loss.
            Assert.Equal(new double?[] { 0.00001, 1.5e20 }, values);
        }

        [Fact]
        public void InfoXmlFileWorker_WritesAndReadsProjectInfo()
        {
            // The INFO file is written and read on its own, outside a project.
            string infoPath = Path.Combine(folders.MySolvarixDir, "job_INFO.xml");
            // An offset of +2 hours is used, so reading the time back tests handling of a non-UTC
            // offset.
            var created = new DateTimeOffset(2026, 5, 4, 10, 30, 0, TimeSpan.FromHours(2));
            // A coordinate with many decimals and a negative longitude checks number precision and
            // sign.
            new InfoXmlFileWorker(diagnostics, infoPath).WriteProjectInfoModel(new ProjectInfoModel
            {
                Description = "Harbour",
                Tags = "pier",
                Location = new EarthCoordinateModel { Latitude = 53.54321, Longitude = -9.87654, Altitude = 12.5 },
                View = new List<CoordinateModel> { new CoordinateModel { X = 100, Y = 200 }, new CoordinateModel { X = 300, Y = 400 } },
                CreationDate = created,
                LastModified = created.AddDays(1),
                LastModifiedBy = "surveyor"
            });

            // ReadProjectInfoModel returns a status and passes the model out through an out
            // parameter.
            var status = new InfoXmlFileWorker(diagnostics, infoPath).ReadProjectInfoModel(out ProjectInfoModel info);

            Assert.Equal(FileReadStatusType.Success, status);
            Assert.Equal(("Harbour", "pier", "surveyor"), (info.Description, info.Tags, info.LastModifiedBy));
            // The int overload rounds both values to 6 decimal places, so only small differences
            // from text conversion are allowed.
            Assert.Equal(53.54321, info.Location.Latitude, 6);
            Assert.Equal(-9.87654, info.Location.Longitude, 6);
            Assert.Equal(12.5, info.Location.Altitude, 3);
            // Checks the second view corner, so both list items come back in order.
            Assert.Equal((300.0, 400.0), (info.View[1].X, info.View[1].Y));
            // DateTimeOffset equality compares the UTC instant, so this passes even if the offset
            // is read back in another form.
            Assert.Equal(created, info.CreationDate);
            Assert.Equal(created.AddDays(1), info.LastModified);
        }

        [Fact]
        public async Task TemplateFiles_WrittenByTheWorkers_AreReadForTheProject()
        {
            // Writes "site" as a global template, which the project "job3" reads since it has no
            // template of its own.
            TestTemplate.WriteGlobal(diagnostics, folders, "site");

            var templateWorker = new TemplateFileWorker(diagnostics, folders, "job3", "site");
            // A fresh DeserializeDataResult collects one status per template file.
            var result = await templateWorker.ReadAll(new DeserializeDataResult());

            // Files written by the test helper must be recognised as Solvarix11 templates.
            Assert.Equal(TemplateVersion.Solvarix11, templateWorker.TemplateVersion);
            Assert.Equal(
                (FileReadStatusType.Success, FileReadStatusType.Success, FileReadStatusType.Success, FileReadStatusType.Success),
                (result.GisDefinition, result.Feature, result.Symbols, result.Lsg));
            var container = templateWorker.TemplateDataContainer;
            var gis = Assert.Single(container.GisDefinitionModelList);
            // The GIS fields must come back in the order they were defined.
            Assert.Equal(new[] { "Species", "Height" }, gis.DefinitionElementModelList.Select(e => e.Name));
            // The full type name is given so the model type is named without relying on imports.
            Assert.Equal("m", Assert.IsType<Brimeto.Solvarix.Storage.Core.Model.Gis.GisDefinitionDecimalElementModel>(gis.DefinitionElementModelList[1]).Units);
            var feature = Assert.Single(container.FeatureGroupModelList.Single().FeatureModelList);
            // The code "TREE" links the layer "Vegetation" to the GIS table "Tree".
            Assert.Equal(("TREE", "Vegetation", "Tree"), (feature.Name, feature.LayerName, feature.GisName));
            Assert.Equal("TreeSymbol", Assert.Single(container.SymbolModelList).Name);
            var layer = Assert.Single(container.LayerModelList);
            // G is a byte, so it is cast to int to compare with the literal 128 inside the tuple.
            Assert.Equal(("Vegetation", "Nature", 128), (layer.Name, layer.GroupName, (int)layer.LayerColor.G));
            // The pattern matches a polyline style named "Hedge" with pen thickness 0.5, whatever
            // other styles exist.
            Assert.Contains(container.StyleModelList, s => s is StylePolyLineModel line && line.Name == "Hedge" && line.PenThickness == 0.5);
        }

        [Fact]
        public async Task SaveFeatures_UnderAnExistingTemplateName_StillWritesTheProjectFeatureFile()
        {
            // A global "site" template exists, so saving under that name cannot replace it.
            TestTemplate.WriteGlobal(diagnostics, folders, "site");
            var templateWorker = new TemplateFileWorker(diagnostics, folders, "job3", "site");
            // The worker must have read the template first, so it has feature groups to save.
            await templateWorker.ReadAll(new DeserializeDataResult());

            // "site" already has a global template, so the features are only saved locally.
            Assert.Equal(ProcessFeatureSaveResult.SavedLocally, templateWorker.SaveFeatureGroupModelList("site"));

            // A fresh worker with an empty container reads the project's own job3.cod file, so the
            // check does not depend on the saving worker.
            var saved = new TemplateFeatureFileWorker(diagnostics, new TemplateDataContainer())
                .ReadFeatureGroupModelList(Path.Combine(folders.ConfigFilesDir, "job3.cod"));
            // The saved file holds the template's single code "TREE".
            Assert.Equal("TREE", Assert.Single(saved.Single().FeatureModelList).Name);
        }

        [Fact]
        public void LayerFileV1_WrittenByTheWorker_ReadsBackTheLineColor()
        {
            string features = Path.Combine(folders.ConfigFilesDir, "codes_v1.txt");
            // The V1 layer reader also needs a feature file; a single "$Nature" group line is
            // enough.
            File.WriteAllLines(features, new[] { "$Nature" });
            string layers = Path.Combine(folders.ConfigFilesDir, "layer_v1.lay");
            // The same worker writes and reads, and the result is taken from its LayerModelList.
            var worker = new TemplateLsgFileWorker(diagnostics);

            // Only the line color is set, and it is the value this test checks.
            worker.WriteAllLayerModel10(layers, new List<Brimeto.Solvarix.Storage.Core.Model.Layer.LayerModel10>
            {
                new Brimeto.Solvarix.Storage.Core.Model.Layer.LayerModel10 { Name = "Vegetation", ColorLine = System.Drawing.Color.FromArgb(0, 128, 0) }
            });
            // Reads the layer file together with the feature file written above.
            worker.ReadAllLayerV1(layers, features);

            // The reader adds a default layer in front of the one written.
            Assert.Equal(System.Drawing.Color.FromArgb(0, 128, 0).ToArgb(), worker.LayerModelList[1].LayerColor.ToArgb());
        }

        [Fact]
        public void GisFile_DateRange_ReadsBackTheAfternoonTimeSaved()
        {
            string file = Path.Combine(folders.ConfigFilesDir, "gis_dates.xsd");
            // Kind is Local, so the comparison also checks the time is read back without a time
            // zone shift.
            var from = new DateTime(2024, 5, 6, 15, 30, 0, DateTimeKind.Local);
            new TemplateGisFileWorker(diagnostics, file).WriteAll(new List<GisDefinitionModel>
            {
                new GisDefinitionModel
                {
                    // "Visit" is a definition that holds one date field with a lower bound.
                    Name = "Visit",
                    DefinitionElementModelList = new List<GisDefinitionElementModel>
                    {
                        new GisDefinitionDateTimeElementModel { Name = "When", SystemType = typeof(DateTime), RangeFrom = from }
                    }
                }
            });

            // A new worker reads the file, so nothing cached from writing can stand in for the
            // read.
            var read = new TemplateGisFileWorker(diagnostics, file).ReadAllGisModelList();

            var element = Assert.IsType<GisDefinitionDateTimeElementModel>(Assert.Single(Assert.Single(read).DefinitionElementModelList));
            // DateTime equality compares ticks only, so this checks the exact time and not the
            // Kind.
            Assert.Equal(from, element.RangeFrom);
        }

        [Fact]
        public void FeatureFile_GraphicTypes_AreReadAsTheFeatureCodeBuildsThemAndWrittenBack()
        {
            // A template's feature lines name the polyline POLYGON and the rectangles RECT2 (with its height) and RECT3;
            // a TEXT line carries its width and rotation.
            var lines = new[]
            {
                "$Nature",
                "[3],\"FENCE\",\"Vegetation\",\"Hedge\",\"\",\"\",1,POLYGON,\"\"",
                "[3],\"SLAB\",\"Vegetation\",\"Hedge\",\"\",\"\",2,RECT2,2.5,\"\"",
                "[3],\"PAD\",\"Vegetation\",\"Hedge\",\"\",\"\",2,RECT3,\"\"",
                "[3],\"NAME\",\"Vegetation\",\"Hedge\",\"\",\"\",0,TEXT,1.5,45,\"NM\""
            };
            // The lines go into ConfigFilesDir under their own file name.
            var file = Path.Combine(folders.ConfigFilesDir, "features_types.txt");
            File.WriteAllLines(file, lines);
            // The worker starts from an empty container.
            var worker = new TemplateFeatureFileWorker(diagnostics, new TemplateDataContainer());

            // Parses the group line and the four feature lines into one group.
            var groups = worker.ReadFeatureGroupModelList(file);

            // Each line's type keyword gives both a feature class and a graphic type; the expected
            // pairs follow the line order.
            Assert.Equal(new[] { (EscodeFeature.Line, EscodeType.PolyLine), (EscodeFeature.Area, EscodeType.Rectangle2), (EscodeFeature.Area, EscodeType.Rectangle3), (EscodeFeature.Point, EscodeType.Text) },
                groups.Single().FeatureModelList.Select(f => (f.EscodeFeature, f.EscodeType)));
            // The RECT2 line's number 2.5 is read as Height.
            Assert.Equal(2.5, groups.Single().FeatureModelList[1].Height);
            // The TEXT line's 1.5 and 45 become Width and RotationOrRadius.
            Assert.Equal((1.5, 45.0), (groups.Single().FeatureModelList[3].Width, groups.Single().FeatureModelList[3].RotationOrRadius));
            // Overwrites the same file with the parsed groups.
            worker.WriteFeatureGroupModelList(file, groups);
            // Text equality line by line shows that writing gives back exactly the lines that were
            // read.
            Assert.Equal(lines, File.ReadAllLines(file));
        }

        [Fact]
        public void FeatureFile_WrittenUnderACommaDecimalCulture_ReadsBackTheRadiusAndPointCode()
        {
            // The file holds one CIRCLE1 feature with radius 1.5 and point code "WL".
            var file = Path.Combine(folders.ConfigFilesDir, "features_comma.txt");
            File.WriteAllLines(file, new[] { "$Nature", "[3],\"WELL\",\"Vegetation\",\"Hedge\",\"\",\"\",0,CIRCLE1,1.5,\"WL\"" });
            var worker = new TemplateFeatureFileWorker(diagnostics, new TemplateDataContainer());
            // The first read happens under the test's original culture.
            var groups = worker.ReadFeatureGroupModelList(file);
            // Saved so the culture can be restored in the finally block.
            var saved = System.Globalization.CultureInfo.CurrentCulture;
            // de-DE writes decimals with a comma, which would clash with the file's comma
            // separators if numbers followed the current culture.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // The only step that runs under de-DE.
                worker.WriteFeatureGroupModelList(file, groups);
            }
            finally
            {
                // Restoring in finally keeps the changed culture from reaching later code on this
                // thread, even if the write throws.
                System.Globalization.CultureInfo.CurrentCulture = saved;
            }

            // Read back under the restored culture; the radius and point code must both parse from
            // the de-DE write.
            var feature = worker.ReadFeatureGroupModelList(file).Single().FeatureModelList.Single();
            Assert.Equal((1.5, "WL"), (feature.RotationOrRadius, feature.DefaultPointCode));
        }

        [Fact]
        public async Task ReadAll_ReportsMissingAndDamagedPackages()
        {
            // No "nothing.pdt" exists, and this is reported as PdtZipInvalidFile as well.
            var missing = new PdtFileWorker(diagnostics, folders, "nothing", folders.MySolvarixDir);
            Assert.Equal(LoadingError.PdtZipInvalidFile, await missing.ReadAll(CancellationToken.None));

            // Not a package: the header check fails and nothing is unpacked.
            File.WriteAllBytes(Path.Combine(folders.MySolvarixDir, "garbage.pdt"), new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 });
            // Nine bytes that are not a package.
            var damaged = new PdtFileWorker(diagnostics, folders, "garbage", folders.MySolvarixDir);
            Assert.Equal(LoadingError.PdtZipInvalidFile, await damaged.ReadAll(CancellationToken.None));
            // Messages must contain this exact text.
            Assert.Contains("Incorrect header => not a valid PDT file", diagnostics.Messages);
        }

        /// <summary>
        /// Version 3000 is rejected as too old, while 4002 is accepted but the file ends before any
        /// content, so it is reported as BadFormat.
        /// </summary>
        [Theory]
        [InlineData(3000, LoadingError.TooOldVersion)]
        [InlineData(4002, LoadingError.BadFormat)]
        public async Task ReadAll_ReportsAProjectFileItCannotRead(int version, LoadingError expected)
        {
            // A project file that ends right after its version number.
            string pdn = Path.Combine(folders.Root, "cut.pdn");
            // BitConverter gives the four bytes of the int in the machine's byte order, and
            // nothing else.
            File.WriteAllBytes(pdn, BitConverter.GetBytes(version));
            // Packs the cut project file so it goes through the normal unpack-and-read path.
            Assert.True(new OneFile(diagnostics).Many2One(Path.Combine(folders.MySolvarixDir, "cut.pdt"), new List<string> { pdn }, false).SavedOk);

            // The project name "cut" matches the package cut.pdt.
            var worker = new PdtFileWorker(diagnostics, folders, "cut", folders.MySolvarixDir);

            // The LoadingError must match the case given for this version.
            Assert.Equal(expected, await worker.ReadAll(CancellationToken.None));
        }

        [Fact]
        public void InfoXmlFileWorker_ReportsMissingAndDamagedInfoFiles()
        {
            // No file exists at this path yet.
            string infoPath = Path.Combine(folders.MySolvarixDir, "x_INFO.xml");
            // A missing file gives NotFound, and the out value is null.
            Assert.Equal(FileReadStatusType.NotFound, new InfoXmlFileWorker(diagnostics, infoPath).ReadProjectInfoModel(out var none));
            Assert.Null(none);

            // The XML is cut off in the middle of an element, so it cannot be parsed.
            File.WriteAllText(infoPath, "<SolvarixInfoFile><Description>cut off");
            // A damaged file gives Error rather than NotFound, and again no model.
            Assert.Equal(FileReadStatusType.Error, new InfoXmlFileWorker(diagnostics, infoPath).ReadProjectInfoModel(out var broken));
            Assert.Null(broken);
        }
    }
}
