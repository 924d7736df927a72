using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.Application.ViewModels.GisManager;
using Brimeto.Solvarix.Application.ViewModels.GisManager.Input;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11.DataXmlWorker;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Solvarix.Tests.Storage;
using Xamarin.Forms;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// Related records (H4): the tree's GIS form has a relation field to the owners table; its add-link button opens the
    /// record selection page (a Forms page) on the owners table, and the records picked there are stored with the tree.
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
                DefinitionElementModelList = new List<GisDefinitionElementModel> { new GisDefinitionStringElementModel { Name = "Name", SystemType = typeof(string), MaxLength = 40, DefaultTo = "Smith" },
                    new GisDefinitionRelationshipElementModel { Name = "Trees", SystemType = typeof(string), MaxLength = 200, GisType = "relationship", RelationsTo = new List<string> { "Tree" }, RelationType = RelationshipType.ParentTo, IsQuery = true,
                        RelationIndexName = "SolvaRix_Guid", RelationDisplayColumns = new List<string> { "Species" } } }
            });
        }

        const string AddLink = "click buttonAddLinkRelationship\nwait 2000\n";

        [Fact]
        public void RelationField_AddLink_PickedOwnersAreStoredAndShown()
        {
            string dir = null;
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + NodeGisCameraScreenTests.EditGis +
                AddLink + "item CollectionView 0\nclick Accept\nwait 1500\n" + AddLink + "item CollectionView 1\nclick Accept\nwait 1500\n" +
                "click ibSave\nwait 1000\n" + NodeGisCameraScreenTests.EditGis + "click text_view_gis_relation\nwait 2000\nback\nwait 1000\nback\nwait 1000\n" + EditScreenTests.Leave,
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d, "relationship", s => { s.GisMain.CreateGisRecordModelForGraphic(-1, "Owners", true, false); s.GisMain.CreateGisRecordModelForGraphic(-1, "Owners", true, false); }, Owners); });

            // The selection page lists the related table's records; opened again, it starts with the linked one selected.
            var pages = output.Split("> item CollectionView");
            Assert.Contains("Label \"Trees\"\n  CollectionView 2 rows\n    0: Smith\n    1: Smith\n", HostRun.LastScreen(pages[0], "XamarinFormsContainerActivity"));
            Assert.Contains("CollectionView 2 rows\n    0 (*) Smith\n    1: Smith\n", HostRun.LastScreen(pages[1], "XamarinFormsContainerActivity"));
            // The tree's form, opened again after saving, lists both owners by their display column.
            var form = HostRun.LastScreen(output.Substring(0, output.LastIndexOf("> click text_view_gis_relation")), "GisDisplayActivity");
            Assert.Contains("TextView #dialog_LabelField \"Owner\"", form);
            Assert.Equal(2, form.Split("TextView #text_view_gis_relation \"Smith (").Length - 1);
            // The saved project's GIS data holds the owners' keys in the tree's relation field.
            HostRun.SavedProject(dir, "Trees");
            var unpacked = Path.Combine(dir, "unpacked");
            var diagnostics = new RecordingDiagnostics();
            var tables = new TemplateGisFileWorker(diagnostics, Path.Combine(unpacked, "Trees_SCHEMA.xml")).ReadAllGisModelList();
            var records = new DataXmlFileWorker(diagnostics, Path.Combine(unpacked, "Trees_DATA.xml"), tables).ReadGisDataModelList();
            var owners = records.Where(r => r.TableName == "Owners").Select(r => r.SolvarixGuid);
            var tree = records.Single(r => r.TableName == "Tree");
            Assert.Equal(string.Join("|", owners), ((GisRecordValueStringModel)tree.GisRecordValueList[0]).Value);
            // A tap on the first owner opens its form, whose query relation lists the tree that links to it.
            var owner = output.Substring(output.LastIndexOf("> click text_view_gis_relation"));
            owner = owner.Substring(0, owner.IndexOf("> back"));
            Assert.Contains("TextView #dialog_LabelField \"Trees\"", owner);
            Assert.Contains($"TextView #text_view_gis_relation \" ({tree.SolvarixGuid[..3]}..{tree.SolvarixGuid[^3..]})\"", owner);
        }

        /// <summary>
        /// Remove (the prompt's negative button) on the first of two linked owners also removes that owner's record,
        /// and only it; the tree's own point, shown in the form, stays. The link is keyed on the owner's record id, or
        /// on its Name (second column: the owners get a Code column first, and the second one is named Jones).
        /// </summary>
        [Theory]
        [InlineData("SolvaRix_Guid")]
        [InlineData("Name")]
        public void RelationField_RemoveRecord_RemovesThatOwnerAndKeepsTheTreesPoint(string indexName)
        {
            string dir = null;
            HostRun.Run(NodeGisCameraScreenTests.OpenProject + NodeGisCameraScreenTests.EditGis + AddLink + "item CollectionView 0\nclick Accept\nwait 1500\n" +
                AddLink + "item CollectionView 1\nclick Accept\nwait 1500\n" +
                "click image_button_delete_relation\nwait 1000\nbutton negative\nwait 1000\nclick ibSave\nwait 1000\n" + EditScreenTests.Leave,
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d, "relationship", s =>
                {
                    s.GisMain.CreateGisRecordModelForGraphic(-1, "Owners", true, false);
                    s.GisMain.CreateGisRecordModelForGraphic(-1, "Owners", true, false);
                    ((GisRecordValueStringModel)s.Store.GisDataModelList.Last().GisRecordValueList.Single(v => v.Name == "Name")).Value = "Jones";
                }, tables =>
                {
                    Owners(tables);
                    ((GisDefinitionRelationshipElementModel)tables[0].DefinitionElementModelList[0]).RelationIndexName = indexName;
                    tables[1].DefinitionElementModelList.Insert(0, new GisDefinitionStringElementModel { Name = "Code", SystemType = typeof(string), MaxLength = 10 });
                }); });

            var saved = HostRun.SavedProject(dir, "Trees");
            var owners = saved.GisDataModelList.Where(r => r.TableName == "Owners").ToList();
            Assert.Equal(new[] { true, false }, owners.Select(r => GISstatusHelper.IsDeleted(r.SolvarixDeleted)));
            Assert.Equal(indexName == "Name" ? "Jones" : owners[1].SolvarixGuid, ((GisRecordValueStringModel)saved.GisDataModelList.Single(r => r.TableName == "Tree").GisRecordValueList[0]).Value);
            Assert.False(GraphicsstatusHelper.IsDeleted(saved.GraphicModelList.Single().GraphicsStatusModes));
        }

        /// <summary>
        /// The template's multiplicity of the related side: its upper bound picks one or several records, a lower
        /// bound of 1 keeps at least one selected.
        /// </summary>
        [Theory]
        [InlineData("0..1", SelectionMode.Single, false)]
        [InlineData("1..1", SelectionMode.Single, true)]
        [InlineData("0..n", SelectionMode.Multiple, false)]
        [InlineData("1..n", SelectionMode.Multiple, true)]
        public void TemplateMultiplicity_GivesTheSelectionPagesMode(string multiplicity, SelectionMode mode, bool atLeastOne)
        {
            var page = new GisRecordRelationshipSelectionViewModel(
                new GisRecordRelationshipSelectionInput { RelationshipType = RelationFinder.GetRelationshipType(multiplicity) }, null, null);

            Assert.Equal((mode, atLeastOne), (page.SelectionMode, page.AtLeastOneItem));
            Assert.Equal(multiplicity, RelationFinder.GetRelationString(page.RelationshipType));
        }
    }
}
