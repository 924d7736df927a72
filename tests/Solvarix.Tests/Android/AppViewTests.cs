/*
 * Tests that start an empty host activity on the main looper, show one of the app's views or
 * dialogs on it, drive it with clicks and typed text, and check the outcome in recorded host
 * calls, the user caster file or the views' state. Every UI step goes through RunAndWait, so each
 * one has finished on the looper before the next step or assertion runs. The tests share static
 * state: services registered in DependencyManager, and the ApplicationManager's iSolvarix and
 * GeoIP. Tests that swap those fields restore them in finally, and Dispose clears the services.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Widget;
using AndroidX.Fragment.App;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Views;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;
using Solvarix.Tests.CloudSync;
using Solvarix.Tests.Storage;
using Solvarix.Tests.ViewModels;
using Xunit;
using Resource = Brimeto.Solvarix.Application.Droid.Resource;

namespace Solvarix.Tests.Android
{
    /// <summary>
    /// The app's own views and dialogs (010) on an activity: the project list's menu, the NTRIP user casters (L3),
    /// the cloud template choice (C4) and the cloud login (A3).
    /// </summary>
    [Collection("DependencyManager")]
    public class AppViewTests : IDisposable
    {
        /// <summary>
        /// Falls back to a new Application when no application context is set yet, so resources and
        /// intents have a context to use.
        /// </summary>
        private readonly Application _app = (Application)Application.Context ?? new Application();
        private readonly global::Android.OS.Looper _looper = global::Android.OS.Looper.MainLooper;

        /// <summary>
        /// xUnit disposes each test's instance when the test ends. Resetting here means the next
        /// test in the collection starts with no registered services.
        /// </summary>
        public void Dispose() => DependencyManager.ResetService();

        /// <summary>
        /// An empty FragmentActivity. It exists only so dialog fragments have a
        /// SupportFragmentManager to be shown through.
        /// </summary>
        public class Host : FragmentActivity
        {
        }

        /// <summary>Shows the dialog on a new host activity (also for the other in-process dialog tests).</summary>
        internal static T Show<T>(Application app, T dialog) where T : DialogFragment
        {
            // Two separate RunAndWait calls are needed. The activity has to have started before
            // ActivityHost.Current is read for its fragment manager. The dialog is tagged with its
            // type's name.
            var looper = global::Android.OS.Looper.MainLooper;
            looper.RunAndWait(() => ActivityHost.Start(app, new Intent(app, typeof(Host)), -1, null));
            looper.RunAndWait(() => dialog.Show(((Host)ActivityHost.Current).SupportFragmentManager, typeof(T).Name));
            return dialog;
        }

        /// <summary>
        /// Shorthand that shows the dialog on this test's application.
        /// </summary>
        private T Show<T>(T dialog) where T : DialogFragment => Show(_app, dialog);

        [Fact]
        public void ProjectListMenu_DocumentationOpensTheHelpPage()
        {
            // Resets first, so a service left registered by an earlier test isn't reused. Each
            // listed interface is then answered by HostCalls, which lets the menu's calls be
            // checked afterwards.
            DependencyManager.ResetService();
            DependencyManager.Add<Brimeto.Solvarix.IDiagnostics.IDiagnostics, RecordingDiagnostics>(InjectionType.SINGLETON);
            foreach (var service in new[] { typeof(IRepositoryManager), typeof(Brimeto.Solvarix.Core.Utils.Interfaces.INavigationManager), typeof(IBrimetoLicensingV2),
                typeof(Brimeto.Solvarix.Core.Utils.Interfaces.INotificationManager), typeof(ISolvarix) })
                HostCalls.Register(service);
            // Clears HostCalls before the activity starts, so the assertion sees only the calls
            // that follow.
            HostCalls.Reset();
            _looper.RunAndWait(() => ActivityHost.Start(_app, new Intent(_app, typeof(Host)), -1, null));
            ProjectSelectionMenu menu = null;
            _looper.RunAndWait(() => ActivityHost.Current.SetContentView(menu = new ProjectSelectionMenu(ActivityHost.Current, null)));

            // Rows: header, section, Settings, System, About, section, data collection, KML, divider, upgrade, entry page,
            // coordinate setup, divider, Documentation.
            _looper.RunAndWait(() => menu.FindViewHolderForAdapterPosition(13).ItemView.PerformClick());

            // Reads the first argument of the latest ShowPage call. Position 13 is the fourteenth
            // row, Documentation. If no ShowPage call was made, the value is null and the
            // assertion fails.
            Assert.Equal(PageType.openWebPage, HostCalls.Last("ShowPage")?[0]);
        }

        /// <summary>The services the corrections dialog (RTKServiceDialog) takes, with the device's folders.</summary>
        static TempFolders CorrectionsDialogServices()
        {
            // Builds a fresh service set and registers TempFolders for the dialog's folders. The
            // caller disposes the returned folders, which is why each test takes them with using.
            DependencyManager.ResetService();
            DependencyManager.Add<Brimeto.Solvarix.IDiagnostics.IDiagnostics, RecordingDiagnostics>(InjectionType.SINGLETON);
            DependencyManager.Add<Brimeto.Solvarix.IFolderProvider.IFolderProvider, TempFolders>(InjectionType.SINGLETON);
            foreach (var service in new[] { typeof(IToastManager), typeof(ISounds), typeof(ISolvarix), typeof(IProxyInfoProvider) })
                HostCalls.Register(service);
            return (TempFolders)DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
        }

        [Fact]
        public void NtripUserCasters_OfOtherCountries_StayInTheirFileWhenAListedOneIsSaved()
        {
            using var folders = CorrectionsDialogServices();
            // The user caster file in the temporary NTRIP folder. It starts with a single Swiss
            // (CHE) caster.
            var file = Path.Combine(folders.NtripDir, "NTRIPcasters.usr");
            const string alps = "CAS;caster.example.ch;2101;Alps;Op;0;CHE;47.00;8.25;0.0.0.0;0";
            File.WriteAllLines(file, new[] { alps });
            var app = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager;
            // Keeps the shared ApplicationManager values so finally can put them back for later
            // tests.
            var (solvarix, geoIp) = (app.iSolvarix, app.GeoIP);
            app.iSolvarix = DependencyManager.Get<ISolvarix>();
            // With GeoIP set to DE, the Swiss line stays out of the list while remaining in the
            // file.
            app.GeoIP = new Brimeto.Solvarix.Core.Model.TypesAndEnums.GeoIP { country_code = "DE" };
            try
            {
                // The caster table (opened from the NTRIP page's add button) saves the user casters first; its form (no
                // view here) adds the user's German caster to the file and hands it back, and the list, which shows
                // the German casters only, selects it. The user changes its port and opens the table again.
                var dialog = Show(new RTKServiceDialog(false, -1, 1, (code, result, data) => { }));
                _looper.RunAndWait(() => dialog.View.FindViewById<ImageButton>(Resource.Id.AdButton).PerformClick());
                var table = dialog.ParentFragmentManager.FindFragmentByTag("ntripCasterDialog");
                // Reads the private _OkCallback field by reflection. It is the callback the caster
                // form would call with the record it added.
                var added = (Action<CasterRecord>)table.GetType().GetField("_OkCallback", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(table);
                // Writes the line the form would have written, so the file already holds the
                // German caster before the list selects it.
                File.AppendAllLines(file, new[] { "CAS;caster.example.de;2101;Home;;0;DEU;;;;" });
                _looper.RunAndWait(() => added(new CasterRecord { CasterName = "Home", CountryCode = "DEU", DomainIP = "caster.example.de", PortNumber = "2101" }));
                _looper.RunAndWait(() =>
                {
                    // Changing the port and pressing add again makes the dialog save the user
                    // casters a second time.
                    dialog.View.FindViewById<EditText>(Resource.Id.PortNumber).Text = "2102";
                    dialog.View.FindViewById<ImageButton>(Resource.Id.AdButton).PerformClick();
                });

                var lines = File.ReadAllLines(file);
                // After the second save, the German line carries port 2102, and the Swiss caster,
                // never shown in the list, is still in the file.
                Assert.Contains("CAS;caster.example.de;2102;Home;;0;DEU;;;;", lines);
                Assert.Contains(alps, lines);
            }
            finally
            {
                (app.iSolvarix, app.GeoIP) = (solvarix, geoIp);
            }
        }

        [Fact]
        public void NtripSourceTable_AStreamWhoseMiscIsTextWithRef_IsTakenAsItsMountPoint()
        {
            using var folders = CorrectionsDialogServices();
            // One STR record followed by ENDSOURCETABLE. Its last field, the misc text, is "REF
            // station Zurich". The local server answers every request with this table.
            const string table = "STR;MOUNT1;Zurich;RTCM 3.2;1004(1);2;GPS;NET1;CHE;47.38;8.54;1;0;sNTRIP;none;B;N;9600;REF station Zurich\nENDSOURCETABLE\n";
            using var caster = new Solvarix.Tests.Cloud.LocalHttpServer(r => new Solvarix.Tests.Cloud.LocalHttpServer.Response { Body = table, ContentType = "text/plain" });
            var app = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager;
            var solvarix = app.iSolvarix;
            app.iSolvarix = DependencyManager.Get<ISolvarix>();
            try
            {
                // The caster's table lists one stream, whose misc field is plain text holding "REF"; the user picks it.
                var dialog = Show(new RTKServiceDialog(false, -1, 1, (code, result, data) => { }));
                _looper.RunAndWait(() =>
                {
                    // Points the dialog at the local server, then fetches its source table.
                    dialog.View.FindViewById<EditText>(Resource.Id.editShortTextLine_domainIP).Text = "127.0.0.1";
                    dialog.View.FindViewById<EditText>(Resource.Id.PortNumber).Text = caster.BaseUri.Port.ToString();
                    dialog.View.FindViewById<Button>(Resource.Id.NTRIPcasterFetchSourcetable).PerformClick();
                });
                // Dialog.Showing[^1] is the most recently shown dialog, the stream list. Item 0 is
                // its only stream.
                _looper.RunAndWait(() => ((AlertDialog)Dialog.Showing[^1]).PerformItemClick(0));

                // Once the stream is picked, the fetch button shows the stream's mount point.
                Assert.Equal("MOUNT1", dialog.View.FindViewById<Button>(Resource.Id.NTRIPcasterFetchSourcetable).Text);
            }
            finally
            {
                app.iSolvarix = solvarix;
            }
        }

        [Fact]
        public void NtripBearer_TheOtherBearerShowsItsCredentials_ThePhoneHidesThem()
        {
            using var folders = CorrectionsDialogServices();
            var app = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager;
            var solvarix = app.iSolvarix;
            app.iSolvarix = DependencyManager.Get<ISolvarix>();
            try
            {
                var dialog = Show(new RTKServiceDialog(false, -1, 1, (code, result, data) => { }));
                // The bearer group's listener, told of each bearer checked as the group tells it (the device's layout
                // holds the bearer buttons in their group).
                var bearers = (RadioGroup.IOnCheckedChangeListener)Activator.CreateInstance(typeof(RTKServiceDialog).GetNestedType("BearerCheckedChangeListener", BindingFlags.NonPublic), true);
                // Collects the connection parameters' visibility after each bearer is checked.
                var shown = new List<global::Android.Views.ViewStates>();
                // Other comes first, then internal, in the same order as the expected Visible and
                // Gone.
                foreach (var bearer in new[] { Resource.Id.RB_useother, Resource.Id.RB_useinternal })
                    _looper.RunAndWait(() =>
                    {
                        // Called with no group, only the id of the checked bearer.
                        bearers.OnCheckedChanged(null, bearer);
                        shown.Add(dialog.View.FindViewById<LinearLayout>(Resource.Id.socketConnectParameters).Visibility);
                    });

                Assert.Equal(new[] { global::Android.Views.ViewStates.Visible, global::Android.Views.ViewStates.Gone }, shown);
            }
            finally
            {
                app.iSolvarix = solvarix;
            }
        }

        [Fact]
        public void CloudSpinnerDialog_CancelStartsNoUpload()
        {
            DependencyManager.ResetService();
            DependencyManager.Add<Brimeto.Solvarix.IDiagnostics.IDiagnostics, RecordingDiagnostics>(InjectionType.SINGLETON);
            HostCalls.Register(typeof(IToastManager));
            // The template callback's button argument is kept and any upload call is recorded, so
            // both can be checked after Cancel.
            int? templateButton = null;
            bool uploaded = false;
            var args = new CloudEventArgs { UpdateTemplateCallback = (button, name) => templateButton = button, UploadCallback = (id, info, file, text, name) => uploaded = true };
            var dialog = Show(new SpinnerDialog("Template", "Choose", new List<string> { "Survey" }, args));

            // Cancel is pressed on the dialog's own view, through the dialog fragment's Dialog.
            _looper.RunAndWait(() => dialog.Dialog.FindViewById<SolvarixButton>(Resource.Id.ChoiceDialog_Cancel_Btn).PerformClick());

            // Cancel reports button 1 to the template callback and never calls the upload
            // callback.
            Assert.Equal(1, templateButton);
            Assert.False(uploaded);
        }

        [Fact]
        public void CloudLogin_WithNoResultFromTheService_ShowsTheDefaultMessage()
        {
            // The list's WebDAV service (after No cloud) has no address, for which the WebDAV login gives no result.
            using var host = new CloudSyncHost();
            // An empty credential for the WebDAV login.
            host.Authentication.WebDavNetworkCredential = new NetworkCredential();
            var dialog = Show(new UserAdministrationDialog());
            _looper.RunAndWait(() =>
            {
                // Index 1 is the WebDAV service. Username, password and save then run in the same
                // looper step.
                dialog.Dialog.FindViewById<Spinner>(Resource.Id.userNameSpinner).SetSelection(1);
                dialog.Dialog.FindViewById<TextView>(Resource.Id.solvarix_username).Text = "surveyor";
                dialog.Dialog.FindViewById<TextView>(Resource.Id.solvarix_password).Text = "secret";
                dialog.Dialog.FindViewById<SolvarixButton>(Resource.Id.dialogSaveButton).PerformClick();
            });

            // The expected text is read from the app's string resources, so the test follows the
            // resource's wording.
            string expected = _app.Resources.GetString(Resource.String.login_message_default), shown = null;
            // The login result arrives later, so the label is read on the looper every 50 ms for
            // up to 5 seconds. If it never matches, the assertion reports the last text read.
            for (var watch = Stopwatch.StartNew(); shown != expected && watch.ElapsedMilliseconds < 5000; System.Threading.Thread.Sleep(50))
                _looper.RunAndWait(() => shown = dialog.Dialog.FindViewById<TextView>(Resource.Id.loginResult).Text);
            Assert.Equal(expected, shown);
        }
    }
}
