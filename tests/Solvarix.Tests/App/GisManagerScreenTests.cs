using System.IO;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Helper;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The GIS manager (H3), the Forms pages the map's drawer opens (row 9): the project's GIS tables, and a table's
    /// record manager, on the tree project the device holds (NodeGisCameraScreenTests).
    /// </summary>
    [Collection("DependencyManager")]
    public class GisManagerScreenTests
    {
        [Fact]
        public void RecordManager_DeleteOfTheTreesRecord_IsStored()
        {
            string dir = null;
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject +
                "item recyclerview_navigationdrawer 9\nwait 2000\nitem SelectionView 0\nwait 2000\n" +
                "item CollectionView 0\nclick Gl edit\nwait 1500\ntype dialog_ValueField Oak\nclick ibSave\nwait 1500\n" +
                "item CollectionView 0\nclick Delete\nwait 1000\nbutton positive\nwait 1500\nback\nwait 1500\n" +
                "back\nwait 1000\nback\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            // The tables list the tree table with its one record; its manager shows the record, and asks before it goes.
            Assert.Contains("SelectionView 1 rows\n    0: Trees | 1\n", output);
            Assert.Contains("CollectionView 1 rows\n    0 (*) No value | No value\n", output);
            Assert.Contains("[dialog] \"Delete\"\n    Are you sure you want to delete it?\n    [positive: Delete] [negative: Cancel]", output);
            Assert.Contains("SelectionView 1 rows\n    0: Trees | 0\n", output);

            var saved = HostRun.SavedProject(dir, "Trees");
            // Edited first (Species), the record kept the graphic's values Add GIS gives it (no columns: read from _DATA.xml).
            Assert.Matches(@"<Species>Oak</Species>\s*<Graphic>GraphPoint</Graphic>\s*<Layer>Vegetation</Layer>",
                File.ReadAllText(Path.Combine(dir, "unpacked", "Trees_DATA.xml")));
            // The record goes, and with it the tree it was drawn as.
            Assert.True(GISstatusHelper.IsDeleted(Assert.Single(saved.GisDataModelList).SolvarixDeleted));
            Assert.True(GraphicsstatusHelper.IsDeleted(Assert.Single(saved.GraphicModelList).GraphicsStatusModes));
        }
    }
}
