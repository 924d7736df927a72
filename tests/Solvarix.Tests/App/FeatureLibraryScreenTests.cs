using System.IO;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Solvarix.Tests.Storage;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The feature library (H6), opened from the map's drawer (its last row) on a project made from the device's
    /// template: a code added to the template's group and a code altered are in the project's feature file
    /// (its local template) once the library is closed, and the code added draws its graphic.
    /// </summary>
    public class FeatureLibraryScreenTests
    {
        [Fact]
        public void CodeAddedAndCodeAltered_AreStoredInTheProjectsFeatureFile_AndTheCodeAddedDrawsItsArea()
        {
            string dir = null;
            var output = HostRun.Run(MainMapScreenTests.OpenProject +
                "item recyclerview_navigationdrawer 22\nwait 2000\n" +
                "click EcodeAdd\nwait 1000\ntype ife2editname HEDGE\nclick ife2butnpage\nwait 1000\nitem 0\nwait 1000\n" +
                "click ife2butntype\nwait 1000\nitem 2\nwait 1000\nclick ife2butngfx\nwait 1000\nitem 5\nwait 1000\nclick ife2save\nwait 1500\n" +
                "item EscodeListview 1\nwait 1000\nclick btn_dontSave_yn\nwait 1000\ntype ife2editname OAK\nclick ife2save\nwait 1500\n" +
                "click EcodeAdd\nwait 1000\ntype ife2editname FENCE\nclick ife2butnpage\nwait 1000\nitem 0\nwait 1000\n" +
                "click ife2butntype\nwait 1000\nitem 1\nwait 1000\nclick ife2butngfx\nwait 1000\nitem 3\nwait 1000\n" +
                "click ife2butnwhich\nwait 1000\nitem 0\nwait 1000\nclick ife2cancel\nwait 1000\n" +
                "click Button_Cancel\nwait 2000\n" +
                "click iFeatButMain\nwait 500\nitem listView1 1\nwait 1000\nitem listView2 1\nwait 1000\nclick MainButton_1\nwait 1000\nclick MainButton_2\nwait 1000\n" +
                "tap 440 960\nwait 1500\ntap 540 960\nwait 1500\ntap 540 860\nwait 1500\ntap 440 860\nwait 1500\nclick iFeatImbutEnd\nwait 1500\n" +
                "back\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); });

            // The list shows the template's code, then the one added beside it, then the one altered.
            Assert.Contains("ListView #EscodeListview 1 rows\n      0: TREE | Nature\n", output);
            Assert.Contains("ListView #EscodeListview 2 rows\n      0: HEDGE | Nature\n      1: TREE | Nature\n", output);
            Assert.Contains("ListView #EscodeListview 2 rows\n      0: HEDGE | Nature\n      1: OAK | Nature\n", output);

            // A line code drawn as Circle3 (the line graphics' fourth), left unsaved: its style row shows line styles,
            // and so does the list its button opens (the template's one line style); the row picked is then shown.
            Assert.Contains("TextView #ife2titwhich \"Line style\"", output);
            Assert.Contains("[dialog] \"Line style\"\n    0 (*) Hedge\n", output);
            Assert.Contains("Button #ife2butnwhich \"Hedge\"", output);

            var file = Path.Combine(dir, "android-data", "com.solvarix.app", "external", "files", "My Solvarix", "Site1.cod");
            var group = Assert.Single(new TemplateFeatureFileWorker(new RecordingDiagnostics(), new TemplateDataContainer()).ReadFeatureGroupModelList(file));
            Assert.Equal("Nature", group.Name);
            Assert.Equal(new[] { "OAK", "HEDGE" }, group.FeatureModelList.Select(f => f.Name));
            // The code altered keeps what it had but its name; the code added keeps the geometry and graphic its
            // dialog showed (an area drawn as a polyline), and its four taps on the map (collect, Free) and the
            // strip's End draw that area, closed on the first node.
            Assert.Equal(("Vegetation", "Tree"), (group.FeatureModelList[0].LayerName, group.FeatureModelList[0].GisName));
            Assert.Contains("[dialog] \"Feat type\"\n    0 (*) Gfx point\n    1: Gfx polyline\n    2: Gfx area\n", output);
            Assert.Contains("Button #ife2butntype \"Gfx area\"\n    Button #ife2butngis \"I fg sys none\"\n    Button #ife2butngfx \"Gfx polyline\"", output);
            Assert.Equal((EscodeFeature.Area, EscodeType.PolyLine), (group.FeatureModelList[1].EscodeFeature, group.FeatureModelList[1].EscodeType));
            var saved = HostRun.SavedProject(dir, "Site1");
            Assert.Equal(new[] { 0, 1, 2, 3, 0 }, Assert.IsType<PolyMixGraphicModel>(Assert.Single(saved.GraphicModelList)).NodeIndices);
        }
    }
}
