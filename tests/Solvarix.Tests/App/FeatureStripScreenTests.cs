using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Solvarix.Tests.Storage;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The iFeature strip in the main map's action bar: its point-number button sets the next point number (E5);
    /// its main button opens the feature list, and the code picked there gets its button on the strip and codes the points entered (E4).
    /// </summary>
    public class FeatureStripScreenTests
    {
        [Fact]
        public void PointNumberButton_TheNumberEntered_IsTheNextPointNumber()
        {
            var output = HostRun.Run(MainMapScreenTests.OpenProject +
                "click iFeatButPnr\nwait 500\ntype etInputPointNamePoint 205\nbutton positive\nwait 500\nclick iFeatButPnr\nwait 500\n",
                prepare: MainMapScreenTests.TemplateAndNoCloud);

            // The number entered is kept: the prompt opened again offers it as the next point number.
            var map = HostRun.LastScreen(output, "MainActivity");
            Assert.Contains("EditText #etInputPointNamePoint (hint \"205\")", map);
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

        /// <summary>
        /// The device's template holds the tree as a real template's feature line does, with its graphic type (a
        /// point); the tests' shared template leaves it unset (None), which codes the node but draws no graphic.
        /// </summary>
        internal static void PointTree(string dir) =>
            PointTreeIn(Path.Combine(dir, "android-data", "com.solvarix.app", "external", "files", "My Solvarix", "ApplicationData", "configfiles"));

        internal static void PointTreeIn(string configFiles) =>
            new TemplateFeatureFileWorker(new RecordingDiagnostics(), new TemplateDataContainer()).WriteFeatureGroupModelList(
                Path.Combine(configFiles, "features_site.txt"),
                new List<FeatureGroupModel> { new FeatureGroupModel { Name = "Nature", FeatureModelList = new List<FeatureModel> {
                    new FeatureModel { Name = "TREE", LayerName = "Vegetation", StyleName = "Hedge", GisName = "Tree", EscodeType = EscodeType.Point } } } });
    }
}
