using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// Related records (H4): the tree's GIS form has a relation field to the owners table; its add-link button opens the
    /// record selection page (a Forms page) on the owners table.
    /// </summary>
    [Collection("DependencyManager")]
    public class RelatedRecordsScreenTests
    {
        static void Owners(List<GisDefinitionModel> tables)
        {
            tables[0].DefinitionElementModelList[0] = new GisDefinitionRelationshipElementModel
                { Name = "Owner", SystemType = typeof(string), MaxLength = 200, GisType = "relationship", RelationsTo = new List<string> { "Owners" }, RelationType = RelationshipType._0__n };
            tables.Add(new GisDefinitionModel
            {
                Name = "Owners", Label = "Owners",
                DefinitionElementModelList = new List<GisDefinitionElementModel> { new GisDefinitionStringElementModel { Name = "Name", SystemType = typeof(string), MaxLength = 40, DefaultTo = "Smith" } }
            });
        }

        [Fact]
        public void RelationField_AddLink_ListsTheOwnersRecords()
        {
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + NodeGisCameraScreenTests.EditGis +
                "click buttonAddLinkRelationship\nwait 2000\nitem CollectionView 0\nclick Accept\nwait 1500\n",
                prepare: d => NodeGisCameraScreenTests.Device(d, "relationship", s => s.GisMain.CreateGisRecordModelForGraphic(-1, "Owners", true, false), Owners));

            // The selection page lists the related table's record; Accept returns to the form.
            var page = HostRun.LastScreen(output.Substring(0, output.IndexOf("> item CollectionView")), "XamarinFormsContainerActivity");
            Assert.Contains("Label \"Name\"\n  CollectionView 1 rows\n    0: Smith\n", page);
            Assert.Contains("TextView #dialog_LabelField \"Owner\"", HostRun.LastScreen(output, "GisDisplayActivity"));
        }
    }
}
