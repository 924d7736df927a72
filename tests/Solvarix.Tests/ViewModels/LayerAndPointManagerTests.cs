/*
 * Exercises the layer manager and point manager view models against a project made and opened
 * through EngineHost. Each test builds the view model and sends PageAppearingCommand before
 * touching its lists, then runs the commands the pages bind. It checks the store, the
 * layers-changed events and the host calls that HostCalls recorded. The tests expect layer edits
 * to reach the store only on Ok, so Cancel and a visibility toggled back must leave the store and
 * the event count untouched. The point tests add free nodes straight to the store before the page
 * appears, so the list sees them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.Application.ViewModels.LayerManager;
using Brimeto.Solvarix.Application.ViewModels.PointManager;
using Brimeto.Solvarix.Application.ViewModels.PointManager.Types;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Xunit;

namespace Solvarix.Tests.ViewModels
{
    /// <summary>
    /// The layer manager (I1) and point manager (B9) pages' view models on a project made and
    /// opened through the engine, driven by the commands their pages bind.
    /// </summary>
    [Collection("DependencyManager")]
    public class LayerAndPointManagerTests : IDisposable
    {
        private readonly EngineHost _host = new EngineHost();

        /// <summary>
        /// xUnit builds a new instance for every test and disposes it afterwards, so each test gets
        /// its own folders and a freshly reset container and call log; the Collection attribute
        /// keeps these tests from running in parallel on that shared static state.
        /// </summary>
        public void Dispose() => _host.Dispose();

        [Fact]
        public async Task LayerManager_I1_HidesAndRecoloursALayerAndItsStylesOnOk()
        {
            await _host.OpenProject();
            var changed = new List<LayersChangedEventArgs>();
            // Subscribed before Ok so the event that Ok raises is captured; its layerindex is
            // checked against the layer's position in the store.
            _host.S.LayersChangedEvent += (s, e) => changed.Add(e);
            var vm = new LayerManagerViewModel();
            vm.PageAppearingCommand.Execute(null);
            var layer = vm.LayerViewModelList.Single(l => l.Name == "Vegetation");
            Assert.True(layer.Visibility);

            layer.ToggleVisibilityCommand.Execute(null);
            // The recorded ShowColorPicker call carries the callback as its second argument, which
            // the next lines invoke with pure red.
            layer.ChangeColorCommand.Execute(null);
            // The colour picker page answers through the callback it was given.
            var picker = HostCalls.Last("ShowColorPicker");
            ((Action<Color>)picker[1])(Color.FromArgb(255, 0, 0));
            // Ok applies both pending edits at once; the test expects one layers-changed event and
            // one page pop.
            vm.OkCommand.Execute(null);

            // Read back from the store rather than the view model, to show that Ok wrote through.
            var model = _host.S.Store.LayerModelList.Single(l => l.Name == "Vegetation");
            Assert.False(model.Visibility);
            Assert.Equal(Color.FromArgb(255, 0, 0), model.LayerColor);
            // The feature TREE on this layer draws with the line style Hedge.
            var hedge = (StylePolyLineModel)_host.S.Store.StyleModelList.Single(s => s.Name == "Hedge");
            Assert.Equal(Color.FromArgb(255, 0, 0), hedge.LineColor);
            // Assert.Single fails if the two edits on one layer raised more than one event.
            Assert.Equal(_host.S.Store.LayerModelList.IndexOf(model), Assert.Single(changed).layerindex);
            Assert.Equal(1, HostCalls.Count("PopPage"));
        }

        [Fact]
        public async Task LayerManager_CancelAndUneditedLayersLeaveTheProjectAsItWas()
        {
            await _host.OpenProject();
            int events = 0;
            _host.S.LayersChangedEvent += (s, e) => events++;
            var vm = new LayerManagerViewModel();
            vm.PageAppearingCommand.Execute(null);
            // Toggle then Cancel: the hidden state must not reach the store.
            vm.LayerViewModelList.Single(l => l.Name == "Vegetation").ToggleVisibilityCommand.Execute(null);

            vm.CancelCommand.Execute(null);
            Assert.True(_host.S.Store.LayerModelList.Single(l => l.Name == "Vegetation").Visibility);

            // Toggled twice is no edit: Ok writes nothing and reports nothing.
            vm.PageAppearingCommand.Execute(null);
            var layer = vm.LayerViewModelList.Single(l => l.Name == "Vegetation");
            layer.ToggleVisibilityCommand.Execute(null);
            layer.ToggleVisibilityCommand.Execute(null);
            vm.OkCommand.Execute(null);
            // The counter has run since the start of the test, so this also shows that Cancel
            // raised no event.
            Assert.Equal(0, events);
        }

        [Fact]
        public async Task PointManager_B9_ListsSortsAndDeletesTheProjectsPoints()
        {
            await _host.OpenProject();
            // The first coord value comes back as the row's Easting, which the sort checks below
            // read.
            _host.S.Store.Addfreenode(new coord(10, 20, 1));
            _host.S.Store.Addfreenode(new coord(30, 5, 2));
            _host.S.Store.Addfreenode(new coord(20, 40, 3));
            var vm = new PointManagerViewModel();
            vm.PageAppearingCommand.Execute(null);
            Assert.Equal(3, vm.Points.Count);

            // A tap on the Easting header sorts by value, a second tap reverses.
            vm.SortCommand.Execute("Easting");
            Assert.Equal(new[] { 10.0, 20.0, 30.0 }, vm.Points.Select(p => Easting(p)));
            vm.SortCommand.Execute("Easting");
            Assert.Equal(new[] { 30.0, 20.0, 10.0 }, vm.Points.Select(p => Easting(p)));
            // The second tap on the same header keeps SortColumn at Easting and flips only the
            // direction.
            Assert.Equal(SortColumn.Easting, vm.SortColumn);

            // After the descending sort the first row is the point with Easting 30.
            vm.SelectedPoint = vm.Points.First();
            int deleted = vm.SelectedPoint.NodeIndex;
            // Deleting clears the selection and removes only that row; the rest keep their
            // descending order, 20 then 10.
            vm.DeletePointCommand.Execute(null);

            Assert.Null(vm.SelectedPoint);
            Assert.Equal(2, vm.Points.Count);
            Assert.DoesNotContain(vm.Points, p => Easting(p) == 30.0);
            Assert.Equal(new[] { 20.0, 10.0 }, vm.Points.Select(p => Easting(p)));
        }

        [Fact]
        public async Task PointManager_CommandsWithoutASelectedPointDoNothing()
        {
            await _host.OpenProject();
            _host.S.Store.Addfreenode(new coord(1, 2, 3));
            var vm = new PointManagerViewModel();
            vm.PageAppearingCommand.Execute(null);

            // With SelectedPoint null, all three commands must be no-ops: no row removed, no edit
            // page shown, no page popped.
            vm.DeletePointCommand.Execute(null);
            vm.EditPointCommand.Execute(null);
            vm.StakeoutPointCommand.Execute(null);

            Assert.Single(vm.Points);
            Assert.Equal(0, HostCalls.Count("ShowEditNodePage"));
            Assert.Equal(0, HostCalls.Count("PopPage"));
        }

        /// <summary>
        /// Rows show Easting as text; it is parsed with the invariant culture so a value such as
        /// "10.5" reads the same whatever the machine's culture.
        /// </summary>
        private static double Easting(PointViewModel point)
        {
            return double.Parse(point.Easting, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
