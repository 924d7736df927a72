using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.DataXmlWorker;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Solvarix.Tests.Storage;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// Related records (H4): the tree's GIS form has a relation field to the owners table; its add-link button opens the
    /// record selection page (a Forms page) on the owners table, and the record picked there is stored with the tree.
    /// </summary>
    [Collection("DependencyManager")]
    public class RelatedRecordsScreenTests
    {
        static void Owners(List<GisDefinitionModel> tables)
        {
            tables[0].DefinitionElementModelList[0] = new GisDefinitionRelationshipElementModel
                { Name = "Owner", SystemType = typeof(string), MaxLength = 200, GisType = "relationship", RelationsTo = new List<string> { "Owners" }, RelationType = RelationshipType._0__n,
                  RelationIndexName = "SolvaRix_Guid", RelationDisplayColumns = new List<string> { "Name" } };
            tables.Add(new GisDefinitionModel
            {
                Name = "Owners", Label = "Owners",
                DefinitionElementModelList = new List<GisDefinitionElementModel> { new GisDefinitionStringElementModel { Name = "Name", SystemType = typeof(string), MaxLength = 40, DefaultTo = "Smith" } }
            });
        }

        [Fact]
        public void RelationField_AddLink_PickedOwnerIsStoredAndShown()
        {
            string dir = null;
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + NodeGisCameraScreenTests.EditGis +
                "click buttonAddLinkRelationship\nwait 2000\nitem CollectionView 0\nclick Accept\nwait 1500\nclick ibSave\nwait 1000\n" +
                NodeGisCameraScreenTests.EditGis + "back\nwait 1000\n" + EditScreenTests.Leave,
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d, "relationship", s => s.GisMain.CreateGisRecordModelForGraphic(-1, "Owners", true, false), Owners); });

            // The selection page lists the related table's record.
            var page = HostRun.LastScreen(output.Substring(0, output.IndexOf("> item CollectionView")), "XamarinFormsContainerActivity");
            Assert.Contains("Label \"Name\"\n  CollectionView 1 rows\n    0: Smith\n", page);
            // The tree's form, opened again after saving, lists the picked owner by its display column.
            var form = HostRun.LastScreen(output, "GisDisplayActivity");
            Assert.Contains("TextView #dialog_LabelField \"Owner\"", form);
            Assert.Contains("TextView #text_view_gis_relation \"Smith (", form);
            // The saved project's GIS data holds the owner's key in the tree's relation field.
            HostRun.SavedProject(dir, "Trees");
            var unpacked = Path.Combine(dir, "unpacked");
            var diagnostics = new RecordingDiagnostics();
            var tables = new TemplateGisFileWorker(diagnostics, Path.Combine(unpacked, "Trees_SCHEMA.xml")).ReadAllGisModelList();
            var records = new DataXmlFileWorker(diagnostics, Path.Combine(unpacked, "Trees_DATA.xml"), tables).ReadGisDataModelList();
            var owner = records.Single(r => r.TableName == "Owners");
            var tree = records.Single(r => r.TableName == "Tree");
            Assert.Equal(owner.SolvarixGuid, ((GisRecordValueStringModel)tree.GisRecordValueList[0]).Value);
        }
    }
}
