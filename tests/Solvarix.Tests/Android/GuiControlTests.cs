/*
 * Drives Android UI controls on the main looper inside a hosted activity. It covers the colour
 * picker dialog's OK and Cancel paths and the navigation menu adapter's click event. Each test
 * queues its steps with RunAndWait, which blocks until each step finishes, so starting the
 * activity, showing the dialog, finding its views and clicking run in order on the UI thread. The
 * constructor and Dispose reset the shared DependencyManager around each test and register a
 * recording diagnostics singleton. The collection attribute keeps these tests from running
 * alongside other classes that use that global container.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Application.GUI.Droid.Controls.ColorPicker;
using Brimeto.Solvarix.DependencyInjection;
using Solvarix.Tests.Storage;
using Xunit;
using Color = Android.Graphics.Color;
using Resource = Brimeto.Solvarix.Application.GUI.Droid.Resource;

namespace Solvarix.Tests.Android
{
    /// <summary>
    /// 011's colour picker returning a colour and its navigation drawer raising its item event.
    /// </summary>
    [Collection("DependencyManager")]
    public class GuiControlTests : IDisposable
    {
        /// <summary>
        /// Application context used to start the host activity and to build the RecyclerView; when
        /// Application.Context is null, a new Application is used instead.
        /// </summary>
        private readonly Application _app;

        public GuiControlTests()
        {
            // Resetting first drops registrations left by an earlier test class in the same
            // collection; Dispose resets again afterwards.
            DependencyManager.ResetService();
            // As a singleton, every component that resolves IDiagnostics gets the same
            // RecordingDiagnostics instance.
            DependencyManager.Add<Brimeto.Solvarix.IDiagnostics.IDiagnostics, RecordingDiagnostics>(InjectionType.SINGLETON);
            _app = (Application)Application.Context ?? new Application();
        }

        public void Dispose() => DependencyManager.ResetService();

        /// <summary>
        /// Empty activity whose only use is its SupportFragmentManager, which the dialog fragment
        /// needs in order to be shown.
        /// </summary>
        public class Host : FragmentActivity
        {
        }

        [Fact]
        public void ColorPickerReturnsTheColourPickedOnOk()
        {
            var looper = global::Android.OS.Looper.MainLooper;
            // Blocks until the activity has started, so ActivityHost.Current is set before the
            // next step casts it to Host.
            looper.RunAndWait(() => ActivityHost.Start(_app, new Intent(_app, typeof(Host)), -1, null));
            Color? picked = null;
            ColorPickerDialog picker = null;
            // Show commits its fragment transaction asynchronously, so the dialog's views are
            // looked up in the next queued step rather than in this one.
            looper.RunAndWait(() =>
            {
                picker = new ColorPickerDialog(Color.Red, c => picked = c);
                picker.Show(((Host)ActivityHost.Current).SupportFragmentManager, "colorPicker");
            });
            looper.RunAndWait(() =>
            {
                // The view must start at the colour given to the constructor.
                var view = picker.Dialog.FindViewById<ColorPickerView>(Resource.Id.color_picker_view);
                Assert.Equal(Color.Red, view.Color);
                // Gives the view a 300 by 200 size so the touch coordinates land on its drawn
                // areas; an unlaid view has zero size.
                view.Layout(0, 0, 300, 200);
                // The top left corner of the saturation/value square: no saturation, full value.
                view.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 0, 0, 0));
                picker.Dialog.FindViewById<SolvarixButton>(Resource.Id.OK).PerformClick();
            });
            // Drains work posted by the OK click, such as the dismissal, before the assertions
            // run.
            looper.RunAndWait(() => { });

            // White rather than the starting red shows that the touch, not the constructor colour,
            // decided the reported result.
            Assert.Equal(Color.White, picked);
            // A null Dialog shows the fragment was dismissed.
            Assert.Null(picker.Dialog);
        }

        [Fact]
        public void ColorPickerCancelReturnsNoColour()
        {
            var looper = global::Android.OS.Looper.MainLooper;
            looper.RunAndWait(() => ActivityHost.Start(_app, new Intent(_app, typeof(Host)), -1, null));
            var calls = 0;
            ColorPickerDialog picker = null;
            looper.RunAndWait(() =>
            {
                // The callback counts every call, so Cancel must not invoke it at all, not even
                // with an empty colour.
                picker = new ColorPickerDialog(Color.Blue, c => calls++);
                picker.Show(((Host)ActivityHost.Current).SupportFragmentManager, "colorPicker");
            });
            looper.RunAndWait(() => picker.Dialog.FindViewById<SolvarixButton>(Resource.Id.Cancel).PerformClick());

            Assert.Equal(0, calls);
            Assert.Null(picker.Dialog);
        }

        [Fact]
        public void NavigationDrawerRaisesTheTappedItemsDestination()
        {
            // Adapter positions 0 to 4: project name header, Map item, divider, section header,
            // GNSS item.
            var items = new List<IMainNavDrawerItem>
            {
                MainNavDrawerProjectName.Create("Parcels"),
                MainNavMenuItem.Create(FragID.mapview, "Map"),
                MainNavMenuDivider.Create(),
                MainNavMenuSection.Create("Settings"),
                MainNavMenuItem.Create(FragID.gnss, "GNSS"),
            };
            var adapter = new MainNavMenuAdapter(items, 8);
            var raised = new List<FragID>();
            // Collects the FragID of every raised click, so the final check also proves that
            // nothing else was raised.
            adapter.ItemClick += (s, id) => raised.Add(id);
            var drawer = new RecyclerView(_app);
            drawer.SetLayoutManager(new LinearLayoutManager(_app));
            drawer.SetAdapter(adapter);

            // Position 4 is the GNSS item; checking its title first confirms that the adapter
            // bound the right row.
            var gnss = drawer.FindViewHolderForAdapterPosition(4).ItemView;
            Assert.Equal("GNSS", ((global::Android.Widget.TextView)gnss.FindViewById(Resource.Id.Title)).Text);
            gnss.PerformClick();
            // Section headers and the project name do not navigate.
            drawer.FindViewHolderForAdapterPosition(3).ItemView.PerformClick();

            // One entry means the click on the section header at position 3 raised nothing.
            Assert.Equal(new[] { FragID.gnss }, raised);
        }
    }
}
