using System.Linq;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// Querying a feature by tapping the map (H5/H2) where two GIS features stand under the tap: the map's option
    /// menu (a long press, View GIS) opens the graphic selection (MBmodal_GraphicSelect) in the bottom bar, which
    /// steps through both; the one kept shows its values (ViewExistingGIS).
    /// </summary>
    [Collection("DependencyManager")]
    public class GisQueryScreenTests
    {
        [Fact]
        public void ViewGis_TwoTreesUnderTheTap_TheOneSelectedOpens()
        {
            // View GIS on the two trees; the bar's Next (MainButton_0) steps from the first to the second, its
            // Clear others (MainButton_2) keeps that one.
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + "tap 540 960 700\nitem 0\nwait 1500\n" +
                "click MainButton_0\nwait 1000\nclick MainButton_2\nwait 1500\n",
                prepare: d => NodeGisCameraScreenTests.Device(d, "photo", SecondTree));

            Assert.Contains("  [dialog] \"GIS values\"\n    Photo: \nSpecies: Beech\n", output);
            Assert.DoesNotContain("Species: Oak", output);
        }

        /// <summary>The tree's Species is Oak; a second tree point (graphic 1) a metre east of it (the same pixel), its Species Beech.</summary>
        static void SecondTree(ISolvarix s)
        {
            Species(s.Store.GisDataModelList.Single(), "Oak");
            var tree = s.Store.coordAtIndex(0);
            s.Store.EnsureNodeExistsAndSendIndex(new coord(tree.E + 1, tree.N, 0));
            Species(s.GisMain.CreateGisRecordModelForGraphic(1, "Tree", true, false), "Beech");
        }

        static void Species(GisRecordModel record, string value) => ((GisRecordValueStringModel)record.GisRecordValueList[1]).Value = value;
    }
}
