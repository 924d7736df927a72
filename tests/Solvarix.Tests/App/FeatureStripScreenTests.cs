using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Solvarix.Tests.Storage;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The iFeature strip in the main map's action bar: its point-number button sets the next point number (E5), which
    /// the points tapped next take;
    /// its main button opens the feature list, and the code picked there gets its button on the strip and codes the points entered (E4);
    /// a line code's taps end in its line, a curve code's in its curve.
    /// </summary>
    public class FeatureStripScreenTests
    {
        [Fact]
        public void PointNumberButton_TheNumberEntered_IsTheNextPointNumber()
        {
            string dir = null;
            var output = HostRun.Run(MainMapScreenTests.OpenProject +
                "click iFeatButPnr\nwait 500\ntype etInputPointNamePoint 730\nbutton positive\nwait 500\n" +
                "click MainButton_1\nwait 1000\nclick MainButton_2\nwait 1000\ntap 640 960\nwait 1500\ntap 740 960\nwait 1500\n" +
                "click iFeatButMain\nwait 500\nitem listView1 1\nwait 1000\nitem listView2 0\nwait 1000\ntap 640 860\nwait 1500\ntap 740 860\nwait 1500\n" +
                "back\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); });

            // The strip shows the number entered, and the points tapped next (collect, Free) take it and the ones after,
            // also after a code is picked from the list (which builds the action bar and its point-number field anew);
            // after each point the strip shows the number of the next.
            var entered = HostRun.LastScreen(output.Substring(0, output.IndexOf("> click MainButton_1")), "MainActivity");
            Assert.Contains("Button #pnr_textview \"730\"", entered);
            Assert.Contains("Button #pnr_textview \"732\"", HostRun.LastScreen(output.Substring(0, output.IndexOf("> click iFeatButMain")), "MainActivity"));
            Assert.Contains("Button #pnr_textview \"734\"", HostRun.LastScreen(output.Substring(0, output.IndexOf("> button positive", output.IndexOf("> back"))), "MainActivity"));
            var saved = HostRun.SavedProject(dir, "Site1");
            Assert.Equal(new[] { "730", "731", "732", "733" }, saved.PointData.PointDataFormat.PointDataRecordModelList.OrderBy(r => r.NodeIndex).Select(r => r.IdString));
        }

        [Fact]
        public void FeatureButton_CodePickedFromTheList_GetsItsButtonAndCodesThePointEntered()
        {
            string dir = null;
            var output = HostRun.Run(MainMapScreenTests.OpenProject +
                "click iFeatButMain\nwait 500\nitem listView1 1\nwait 1000\nitem listView2 0\nwait 1000\n" +
                "click MainButton_1\nwait 1000\nclick MainButton_7\nwait 1500\nclick MainButton_0\nwait 1500\n" +
                "type editTextValue 100\nclick but_ok\nwait 1500\ntype editTextValue 200\nclick but_ok\nwait 1500\n" +
                "type editTextValue 5\nclick but_ok\nwait 2000\nback\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); PointTree(d); });

            // The list opens on the favourites; the template's group holds the code picked.
            Assert.Contains("ListView #listView2 1 rows\n", output);
            Assert.Contains("0: TREE", output);
            var map = HostRun.LastScreen(output.Substring(0, output.IndexOf("> click MainButton_1")), "MainActivity");
            Assert.DoesNotContain("Featurelist title", map);
            Assert.Contains("Button #Feat1 \"TREE\"", map);

            // The point entered with the code open (collect, Enter data) is saved with the feature's point graphic.

            var saved = HostRun.SavedProject(dir, "Site1");
            var node = Assert.Single(saved.NodeList.OfType<FreeNodeModel>());
            var graphic = Assert.IsType<PointGraphicModel>(Assert.Single(saved.GraphicModelList));
            Assert.Equal(new[] { node.Index }, graphic.NodeIndices);
        }

        [Fact]
        public void LineCodeFromTheTemplate_TapsAndEnd_DrawTheLine()
        {
            // The line code picked (its records in a line table), its graphic button answered (its picker offers export
            // formats: CSV, which the code does not take), then two free taps (collect, Free) and the strip's End, then
            // three taps and End.
            string dir = null;
            var output = HostRun.Run(MainMapScreenTests.OpenProject +
                "click iFeatButMain\nwait 500\nitem listView1 1\nwait 1000\nitem listView2 0\nwait 1000\n" +
                "click iFeatImbutType\nwait 1000\nclick btn_SolvarixPickerChoice0\nwait 1000\nclick MainButton_1\nwait 1000\nclick MainButton_2\nwait 1000\n" +
                "tap 440 1060\nwait 1500\ntap 540 1060\nwait 1500\nclick iFeatImbutEnd\nwait 1500\n" +
                "tap 440 960\nwait 1500\ntap 540 960\nwait 1500\ntap 540 860\nwait 1500\nclick iFeatImbutEnd\nwait 1500\n" +
                "longclick iFeatButMain\nwait 500\nitem listView1 1\nwait 1000\nitem listView2 1\nwait 1000\n" +
                "tap 440 760\nwait 1500\ntap 540 760\nwait 1500\ntap 640 700\nwait 1500\ntap 740 760\nwait 1500\nclick iFeatImbutEnd\nwait 1500\n" +
                "back\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); Codes(ConfigFiles(d), new FeatureModel { Name = "FENCE", LayerName = "Vegetation", StyleName = "Hedge", GisName = "Fence",
                    EscodeFeature = EscodeFeature.Line, EscodeType = EscodeType.PolyLine }, new FeatureModel { Name = "KERB", LayerName = "Vegetation", StyleName = "Hedge",
                    EscodeFeature = EscodeFeature.Line, EscodeType = EscodeType.Curve });
                    new TemplateGisFileWorker(new RecordingDiagnostics(), Path.Combine(ConfigFiles(d), "gis_site.xsd")).WriteAll(new List<GisDefinitionModel> { new GisDefinitionModel { Name = "Fence",
                        Label = "Fences", GeometryType = "linear group", DefinitionElementModelList = new List<GisDefinitionElementModel> { new GisDefinitionStringElementModel { Name = "Kind", SystemType = typeof(string), MaxLength = 40 } } } }); });

            Assert.Contains("[dialog] \"Graphicstoimport\"", output);
            // The line of the two tapped nodes, the next through its own three, then the template's curve code (CURVE):
            // its four taps and End draw the curve through them.
            var saved = HostRun.SavedProject(dir, "Site1");
            Assert.Equal(3, saved.GraphicModelList.Count);
            Assert.Equal(new[] { 0, 1 }, Assert.IsType<PolyMixGraphicModel>(saved.GraphicModelList[0]).NodeIndices);
            Assert.Equal(new[] { 2, 3, 4 }, Assert.IsType<PolyMixGraphicModel>(saved.GraphicModelList[1]).NodeIndices);
            Assert.Equal(new[] { 5, 6, 7, 8 }, Assert.IsType<FlowLineGraphicModel>(saved.GraphicModelList[2]).NodeIndices);
            // Each fence holds its record of the code's line table, with the line's graphic and layer.
            Assert.Equal(new[] { 0, 1 }, saved.GisDataModelList.Where(r => r.TableName == "Fence").SelectMany(r => r.SolvarixGraphicIdList));
            Assert.Equal(2, Regex.Matches(File.ReadAllText(Path.Combine(dir, "unpacked", "Site1_DATA.xml")), @"<Graphic>GraphPolyMix</Graphic>\s*<Layer>Vegetation</Layer>").Count);
        }

        /// <summary>
        /// The device's template holds the tree as a real template's feature line does, with its graphic type (a
        /// point); the tests' shared template leaves it unset (None), which codes the node but draws no graphic.
        /// </summary>
        internal static void PointTree(string dir) =>
            PointTreeIn(ConfigFiles(dir));

        internal static void PointTreeIn(string configFiles) =>
            Codes(configFiles, new FeatureModel { Name = "TREE", LayerName = "Vegetation", StyleName = "Hedge", GisName = "Tree", EscodeType = EscodeType.Point });

        static string ConfigFiles(string dir) => Path.Combine(dir, "android-data", "com.solvarix.app", "external", "files", "My Solvarix", "ApplicationData", "configfiles");

        /// <summary>The template in the configuration folder given holds the codes given, in its one group.</summary>
        static void Codes(string configFiles, params FeatureModel[] codes) =>
            new TemplateFeatureFileWorker(new RecordingDiagnostics(), new TemplateDataContainer()).WriteFeatureGroupModelList(
                Path.Combine(configFiles, "features_site.txt"),
                new List<FeatureGroupModel> { new FeatureGroupModel { Name = "Nature", FeatureModelList = codes.ToList() } });
    }
}
