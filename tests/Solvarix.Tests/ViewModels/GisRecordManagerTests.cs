/*
 * Tests the GIS record manager and related-record selection view models against Tree records added
 * to an opened project with AddTree. Each test refreshes a view model, then filters, sorts,
 * selects or deletes, and reads what the page posts through MessagingCenter; every subscription is
 * removed in a finally block. Deletion goes through a prompt: the record is flagged only when the
 * prompt's first choice runs, and the visible list updates without the test awaiting it, so it is
 * polled. xUnit creates the class per test, so each test gets a fresh EngineHost from the field
 * initializer, and Dispose releases it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Application.ViewModels.GisManager;
using Brimeto.Solvarix.Application.ViewModels.GisManager.Input;
using Brimeto.Solvarix.Application.ViewModels.GisManager.Results;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Forms;
using Xunit;

namespace Solvarix.Tests.ViewModels
{
    /// <summary>
    /// The GIS record manager (H3) and the related-record selection (H4) pages' view models on
    /// records of the template's table Tree, added through the engine's GIS part.
    /// </summary>
    [Collection("DependencyManager")]
    public class GisRecordManagerTests : IDisposable
    {
        /// <summary>
        /// Tests that need records must still open a project first; the host alone has none.
        /// </summary>
        private readonly EngineHost _host = new EngineHost();

        public void Dispose() => _host.Dispose();

        /// <summary>
        /// Sets only the Species value of the new record; the cast fails the test if Species is not
        /// a string value.
        /// </summary>
        private GisRecordModel AddTree(string species)
        {
            var record = _host.S.GisMain.CreateGisRecordModelForGraphic(-1, "Tree", true, false);
            ((GisRecordValueStringModel)record.GisRecordValueList.Single(v => v.Name == "Species")).Value = species;
            return record;
        }

        /// <summary>
        /// Single throws when a record has no Species value or several, so the test fails instead
        /// of reading a wrong name.
        /// </summary>
        private static string Species(GisRecordViewModel record) => record.RecordValueViewModels.Single(v => v.Name == "Species").Value;

        [Fact]
        public async Task RecordManager_H3_FiltersSortsAndDeletesRecords()
        {
            await _host.OpenProject();
            var oak = AddTree("Oak");
            AddTree("Birch");
            GisRecordManagerResult result = null;
            ActionAlertModel prompt = null;
            var vm = new GisRecordManagerViewModel(new GisManagerInput { TableName = "Tree", TableLabel = "Trees" });
            // As the page: the delete prompt is shown by the page, the result read by the map.
            MessagingCenter.Subscribe<GisRecordManagerViewModel, ActionAlertModel>(this, "DeleteRecordPrompt", (s, a) => prompt = a);
            MessagingCenter.Subscribe<GisRecordManagerViewModel, GisRecordManagerResult>(this, "GisRecordManagerResult", (s, r) => result = r);
            try
            {
                // Refresh loads both records; the filtering and sorting below act on this loaded
                // list.
                vm.RefreshCommand.Execute(null);
                Assert.Equal(2, vm.GisRecordViewModels.Count);

                // The filter ignores case: "oak" keeps only the Oak record, and null clears it
                // again.
                vm.FilterText = "oak";
                Assert.Equal("Oak", Species(Assert.Single(vm.GisRecordViewModels)));
                vm.FilterText = null;
                // Sorting column 0 ascending puts Birch before Oak.
                vm.SortColumnIndex = 0;
                vm.SortType = SortType.Ascending;
                Assert.Equal(new[] { "Birch", "Oak" }, vm.GisRecordViewModels.Select(Species));

                vm.SelectedGisRecordViewModel = vm.GisRecordViewModels.Single(r => r.SolvarixGuid == oak.SolvarixGuid);
                // A record drawn nowhere has nothing to zoom to.
                Assert.False(vm.ZoomToGisCommand.CanExecute(null));
                // Delete only posts DeleteRecordPrompt; the record stays undeleted until the
                // prompt's first choice runs.
                vm.DeleteGisCommand.Execute(null);
                Assert.False(GISstatusHelper.IsDeleted(oak.SolvarixDeleted));
                prompt.ChoicesActions[0]();

                Assert.True(GISstatusHelper.IsDeleted(oak.SolvarixDeleted));
                Assert.Null(vm.SelectedGisRecordViewModel);
                // The list shrinks without the test awaiting it, so it is polled until only Birch
                // remains.
                Assert.True(SpinUntil(() => vm.GisRecordViewModels.Count == 1));
                Assert.Equal("Birch", Species(vm.GisRecordViewModels.Single()));

                // Leaving the page posts the result: the table name, the flag that a record was
                // deleted, and no further action.
                vm.PageDisappearingCommand.Execute(null);
                Assert.Equal("Tree", result.TableName);
                Assert.True(result.DeletedGisRecord);
                Assert.Equal(GisRecordManagerAction.None, result.GisRecordManagerAction);
            }
            finally
            {
                MessagingCenter.Unsubscribe<GisRecordManagerViewModel, ActionAlertModel>(this, "DeleteRecordPrompt");
                MessagingCenter.Unsubscribe<GisRecordManagerViewModel, GisRecordManagerResult>(this, "GisRecordManagerResult");
            }
        }

        [Fact]
        public async Task RecordManager_ATableNotInTheProjectGivesNoDefinition()
        {
            await _host.OpenProject();
            // A table missing from the project and an input with no table name both leave the
            // definition null.
            Assert.Null(new GisRecordManagerViewModel(new GisManagerInput { TableName = "Pipe" }).GisDefinitionViewModel);
            Assert.Null(new GisRecordManagerViewModel(new GisManagerInput()).GisDefinitionViewModel);
        }

        [Fact]
        public void RecordValue_ADateThatCannotBeParsedShowsItsStoredText()
        {
            var element = new GisDefinitionElementModel { SystemType = typeof(DateTime) };

            // A DateTime field whose stored text cannot be parsed shows that text unchanged.
            Assert.Equal("spring 2020", new GisRecordValueViewModel(element, new GisRecordValueStringModel { Value = "spring 2020" }).Value);
        }

        [Fact]
        public async Task RelatedRecords_H4_KeepsTheLinkedRecordsSelectedAndReturnsTheChoice()
        {
            await _host.OpenProject();
            var oak = AddTree("Oak");
            var birch = AddTree("Birch");
            var gone = AddTree("Elm");
            // Removing Elm means the refresh lists only Oak and Birch.
            _host.S.GisMain.RemoveGisRecord("Tree", gone);
            var results = new List<GisRecordRelationshipSelectionResult>();
            MessagingCenter.Subscribe<GisRecordRelationshipSelectionViewModel, GisRecordRelationshipSelectionResult>(this, "GisRecordRelationshipSelectionResult", (s, r) => results.Add(r));
            try
            {
                // The related guid is given in upper case, yet Oak is still selected after
                // refresh, so the match ignores case.
                var many = new GisRecordRelationshipSelectionViewModel(new GisRecordRelationshipSelectionInput
                {
                    GisTable = "Tree",
                    RelationshipIndexName = "SolvaRix_Guid",
                    RelationshipType = RelationshipType.ManyToMany,
                    RelatedValueGuidList = new List<string> { oak.SolvarixGuid.ToUpperInvariant() },
                    SourceGisId = "source-1",
                    SourceTableName = "Site"
                });
                many.RefreshCommand.Execute(null);
                Assert.Equal(2, many.GisRecordViewModels.Count);
                Assert.Equal(oak.SolvarixGuid, ((GisRecordViewModel)Assert.Single(many.SelectedGisRecordViewModelList)).SolvarixGuid);
                // The edit page opened from here covers the page; that returns no result yet.
                many.EditGisRecordCommand.Execute(null);
                many.PageDisappearingCommand.Execute(null);
                Assert.Empty(results);

                many.SelectedGisRecordViewModelList.Add(many.GisRecordViewModels.Single(r => r.SolvarixGuid == birch.SolvarixGuid));
                // Ok followed by the disappearing event posts the selected guids in the order they
                // were selected, Oak then Birch.
                many.OkCommand.Execute(null);
                many.PageDisappearingCommand.Execute(null);
                Assert.Equal(new[] { oak.SolvarixGuid, birch.SolvarixGuid }, results.Last().SolvarixSelectedIndexList);

                // One-to-one links by a field's value; Cancel returns no result.
                var single = new GisRecordRelationshipSelectionViewModel(new GisRecordRelationshipSelectionInput
                {
                    GisTable = "Tree",
                    RelationshipIndexName = "Species",
                    RelationshipType = RelationshipType.OneToOne,
                    RelatedValueGuidList = new List<string> { "Birch" },
                    SourceGisId = "source-2"
                });
                // One-to-one matches on Species: the Birch record is selected, and the posted list
                // holds the field value rather than a guid.
                single.RefreshCommand.Execute(null);
                Assert.Equal(birch.SolvarixGuid, single.SelectedGisRecordViewModel.SolvarixGuid);
                single.OkCommand.Execute(null);
                single.PageDisappearingCommand.Execute(null);
                Assert.Equal(new[] { "Birch" }, results.Last().SolvarixSelectedIndexList);
                // Cancel followed by the disappearing event posts a null result.
                single.CancelCommand.Execute(null);
                single.PageDisappearingCommand.Execute(null);
                Assert.Null(results.Last());
                // Three pops are counted across the Ok and Cancel commands executed in this test.
                Assert.Equal(3, HostCalls.Count("PopPage"));
            }
            finally
            {
                MessagingCenter.Unsubscribe<GisRecordRelationshipSelectionViewModel, GisRecordRelationshipSelectionResult>(this, "GisRecordRelationshipSelectionResult");
            }
        }

        /// <summary>
        /// Returns false after ten seconds, which the caller's Assert.True turns into a failure
        /// instead of a hung test run.
        /// </summary>
        private static bool SpinUntil(Func<bool> condition)
        {
            return SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(10));
        }
    }
}
