/*
 * Implements the app's navigation service on Android, so shared view-model code can move between
 * screens and show dialogs without touching platform types. Pages open by launching activities, by
 * hosting a named page in XamarinFormsContainerActivity, or by handing a URL to the system
 * browser, always against SolvarixApplication.CurrentActivity. Most UI work is posted to the main
 * thread, so those calls return before anything appears. One progress dialog and one snackbar are
 * kept in fields and reused across calls. ShowDialog and HideCurrentDialog share the progress
 * dialog, and the two ShowSnackBar overloads share the snackbar.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Java.Text;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.ViewHolder;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Application.GUI.Droid.Controls.ColorPicker;
using Brimeto.Solvarix.Application.ViewModels.GisManager.Input;
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.OBVANEX.Dialog.Droid;
using Xamarin.Essentials;
using AlertDialog = Android.App.AlertDialog;
using CameraActivity = Brimeto.Solvarix.Application.Droid.Activities.CameraActivity;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;
using SnackBar = Google.Android.Material.Snackbar.Snackbar;
using Brimeto.Solvarix.Application.Droid.Helper;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    public partial class NavigationManager_Android : INavigationManager, IDisposable
    {
        #region Fields

        /// <summary>
        /// Last page opened through this class; only set by the camera and sketch methods and by
        /// ShowPage cases that break out of the switch.
        /// </summary>
        public PageType CurrentPageType { get; set; }

        /// <summary>
        /// Receives the messages and exceptions that dialogs, restarts and the start-up screen
        /// record instead of throwing.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics diagnostics;
        /// <summary>
        /// Read by ShowWelcomeToSolvarixScreen to find out whether a receiver manufacturer has been
        /// set.
        /// </summary>
        private readonly IGNSSDriverModel _gnssDriverModel;
        /// <summary>
        /// ShowToast delegates to this.
        /// </summary>
        private readonly IToastManager toastManager;
        /// <summary>
        /// The one progress dialog. ShowProgressDialog creates or reuses it, and HideCurrentDialog
        /// dismisses it and sets it back to null.
        /// </summary>
        private AlertDialog progressDialog;
        /// <summary>
        /// Snackbar shared by both ShowSnackBar overloads; each replaces or updates it, and the
        /// progress overload dismisses it for CurrentProgressType.None.
        /// </summary>
        private SnackBar progressSnackBar;
        /// <summary>
        /// Progress bar placed inside progressSnackBar; while it is non-null, later progress calls
        /// update it in place instead of building a new bar.
        /// </summary>
        private ProgressBar progressSnackBarProgress;
        /// <summary>
        /// Re-entry guard for ShowProgressDialog; a call made while one is still running returns
        /// without showing anything.
        /// </summary>
        private bool _isBusyProgressDialog;

        /// <summary>
        /// Links Out
        /// </summary>
        private readonly string HelpLinkOut = "https://help.vendor.example/SolvarixForAndroid/en/Content/SystemOverview.htm";
        /// <summary>
        /// Opened by ShowPage for PageType.getStarted.
        /// </summary>
        private readonly string GetStartedVideoLinkOut = "https://youtu.be/o61jLyME5Ww";
        /// <summary>
        /// Opened by ShowPage for PageType.buySolvarixLinkOut.
        /// </summary>
        private readonly string BuySolvarixLinkOut = "https://vendor.example/where-to-buy";

        #endregion //Fields

        /// <summary>
        /// Receives its dependencies from the container and does no UI work of its own.
        /// </summary>
        public NavigationManager_Android(IDiagnostics.IDiagnostics diagnostics, IGNSSDriverModel gnssDriverModel, IToastManager toastManager)
        {
            this.diagnostics = diagnostics;
            _gnssDriverModel = gnssDriverModel;
            this.toastManager = toastManager;
        }

        /// <summary>
        /// graphicId defaults to -1 when no existing graphic is meant. The page type is recorded
        /// right after the launch call, so it is set even before the activity has appeared.
        /// </summary>
        public void ShowCameraPage(bool measurePoint, int graphicId = -1)
        {
            CameraActivity.LaunchWithResult(SolvarixApplication.CurrentActivity, measurePoint, graphicId);
            CurrentPageType = PageType.Camera;
        }

        /// <summary>
        /// A null fileName is passed through to the sketch activity unchanged.
        /// </summary>
        public void ShowSketchPage(string fileName = null)
        {
            Draw_SkActivity.LaunchWithResult(SolvarixApplication.CurrentActivity, fileName);
            CurrentPageType = PageType.Sketch;
        }

        /// <summary>
        /// Opens the address in the device's browser.
        /// </summary>
        private static void OpenWebPage(Activity activity, string url)
        {
            // Without an activity or a URL there is nothing to start, so the call is ignored
            // quietly.
            if (activity == null || string.IsNullOrEmpty(url))
            {
                return;
            }
            // ActionView with a parsed URI lets the system choose the app that opens the address.
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(url));
            activity.StartActivity(intent);
        }

        /// <summary>
        /// The intent is built on the caller's thread with the activity current at that moment, but
        /// StartActivity is posted to the main thread. The boolean travels to the entry screen as
        /// the "StartProjectActivity" extra.
        /// </summary>
        public void ShowEntryPage(bool startProjectActivity)
		{
			var intent = new Intent(SolvarixApplication.CurrentActivity, typeof(EntryScreenActivity));
			intent.PutExtra("StartProjectActivity", startProjectActivity);
			MainThread.BeginInvokeOnMainThread(() => SolvarixApplication.CurrentActivity.StartActivity(intent));
		}

		public void ShowProjectSelectionPage()
		{
			// Opens the project selection activity in its launch-pad mode and does not change
			// CurrentPageType.
			MainThread.BeginInvokeOnMainThread(() => ProjectSelectionActivity.Launch(SolvarixApplication.CurrentActivity, PageType.LaunchPadProjectSelection));
		}

		public void ShowPointManagerPage()
		{
			// The string names the page that the container activity hosts; it must match a page
			// that container knows.
			XamarinFormsContainerActivity.Launch(SolvarixApplication.CurrentActivity, "PointManagerPage");
		}

		public void ShowButtonBarConfigurationPage()
		{
			XamarinFormsContainerActivity.Launch(SolvarixApplication.CurrentActivity, "ButtonBarConfigurationPage");
		}

		public void ShowGisRecordManagerPage(string gisDefinitionName, string gisDefinitionLabel)
		{
			// Bundles the table name and label into the input object that is handed to the hosted
			// GIS record manager page.
			var gisManagerInput = new GisManagerInput
			{
				TableName = gisDefinitionName,
				TableLabel = gisDefinitionLabel
            };
			XamarinFormsContainerActivity.Launch(SolvarixApplication.CurrentActivity, "GisRecordManagerPage", gisManagerInput);
		}
		
		public void ShowGisRecordSelectionPage(string relationshipElementRelationTo, string relationshipElementRelationIndexName, RelationshipType relationshipType, List<string> selectedItemList, string solvarixGuid, string sourceTableName)
		{
			// Carries everything the relationship picker needs: the target table, the index name,
			// the relationship kind, the GUIDs already selected, and the source record and table
			// the selection belongs to.
			var input = new GisRecordRelationshipSelectionInput
			{
				GisTable = relationshipElementRelationTo,
				RelationshipIndexName = relationshipElementRelationIndexName,
				RelationshipType = relationshipType,
				RelatedValueGuidList = selectedItemList,
				SourceGisId = solvarixGuid,
				SourceTableName = sourceTableName
            };
			XamarinFormsContainerActivity.Launch(SolvarixApplication.CurrentActivity, "GisRecordRelationshipSelectionPage", input);
		}

		public void ShowEditNodePage(int nodeId, int nodeType)
		{
			// Passes the node id and type straight through; no page type is recorded.
			NodeEditActivity.Launch(SolvarixApplication.CurrentActivity, nodeId, nodeType);
		}

		public void ShowGisDisplayPage(GisEntryStatus gisEntryStatus, int graphicId = -1, string tableName = null, string gisId = null, string sourceGisId = null)
		{
			// Defaults of -1 and null are forwarded as they are, so the GIS activity decides what
			// a missing graphic or id means.
			GisDisplayActivity.Launch(SolvarixApplication.CurrentActivity, gisEntryStatus, graphicId, tableName, gisId, sourceGisId);
		}
       

        public void ShowSplashPage(bool requestLogout, BrimetoEndpointType brimetoEndpointType)
        {
            // The current activity is finished before the splash activity is launched from it, so
            // the screen the user was on is not left behind the splash.
            MainThread.InvokeOnMainThreadAsync((() =>
            {
                var activity = SolvarixApplication.CurrentActivity;
                activity.Finish();
                SplashActivity.Launch(activity, requestLogout, brimetoEndpointType);
            }));
        }

        /// <summary>
        /// Routes a page type to its activity or link. Cases that return leave CurrentPageType as
        /// it was, and cases that break record the new type at the end.
        /// </summary>
        public void ShowPage(PageType pageType, Core.Utils.Mvvm.NotificationBase<SolvarixProjectModel> solvarixProjectViewModelBase, Action<object> callback = null, int caller = -1, string url = null)
        {
            // An `as` cast, so any other NotificationBase subtype arrives here as a null model.
            var model = solvarixProjectViewModelBase as SolvarixProjectViewModel;
            var activity = SolvarixApplication.CurrentActivity;

            switch (pageType)
            {
                #region Open Another Activity
                // Returns rather than breaks, so opening project details does not change
                // CurrentPageType.
                case PageType.ProjectDetails:
                    ProjectDetailActivity.Launch(activity, model);
                    return;
                case PageType.ProjectMap:

                    // Dereferences model.Id, so callers must pass a SolvarixProjectViewModel with an
                    // Id for this page type.
                    ProjectLoadingActivity.Launch(activity, model.Id.Value);
                    break;
                case PageType.ProjectExport:
                    ProjectExportActivity.Launch(activity, model);
                    break;
                // Despite the case name, this opens the in-app start-up flow rather than a browser
                // page.
                case PageType.LinkOutHelpPage:
                    ShowWelcomeToSolvarixScreen();
                    break;
                case PageType.openWebPage:
                    OpenWebPage(activity, HelpLinkOut);
                    break;
                case PageType.getStarted:
                    OpenWebPage(activity, GetStartedVideoLinkOut);
                    break;
                // Uses the url argument, so this case depends on the caller supplying one;
                // OpenWebPage ignores a null or empty value.
                case PageType.AcceptLegalAgreementLinkOut:
                    OpenWebPage(activity, url);
                    break;
                case PageType.buySolvarixLinkOut:
                    OpenWebPage(activity, BuySolvarixLinkOut);
                    break;
                case PageType.ProjectCreate:
                case PageType.projectImportPage:
                case PageType.wssImportPage:
                case PageType.gnssReceiverConfigPage:
                case PageType.OomAdmSetting:
                case PageType.LaunchPadSystem:
                case PageType.LaunchPadAbout:
                    // All of these screens are modes of the project selection activity, picked by
                    // the page type passed in.
                    ProjectSelectionActivity.Launch(activity, pageType);
                    break;
                // Camera and sketch have their own Show methods, which also set CurrentPageType,
                // so this path does nothing for them.
                case PageType.Camera:
                case PageType.Sketch:
                    return;
                // Any other page type does nothing and keeps the current page type.
                default:
                    return;
                #endregion //Open Another Activity
            }

            // Only reached through a break; for example PageType.ProjectExport launches the export
            // activity and is then recorded here.
            CurrentPageType = pageType;
        }

        /// <summary>
        /// Posted to the main thread; the message is the localized text, then ": ", then the day
        /// count. For example, 5 gives "…: 5".
        /// </summary>
        public void ShowTimeBombDialog(int numberOfDaysRemaining)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                var activity = SolvarixApplication.CurrentActivity;

                // Without an activity or its resources no strings can be loaded, so the reason is
                // logged and no dialog is shown.
                if (activity?.Resources == null)
                {
                    diagnostics.CommonDiagnostics("ShowMessageBoxHandler - context or resources null", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Normal);
                    return;
                }

                var builder = new AlertDialog.Builder(activity)
                    .SetTitle(activity.Resources.GetString(Resource.String.timebomb_title))
                    .SetMessage(activity.Resources.GetString(Resource.String.timebomb_message) + @": " + numberOfDaysRemaining)
                    .SetPositiveButton(activity.Resources.GetString(Resource.String.label_OK), (sender, args) => { });

                if (builder == null)
                {
                    diagnostics.CommonDiagnostics("ShowMessageBoxHandler - builder null", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Normal);
                    return;
                }

                // Show() returns the dialog, which is passed on to restyle its title divider.
                ConnectControlHelper.AlertDialogTitleDividerHelper(builder.Show());
            });
        }

        public void PopPage()
        {
            // Leaves the page by simulating a back press on whatever activity is current when the
            // posted action runs.
            MainThread.BeginInvokeOnMainThread(() =>SolvarixApplication.CurrentActivity.OnBackPressed());
        }
        
        public void HideCurrentDialog()
        {
            // Posted to the main thread, so the dialog is gone only after that action runs and not
            // when this method returns.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (progressDialog == null)
                {
                    return;
                }

                // Any exception from Dismiss is ignored, so the field is still cleared and a later
                // ShowProgressDialog builds a fresh dialog.
                progressDialog.Hide();
                try
                {
                    progressDialog.Dismiss();
                }
                catch
                {
                }
                progressDialog = null;
            });
        }

        /// <summary>
        /// Maps a DialogType to its localized text and handler on the main thread; types that match
        /// no case show nothing. The activity is read on the calling thread before the work is
        /// posted.
        /// </summary>
        public void ShowDialog(DialogType dialogType, Action<object> callback = null, double? progress = null, bool reuseDialog = false, SolvarixProjectModel solvarixProjectModel = null, bool disableBackButton = false)
        {
            var activity = SolvarixApplication.CurrentActivity;
            MainThread.BeginInvokeOnMainThread(() =>
            {
                switch (dialogType)
                {
                    #region Progress Dialog

                    // No progress is passed, so the dialog spins indeterminately; reuseDialog is
                    // false, so an open dialog is not reused.
                    case DialogType.LoadingAnimation:
                        ShowProgressDialog(activity.Resources.GetText(Resource.String.loading), default, false, disableBackButton);
                        break;
                    case DialogType.CloudServiceSettings:
                        ShowUserAdministrationDialog(activity, callback);
                        break;
                    case DialogType.UpdatingProjects:
                        // Every option keeps its default here: indeterminate, not reused, and back
                        // button enabled.
                        ShowProgressDialog(activity.Resources.GetText(Resource.String.label_updating_projects), default, default, default);
                        break;
                    case DialogType.GnssReceiver:
                        ShowProgressDialog(activity.Resources.GetText(Resource.String.label_Gnssreceiver), progress, reuseDialog, disableBackButton);
                        break;
                    case DialogType.OpenFile:
                        ShowProgressDialog(activity.Resources.GetText(Resource.String.label_OpenFileStatus), progress, reuseDialog, disableBackButton);
                        break;
                    case DialogType.Connecting:
                        ShowProgressDialog(activity.Resources.GetText(Resource.String.label_connecting), progress, reuseDialog, disableBackButton);
                        break;
                    case DialogType.DownloadingProject:
                        ShowProgressDialog(activity.Resources.GetText(Resource.String.label_download_project_status), progress, default, default);
                        break;
                    // Both pending project creation and saving show the same saving label.
                    case DialogType.ProjectCreationPending:
                    case DialogType.SavingAnimation:
                        ShowProgressDialog(activity.Resources.GetString(Resource.String.label_saving_project), progress, default, default);
                        break;
                    case DialogType.SystemInfoPage:
                        // The callback receives true when the first button, new project, is
                        // chosen.
                        ShowTwoButtonChoiceDialog(activity.Resources.GetString(Resource.String.heading_no_system_settings), activity.Resources.GetString(Resource.String.error_no_system_settings), callback);
                        break;
                    case DialogType.SystemDiagnosticsDialog:
                        ShowProgressDialog(activity.Resources.GetString(Resource.String.label_set_gnss_receiver), progress, reuseDialog, disableBackButton);
                        break;
                    case DialogType.ExportingProject:
                        ShowProgressDialog(activity.Resources.GetString(Resource.String.label_export_project_status_generic), progress, reuseDialog, disableBackButton);
                        break;
                    case DialogType.UpdateSaveLicense:
                        ShowProgressDialog(activity.Resources.GetText(Resource.String.label_update_save_license), progress, reuseDialog, disableBackButton);
                        break;
                    case DialogType.DeleteLicense:
                        ShowProgressDialog(activity.Resources.GetText(Resource.String.label_delete_legacy_license), progress, reuseDialog, disableBackButton);
                    break;
                    case DialogType.LoggingOut:
                        ShowProgressDialog(activity.Resources.GetText(Resource.String.SignOut), progress, reuseDialog, disableBackButton);
                        break;
                    case DialogType.RepairProjectAnimation:
                        ShowProgressDialog(activity.Resources.GetText(Resource.String.projectRepairingTitle), progress, reuseDialog, disableBackButton);
                        break;
                    case DialogType.DownloadingTemplatesPending:
                        ShowProgressDialog(activity.Resources.GetText(Resource.String.TC_DownloadingTemplates), progress, reuseDialog, disableBackButton);
                        break;
                    case DialogType.DownloadingUserCoordinatesPending:
                        ShowProgressDialog(activity.Resources.GetText(Resource.String.TC_DownloadingUserCoordSystems), progress, reuseDialog, disableBackButton);
                        break;
                    #endregion //Progress Dialogs

                    case DialogType.ProjectDelete:
                        // The project model decides which delete choices are offered; a null model
                        // gives an empty list.
                        ShowProjectDeleteDialog(activity, solvarixProjectModel, callback);
                        break;
                    case DialogType.ProjectUploadSelection:
                        ShowProjectUploadSelectionDialog(activity.Resources.GetString(Resource.String.label_cloud_upload), callback);
                        break;
                    case DialogType.GnssPhotoRequiresUnitRunning:
                        // A plain OK alert, titled with the GNSS receiver label.
                        ShowAlert(activity.Resources.GetString(Resource.String.label_Gnssreceiver), activity.Resources.GetString(Resource.String.GnssPhotoRequiresUnitRunning));
                        break;
                }
            });
        }

        public void ShowAlert(string title, string message)
        {
            // The chain of null-conditional calls ends in Show(), so builder holds the dialog that
            // is shown, which then gets its title divider adjusted.
            MainThread.InvokeOnMainThreadAsync((() =>
            {
                var builder = new AlertDialog.Builder(SolvarixApplication.CurrentActivity)
                     .SetTitle(title)?
                     .SetMessage(message)?
                     .SetPositiveButton(Resource.String.label_OK, (sender, args) => { })?
                     .Show();
                ConnectControlHelper.AlertDialogTitleDividerHelper(builder);
            }));
        }

        public void ShowSelectionDialog<T>(DialogType dialogType, List<T> optionsList, Action<T> callback, string title = "", string subTitle = "")
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                #region Dialog Types

                // Every selection is a single choice from the list; other dialog types show
                // nothing and the callback is never invoked.
                switch (dialogType)
                {
                    case DialogType.ProjectDownload:
                    case DialogType.ProjectUploadSelection:
                    case DialogType.TemplateSelection:
                    case DialogType.UserCrsSelection:
                    case DialogType.GisRelationshipTableSelection:
                        // subTitle is passed first and title second; the callback gets the chosen
                        // element of optionsList.
                        var settingsSelectDialog = new SelectDialogSingle<T>(subTitle, title, optionsList, callback);
                        settingsSelectDialog.Show(SolvarixApplication.CurrentActivity.SupportFragmentManager, "CodeTable");
                        break;
                }


                #endregion

            });
        }
        /// <summary>
        /// Show licence info dialog
        /// </summary>
        public void ShowLicenseInfoDialog(List<string> elements, Action callback = null)
		{
			// The fragment transaction and the dialog are created on the calling thread, and only
			// the commit is posted to the main thread. CommitAllowingStateLoss lets the commit go
			// ahead even after the activity has saved its state.
			FragmentTransaction fragmentTransaction = SolvarixApplication.CurrentActivity.SupportFragmentManager.BeginTransaction();
			// Without a callback the dialog is built with the elements alone.
			var licenseInfoDialog = callback != null ? new LicenseInfoDialog(callback, elements) : new LicenseInfoDialog(elements);
			MainThread.BeginInvokeOnMainThread(() =>
			{
				fragmentTransaction.Add(licenseInfoDialog, "NewJobDialog").CommitAllowingStateLoss();
			});
		}

        public void ShowChoiceAlert(string title, string message, List<string> buttonLabelList, Action<int> callback, string resourceIcon = null)
        {
            // Only constructs the ChoiceAlert on the main thread; no reference to it is kept here.
            MainThread.BeginInvokeOnMainThread(() => new ChoiceAlert(title, message, resourceIcon, buttonLabelList, callback));
        }

        public void LinkOutNavigateTo(double latitude, double longitude)
        {
            // Invariant culture keeps a dot as the decimal separator. For example, 48.5 and 11.25
            // become "48.5,11.25" in every locale, whereas a comma locale would otherwise break
            // the coordinate pair.
            var latitudeString = latitude.ToString(CultureInfo.InvariantCulture);
            var longitudeString = longitude.ToString(CultureInfo.InvariantCulture);
            // Passes the destination as a directions URL to whichever app handles ActionView; the
            // route's starting point is left to that app.
            var uri = Android.Net.Uri.Parse("https://www.google.com/maps/dir/?api=1&destination=" + latitudeString + "," + longitudeString);
            var intent = new Intent(Intent.ActionView, uri);
            SolvarixApplication.CurrentActivity.StartActivity(intent);
        }

        public void ShowTglDialog(Action<bool> action, List<string> missingFiles)
        {
            // Unlike most methods here this is not posted to the main thread; the transaction is
            // committed by Show on the caller's thread.
            FragmentTransaction fragmentTransaction = SolvarixApplication.CurrentActivity.SupportFragmentManager.BeginTransaction();
            // The callback gets the dialog's boolean result, and missingFiles is passed in for the
            // dialog to present.
            var crsChooser = new CoordinateSystemTglDialog(action, missingFiles);
            crsChooser.Show(fragmentTransaction, "CRS_Chooser");
        }

        public void ShowSendDiagnostics(Action<int, ChoiceAlertID, object> callback, DiagnosticsType diagnosticsType)
        {
            // Adds the fragment and commits with CommitAllowingStateLoss, so a call made after the
            // activity saved its state does not throw.
            FragmentTransaction fragmentTransaction = SolvarixApplication.CurrentActivity.SupportFragmentManager.BeginTransaction();
            SendDiagnosticsDialog sendDiagnosticsDialog = new SendDiagnosticsDialog(callback, diagnosticsType);
            fragmentTransaction.Add(sendDiagnosticsDialog, "SendDiagnosticsDialog");
            fragmentTransaction.CommitAllowingStateLoss();
        }

        public void ShowColorPicker(System.Drawing.Color layerColor, Action<System.Drawing.Color> callback)
        {
            FragmentTransaction fragmentTransaction = SolvarixApplication.CurrentActivity.SupportFragmentManager.BeginTransaction();
            // Starts the picker on the current layer colour; the chosen colour goes back through
            // the callback.
            ColorPickerDialog f = new ColorPickerDialog(layerColor, callback);
            f.Show(fragmentTransaction, "Color picker");
        }

        public void ShowMySolvarixManager(Action callback)
		{
            var fragmentManager = SolvarixApplication.CurrentActivity.SupportFragmentManager;
			// Shows a RootStorageWarningDialog that calls back through callback, using the
			// activity's fragment manager directly.
			var fragment = new RootStorageWarningDialog(callback);
			fragment.Show(fragmentManager, "my_solvarix_manager");
		}

        public void ShowSnackBar(string content, string actionTitle = null, Action action = null, int? anchorResource = default)
        {
            // The value is passed to Snackbar.Make as the duration: -2 is indefinite and 0 is the
            // long length. So bars with an action stay until dismissed, while bars without one
            // time out.
            var actionTitleColor = -2;
            if (string.IsNullOrEmpty(actionTitle))
            {
                actionTitleColor = 0;
            }

            FragmentActivity activity = SolvarixApplication.CurrentActivity;
            View anchorView;
            // An anchor resource is looked up in the current activity; without one the bar
            // attaches to the window's content view.
            if (anchorResource != null)
            {
                anchorView = activity.FindViewById(anchorResource.Value);
            }
            else
            {
                anchorView = activity.Window.DecorView.FindViewById(Android.Resource.Id.Content);
            }

            MainThread.BeginInvokeOnMainThread(() =>
            {
                // remove existing bar
                if (progressSnackBar != null)
                {
                    progressSnackBar.Dismiss();
                }
                progressSnackBarProgress = null;

                
                progressSnackBar = SnackBar.Make(anchorView, content, actionTitleColor);
                if (!string.IsNullOrEmpty(actionTitle))
                {
                    // A local copy lets the click handler dismiss the exact bar it belongs to,
                    // even if the field has been replaced by then.
                    var snackBar = progressSnackBar;
                    snackBar.SetAction(actionTitle, view =>
                    {
                        action?.Invoke();
                        snackBar.Dismiss();
                    });
                }
                progressSnackBar.Show();
                
            });
        }

        /// <summary>
        /// Shows, updates or clears the progress snackbar on the main thread. The default progress
        /// of -1 still counts as non-null, so a bar is added even though no percentage is shown.
        /// </summary>
        public void ShowSnackBar(CurrentProgressType currentProgressType, int? progress = -1)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // None clears everything, so the next progress call starts a fresh bar.
                if (currentProgressType == CurrentProgressType.None)
                {
                    if (progressSnackBar != null)
                    {
                        progressSnackBar.Dismiss();
                    }

                    progressSnackBar = null;
                    progressSnackBarProgress = null;
                    return;
                }

                var text = string.Empty;
                Activity activity = SolvarixApplication.CurrentActivity;

                // Progress types without a case keep an empty label.
                switch (currentProgressType)
                {
                    case CurrentProgressType.CloudDownload:
                        text = SolvarixApplication.CurrentActivity.Resources.GetString(Resource.String.label_cloud_download);
                        break;
                    case CurrentProgressType.CloudUpload:
                        text = SolvarixApplication.CurrentActivity.Resources.GetString(Resource.String.label_cloud_upload);
                        break;
                    case CurrentProgressType.CloudSnapshot:
                        text = SolvarixApplication.CurrentActivity.Resources.GetString(Resource.String.label_cloud_snapshot);
                        break;
                    case CurrentProgressType.ApplyChanges:
                        text = SolvarixApplication.CurrentActivity.Resources.GetString(Resource.String.label_cloud_overwrite);
                        break;
                    case CurrentProgressType.SyncDeletedProject:
                        text = SolvarixApplication.CurrentActivity.Resources.GetString(Resource.String.deleted_project);
                        break;
                    case CurrentProgressType.MovePenAnnotationPoint:
                        text = SolvarixApplication.CurrentActivity.Resources.GetString(Resource.String.label_move_penannotation);
                        break;
                }

                // A percentage is appended only above zero. For example, 42 gives "label (42%)",
                // while 0 and -1 give the label alone.
                if (progress != null && progress.Value > 0)
                {
                    text += string.Format(" ({0}%)", progress.Value);
                }

                // Updates in place only while both the bar and its progress view exist and a value
                // was given; otherwise a new bar is built below.
                if (progressSnackBar != null && progressSnackBarProgress != null && progress != null)
                {
                    progressSnackBar.SetText(text);
                    progressSnackBarProgress.Progress = progress.Value;
                    return;
                }

                // The new bar is anchored to the window's content view; the earlier bar is not
                // dismissed on this path.
                var anchor = activity.Window.DecorView.FindViewById(Android.Resource.Id.Content);
                progressSnackBarProgress = null;
                // -2 is the indefinite duration, so the bar stays until None is reported or
                // another bar replaces it.
                progressSnackBar = SnackBar.Make(anchor, text, -2);
                if (progress != null)
                {
                    // The progress view is placed at index 0 of the layout that holds the
                    // snackbar's text view, which puts it before the text; its range is 0 to 100.
                    var viewGroup = (ViewGroup)progressSnackBar.View.FindViewById(Resource.Id.snackbar_text).Parent;
                    progressSnackBarProgress = new ProgressBar(activity);
                    progressSnackBarProgress.Max = 100;
                    progressSnackBarProgress.Indeterminate = false;
                    progressSnackBarProgress.Progress = progress.Value;
                    viewGroup.AddView(progressSnackBarProgress,0);
                }
                progressSnackBar.Show();
            });
        }
	
		/// <summary>
		/// Show toast
		/// </summary>
		public void ShowToast(string message, ToastType toastType)
		{
			// Every toast uses the short length, whatever the type.
			toastManager.ShowToastShort(message, toastType);
		}

        #region Helper Methods
        /// <summary>
        /// Asks which copies of the project go: the device's, the cloud's or both, as far as the
        /// project has them; once the choice is confirmed the callback gets it, otherwise None.
        /// </summary>
        private void ShowProjectDeleteDialog(Activity activity, SolvarixProjectModel project, Action<object> callback)
        {
            // Each entry pairs the label shown with the delete kind it stands for, so a tapped row
            // index maps straight back to its kind. A project with both copies lists Device,
            // Cloud, Device-and-Cloud, and tapping row 2 yields DeleteLocalAndCloud.
            var choices = new List<(int Text, DeleteProjectType Type)>();
            if (project?.SolvarixProjectLocalModel != null)
                choices.Add((Resource.String.dp_Device, DeleteProjectType.DeleteLocal));
            if (project?.SolvarixProjectCloudModel != null)
                choices.Add((Resource.String.dp_Cloud, DeleteProjectType.DeleteCloud));
            if (project?.SolvarixProjectLocalModel != null && project.SolvarixProjectCloudModel != null)
                choices.Add((Resource.String.dp_DeviceAndCloud, DeleteProjectType.DeleteLocalAndCloud));

            // Picking a row opens a second confirmation dialog. Cancel on either dialog reports
            // DeleteProjectType.None; tapping outside reports nothing.
            new AlertDialog.Builder(activity)
                .SetTitle(activity.GetString(Resource.String.dp_Header))
                .SetItems(choices.ConvertAll(c => activity.GetString(c.Text)).ToArray(), (sender, args) =>
                    new AlertDialog.Builder(activity)
                        .SetTitle(activity.GetString(Resource.String.dp_Header))
                        .SetMessage(activity.GetString(Resource.String.dp_Sure))
                        .SetPositiveButton(Resource.String.label_OK, (s, a) => callback?.Invoke(choices[args.Which].Type))
                        .SetNegativeButton(Resource.String.string_cancel, (s, a) => callback?.Invoke(DeleteProjectType.None))
                        .Show())
                .SetNegativeButton(Resource.String.string_cancel, (sender, args) => callback?.Invoke(DeleteProjectType.None))
                .Show();
        }

        /// <summary>
        /// Offers the cloud service's upload options; the one picked goes to the callback.
        /// </summary>
        private async void ShowProjectUploadSelectionDialog(string title, Action<object> callback)
        {
            // async void, so the caller of ShowDialog does not wait for the options to load, and
            // any exception from the lookup is not returned to it.
            var options = await DependencyManager.Get<IRepositoryManager>().GetUploadOptionModelList();
            // A null result is turned into an empty list, so the selection dialog still opens with
            // no options.
            ShowSelectionDialog(DialogType.ProjectUploadSelection, options ?? new List<UploadOptionModel>(), o => callback?.Invoke(o), title);
        }

        private void ShowUserAdministrationDialog(FragmentActivity activity, Action<object> callback)
        {
            // Shows the dialog through a new transaction on the given activity's fragment manager;
            // the callback goes to the dialog.
            FragmentTransaction fragmentTransaction = activity.SupportFragmentManager.BeginTransaction();
            var newJobDialog = new UserAdministrationDialog(callback);
            newJobDialog.Show(fragmentTransaction, "UserAdministrationDialog");
        }

        /// <summary>
        /// Show dialog.
        /// </summary>
        private void ShowTwoButtonChoiceDialog(string titleToDisplay, string textToDisplay, Action<object> callback)
        {
            // The two buttons are always new project and import project, whatever title and text
            // are passed.
            var activity = SolvarixApplication.CurrentActivity;

            List<string> buttonLabelList = new List<string> { activity.Resources.GetString(Resource.String.project_overview_new_project), activity.Resources.GetString(Resource.String.import_project) };

            //Create New project or import old project
            var newPointNameAlert = new ChoiceDialog(titleToDisplay, textToDisplay, buttonLabelList, (choice, id, _) => { callback(choice == 0); }, ChoiceAlertID.Default, null);
            // The choice is reduced to a boolean: index 0, new project, gives true, and any other
            // gives false.
            FragmentTransaction fragmentTransaction = activity.SupportFragmentManager.BeginTransaction();
            newPointNameAlert.Show(fragmentTransaction, "ChoiceDialog");
        }

        /// <summary>
        /// Displays a message to the user that work is in progress.
        /// </summary>
        private void ShowProgressDialog(string message, double? progress = null, bool reuseDialog = false, bool disableBackButton = false)
        {
            // Returns quietly if a previous call has not finished yet.
            if (_isBusyProgressDialog)
            {
                return;
            }
            _isBusyProgressDialog = true;

            try
            {
                // Without reuse, HideCurrentDialog is asked to take down the existing dialog; that
                // work is posted to the main thread.
                if (progressDialog != null)
                {
                    if (reuseDialog == false)
                    {
                        HideCurrentDialog();
                    }
                }

                // A dialog that already exists is reused; otherwise a new one is built and
                // configured once.
                var dialog = progressDialog as ProgressDialog;
                if (dialog == null)
                {
                    dialog = new ProgressDialog(SolvarixApplication.CurrentActivity);
                    // Passing null for both formats hides the number and percentage labels,
                    // leaving only the bar and the message.
                    dialog.SetProgressNumberFormat(null);
                    dialog.SetIndeterminateDrawable(AndroidX.Core.Content.ContextCompat.GetDrawable(SolvarixApplication.CurrentActivity, Resource.Drawable.custom_progress_drawable));
                    dialog.SetProgressStyle(ProgressDialogStyle.Horizontal);
                    dialog.SetProgressPercentFormat(null);
                    dialog.SetCanceledOnTouchOutside(false);

                    // Cancelling through back or an outside touch turns into a back press on the
                    // activity that is current at that moment.
                    dialog.CancelEvent += (o, e) =>
                    {
                        ((Activity)SolvarixApplication.CurrentActivity).OnBackPressed();
                    };
                    progressDialog = dialog;
                }

                dialog.SetMessage(message);
                // These settings are applied on every call, so the same dialog can switch between
                // blocking and cancellable.
                dialog.SetCancelable(!disableBackButton);
                dialog.SetCanceledOnTouchOutside(!disableBackButton);

                #region Set Progress
                if (progress != null)
                {
                    dialog.Indeterminate = false;
                    // The cast truncates, so 57.9 shows as 57 on the bar's default scale.
                    dialog.Progress = (int)progress.Value;
                }
                else
                {
                    dialog.Indeterminate = true;
                }
                #endregion



                try
                {
                    // Nothing is shown while the current activity is finishing; the dialog object
                    // stays in the field. Exceptions from Show are logged, not thrown.
                    if (!((Activity)SolvarixApplication.CurrentActivity).IsFinishing)
                    {
                        dialog.Show();
                    }
                }
                catch (Exception ex)
                {
                    diagnostics.CommonDiagnostics(ex, "", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Normal);
                }
            }
            finally
            {
                // Cleared in finally so an exception in the setup cannot leave the guard stuck and
                // block every later progress dialog.
                _isBusyProgressDialog = false;
            }
            
        }

        /// <summary>
        /// Kills and Starts the app again
        /// </summary>
        public void TriggerAppRestart()
        {
            // The application context is used so the restart does not depend on the current
            // activity staying alive.
            var context = SolvarixApplication.CurrentActivity.ApplicationContext;

            if (context == null)
            {
                return;
            }

            try
            {
                // Builds a restart-task intent for the package's launch activity, which clears the
                // current task before that activity starts again.
                var restartIntent = Intent.MakeRestartActivityTask(context.PackageManager.GetLaunchIntentForPackage(context.PackageName).Component);
                context.StartActivity(restartIntent);

                // The process exits with status 0 right after the launch is requested; if anything
                // above throws, the error is logged and the app keeps running.
                Java.Lang.Runtime.GetRuntime().Exit(0);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Normal);
            }
        }

        public void Dispose()
        {
            // Only the snackbar's progress view is released here; the snackbar and progress dialog
            // are left as they are.
            if (progressSnackBarProgress == null)
                return;

            progressSnackBarProgress.Dispose();
        }

        private void ShowWelcomeToSolvarixScreen()
        {
            if (SolvarixApplication.CurrentActivity == null)
            {
                return;
            }

            // Asks the application object whether VeKos NRW mode is active.
            var veKosMode = Model.Instance.ApplicationManager.iSolvarix.IsInVeKosNrw();

            #region Start of App
            // A manufacturer other than none counts as a configured receiver.
            bool isSupportedGnssReceiver = _gnssDriverModel.gps7_manu != Core.Model.TypesAndEnums.gpsmanufacturer.none;

            // The wizard is shown when start-up is set to show it, or when neither VeKos mode nor
            // a receiver is present. For example, with wizardOnStartup false, VeKos off and no
            // receiver, the wizard opens; with a receiver set, NewJobDialog opens instead.
            if (Model.Instance.ApplicationManager.wizardOnStartup || !(veKosMode || isSupportedGnssReceiver))
            {
                diagnostics.CommonDiagnostics("SolvarixActivity", "StartWizard", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.Normal);
                var wizardFragmentTransaction = SolvarixApplication.CurrentActivity.SupportFragmentManager.BeginTransaction();
                var wizardProjectSetup = new WizardProjectSetup();
                wizardProjectSetup.Show(wizardFragmentTransaction, "WizardProjectSetup");
            }
            else
            {
                FragmentTransaction fragmentTransaction = SolvarixApplication.CurrentActivity.SupportFragmentManager.BeginTransaction();
                var newJobDialog = new NewJobDialog();
                newJobDialog.Show(fragmentTransaction, "NewJobDialog");
            }
            #endregion
        }
        #endregion
    }
}
