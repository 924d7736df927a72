/*
 * Tests drive FeatureServiceWorker and TemplateMapsWorker end to end against a LocalHttpServer.
 * FeatureStore answers the feature endpoint: a POST stores and echoes features, and a read returns
 * everything stored, with or without eTags. Template and ProjectWithNewTree build a minimal
 * template and a project holding one tree record marked as new. Worker logs in and builds a worker
 * for project p1, workspace ws1. Send tests call CollectSyncContainer and check the record's
 * status and eTag, the JSON sent, or Diagnostics messages. Read tests call ReadAll and check the
 * rebuilt ProjectDataContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Connect.Maps;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Maps.FeatureWorker;
using Brimeto.Solvarix.Storage.Maps.TemplateWorker;
using Newtonsoft.Json.Linq;
using Solvarix.Tests.Cloud;
using Solvarix.Tests.Storage;
using Xunit;

namespace Solvarix.Tests.Maps
{
    /// <summary>
    /// Maps feature-service sync of a project (job C6) through 032's FeatureServiceWorker and 006's
    /// clients: a project's new feature is sent to a local feature service and read back into a
    /// project.
    /// </summary>
    [Collection("DependencyManager")]
    public class StorageFeatureSyncTests : IDisposable
    {
        /// <summary>
        /// Used both as the record's SolvarixGuid and as the feature id on the server; a read must
        /// turn it back into the symbol's Guid.
        /// </summary>
        private static readonly Guid TreeGuid = new Guid("44444444-4444-4444-4444-444444444444");

        public StorageFeatureSyncTests() { DependencyManager.ResetService(); }

        public void Dispose() { DependencyManager.ResetService(); }

        /// <summary>
        /// A feature service holding what was posted: a read answers with the posted features and
        /// an eTag for each.
        /// </summary>
        private sealed class FeatureStore
        {
            /// <summary>
            /// Held in POST order; tests also add features up front so that the server already
            /// holds them before a send or read.
            /// </summary>
            public readonly List<JObject> Features = new List<JObject>();
            /// <summary>
            /// Any value other than 200 makes a POST fail with that status, and nothing is stored.
            /// </summary>
            public int PostStatus = 200;
            /// <summary>
            /// When false, reads still return every feature but send an empty eTags object.
            /// </summary>
            public bool WithETags = true;
            /// <summary>
            /// The crs of the last successful POST, echoed in reads; before any POST it is written
            /// as JSON null.
            /// </summary>
            public JToken Crs;

            /// <summary>
            /// Routes requests. The current-user call returns id u1, which the worker writes as the
            /// collector. Other paths get a 404, a POST stores and echoes its body, and any other
            /// request reads back the whole store. Query parameters are ignored, so one read always
            /// returns everything held.
            /// </summary>
            public LocalHttpServer.Response Answer(LocalHttpServer.Request request)
            {
                if (request.Path == "/auth/currentuser")
                    return LocalHttpServer.Response.Json("{\"id\":\"u1\",\"userName\":\"ann\",\"email\":\"ann@example.org\"}");
                if (request.Path != "/projects/p1/features/")
                    return LocalHttpServer.Response.Json("{}", 404);
                if (request.Method == "POST")
                {
                    if (PostStatus != 200)
                        return LocalHttpServer.Response.Json("{\"message\":\"boom\"}", PostStatus);
                    var posted = JObject.Parse(request.Body);
                    // Members are looked up case-insensitively, so the casing the worker's
                    // serializer uses does not matter.
                    var features = (JArray)(posted.GetValue("features", StringComparison.OrdinalIgnoreCase));
                    Features.AddRange(features.Cast<JObject>());
                    Crs = posted.GetValue("crs", StringComparison.OrdinalIgnoreCase);
                    // Echoing the body returns exactly what was sent.
                    return LocalHttpServer.Response.Json(posted.ToString());
                }
                // The filter ignores f, so either every feature gets "etag-1" or none does.
                var eTags = Features.Where(f => WithETags).Select(f => "\"" + (string)f.GetValue("id", StringComparison.OrdinalIgnoreCase) + "\":\"etag-1\"");
                // total equals the number held and no pageSize is sent, so the reader sees
                // everything in one page.
                return LocalHttpServer.Response.Json("{\"type\":\"FeatureCollection\",\"crs\":" + (Crs?.ToString() ?? "null") + ",\"total\":" + Features.Count + ",\"features\":[" +
                    string.Join(",", Features.Select(f => f.ToString())) + "],\"eTags\":{" + string.Join(",", eTags) + "}}");
            }
        }

        /// <summary>
        /// Plain auto-properties, so the worker sees default GNSS settings.
        /// </summary>
        private sealed class Settings : IGNSSSettingManager
        {
            public bool gpscalibdiags { get; set; }
            public string gpspresetselected { get; set; }
            public string defaultpreset { get; set; }
            public int gpscalibsession { get; set; }
            public int lastgpscalibsession { get; set; }
            public gpscalibrec current_gpscalibrec { get; set; }
            public string Survey_SystemSelected { get; set; }
            public string Survey_ZoneSelected { get; set; }
            public string Survey_DatumSelected { get; set; }
            public string Survey_GeoidSelected { get; set; }
            public byte[] Survey_SystemCSIB { get; set; }
            public string LastSurvey_SystemSelected { get; set; }
            public bool saveLastUsedCRSSystem { get; set; }
        }

        /// <summary>
        /// One layer (external id l1, "Trees"), point style P_Trees, and GIS definition Tree
        /// (external id t1) with a single string field Species.
        /// </summary>
        private static TemplateDataContainer Template()
        {
            var template = new TemplateDataContainer();
            template.LayerModelList.Add(new LayerMapsExtensionModel { ExternalId = "l1", Name = "Trees" });
            template.StyleModelList.Add(new StylePointModel { Name = "P_Trees" });
            template.GisDefinitionModelList.Add(new GisDefinitionModel
            {
                Name = "Tree",
                ExternalId = "t1",
                DefinitionElementModelList = new List<GisDefinitionElementModel> { new GisDefinitionStringElementModel { Name = "Species", GisType = "string" } }
            });
            return template;
        }

        /// <summary>
        /// The project shares the template's layer objects, so LayerIndex 0 is l1. Graphic 0 is a
        /// symbol on node 0 at (10,20,3), and the Tree record links to graphic 0.
        /// MAPPED_EXPORT_SUCCESSFULLY_NEW marks the record for sending as a new feature.
        /// </summary>
        private static ProjectDataContainer ProjectWithNewTree(TemplateDataContainer template)
        {
            var project = new ProjectDataContainer();
            // The send records this id as crs, and FeatureStore echoes it on reads, so it can be
            // checked after the round trip.
            project.ProjectInfoModel = new ProjectInfoModel { GlobalCrsId = "urn:brimeto:def:crs:ID::7" };
            project.LayerModelList.AddRange(template.LayerModelList);
            project.NodeList.Add(new FreeNodeModel { Index = 0, Coordinate = new CoordinateModel { X = 10, Y = 20, Z = 3 } });
            project.GraphicModelList.Add(new SymbolGraphicModel { NodeIndices = new List<int> { 0 }, LayerIndex = 0 });
            project.GisDataModelList.Add(new GisRecordModel
            {
                TableName = "Tree",
                SolvarixGuid = TreeGuid.ToString(),
                SolvarixGraphicIdList = new List<int> { 0 },
                SolvarixDeleted = GisStatusModes.MAPPED_EXPORT_SUCCESSFULLY_NEW,
                GisRecordValueList = new List<GisRecordValueModel> { new GisRecordValueStringModel { Name = "Species", Value = "oak" } }
            });
            return project;
        }

        /// <summary>
        /// Login is asserted first because the worker uses the feature service's token. Diagnostics
        /// collects the worker's messages, and folders are passed only when a test needs them.
        /// </summary>
        private static async Task<FeatureServiceWorker> Worker(LocalHttpServer server, TemplateDataContainer template, TempFolders folders = null)
        {
            var featureService = DependencyManager.Get<IFeatureService>();
            Assert.True(await featureService.Login(server.BaseUri.ToString()));
            return new FeatureServiceWorker(MapsServices.Diagnostics, featureService, folders, new Settings(), null,
                DependencyManager.Get<IConnectMaps>(), null, "p1", "ws1", "farm", template, null);
        }

        [Fact]
        public async Task NewFeatureOfAProjectIsSentAndReadBackIntoAProject()
        {
            var store = new FeatureStore();
            using (var server = new LocalHttpServer(store.Answer))
            {
                MapsServices.Register(server.BaseUri);
                var template = Template();
                var project = ProjectWithNewTree(template);
                var sender = await Worker(server, template);

                // After the POST the worker reads the feature back to learn its eTag; it then
                // clears the status to None and stores "etag-1".
                Assert.True(await sender.CollectSyncContainer(project));

                var record = project.GisDataModelList.Single();
                Assert.Equal("etag-1", record.SolvarixETag);
                Assert.Equal(GisStatusModes.None, record.SolvarixDeleted);
                var sent = store.Features.Single();
                Assert.Equal("oak", (string)sent.SelectToken("Properties.Species"));
                // All three coordinates of the node are sent, including Z.
                Assert.Equal(new[] { 10.0, 20.0, 3.0 }, sent.SelectToken("Geometry.Coordinates").Values<double>().ToArray());
                // The layer id comes from the layer's ExternalId, the workspace from the worker's
                // argument, and collectedBy from the current user's id.
                Assert.Equal("l1", (string)sent.SelectToken("Metadata.common_layerId"));
                Assert.Equal("ws1", (string)sent.SelectToken("Metadata.collection_workspaceid"));
                Assert.Equal("u1", (string)sent.SelectToken("Metadata.collection_collectedBy"));

                // A new worker and a new template, so the read uses only what the server holds.
                var reader = await Worker(server, Template());
                await reader.ReadAll();

                var read = reader.ProjectDataContainer;
                var node = Assert.IsType<FreeNodeModel>(read.NodeList.Single());
                Assert.Equal((10.0, 20.0, 3.0), (node.Coordinate.X, node.Coordinate.Y, node.Coordinate.Z));
                var symbol = Assert.IsType<SymbolGraphicModel>(read.GraphicModelList.Single());
                Assert.Equal(TreeGuid, symbol.Guid);
                var readRecord = read.GisDataModelList.Single();
                Assert.Equal(("Tree", TreeGuid.ToString(), "etag-1"), (readRecord.TableName, readRecord.SolvarixGuid, readRecord.SolvarixETag));
                Assert.Equal("oak", ((GisRecordValueStringModel)readRecord.GisRecordValueList.Single(v => v.Name == "Species")).Value);
                Assert.Equal("urn:brimeto:def:crs:ID::7", read.ProjectInfoModel.GlobalCrsId);
            }
        }

        [Fact]
        public async Task AServerErrorOnSendLeavesTheRecordUnsent()
        {
            // Every POST fails with 500.
            var store = new FeatureStore { PostStatus = 500 };
            using (var server = new LocalHttpServer(store.Answer))
            {
                MapsServices.Register(server.BaseUri);
                var template = Template();
                var project = ProjectWithNewTree(template);
                var sender = await Worker(server, template);

                Assert.False(await sender.CollectSyncContainer(project));

                var record = project.GisDataModelList.Single();
                // The record keeps its NEW status and gets no eTag, so the project is left as
                // before the send.
                Assert.Equal(GisStatusModes.MAPPED_EXPORT_SUCCESSFULLY_NEW, record.SolvarixDeleted);
                Assert.Null(record.SolvarixETag);
                Assert.Contains(MapsServices.Diagnostics.Messages, m => m.Contains("add new feature " + TreeGuid) && m.Contains("InternalServerError"));
            }
        }

        [Fact]
        public async Task ANewFeatureTheServerHoldsWithoutATagEndsItsSend()
        {
            // The server already holds a feature with the tree's id but returns no eTags for it,
            // so the read-back after POST never finds a tag.
            var store = new FeatureStore { WithETags = false };
            store.Features.Add(JObject.Parse("{\"type\":\"Feature\",\"id\":\"" + TreeGuid + "\",\"geometry\":{\"type\":\"Point\",\"coordinates\":[10.0,20.0]}}"));
            using (var server = new LocalHttpServer(store.Answer))
            {
                MapsServices.Register(server.BaseUri);
                var template = Template();
                var sender = await Worker(server, template);

                var sync = sender.CollectSyncContainer(ProjectWithNewTree(template));

                // The 10-second delay bounds the wait: if the send never ends, the delay wins and
                // this assertion fails instead of the test hanging.
                Assert.Same(sync, await Task.WhenAny(sync, Task.Delay(10000)));
                Assert.False(await sync);
                Assert.Contains(MapsServices.Diagnostics.Messages, m => m.Contains("could not get back new feature: " + TreeGuid));
            }
        }

        [Fact]
        public async Task DeletingARecordWithoutATagReportsTheDifferentTag()
        {
            var store = new FeatureStore();
            store.Features.Add(JObject.Parse("{\"type\":\"Feature\",\"id\":\"" + TreeGuid + "\",\"geometry\":{\"type\":\"Point\",\"coordinates\":[10.0,20.0]}}"));
            using (var server = new LocalHttpServer(store.Answer))
            {
                MapsServices.Register(server.BaseUri);
                var template = Template();
                var project = ProjectWithNewTree(template);
                // Marks the record for deletion while it has no SolvarixETag; the server holds the
                // same id with "etag-1".
                project.GisDataModelList.Single().SolvarixDeleted = GisStatusModes.MAPPED_EXPORT_SUCCESSFULLY_DELETED;
                var sender = await Worker(server, template);

                Assert.False(await sender.CollectSyncContainer(project));

                // The message puts the local tag (empty here) and then the server's tag, which
                // yields the double space before " : etag-1".
                Assert.Contains(MapsServices.Diagnostics.Messages, m => m.Contains("Feature to delete has different eTag:  : etag-1"));
                // A refused delete leaves the status unchanged.
                Assert.Equal(GisStatusModes.MAPPED_EXPORT_SUCCESSFULLY_DELETED, project.GisDataModelList.Single().SolvarixDeleted);
            }
        }

        [Fact]
        public async Task PhotosThatAreAlreadyLinksAreSentAsTheyAreWithoutAnUpload()
        {
            var store = new FeatureStore();
            var paths = new List<string>();
            using (var folders = new TempFolders())
            using (var server = new LocalHttpServer(request => { paths.Add(request.Path); return store.Answer(request); }))
            {
                MapsServices.Register(server.BaseUri);
                var template = Template();
                // A "photo" field, whose value holds links separated by '|'.
                template.GisDefinitionModelList.Single().DefinitionElementModelList.Add(new GisDefinitionStringElementModel { Name = "Photo", GisType = "photo" });
                var project = ProjectWithNewTree(template);
                project.GisDataModelList.Single().GisRecordValueList.Add(new GisRecordValueStringModel { Name = "Photo", Value = "https://example.org/a.jpg|https://example.org/b.jpg" });
                var sender = await Worker(server, template, folders);

                Assert.True(await sender.CollectSyncContainer(project));

                Assert.Equal("https://example.org/a.jpg|https://example.org/b.jpg", (string)store.Features.Single().SelectToken("Properties.Photo"));
                // Values that are already links are passed through, so no /images request is made.
                Assert.DoesNotContain(paths, p => p.Contains("/images"));
            }
        }

        [Fact]
        public async Task AFeatureOnAnUnknownLayerIsNotReadAsAGraphic()
        {
            var store = new FeatureStore();
            // A feature whose layer id is l9, which matches no layer in the template (the template
            // holds only l1).
            store.Features.Add(JObject.Parse("{\"type\":\"Feature\",\"id\":\"" + TreeGuid + "\",\"geometry\":{\"type\":\"Point\",\"coordinates\":[1.0,2.0]}," +
                "\"properties\":{\"Species\":\"elm\"},\"metadata\":{\"common_layerId\":\"l9\",\"collection_templateid\":\"t1\"}}"));
            using (var server = new LocalHttpServer(store.Answer))
            {
                MapsServices.Register(server.BaseUri);
                var reader = await Worker(server, Template());

                await reader.ReadAll();

                // With no matching layer model, neither a graphic nor its GIS record is created;
                // the worker only logs the problem.
                Assert.Empty(reader.ProjectDataContainer.GraphicModelList);
                Assert.Empty(reader.ProjectDataContainer.GisDataModelList);
                Assert.Contains(MapsServices.Diagnostics.Messages, m => m.Contains("wrong or empty layer model"));
            }
        }

        [Fact]
        public async Task TemplateOfAWorkspaceIsReadFromItsLayersAndTheirTemplates()
        {
            // The layer list for ws1 names template t1, which returns a Tree template with two
            // Text fields, one of them marked invisible.
            using (var server = new LocalHttpServer(request =>
                request.Path == "/projects/p1/layers" && request.Query("query.workspaceId") == "ws1"
                    ? LocalHttpServer.Response.Json("{\"total\":1,\"items\":[{\"id\":\"l1\",\"layerName\":\"Trees\",\"style\":{\"name\":\"green\",\"lineColor\":255},\"template\":{\"id\":\"t1\",\"geometryType\":\"Point\"}}]}")
                : request.Path == "/projects/p1/templates/t1"
                    ? LocalHttpServer.Response.Json("{\"id\":\"t1\",\"seriesId\":\"66666666-6666-6666-6666-666666666666\",\"template\":{\"name\":\"Tree\",\"geometryType\":\"Point\",\"fields\":[" +
                        "{\"type\":\"Text\",\"name\":\"Species\",\"displayName\":\"Species\",\"isVisible\":true},{\"type\":\"Text\",\"name\":\"Internal\",\"isVisible\":false}]}}")
                    : LocalHttpServer.Response.Json("{}", 404)))
            {
                MapsServices.Register(server.BaseUri);
                // Only the Maps client and the project and workspace ids are needed to read a
                // template.
                var worker = new TemplateMapsWorker(DependencyManager.Get<IConnectMaps>(), "p1", "ws1");

                var result = await worker.ReadAll(new Brimeto.Solvarix.Storage.Core.Result.DeserializeDataResult());

                // LayerDefinition is a flag, while GisDefinition is a read status.
                Assert.True(result.LayerDefinition);
                Assert.Equal(FileReadStatusType.Success, result.GisDefinition);
                var template = worker.TemplateDataContainer;
                var layer = Assert.IsType<LayerMapsExtensionModel>(template.LayerModelList.Single());
                // The layer keeps the server's id and name and the id of the template it
                // references.
                Assert.Equal(("l1", "Trees", "t1"), (layer.ExternalId, layer.Name, layer.TemplateId));
                // The expected style name is "P_" followed by the layer name, not the server's
                // style name "green".
                Assert.Contains(template.StyleModelList, st => st.Name == "P_Trees");
                var definition = template.GisDefinitionModelList.Single();
                Assert.Equal(("Tree", "t1"), (definition.Name, definition.ExternalId));
                Assert.Contains(definition.DefinitionElementModelList, e => e.Name == "Species");
                // Fields marked invisible are read as hidden, visible ones as shown.
                Assert.False(definition.DefinitionElementModelList.Single(e => e.Name == "Species").Hidden);
                Assert.True(definition.DefinitionElementModelList.Single(e => e.Name == "Internal").Hidden);
                var feature = template.FeatureGroupModelList.SelectMany(g => g.FeatureModelList).Single();
                // The feature model ties the definition name Tree to the layer name Trees.
                Assert.Equal(("Tree", "Tree", "Trees"), (feature.Name, feature.GisName, feature.LayerName));
            }
        }
    }
}
