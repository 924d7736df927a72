/*
 * Checks that the Forms pages bind their view models and show data. It opens a project, adds a
 * free node and a Tree record, then takes each page in turn. The page type is found by name in the
 * pages' assembly and created on the Android main looper with its navigation parameter, and
 * Appearing is sent. The test then polls until some element with an ItemsSource holds at least one
 * item. Every UI access goes through Looper.MainLooper.RunAndWait, so the work runs on the UI loop
 * while the test thread waits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Brimeto.Solvarix.Application.ViewModels.GisManager.Input;
using Brimeto.Solvarix.Application.Views.PointManager;
using Brimeto.Solvarix.Core.Base.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using Solvarix.Tests.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace Solvarix.Tests.Views
{
    /// <summary>
    /// The Forms pages of 013 opened as the app's Forms container activity opens them (by name,
    /// with the parameter the navigation manager passes, on the UI loop, Appearing sent on
    /// start): their XAML binds the page's view model, and its lists reach the page's list views.
    /// </summary>
    [Collection("DependencyManager")]
    public class FormsPageTests : IDisposable
    {
        /// <summary>
        /// Extra registrations the pages need beyond EngineHost's defaults: a recording
        /// version-info service and the captioned button-bar factory.
        /// </summary>
        private readonly EngineHost _host = new EngineHost(() =>
        {
            HostCalls.Register(typeof(IVersionInfo));
            DependencyManager.Add<IButtonBarFactory, ButtonBarAndBaseCorrectionTests.CaptionedButtonBarFactory>();
        });

        public void Dispose() => _host.Dispose();

        private static Page Open(string pageName, object parameter)
        {
            // Single throws unless exactly one Page type has that name, so a renamed or duplicated
            // page fails here.
            var type = typeof(PointManagerPage).Assembly.GetTypes().Single(t => t.Name == pageName && typeof(Page).IsAssignableFrom(t));
            Page page = null;
            Looper.MainLooper.RunAndWait(() =>
            {
                // Forms is initialised on the UI loop before each page is built, since page
                // construction runs there too.
                Forms.Init(null, null);
                // Pages with a navigation parameter are built through a one-argument constructor,
                // the others through the parameterless one.
                page = parameter == null ? (Page)Activator.CreateInstance(type) : (Page)Activator.CreateInstance(type, parameter);
                page.SendAppearing();
            });
            return page;
        }

        /// <summary>
        /// The item counts of the page's list views (every element with an ItemsSource).
        /// </summary>
        private static List<int> ShownItems(Page page)
        {
            var counts = new List<int>();
            // Recursive walk over logical children: any element whose ItemsSource property holds
            // an enumerable adds its item count, read by reflection so every list control type
            // counts.
            void Walk(Element element)
            {
                if (element.GetType().GetProperty("ItemsSource")?.GetValue(element) is IEnumerable items)
                    counts.Add(items.Cast<object>().Count());
                foreach (var child in ((IElementController)element).LogicalChildren)
                    Walk(child);
            }
            Looper.MainLooper.RunAndWait(() => Walk(page));
            return counts;
        }

        [Fact]
        public async Task Pages_ShowTheProjectsLayersPointsRecordsAndButtons()
        {
            await _host.OpenProject();
            _host.S.Store.Addfreenode(new coord(5, 6, 7));
            // The Tree record gives the record manager page an item to show.
            var tree = _host.S.GisMain.CreateGisRecordModelForGraphic(-1, "Tree", true, false);
            ((GisRecordValueStringModel)tree.GisRecordValueList.Single(v => v.Name == "Species")).Value = "Oak";

            // Page name mapped to navigation parameter; null means the page is built without one.
            var pages = new Dictionary<string, object>
            {
                { "LayerManagerPage", null },
                { "PointManagerPage", null },
                { "GisDefinitionManagerPage", null },
                { "GisRecordManagerPage", new GisManagerInput { TableName = "Tree", TableLabel = "Trees" } },
                { "GisRecordRelationshipSelectionPage", new GisRecordRelationshipSelectionInput { GisTable = "Tree", RelationshipIndexName = "SolvaRix_Guid", RelationshipType = RelationshipType.OneToMany, SourceGisId = "s" } },
                { "ButtonBarConfigurationPage", null }
            };
            foreach (var entry in pages)
            {
                var page = Open(entry.Key, entry.Value);
                // Lists fill after Appearing, so ShownItems is polled for up to 10 seconds; the
                // message names the page that stayed empty.
                Assert.True(SpinWait.SpinUntil(() => ShownItems(page).Any(n => n > 0), TimeSpan.FromSeconds(10)), entry.Key + " shows nothing");
                // Disappearing is sent before the next page opens, as when the user leaves a page.
                Looper.MainLooper.RunAndWait(page.SendDisappearing);
            }
        }
    }
}
