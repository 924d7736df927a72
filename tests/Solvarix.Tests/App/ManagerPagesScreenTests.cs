using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The point manager (B9) and the layer manager (I1), Forms pages the map's drawer opens (rows 7 and 8), on the
    /// tree project the device holds (NodeGisCameraScreenTests). Leaving the map (back, yes) saves the project.
    /// </summary>
    [Collection("DependencyManager")]
    public class ManagerPagesScreenTests
    {
        const string SaveAndLeave = "back\nwait 1000\nback\nwait 1000\nbutton positive\nwait 5000\n";

        [Fact]
        public void PointManager_EditOfTheSelectedPoint_StoresItsNewNumber()
        {
            string dir = null;
            // A second point (2) tapped on the map; the tree's edit stores 77, then the second point's edit given 77 is refused.
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + EditScreenTests.Collect + EditScreenTests.SecondPoint +
                "item recyclerview_navigationdrawer 7\nwait 2000\nitem CollectionView 0\nclick Gl edit\nwait 1500\n" +
                "type dialog_ValueField 77\nclick ivSave\nwait 1500\nitem CollectionView 1\nclick Gl edit\nwait 1500\n" +
                "type dialog_ValueField 77\nclick ivSave\nwait 1500\nclick ivCancel\nwait 1500\n" + SaveAndLeave,
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            // The list shows the tree point; back from its edit, with the new number.
            var list = HostRun.LastScreen(output.Substring(0, output.IndexOf("> item CollectionView")), "XamarinFormsContainerActivity");
            Assert.Contains("CollectionView 2 rows\n    0: 1 | ", list);
            var edited = HostRun.LastScreen(output.Substring(0, output.IndexOf("> item CollectionView 1")), "XamarinFormsContainerActivity");
            Assert.Contains("CollectionView 2 rows\n    0: 77 | ", edited);
            // The number the tree now holds is refused: "In use", and the edit page stays until its cancel.
            var refused = output.Substring(output.LastIndexOf("> click ivSave"), output.IndexOf("> click ivCancel") - output.LastIndexOf("> click ivSave"));
            Assert.Contains("[toast] In use", refused);
            Assert.DoesNotContain("=== XamarinFormsContainerActivity", refused);

            var saved = HostRun.SavedProject(dir, "Trees");
            var numbers = saved.NodeList.OfType<FreeNodeModel>().OrderBy(n => n.Index)
                .Select(n => saved.PointData.PointDataFormat.PointDataRecordModelList.Single(r => r.NodeIndex == n.Index).IdString);
            Assert.Equal(new[] { "77", "2" }, numbers);
        }

        [Fact]
        public void LayerManager_HiddenLayerAndPickedColour_AreStoredAndShown()
        {
            // The colour picker (the row's colour button) takes a touch on its square's top left corner (no saturation,
            // full value: white); opened again, its OK without a touch keeps the layer's colour.
            string dir = null;
            const string Layers = "item recyclerview_navigationdrawer 8\nwait 2000\n";
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject +
                Layers + "click baseline_visibility_black_48.png 0\nclick Button 0\nwait 1000\ntouch color_picker_view 0 0\nclick OK\nwait 1000\nclick Gl OK\nwait 1000\n" +
                Layers + "click Button 0\nwait 1000\nclick OK\nwait 1000\nclick Gl OK\nwait 1000\nback\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            Assert.Contains("ListView 1 rows\n    0: Vegetation | baseline_visibility_black_48.png\n", output);
            Assert.Contains("[dialog] \"Color picker\"", output);
            // Opened again, the page shows the layer hidden.
            var again = HostRun.LastScreen(output.Substring(0, output.LastIndexOf("> click Button 0")), "XamarinFormsContainerActivity");
            Assert.Contains("ListView 1 rows\n    0: Vegetation | baseline_visibility_off_black_48.png\n", again);

            var layer = HostRun.SavedProject(dir, "Trees").LayerModelList.Single(l => l.Name == "Vegetation");
            Assert.False(layer.Visibility);
            Assert.Equal(System.Drawing.Color.White.ToArgb(), layer.LayerColor.ToArgb());
        }
    }
}
