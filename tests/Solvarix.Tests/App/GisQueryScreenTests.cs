using System.Collections.Generic;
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
        public void ViewGis_TwoPointsUnderTheTap_TheOneSelectedOpensWithItsTablesFields()
        {
            // View GIS on the two points; the bar's Next (MainButton_0) steps from the tree to the bush, its
            // Clear others (MainButton_2) keeps that one; then again, keeping the tree.
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + "tap 540 960 700\nitem 0\nwait 1500\n" +
                "click MainButton_0\nwait 1000\nclick MainButton_2\nwait 1500\nbutton positive\nwait 1000\n" +
                "tap 540 960 700\nitem 0\nwait 1500\nclick MainButton_2\nwait 1500\n",
                prepare: d => NodeGisCameraScreenTests.Device(d, "photo", TreeAndBush, tables => tables.Add(new GisDefinitionModel { Name = "Bush",
                    DefinitionElementModelList = new List<GisDefinitionElementModel> { new GisDefinitionStringElementModel { Name = "Kind", SystemType = typeof(string), MaxLength = 40 } } })));

            // Each record shows the fields of its own table, the bush's of the second.
            Assert.Contains("  [dialog] \"GIS values\"\n    Kind: Hazel\n", output);
            Assert.Contains("  [dialog] \"GIS values\"\n    Photo: \nSpecies: Oak\n", output);
        }

        /// <summary>The tree's Species is Oak; a bush point (graphic 1) a metre east of it (the same pixel), its Kind Hazel.</summary>
        static void TreeAndBush(ISolvarix s)
        {
            Species(s.Store.GisDataModelList.Single(), "Oak");
            var tree = s.Store.coordAtIndex(0);
            s.Store.EnsureNodeExistsAndSendIndex(new coord(tree.E + 1, tree.N, 0));
            ((GisRecordValueStringModel)s.GisMain.CreateGisRecordModelForGraphic(1, "Bush", true, false).GisRecordValueList[0]).Value = "Hazel";
        }

        static void Species(GisRecordModel record, string value) => ((GisRecordValueStringModel)record.GisRecordValueList[1]).Value = value;
    }
}
