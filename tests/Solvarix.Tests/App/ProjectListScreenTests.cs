using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The project list (B1, B2) and a project's detail screen (B5, B6) through the host. The user allows the permissions, signs in and accepts the
    /// agreement, so the splash prepares the device's files; the licence stand-in refuses, and the list is
    /// started behind that check on its launch-pad page, as the splash would start it.
    /// </summary>
    public class ProjectListScreenTests
    {
        internal const string OpenList =
            HostRun.BehindLicence;

        internal static string Files(string dir) => Path.Combine(dir, "android-data", "com.solvarix.app", "external", "files", "My Solvarix");

        [Fact]
        public void ProjectList_OpensAndListsTheProjectsOnTheDevice_ASearchNarrowsIt()
        {
            // Project files the device holds in its projects folder (the list shows each by its file); the action bar's
            // search, typed into once the list's first sync has ended, keeps the projects whose name holds the text.
            var output = HostRun.Run(OpenList + "wait 14000\nmenu action_search\nwait 500\ntype search_src_text road\nwait 1000\n", prepare: d =>
            {
                Directory.CreateDirectory(Files(d));
                File.WriteAllText(Path.Combine(Files(d), "Survey7.pdt"), "pdt");
                File.WriteAllText(Path.Combine(Files(d), "Road12.pdt"), "pdt");
            }, withLog: true);

            var screen = HostRun.LastScreen(output.Substring(0, output.IndexOf("> menu action_search")), "ProjectSelectionActivity");
            Assert.Contains("TextView #ToDoFileNameText \"Survey7\"", screen);
            Assert.Contains("TextView #ToDoFileNameText \"Road12\"", screen);
            Assert.Contains("View #fab_project_selection_add", screen);
            Assert.Contains("ProjectSelectionMenu #menu_pane", screen);
            // The default cloud service (WebDAV) with no stored login: the list's sync reports no
            // failure and runs to its end, through the coordinate-system database update (C7),
            // which asks the address of the app's service list.
            Assert.DoesNotContain("[toast] Default error message", output);
            Assert.DoesNotContain("Failed on Sync", output);
            Assert.Contains("[RepositoryManager]: Sync finished", output);
            Assert.Contains("CoordinateSystemService: coordinatesystems/versionInfo", output);
            var searched = HostRun.LastScreen(output, "ProjectSelectionActivity");
            Assert.Contains("EditText #search_src_text \"road\"", searched);
            Assert.Contains("TextView #ToDoFileNameText \"Road12\"", searched);
            Assert.DoesNotContain("TextView #ToDoFileNameText \"Survey7\"", searched);
        }

        [Fact]
        public void ProjectCommentAndTags_OfTheNewProjectDialog_AreShownOnItsDetailScreen_AndTheirEditIsStoredInTheProject()
        {
            string dir = null;
            var output = HostRun.Run(OpenList +
                "click fab_project_selection_add\ntype txt_Project Site1\ntype txt_Comments first visit\ntype txt_Tags north\nclick btn_Projection\nwait 11000\n" +
                "back\nwait 1000\nbutton positive\nwait 5000\nlongclick recycler_view_todo_selection 0\nwait 1000\n" +
                // The detail shows tags, then comment, under one id.
                "type project_list_item_edit_text#0 south\ntype project_list_item_edit_text#1 second visit\nclick project_detail_menu_save\nwait 1000\nback\nwait 1000\n" +
                "longclick recycler_view_todo_selection 0\nwait 1000\n",
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); });

            var made = HostRun.LastScreen(output.Substring(0, output.IndexOf("> type project_list_item_edit_text#0")), "ProjectDetailActivity");
            Assert.Contains("EditText #project_list_item_edit_text \"north\"", made);
            Assert.Contains("EditText #project_list_item_edit_text \"first visit\"", made);
            // Leaving the map saved the project and synchronized the list: the device's copy is of the save's time,
            // which the save wrote into the project's info.
            var info = HostRun.SavedProject(dir, "Site1").ProjectInfoModel;
            Assert.Contains("TextView #project_list_item_text_view \"" + info.LastModified.LocalDateTime + "\"", made);
            var details = HostRun.LastScreen(output, "ProjectDetailActivity");
            Assert.Contains("EditText #project_list_item_edit_text \"south\"", details);
            Assert.Contains("EditText #project_list_item_edit_text \"second visit\"", details);
            // Saved, the save action is offered no more.
            Assert.DoesNotContain("project_detail_menu_save", details);
            // The edit is in the project's info (_INFO.xml in its .pdt).
            Assert.Equal(("second visit", "south"), (info.Description, info.Tags));
        }

        [Fact]
        public void Project_DeletedFromItsDetailScreen_LeavesTheListAndTheDevice()
        {
            string dir = null;
            var output = HostRun.Run(OpenList + "wait 2000\n" +
                "longclick recycler_view_todo_selection 0\nwait 1000\n" +
                "click project_detail_menu_delete\nitem 0\nbutton positive\nwait 1000\nback\nwait 1000\n",
                prepare: d =>
                {
                    dir = d;
                    Directory.CreateDirectory(Files(d));
                    // The project file and the files beside it that the app keeps for it (info, thumbnail, journal,
                    // the template copy).
                    foreach (var file in new[] { ".pdt", "_INFO.xml", ".png", ".rec", ".tem", ".cod", ".lsg", ".sdn", ".xsd" })
                        File.WriteAllText(Path.Combine(Files(d), "Survey7" + file), "pdt");
                });

            Assert.Contains("FloatingActionButton #project_detail_menu_delete", HostRun.LastScreen(output, "ProjectDetailActivity"));
            Assert.DoesNotContain("Survey7", HostRun.LastScreen(output, "ProjectSelectionActivity"));
            Assert.Empty(Directory.GetFiles(Files(dir), "Survey7*"));
        }

        [Fact]
        public void NewProject_FromTheAddButton_IsStoredAndOpened_AlsoOverAnOlderOneOfItsName()
        {
            string dir = null;
            // Made, left and made again: the name is taken, the app warns, its "No" makes the project anew (with no
            // coordinate-system chooser first: the list's launch turns its showing at startup off).
            const string Make = "click fab_project_selection_add\ntype txt_Project Site1\nclick btn_Projection\n";
            var output = HostRun.Run(OpenList + Make + "wait 8000\nback\nwait 1000\nbutton positive\nwait 5000\n" +
                Make + "button positive\nwait 8000\n" + CoordinateSystemScreenTests.FreePointAndSave,
                prepare: d =>
                {
                    dir = d;
                    // The device holds a project template, and the user works without a cloud service.
                    MainMapScreenTests.TemplateAndNoCloud(d);
                });

            // Created, the project opens (as the one listed under its name).
            Assert.Contains("=== MainActivity", output.Substring(output.LastIndexOf("> click btn_Projection")));
            Assert.Single(Regex.Matches(HostRun.LastScreen(output, "ProjectSelectionActivity"), "ToDoFileNameText \"Site1\""));
            // On the program's default system (UTM zone 32 on ETRS89), a free point tapped near the map's start
            // (about 52.4 N 9.45 E) lies some 31 km east of the zone's 9 E meridian (false easting 500 km).
            var node = HostRun.SavedProject(dir, "Site1").NodeList.OfType<FreeNodeModel>().Single();
            Assert.InRange(node.Coordinate.X, 525000.0, 535000.0);
            Assert.InRange(node.Coordinate.Y, 5800000.0, 5815000.0);
        }

        [Fact]
        public void NewProject_OnAFreshDevice_IsMadeFromTheShippedTemplate_AndTakesPointsAndTheRecordsOfItsGisTables()
        {
            string dir = null;
            var output = HostRun.Run(OpenList +
                "click fab_project_selection_add\ntype txt_Project Site1\nclick btn_Projection\nwait 8000\n" +
                // A point code of the user's own without a GIS table, added to the template's group in the feature library.
                "item recyclerview_navigationdrawer 22\nwait 2000\nclick EcodeAdd\nwait 1000\ntype ife2editname PEG\nclick ife2butnpage\nwait 1000\nitem 0\nwait 1000\n" +
                "click ife2butngfx\nwait 1000\nitem 0\nwait 1000\nclick ife2save\nwait 1500\nclick Button_Cancel\nwait 2000\n" +
                // That code picked on the strip (after the template's POINT, LINE and AREA), a free point tapped (collect, Free).
                "click iFeatButMain\nwait 500\nitem listView1 1\nwait 1000\nitem listView2 3\nwait 1000\n" +
                "click MainButton_1\nwait 1000\nclick MainButton_2\nwait 1000\ntap 440 960\nwait 2500\n" +
                // Its map options' Add GIS offers the template's tables, and Asset is chosen.
                "tap 440 960 700\nitem 0\nwait 1500\nitem 0\nwait 1500\n" +
                // The GIS manager's Owners: a record added (the form's name), then the asset's form links it (its relation field).
                "item recyclerview_navigationdrawer 9\nwait 2000\nitem SelectionView 1\nwait 2000\nclick Aa add\nwait 2000\n" +
                "type dialog_ValueField Smith\nclick ibSave\nwait 1500\nback\nwait 1500\nback\nwait 1000\n" +
                "tap 440 960 700\nitem 1\nwait 1500\ntype dialog_ValueField Pump\nclick buttonAddLinkRelationship\nwait 2000\n" +
                "item CollectionView 0\nclick Accept\nwait 1500\nclick ibSave\nwait 1000\n" +
                // F1 from the collect bar: Enter data, latitude and longitude in decimal degrees, then the height.
                "click MainButton_7\nwait 1500\nclick MainButton_1\nwait 1500\n" +
                "type editLatLonTextValue 52.4\nclick butLatLon_ok\nwait 1500\ntype editLatLonTextValue 9.5\nclick butLatLon_ok\nwait 1500\n" +
                "type editTextValue 60\nclick but_ok\nwait 2000\n" +
                // The template's LINE code picked, two free taps and End; the line's map options' Add GIS, then its Edit GIS.
                "longclick iFeatButMain\nwait 500\nitem listView1 1\nwait 1000\nitem listView2 1\nwait 1000\nclick MainButton_2\nwait 1000\n" +
                "tap 440 760\nwait 1500\ntap 640 760\nwait 1500\nclick iFeatImbutEnd\nwait 2000\n" +
                "tap 540 760 700\nitem 0\nwait 1500\ntap 540 760 700\nitem 1\nwait 2000\nback\nwait 1000\n" + EditScreenTests.Leave,
                prepare: d =>
                {
                    dir = d;
                    // A device the app never ran on, whose user works without a cloud service: no template of its own.
                    Directory.CreateDirectory(Path.Combine(Files(d), "ApplicationData", "settings"));
                    File.WriteAllText(Path.Combine(Files(d), "ApplicationData", "settings", "config.cfg"), "SHARE_name=No cloud\n");
                });

            // The new-job dialog offers the template the first start copied from the app's assets; the project
            // made from it opens on the map.
            Assert.Contains("Spinner #spinner_Template selected 0: Survey", output);
            Assert.Contains("TextView #title \"Starting the map\"", HostRun.LastScreen(output, "ProjectLoadingActivity"));
            Assert.Contains("MapView (surface", HostRun.LastScreen(output, "MainActivity"));
            Assert.Contains("[dialog] \"Latitude\"", output);
            // 52.4 N 9.5 E lies some 34 km east of UTM zone 32's 9 E meridian (false easting 500 km).
            // Both points take the code's point graphic (the map draws a graphic added in the session by its index).
            var saved = HostRun.SavedProject(dir, "Site1");
            var node = saved.NodeList.OfType<FreeNodeModel>().ElementAt(1);
            Assert.InRange(node.Coordinate.X, 533000.0, 535000.0);
            Assert.InRange(node.Coordinate.Y, 5805000.0, 5808000.0);
            Assert.Equal(new[] { 0, 1 }, saved.GraphicModelList.OfType<PointGraphicModel>().SelectMany(g => g.NodeIndices));
            // The line of two nodes (graphic 2) holds the record Add GIS attached (Owner, the one table a line takes), with
            // its graphic and layer, which its Edit GIS shows.
            Assert.Equal(new[] { 2, 3 }, Assert.IsType<PolyMixGraphicModel>(saved.GraphicModelList[2]).NodeIndices);
            Assert.Single(saved.GisDataModelList, r => r.TableName == "Owner" && r.SolvarixGraphicIdList.SequenceEqual(new[] { 2 }));
            Assert.Matches(@"<SolvaRix_Graphics_Id>2</SolvaRix_Graphics_Id>(\s*<SolvaRix_\w+>[^<]*</SolvaRix_\w+>)*\s*<Graphic>GraphPolyMix</Graphic>\s*<Layer>Survey</Layer>",
                File.ReadAllText(Path.Combine(dir, "unpacked", "Site1_DATA.xml")));
            Assert.Contains("TextView #dialog_LabelField \"Name\"\n        EditText #dialog_ValueField\n        TextView #dialog_LabelField \"Graphic\"\n" +
                "        EditText #dialog_ValueField \"GraphPolyMix\" (disabled)\n        TextView #dialog_LabelField \"Layer\"\n        EditText #dialog_ValueField \"Survey\" (disabled)",
                HostRun.LastScreen(output, "GisDisplayActivity"));
            // The template's tables: Asset is a point table, Owner has no geometry, so the manager adds its records.
            Assert.Contains("[dialog] \"GIS type\"\n    0: Asset (Historic GIS)\n    1: Owner (Types allowed)\n", output);
            Assert.Contains("SelectionView 2 rows\n    0: Assets | 1\n    1: Owners | 1\n", output);
            // The tapped point's asset holds the owner's key in its link field.
            var owner = saved.GisDataModelList.Single(r => r.TableName == "Owner" && r.SolvarixGraphicIdList.Count == 0);
            Assert.Equal("Smith", ((GisRecordValueStringModel)owner.GisRecordValueList.Single(v => v.Name == "Name")).Value);
            var asset = saved.GisDataModelList.Single(r => r.TableName == "Asset" && r.SolvarixGraphicIdList.Contains(0));
            Assert.Equal(owner.SolvarixGuid, ((GisRecordValueStringModel)asset.GisRecordValueList.Single(v => v.Name == "Owner")).Value);
            // Edited and saved, it keeps the read-only values Add GIS wrote (no columns of the table, so read from _DATA.xml).
            var row = XDocument.Load(Path.Combine(dir, "unpacked", "Site1_DATA.xml")).Root.Elements("Asset").Single(r => (string)r.Element("SolvaRix_Graphics_Id") == "0");
            Assert.Equal(("GraphPoint", "Survey"), ((string)row.Element("Graphic"), (string)row.Element("Layer")));
        }
    }
}
