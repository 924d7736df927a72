using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Solvarix.Tests.CoordinateSystem;
using Solvarix.Tests.Engine;
using Solvarix.Tests.Storage;
using Xunit;
using SolvarixEngine = Brimeto.Solvarix.Core.Base.Solvarix;
using SolvarixModel = Brimeto.Solvarix.Core.Model.Model;
using Bitmap = Android.Graphics.Bitmap;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// Node edit (G1), the GIS form (H1, H2), a GIS record added to a point of the table chosen (H1) and, from the form's photo field, the camera (E7), on a project the
    /// device holds (a tree point with its GIS record) opened from the project list behind the licence check.
    /// The map opens them from its option menu: a long press on the tree (the map opens at the default
    /// position of the project's coordinate system, where the tree stands: the centre of the 1080x1920 map)
    /// shows "Map options" with View GIS (0), Edit GIS (1) and Edit node (2).
    /// </summary>
    [Collection("DependencyManager")]
    public class NodeGisCameraScreenTests
    {
        internal const string OpenProject =
            HostRun.BehindLicence +
            "click ToDoFileNameText\nwait 6000\n";
        const string EditNode = "tap 540 960 700\nitem 2\nwait 1000\n";
        /// <summary>The tree code picked from the feature strip's list (its group, then the code).</summary>
        const string PickTree = "click iFeatButMain\nwait 500\nitem listView1 1\nwait 1000\nitem listView2 0\nwait 1000\n";
        /// <summary>Collect, Free, and a tap 100 px east of the tree.</summary>
        const string FreeTap = "click MainButton_1\nwait 1000\nclick MainButton_2\nwait 1000\ntap 640 960\nwait 1500\n";
        internal const string EditGis = "tap 540 960 700\nitem 1\nwait 1000\n";

        [Fact]
        public void NodeEdit_StoresTheNewPointNumber()
        {
            var output = HostRun.Run(OpenProject + EditNode + "type dialog_ValueField 77\nclick ivSave\nwait 1000\n" + EditNode, prepare: Device);

            Assert.Contains("=== MainActivity", output);
            // Opened again, the form reads the node's number from the project.
            var screen = HostRun.LastScreen(output, "NodeEditActivity");
            Assert.Contains("TextView #dialog_LabelField \"Field point no\"\n        EditText #dialog_ValueField \"77\"", screen);
            // The tree is a free node outside any calibration with no points built from it: its heights stay editable.
            Assert.DoesNotContain("[toast] Enable editing", output);
        }

        [Fact]
        public void GisForm_SavesTheRecordOfTheGraphic()
        {
            // The table has number fields and a date too; the date row (the one with a choice indicator) opens the date
            // picker, whose OK opens the time picker.
            var output = HostRun.Run(OpenProject + EditGis + "type dialog_ValueField Oak\n" +
                "click dialog_ChoiceIndicator\ndate 2024-05-17\nbutton positive\nwait 500\nbutton positive\nwait 500\nclick ibSave\nwait 1000\n" + EditGis,
                prepare: d => Device(d, "photo", tables: t => t[0].DefinitionElementModelList.AddRange(new GisDefinitionElementModel[] {
                    new GisDefinitionDecimalElementModel { Name = "Height", SystemType = typeof(double), Units = "m" },
                    new GisDefinitionLongElementModel { Name = "Count", SystemType = typeof(long) },
                    new GisDefinitionDateTimeElementModel { Name = "Visited", SystemType = typeof(System.DateTime), DateTimeFormat = "dd.MM.yyyy" } })));

            var screen = HostRun.LastScreen(output, "GisDisplayActivity");
            Assert.Contains("TextView #dialog_LabelField \"Species\"\n        EditText #dialog_ValueField \"Oak\"", screen);
            // A number field is labelled with its caption.
            Assert.Contains("TextView #dialog_LabelField \"Height\"\n        EditText #dialog_ValueField (hint \"m\")\n        TextView #dialog_LabelField \"Count\"", screen);
            Assert.Contains("TextView #dialog_LabelField \"Visited\"\n        TextView #dialog_ValueField \"17.05.2024\"", screen);
            Assert.Contains("EditText #dialog_ValueField \"Vegetation\" (disabled)", screen);
        }

        [Fact]
        public void Camera_TakesThePhotoOfAFeatureRecordedInTheSession()
        {
            // The tree code picked on the feature strip codes a point tapped on the map (collect, Free) with its record;
            // its form opens from the map options. The photo field (the first) opens the camera, whose shutter is the
            // device's camera key; pressed again, the key hands the picture back. A tap on its thumbnail opens the review.
            string dir = null;
            var output = HostRun.Run(OpenProject + PickTree + FreeTap + "tap 640 960 700\nitem 1\nwait 1000\n" +
                "click dialog_LabelField\nwait 1000\nkey Camera\nwait 1500\nkey Camera\nwait 1500\n" +
                "item dialog_ImagesGrid 0\nwait 1000\nback\nwait 1000\nclick ibSave\nwait 1000\n" + EditScreenTests.Leave,
                prepare: d => { dir = d; Device(d, "photo", tables: PointTree()); });

            var form = HostRun.LastScreen(output.Substring(0, output.IndexOf("> item dialog_ImagesGrid")), "GisDisplayActivity");
            Assert.Contains("TextView #dialog_LabelField \"Photo\"\n        ImageView #dialog_ImageField\n        GridView #dialog_ImagesGrid 1 rows", form);
            Assert.Contains("Button #removeButton \"Remove\"", HostRun.LastScreen(output, "ImageReviewView"));
            // Saved: the new feature's record holds the picture's name.
            var saved = HostRun.SavedProject(dir, "Trees");
            var record = saved.GisDataModelList.Single(r => r.SolvarixGraphicIdList.Contains(1));
            Assert.Matches(@"^IMG_\d{8}_\d{6}\.jpg$", ((GisRecordValueStringModel)record.GisRecordValueList[0]).Value);
        }

        [Fact]
        public void PhotoPoint_TakenWhileTheGnssRuns_IsStoredWithItsPhoto()
        {
            // A code of a GNSS-photo table: the GNSS measure (the phone's GPS, see GnssScreenTests) opens the camera, and
            // the picture handed back stores the point of the fix with its photo.
            string dir = null;
            HostRun.Run(GnssJobsScreenTests.Connect + PickTree +
                "click MainButton_1\nwait 1000\nclick MainButton_0\nwait 2000\nlocation 48.0 9.0 300 2\nwait 2000\nclick MainButton_0\nwait 2000\n" +
                "key Camera\nwait 1500\nkey Camera\nwait 3000\n" + EditScreenTests.Leave,
                prepare: d => { dir = d; Device(d, "photo", tables: PointTree("gnss_photo")); });

            var saved = HostRun.SavedProject(dir, "Trees");
            var point = Assert.Single(saved.NodeList.OfType<GnssNodeModel>());
            Assert.Equal(500000, point.GnssRecord.NewCoordinate.X, 0.5);
            var record = saved.GisDataModelList.Single(r => r.SolvarixGraphicIdList.Contains(1));
            Assert.Matches(@"IMG_\d{8}_\d{6}\.jpg$", ((GisRecordValueStringModel)record.GisRecordValueList[0]).Value);
        }

        [Fact]
        public void StickyNote_SketchedAfterATap_IsStoredAsAPointWithItsSketch()
        {
            // A code of a sticky-note table: a tap on the map opens the sketch pad; a stroke and OK store the point
            // tapped with the sketch in its record.
            string dir = null;
            var output = HostRun.Run(OpenProject + PickTree + FreeTap + "swipe drawView 300\nwait 500\nclick ok\nwait 2000\n" + EditScreenTests.Leave,
                prepare: d => { dir = d; Device(d, "sketch", tables: PointTree("sticky_note")); });

            Assert.Contains("=== Draw_SkActivity", output);
            var saved = HostRun.SavedProject(dir, "Trees");
            Assert.Equal(2, saved.NodeList.OfType<FreeNodeModel>().Count());
            var record = saved.GisDataModelList.Single(r => r.SolvarixGraphicIdList.Contains(1));
            Assert.Matches(@"^sk-\d{8}-\d{6}\.jpg$", ((GisRecordValueStringModel)record.GisRecordValueList[0]).Value);
        }

        [Fact]
        public void GisForm_ShowsTheStoredPhotoAndRemovesIt()
        {
            // The record holds the name of a photo the camera stored (a JPEG in the project's media folder);
            // a tap on its thumbnail opens the review, whose Remove takes it off the form.
            const string photo = "IMG_20260101_120000.jpg";
            var output = HostRun.Run(OpenProject + EditGis + "item dialog_ImagesGrid 0\nwait 1000\nclick removeButton\nwait 1000\n", prepare: d =>
            {
                Device(d, "photo", s => ((GisRecordValueStringModel)s.Store.GisDataModelList[0].GisRecordValueList[0]).Value = photo);
                var media = Directory.CreateDirectory(Path.Combine(d, "android-data", "com.solvarix.app", "external", "files", "My Solvarix", "Media", "Trees"));
                using var file = File.Create(Path.Combine(media.FullName, photo));
                Bitmap.CreateBitmap(8, 8, Bitmap.Config.Argb8888).Compress(Bitmap.CompressFormat.Jpeg, 90, file);
            });

            var form = HostRun.LastScreen(output.Substring(0, output.IndexOf("> item dialog_ImagesGrid")), "GisDisplayActivity");
            Assert.Contains("TextView #dialog_LabelField \"Photo\"\n        ImageView #dialog_ImageField\n        GridView #dialog_ImagesGrid 1 rows", form);
            Assert.Contains("Button #removeButton \"Remove\"", HostRun.LastScreen(output, "ImageReviewView"));
            Assert.Contains("TextView #dialog_LabelField \"Photo\"\n        TextView #dialog_LabelField \"Species\"", HostRun.LastScreen(output, "GisDisplayActivity"));
        }

        [Fact]
        public void AddGis_TheTableChosenOfTwo_AttachesItsRecordToTheGraphic()
        {
            // A second point (graphic 1, without GIS) a metre east of the tree; with the tree code running (the strip's
            // feature list), the option menu's Add GIS (2) offers the two tables (GIS type), and the second is chosen.
            string dir = null;
            var output = HostRun.Run(OpenProject + "click iFeatButMain\nwait 500\nitem listView1 1\nwait 1000\nitem listView2 0\nwait 1000\n" +
                "tap 540 960 700\nitem 2\nwait 1000\nitem 1\nwait 1500\nback\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d =>
                {
                    dir = d;
                    Device(d, "photo", s => s.Store.EnsureNodeExistsAndSendIndex(new coord(s.Store.coordAtIndex(0).E + 1, s.Store.coordAtIndex(0).N, 0)),
                        tables =>
                        {
                            tables.Add(new GisDefinitionModel { Name = "Bush", Label = "Bushes", DefinitionElementModelList = new List<GisDefinitionElementModel>
                                { new GisDefinitionStringElementModel { Name = "Kind", SystemType = typeof(string), MaxLength = 40 } } });
                            // Both are point tables, as a template's schema names each table's geometry.
                            tables.ForEach(t => t.GeometryType = "Symbol");
                        });
                });

            Assert.Contains("[dialog] \"GIS type\"\n    0: Tree (Historic GIS)\n    1: Bush (Historic GIS)\n", output);
            var saved = HostRun.SavedProject(dir, "Trees");
            var bush = Assert.Single(saved.GisDataModelList, r => r.TableName == "Bush");
            Assert.Equal(new[] { 1 }, bush.SolvarixGraphicIdList);
        }

        /// <summary>
        /// The device: the template (trees with a photo and a species), no cloud service, and the project
        /// Trees with one tree point (node 0, graphic 0) and its GIS record, made through the engine; the first
        /// field is of the type given (a photo unless told); more, if given, adds to the project before it is saved.
        /// </summary>
        internal static void Device(string dir) => Device(dir, "photo");

        internal static void Device(string dir, string firstFieldType, System.Action<ISolvarix> more = null, System.Action<List<GisDefinitionModel>> tables = null)
        {
            var files = Path.Combine(dir, "android-data", "com.solvarix.app", "external", "files", "My Solvarix");
            var data = Path.Combine(files, "ApplicationData");
            DependencyManager.ResetService();
            try
            {
                WorkflowTests.RegisterEngineServices();
                DependencyManager.Add<IGnssDeviceFactory, EngineJobTests.Receivers>(InjectionType.SINGLETON);
                foreach (var host in new[] { typeof(INavigationManager), typeof(INotificationManager), typeof(IToastManager), typeof(ISounds), typeof(ICompassUnit), typeof(IVersionInfo) })
                    WorkflowTests.Register(host);
                DependencyManager.Add<ISolvarix, SolvarixEngine>(InjectionType.SINGLETON);
                var folders = (TempFolders)DependencyManager.Get<IFolderProvider>();
                var diagnostics = (RecordingDiagnostics)DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
                var s = DependencyManager.Get<ISolvarix>();
                SolvarixModel.Instance.ApplicationManager.iSolvarix = s;
                // The coordinate system the user chose before creating the project (the project keeps it).
                var crs = DependencyManager.Get<IGNSSSettingManager>();
                (crs.Survey_SystemSelected, crs.Survey_ZoneSelected, crs.Survey_DatumSelected, crs.Survey_GeoidSelected) = (Crs[0], Crs[1], Crs[2], Crs[3]);

                TestTemplate.WriteGlobal(diagnostics, folders, "site");
                var definitions = new List<GisDefinitionModel>
                {
                    new GisDefinitionModel
                    {
                        Name = "Tree",
                        Label = "Trees",
                        DefinitionElementModelList = new List<GisDefinitionElementModel>
                        {
                            new GisDefinitionStringElementModel { Name = "Photo", SystemType = typeof(string), MaxLength = 200, GisType = firstFieldType },
                            new GisDefinitionStringElementModel { Name = "Species", SystemType = typeof(string), MaxLength = 40 }
                        }
                    }
                };
                tables?.Invoke(definitions);
                new TemplateGisFileWorker(diagnostics, Path.Combine(folders.ConfigFilesDir, "gis_site.xsd")).WriteAll(definitions);
                s.Store.CreateEmptyProject("Trees", "site", "trees", "test").Wait();
                s.Store.LoadSurvey(new SolvarixProjectModel { Name = "Trees" }, null, false, CancellationToken.None).Wait();
                s.EscodeWorker.CodingSuspend = false;
                s.EscodeWorker.ESCODE_CodingGUIshowing(true);
                s.EscodeWorker.ESCODE_Add("TREE");
                s.EscodeWorker.ESCODE_GraphicChanged(EscodeType.Point);
                // The tree stands where the map opens on a coordinate system first used: its default position.
                var centre = DependencyManager.Get<ICoordinateSystemManager>();
                var tree = s.CoordinateSystem.DeriveCoordFromWGS84(new earthcoord { lat = centre.latitude_default * System.Math.PI / 180, lon = centre.longitude_default * System.Math.PI / 180 });
                s.Store.EnsureNodeExistsAndSendIndex(new coord(tree.E, tree.N, 0));
                s.GisMain.CreateGisRecordModelForGraphic(0, "Tree", true, false);
                more?.Invoke(s);
                s.Store.SaveAndCombine("Trees", SaveSurveyCaller.LeaveAfterThumbnail, true, true);

                Directory.CreateDirectory(Path.Combine(data, "configfiles"));
                foreach (var file in Directory.GetFiles(folders.ConfigFilesDir))
                    File.Copy(file, Path.Combine(data, "configfiles", Path.GetFileName(file)));
                foreach (var file in Directory.GetFiles(folders.MySolvarixDir, "Trees*"))
                    File.Copy(file, Path.Combine(files, Path.GetFileName(file)));
                folders.Dispose();
            }
            finally
            {
                DependencyManager.ResetService();
            }
            Directory.CreateDirectory(Path.Combine(data, "settings"));
            File.WriteAllText(Path.Combine(data, "settings", "config.cfg"), "SHARE_name=No cloud\n");
        }

        /// <summary>
        /// The template's tree code draws a point (see FeatureStripScreenTests.PointTree), written, with the tables, before
        /// the project is made from it; its table is of the extended type given, if any.
        /// </summary>
        static System.Action<List<GisDefinitionModel>> PointTree(string extendedType = null) => tables =>
        {
            FeatureStripScreenTests.PointTreeIn(((TempFolders)DependencyManager.Get<IFolderProvider>()).ConfigFilesDir);
            tables[0].ExtendedType = extendedType;
        };

        /// <summary>The stand-in database's UTM zone 32 North on WGS 84, no geoid (system, zone, datum, geoid).</summary>
        static readonly string[] Crs = { "1,World wide/UTM", "103,32 North", "1,0,1,WGS 1984", "0,None" };
    }
}
