/*
 * Runs the launch-pad screen: a drawer menu, a toolbar with search and subscribe items, and one
 * content fragment chosen by a page type. Launch either switches pages on a running instance
 * through LoadPage or starts a new instance with the page type as an int extra, which OnCreate
 * reads back. After each resume the activity first looks in the diagnostics log for projects that
 * need repair and opens a repair dialog for each one. It then checks for a crash in the last
 * session and offers to send diagnostics only when no repair dialog was opened. Logout requests
 * from the drawer menu or the system page go through CloudSyncLogoutAsync, which hooks the
 * repository manager's LoggingOut event once to sign out and return to the splash page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.DrawerLayout.Widget;
using Com.Tooltip;
using Microsoft.AppCenter.Crashes;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.Droid.Views;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage.Results;
using Brimeto.Solvarix.Application.ViewModels.SystemPage.Results;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage.FileLogging;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Essentials;
using Xamarin.Forms;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace Brimeto.Solvarix.Application.Droid.Activities
{
    [Activity(Theme = "@style/ThemeMaterial", ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.KeyboardHidden, HardwareAccelerated = true)]
    public partial class ProjectSelectionActivity : SolvarixAppCompatActivity
    {
        #region Constants

        /// <summary>
        /// Key of the Intent extra that holds the page type as an int; Launch writes it and
        /// OnCreate reads it.
        /// </summary>
        private static readonly string PageTypeKey = "PAGE_TYPE";

        #endregion

        #region Properties

        /// <summary>
        /// The repair flow sets this to Repairing and then Repaired; nothing here resets it, so
        /// once it is Repaired, every later OnResume logs a finished entry.
        /// </summary>
        public ProjectFileStatus ProjectRepairStatus { private get; set; }

        #endregion

        #region Control Variables

        private readonly IRepositoryManager _repositoryManager;
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly IFolderProvider.IFolderProvider _folderProvider;
        private readonly INavigationManager _navigationManager;
        private readonly INotificationManager _notificationManager;
        private readonly IAuthenticationHandler _authenticationHandler;
        private readonly IBrimetoLicensingV2 _brimetoLicensingV2;
        private readonly IServiceUrlProvider _serviceUrlProvider;
        /// <summary>
        /// Limits the crash prompt to one showing per activity instance; it is saved to and
        /// restored from the bundle under its own name so it survives recreation.
        /// </summary>
        private bool _sendDiagnosticsShown;
        /// <summary>
        /// Starts at PageType's default value; LoadPage ignores any request equal to the page
        /// stored here.
        /// </summary>
        private PageType _loadedPage;
        /// <summary>
        /// Endpoint type that CloudSyncLogoutAsync keeps for OnRepositoryManagerLoggingOut, because
        /// the event handler's signature cannot carry it.
        /// </summary>
        private BrimetoEndpointType _logoutEndpointType;

        /// <summary>
        /// The three view fields are filled by Cheeseknife.Inject in OnCreate and stay null until
        /// that call.
        /// </summary>
        [InjectView(Resource.Id.menu)]
        private DrawerLayout _drawerLayout;

        [InjectView(Resource.Id.toolbar)]
        private AndroidX.AppCompat.Widget.Toolbar _toolbar;

        [InjectView(Resource.Id.menu_pane)]
        private ProjectSelectionMenu _projectSelectionMenu;

        /// <summary>
        /// Set on the first CheckProjectsToRepairAsync call, so the repair check runs once per
        /// instance even though OnPostResume runs on every resume.
        /// </summary>
        private bool _checkProjectsToRepairStarted;
        /// <summary>
        /// True for 2000 ms after the first back press on the project list; a second press inside
        /// that window sends the task to the back.
        /// </summary>
        private bool _isDoubleBackExit;
        /// <summary>
        /// Works as a foreground flag: OnResume sets it to true and OnSaveInstanceState sets it to
        /// false. LoadRepairDataResult posts a notification only while it is false.
        /// </summary>
        private bool _summaryDialogShown;
        /// <summary>
        /// Id of the repair notification that was posted last; OnResume and LoadRepairDataResult
        /// remove it whenever it has a value.
        /// </summary>
        private int? _sendDiagnosticsNotificationId;
        private Fragment _currentFragment;
        private IMenuItem _searchViewMenuItem;
        private IMenuItem _buySolvarixMenuItem;
        /// <summary>
        /// Latest flavor reported by the project list fragment; OnCreateOptionsMenu reads it to
        /// show or hide the subscribe item.
        /// </summary>
        private LicensingFlavor _currentFlavor;

        #endregion

        #region Public methods

        /// <summary>
        /// When called from this activity itself, only the page changes and the current Intent is
        /// returned. Any other caller gets a new instance carrying the page type extra, and that
        /// caller is finished.
        /// </summary>
        public static Intent Launch(Activity activity, PageType pageType = PageType.LaunchPadProjectSelection)
        {
            if (activity is ProjectSelectionActivity currentActivity)
            {
                currentActivity.LoadPage(pageType);
                return currentActivity.Intent;
            }

            // Coming from the splash or entry screen, ModelSerialiser.Load runs on the application
            // manager's iSolvarix and crsOnStartup is cleared before the switch.
            if (activity is SplashActivity || activity is EntryScreenActivity)
            {
                ModelSerialiser.Load(Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix);
                Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.crsOnStartup = false;
            }

            var intent = new Intent(activity, typeof(ProjectSelectionActivity));
            var extras = new Bundle();

            extras.PutInt(PageTypeKey, (int)pageType);
            intent.PutExtras(extras);

            activity.StartActivity(intent);
            // The caller is finished, so pressing back from here does not return to it.
            activity.Finish();

            return intent;
        }

        #endregion

        /// <summary>
        /// Every service is resolved from DependencyManager at construction, before OnCreate, and
        /// the handlers below share these fields.
        /// </summary>
        public ProjectSelectionActivity()
        {
            _intaface = DependencyManager.Get<ISolvarix>();
            _brimetoLicensingV2 = DependencyManager.Get<IBrimetoLicensingV2>();
            _repositoryManager = DependencyManager.Get<IRepositoryManager>();
            _authenticationHandler = DependencyManager.Get<IAuthenticationHandler>();
            _navigationManager = DependencyManager.Get<INavigationManager>();
            _serviceUrlProvider = DependencyManager.Get<IServiceUrlProvider>();
            _notificationManager = DependencyManager.Get<INotificationManager>();
            _folderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        }

        #region Overriden methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout must be set before Cheeseknife.Inject, which looks up the [InjectView]
            // fields in it. ConfigureActionBar and LoadPage then depend on _toolbar and
            // _drawerLayout.
            SetContentView(Resource.Layout.ProjectSelectionActivity);
            Cheeseknife.Inject(this);

            ConfigureActionBar();

            // If the extra is missing, 0 is converted to PageType.
            var page = (PageType)Enum.ToObject(typeof(PageType), Intent.GetIntExtra(PageTypeKey, 0));
            LoadPage(page);

            _projectSelectionMenu.CloseDrawerRequested += ProjectSelectionMenu_CloseDrawerRequested;

            // Drawer menu results arrive by message name; only results with RequiresLogout lead to
            // any action.
            MessagingCenter.Subscribe<ProjectSelectionMenu, ProjectSelectionMenuResult>(this, "ProjectSelectionMenuResult", OnProjectSelectionMenuResult);
        }

        private void ConfigureActionBar()
        {
            SetSupportActionBar(_toolbar);
            if (SupportActionBar != null)
            {
                // The home button shows the menu icon and, through OnOptionsItemSelected, toggles
                // the drawer instead of navigating up.
                SupportActionBar.SetDisplayHomeAsUpEnabled(true);
                SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_menu);
                SupportActionBar.Title = string.Empty;
            }
        }

        /// <summary>
        /// The search item is visible only on the project list, and the subscribe item only when
        /// the flavor is NotSubscribed. If either item or the search action view is missing, the
        /// method returns false and the menu is not shown.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.solvarix3_main, menu);

            _searchViewMenuItem = menu.FindItem(Resource.Id.action_search);
            _buySolvarixMenuItem = menu.FindItem(Resource.Id.select_subscription_button);

            if (_searchViewMenuItem != null && _buySolvarixMenuItem != null)
            {
                _searchViewMenuItem.SetVisible(_loadedPage == PageType.LaunchPadProjectSelection);

                var searchView = (AndroidX.AppCompat.Widget.SearchView)_searchViewMenuItem.ActionView;

                if (searchView != null)
                {
                    // Every text change forwards the query to the project list fragment; on other
                    // pages HandleSearchText does nothing.
                    searchView.QueryTextChange += (s, e) =>
                    {
                        HandleSearchText(e.NewText);
                    };

                    _buySolvarixMenuItem.SetVisible(_currentFlavor == LicensingFlavor.NotSubscribed);

                    return base.OnCreateOptionsMenu(menu);
                }
            }
            return false;
        }

        private void HandleSearchText(string filter)
        {
            if (_currentFragment is SolvarixProjectSelectionFragment solvarixProjectSelectionFragment)
            {
                solvarixProjectSelectionFragment.HandleSearchText(filter);
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;

            // The home button toggles the drawer and the subscribe item shows a tooltip; the base
            // call runs for every item, including these two.
            if (id == Android.Resource.Id.Home)
            {
                ToggleDrawer();
            }
            else if (id == Resource.Id.select_subscription_button)
            {
                ShowBuySolvarixMarketingMessage();
            }

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Declared async void because MessagingCenter cannot await the callback. The logout uses
        /// the deployment environment type from the service URL provider as the endpoint type.
        /// </summary>
        private async void OnProjectSelectionMenuResult(ProjectSelectionMenu sender, ProjectSelectionMenuResult result)
        {
            if (result.RequiresLogout)
            {
                await CloudSyncLogoutAsync(_serviceUrlProvider.BrimetoServicesDeploymentEnvironmentType);
            }
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            // Clearing this flag tells the repair flow that the activity has left the foreground;
            // only the diagnostics flag is written to the bundle.
            _summaryDialogShown = false;
            outState.PutBoolean("_sendDiagnosticsShown", _sendDiagnosticsShown);
        }

        protected override void OnRestoreInstanceState(Bundle savedInstanceState)
        {
            base.OnRestoreInstanceState(savedInstanceState);
            _sendDiagnosticsShown = savedInstanceState.GetBoolean("_sendDiagnosticsShown", false);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Results other than OK are dropped before the base call is reached.
            if (resultCode != Result.Ok)
            {
                return;
            }

            switch (requestCode)
            {
                case 154:
                    // For request code 154 the project list is loaded and the result is passed to
                    // _currentFragment. That is the fragment LoadPage just created, or the
                    // existing list fragment when the list was already showing.
                    LoadPage(PageType.LaunchPadProjectSelection);
                    _currentFragment.OnActivityResult(requestCode, (int)resultCode, data);
                    break;
                default:
                    break;
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Keep track of the current activity
            SolvarixApplication.CurrentActivity = this;

            // Marks the activity as foreground, so a repair that finishes from now on posts no
            // notification.
            _summaryDialogShown = true;

            // Listen to login failure in case Forms app initiates a sync operation
            _repositoryManager.LoginOnSyncFailed += SyncOperation_LoginOnSyncFailed;

            // Subscribe to changes in MessageBox events
            _intaface.MessageBoxEvent += MessageBoxHandler;

            // A leftover repair notification is cleared when the user returns, and a running
            // status is logged with its id.
            if (_sendDiagnosticsNotificationId.HasValue)
            {
                _notificationManager.RemoveNotification(_sendDiagnosticsNotificationId.Value, 0);

                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    { "Action", "OnResume" },
                    { "Status", "running" },
                    { "NotificationId", $"{_sendDiagnosticsNotificationId}" }
                });
            }

            if (ProjectRepairStatus == ProjectFileStatus.Repaired)
            {
                _diagnostics.SaveProjectDiagnostics(new Dictionary<string, string>
                {
                    { "Action", "OnResume" },
                    { "Status", "finished" }
                });
            }
        }

        protected override async void OnPostResume()
        {
            base.OnPostResume();

            // Repair runs first; the crash check gets false when a repair dialog was opened and
            // then suppresses its send prompt.
            bool repairNeeded = await CheckProjectsToRepairAsync();

            await CheckCrashReportAsync(!repairNeeded);

            // Create files in the shared location
            CreateMediaFiles();
        }

        /// <summary>
        /// Adds five folders to the media gallery, and only ApplicationData is passed true. The
        /// first exception skips the remaining folders; it is logged and not rethrown.
        /// </summary>
        private void CreateMediaFiles()
        {
            try
            {
                _folderProvider.AddFolderToMediaGallery(_folderProvider.MySolvarixDir, false);
                _folderProvider.AddFolderToMediaGallery(_folderProvider.ApplicationData, true);
                _folderProvider.AddFolderToMediaGallery(_folderProvider.LogFileDir, false);
                _folderProvider.AddFolderToMediaGallery(_folderProvider.ExportPath, false);
                _folderProvider.AddFolderToMediaGallery(_folderProvider.SolvarixWMS, false);
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "[" + GetType().Name + "] error adding files to media gallery");
            }
        }

        public override void OnBackPressed()
        {
            // On the project list, back first closes an open drawer and otherwise needs a double
            // press to leave; on every other page it returns to the project list.
            if (_loadedPage == PageType.LaunchPadProjectSelection)
            {
                if (_drawerLayout.IsDrawerOpen((int)GravityFlags.Start))
                {
                    _drawerLayout.CloseDrawers();
                }
                else
                {
                    ConfirmClose();
                }
            }
            else
            {
                LoadPage(PageType.LaunchPadProjectSelection);
            }
        }

        #endregion

        #region Private methods

        private void LoadPage(PageType page)
        {
            // Maps the page to a fragment, swaps the content, then updates the search item and the
            // title. Example: on Settings, LaunchPadAbout creates an AboutFragment titled
            // menu_about; a second LaunchPadAbout returns at the equality check. Unknown pages
            // leave _loadedPage and _currentFragment unchanged.
            _drawerLayout.CloseDrawers();

            // The tour ends on subscription creation, whose subscribe buttons are the project list's.
            if (page == PageType.CreateSubscription)
            {
                page = PageType.LaunchPadProjectSelection;
            }

            if (page.Equals(_loadedPage))
            {
                return;
            }

            Fragment fragment = null;
            int? titleResourceId = null;

            switch (page)
            {
                case PageType.LaunchPadProjectSelection:
                    var solvarixProjectSelectionFragment = new SolvarixProjectSelectionFragment();
                    // Each new list fragment gets this handler, so subscription changes update the
                    // subscribe item.
                    solvarixProjectSelectionFragment.SolvarixSubscriptionChanged += SolvarixProjectSelectionFragment_SolvarixSubscriptionChanged;
                    fragment = solvarixProjectSelectionFragment;
                    break;

                case PageType.LaunchPadSettings:
                // Both settings page types share GeneralFragment and its title.
                case PageType.OomAdmSetting:
                    fragment = new GeneralFragment();
                    titleResourceId = Resource.String.Title_ActivityGeneral;
                    break;

                case PageType.LaunchPadSystem:
                    fragment = new SystemFragment();
                    // A subscription is made each time the system page is loaded;
                    // OnSystemPageResult unsubscribes after the first result.
                    MessagingCenter.Subscribe<SystemFragment, SystemPageResult>(this, "SystemPageResult",
                        OnSystemPageResult);
                    titleResourceId = Resource.String.Title_ActivitySystem;
                    break;

                case PageType.LaunchPadAbout:
                    fragment = new AboutFragment();
                    titleResourceId = Resource.String.menu_about;
                    break;

                case PageType.ProjectCreate:
                    // The list's add button: the new-project dialog opens over the page shown.
                    new NewJobDialog().Show(SupportFragmentManager.BeginTransaction(), "NewJobDialog");
                    // Returns before _loadedPage changes, so ProjectCreate never matches the
                    // equality check and each request opens another dialog.
                    return;

                default:
                    break;
            }

            if (fragment == null)
            {
                return;
            }

            _currentFragment = fragment;

            FragmentTransaction fragmentTransaction = SupportFragmentManager.BeginTransaction();
            _ = fragmentTransaction.Replace(Resource.Id.menupanecontent, fragment);
            // CommitAllowingStateLoss lets the swap go ahead even after the activity state has
            // been saved, in which case the transaction is not part of that saved state.
            _ = fragmentTransaction.CommitAllowingStateLoss();

            _loadedPage = page;
            if (_searchViewMenuItem != null)
            {
                _searchViewMenuItem.SetVisible(_loadedPage == PageType.LaunchPadProjectSelection);
            }

            if (titleResourceId == null)
            {
                // The project list page has no title.
                SupportActionBar.Title = string.Empty;
            }
            else
            {
                SupportActionBar.SetTitle((int)titleResourceId);
            }
        }

        private async Task CheckCrashReportAsync(bool showSendDiagnostics)
        {
            // Without a crash in the last session, _sendDiagnosticsShown stays false and this
            // check runs again on the next post-resume. After a crash has been handled, the check
            // is not repeated for this instance.
            if (_sendDiagnosticsShown)
            {
                return;
            }

            ConfigurationKeyEnum appTerminatedEnum = default;
            // The config key is the name of ConfigurationKeyEnum's default value; a missing or
            // false entry is logged as an unclean end.
            var hadCleanEnd = config.FindEntry(appTerminatedEnum.ToString(), true);

            // Crash report if exists
            bool hasCrashed = await Crashes.HasCrashedInLastSessionAsync();
            if (hasCrashed)
            {
                ErrorReport report = await Crashes.GetLastSessionCrashReportAsync();
                _diagnostics.CommonDiagnostics("AppCrashOnLastSession", report.StackTrace);
                _diagnostics.CommonEvent("AppCrashOnLastSession");
            }

            if (!hadCleanEnd)
            {
                _diagnostics.CommonEvent("NotCleanEnd");
            }

            if (!hasCrashed)
            {
                return;
            }

            // The crash counts as handled even when the prompt is suppressed: the flags below are
            // set in either case, so the prompt is not offered on a later resume.
            if (showSendDiagnostics)
            {
                _navigationManager.ShowSendDiagnostics(SendDiagnosticsChoiceSelected, DiagnosticsType.Crash);
            }

            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.EulaKeyChanged = false;

            config.UpdateEntry(appTerminatedEnum.ToString(), true);

            _sendDiagnosticsShown = true;
        }

        /// <summary>
        /// Answer of the crash report prompt: Send (1) packs the diagnostic files with the user's
        /// comment for the configured address; cancel sends nothing.
        /// </summary>
        private void SendDiagnosticsChoiceSelected(int buttonId, ChoiceAlertID functionId, object data)
        {
            // When the config has no address entry, it falls back to
            // LoggingConfig.DefaultToAddress, and the label may stay null. data becomes the
            // comment only if it is a string.
            if (buttonId != 1)
                return;
            string toAddress = null;
            if (config.FindEntry("DiagnosticToAdress", ref toAddress) == false)
                toAddress = _diagnostics.LoggingConfig.DefaultToAddress;
            string label = null;
            config.FindEntry("DiagnosticLabel", ref label);
            // Sending runs on the thread pool and is not awaited, so the prompt returns
            // immediately.
            Task.Run(() => _diagnostics.SendDiagnosticFilesToSolvarix(toAddress, data as string, true, label));
        }

        // Load existing project names from log file and check which of them needs to be repaired
        private async Task<bool> CheckProjectsToRepairAsync()
        {
            // The flag is set before the first await, so an overlapping resume returns false
            // instead of opening dialogs a second time.
            if (_checkProjectsToRepairStarted)
            {
                return false;
            }

            _checkProjectsToRepairStarted = true;

            // Without an unfinished diagnostic file, the method returns early and
            // SaveProjectDiagnosticsFinish is not called.
            if (!_diagnostics.CheckForUnfinishedProjectDiagnosticFile())
            {
                return false;
            }

            List<ProjectFileLogModel> projectsModels = await new ProjectFileLogWorker().LoadLogFilesFromDiagnostics();

            bool repairNeeded = false;
            // Every logged project with a name is tested, and each one that tests Repair gets its
            // own dialog. Example: entries A (needs repair), B (does not) and an empty name give
            // one dialog for A and return true.
            foreach (ProjectFileLogModel f in projectsModels)
            {
                if (!string.IsNullOrEmpty(f.ProjectName))
                {
                    string pdtFile = null;
                    // Only RepairTestResult.Repair leads to a dialog; every other result moves on
                    // to the next project.
                    if (_intaface.SolvarixAdministration.TestIfRepairNeeded(f.ProjectName, ref pdtFile, false) != RepairTestResult.Repair)
                    {
                        continue;
                    }

                    var ft = SupportFragmentManager.BeginTransaction();

                    var repairDialog = new RepairProjectDialog(RepairProjectDialogHandler, f);

                    _ = ft.Add(repairDialog, "RepairProjectDialog");
                    _ = ft.CommitAllowingStateLoss();

                    repairNeeded = true;
                }
            }

            // The finish entry is written after the loop whether or not any repair was offered.
            _diagnostics.SaveProjectDiagnosticsFinish(false, "ProjectSelectionActivity.CheckProjectsToRepair()");

            return repairNeeded;
        }

        // Handler to receive notice when project repair is requested
        private async void RepairProjectDialogHandler(ProjectFileLogModel projectModel)
        {
            // Entries without a project name are ignored. Otherwise the animation dialog is shown,
            // the status becomes Repairing, the start is logged and the survey is loaded from the
            // project's REC file.
            if (projectModel == null || string.IsNullOrEmpty(projectModel.ProjectName))
            {
                return;
            }

            _navigationManager.ShowDialog(DialogType.RepairProjectAnimation, null, null, false, null, true);

            ProjectRepairStatus = ProjectFileStatus.Repairing;

            _diagnostics.SaveProjectDiagnosticsStart(_intaface.ProjectName, "ProjectSelectionActivity.RepairProjectDialogHandler(...)");
            _diagnostics.LaunchpadDiagnostics("Repairing project started");

            // Both paths are built from MySolvarixDir and the project name, and the PDT path goes
            // into the model passed to LoadSurvey.
            string recFile = SolvarixConversion.RECfilename(_folderProvider.MySolvarixDir, projectModel.ProjectName);
            string pdtFile = SolvarixConversion.PDTfilename(_folderProvider.MySolvarixDir, projectModel.ProjectName);

            var solvarixProjectModel = new SolvarixProjectModel
            {
                Name = projectModel.ProjectName,
                PdtFilePath = pdtFile
            };

            // Passes CancellationToken.None, so the load cannot be cancelled from here; the result
            // is handled in LoadRepairDataResult.
            DeserializeDataResult result = await _intaface.Store.LoadSurvey(solvarixProjectModel, recFile, true, CancellationToken.None);

            LoadRepairDataResult(projectModel.ProjectName, result);
        }

        private void LoadRepairDataResult(string projectname, DeserializeDataResult result)
        {
            string backupFilename = null;

            // Hides the animation dialog first. The status becomes Repaired whether the repair
            // succeeded or failed, and the finish entry records the outcome.
            _navigationManager.HideCurrentDialog();

            // Local flag, separate from the field _summaryDialogShown; it is false only on failure
            // and is passed only to the diagnostics finish call.
            bool summaryDialogShown = true;

            // A failure in either loading or repairing backs up the PDT and REC files given in
            // RepairDataResult and warns the user.
            if (!result.LoadResult || !result.RepairResult)
            {
                _diagnostics.LaunchpadDiagnostics("Repairing project failed");

                // Backup existing files
                backupFilename = _intaface.BackupFiles(result.RepairDataResult.BackupPdt, result.RepairDataResult.BackupRec);

                if (!string.IsNullOrEmpty(backupFilename))
                {
                    _folderProvider.AddFileToMediaGallery(backupFilename);
                }

                // show MSB to user
                _intaface.messx_SimpleWarning(string.Format(Resources.GetString(Resource.String.PDT_REPAIR_FAILURE),
                        Path.GetFileName(projectname), backupFilename), Resources.GetString(Resource.String.M_Warning));

                summaryDialogShown = false;
            }

            ProjectRepairStatus = ProjectFileStatus.Repaired;
            _diagnostics.SaveProjectDiagnosticsFinish(summaryDialogShown, "ProjectSelectionActivity.HandleRepairFinished(...)");

            // Remove message from notification area
            if (_sendDiagnosticsNotificationId.HasValue)
            {
                _notificationManager.RemoveNotification(_sendDiagnosticsNotificationId.Value, 0);
            }

            // Notify the user when the activity is not in the foreground
            if (!_summaryDialogShown)
            {
                // This also happens when the repair succeeded. The new id replaces the stored one,
                // so OnResume removes this notification when the user comes back.
                _sendDiagnosticsNotificationId = _notificationManager.SendNotification(
                    NotificationType.Local,
                    string.Format(this.Resources.GetString(Resource.String.solvarix_project_repair_notification), projectname),
                    Resources.GetString(Resource.String.solvarix_SendDiagnosticFile),
                    null, null, true, null, null, NotificationAction.SendDiagnosticsRepairFailure, null, null);
            }
        }

        /// <summary>
        /// Shows a short toast with the login result's own message or a text chosen from its
        /// status.
        /// </summary>
        private void SyncOperation_LoginOnSyncFailed(object sender, LoginResult e)
        {
            string message = GetFailedLoginMessage(e);

            _notificationManager.SendSolvarixNotification(message, ToastType.LengthShort);
        }

        private void ShowBuySolvarixMarketingMessage()
        {
            // The message comes from resources, with a fixed English fallback when it is empty or
            // the cast fails.
            string message = (Resources is Android.Content.Res.Resources res) ? res.GetString(Resource.String.buy_subscription_message) : null;
            if (string.IsNullOrEmpty(message))
            {
                message = "No subscription available for Brimeto Solvarix for Android.";
            }

            // Use inner function to log exceptions and attempt to recover
            void showMessage()
            {
                try
                {
                    // Position message on screen where subscribe buttons should be
                    var tooltipMessage = new Tooltip.Builder(_toolbar)
                        .SetText(message)
                        .SetBackgroundColor(Android.Graphics.Color.DarkBlue)
                        .SetTextColor(Android.Graphics.Color.White)
                        .SetCancelable(true)
                        .Build();

                    tooltipMessage.Click += (sender, args) =>
                    {
                        // Tapping the tooltip opens the subscription page.
                        _navigationManager.ShowPage(PageType.SolvarixSubscription);
                    };

                    tooltipMessage.Show();
                }
                catch (Java.Lang.RuntimeException ex)
                {
                    _diagnostics.CommonDiagnostics(ex, "");
                    _navigationManager.TriggerAppRestart();
                }
                catch (System.Exception ex)
                {
                    _diagnostics.CommonDiagnostics(ex, "");
                }
            }

            showMessage();
        }

        private void ConfirmClose()
        {
            // Example: presses at 0 ms and 1500 ms send the task to the back without finishing;
            // presses at 0 ms and 2500 ms show the toast twice.
            if (_isDoubleBackExit)
            {
                MoveTaskToBack(true);
                return;
            }

            _isDoubleBackExit = true;

            Android.Widget.Toast.MakeText(this, "Please click BACK again to exit", Android.Widget.ToastLength.Short).Show();

            // A Handler created without arguments uses the current thread's looper, so the reset
            // runs on the thread that handled the back press.
            new Handler().PostDelayed(() => _isDoubleBackExit = false, 2000);
        }

        private void MessageBoxHandler(object sender, MessageBoxEventArgs e)
        {
            // The dialog is built on the main thread. Only events with null data produce an alert,
            // whose OK button does nothing; events that carry data show nothing here.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    AlertDialog.Builder alert = null;

                    if (e.data == null)
                    {
                        alert = new AlertDialog.Builder(this)
                            .SetTitle(e.Title)
                            .SetMessage(e.Message)
                            .SetPositiveButton(Resources.GetString(Resource.String.str_ok), (EventHandler<DialogClickEventArgs>)((s, ev) => { }));
                    }

                    if (alert != null)
                    {
                        // The shown dialog is passed to a helper that styles its title divider;
                        // any exception is logged and not rethrown.
                        ConnectControlHelper.AlertDialogTitleDividerHelper(alert.Show());
                    }
                }
                catch (Exception ex)
                {
                    _diagnostics.CommonDiagnostics(ex, "");
                }
            });
        }

        private string GetFailedLoginMessage(LoginResult loginResult)
        {
            // A non-empty server message always wins; otherwise the status picks a resource
            // string, and any unlisted status gets the default error text.
            if (!string.IsNullOrEmpty(loginResult.LoginFailedMessage))
            {
                return loginResult.LoginFailedMessage;
            }

            switch (loginResult.LoginStatus)
            {
                case LoginStatus.EmailConfirmationNeeded:
                    return Resources.GetString(Resource.String.NotConfirmed);
                case LoginStatus.EmailChangeConfirmationNeeded:
                    return Resources.GetString(Resource.String.NotChanged);
                case LoginStatus.TermsOfUseNeedToAccept:
                    return Resources.GetString(Resource.String.MustAcceptTermsOfUse);
                case LoginStatus.PrivacyPolicyNeedToAccept:
                    return Resources.GetString(Resource.String.MustAcceptPrivacyPolicy);
                case LoginStatus.LoginFailedWrongCredentials:
                    return Resources.GetString(Resource.String.WrongCredential);
                default:
                    return Resources.GetString(Resource.String.DefaultErrorMessage);
            }
        }

        #endregion

        #region Callbacks

        private async void OnSystemPageResult(SystemFragment sender, SystemPageResult result)
        {
            // Unsubscribes first, so each subscription made in LoadPage handles exactly one
            // result; logout uses the endpoint type carried by the result.
            MessagingCenter.Unsubscribe<SystemFragment, SystemPageResult>(this, "SystemPageResult");

            if (result.RequiresCleanup)
            {
                await CloudSyncLogoutAsync(result.BrimetoEndpointType);
            }
        }

        private void SolvarixProjectSelectionFragment_SolvarixSubscriptionChanged(object sender, LicensingFlavor licensingFlavor)
        {
            // The menu update is posted to the main thread and skipped if the menu has not been
            // built yet; _currentFlavor is set at once so a later OnCreateOptionsMenu uses it.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                _buySolvarixMenuItem?.SetVisible(licensingFlavor == LicensingFlavor.NotSubscribed);
            });
            _currentFlavor = licensingFlavor;
        }

        private void ProjectSelectionMenu_CloseDrawerRequested(object sender, EventArgs e)
        {
            // Closing is posted to the main thread through MainThread.
            MainThread.BeginInvokeOnMainThread(CloseDrawer);
        }

        private void RepositoryManager_LoggingOut(object sender, EventArgs e, BrimetoEndpointType brimetoEndpointType)
        {
            // Runs on the thread pool. With OAuth licensing it first signs out of licensing and
            // clears the WebDAV credential; then it signs out of authentication, hides the
            // logging-out dialog and opens the splash page for the endpoint type.
            _ = Task.Run(async () =>
            {
                if (_brimetoLicensingV2.LicensingType == LicensingType.OAuth)
                {
                    _brimetoLicensingV2?.Logout();
                    _authenticationHandler.WebDavNetworkCredential = null;
                }

                await _authenticationHandler.Logout();

                _navigationManager.HideCurrentDialog();
                _navigationManager.ShowSplashPage(true, brimetoEndpointType);
            });
        }

        #endregion

        private async Task CloudSyncLogoutAsync(BrimetoEndpointType brimetoEndpointType)
        {
            // Navigation does not follow the awaited Logout call; it happens in the LoggingOut
            // handler, which also hides this dialog.
            _navigationManager.ShowDialog(DialogType.LoggingOut, null, null, false, null, false);

            // A single handler is subscribed until it runs; the endpoint type of the latest logout
            // call is used when it runs.
            _logoutEndpointType = brimetoEndpointType;
            _repositoryManager.LoggingOut -= OnRepositoryManagerLoggingOut;
            _repositoryManager.LoggingOut += OnRepositoryManagerLoggingOut;

            await _repositoryManager.Logout();
        }

        private void OnRepositoryManagerLoggingOut(object sender, EventArgs e)
        {
            // Detaches itself before acting, so later LoggingOut events are ignored until
            // CloudSyncLogoutAsync subscribes again.
            _repositoryManager.LoggingOut -= OnRepositoryManagerLoggingOut;
            RepositoryManager_LoggingOut(sender, e, _logoutEndpointType);
        }

        private void CloseDrawer()
        {
            _drawerLayout.CloseDrawers();
        }

        private void ToggleDrawer()
        {
            // The open state is checked on the menu pane; the closing branch closes every drawer
            // in the layout.
            if (!_drawerLayout.IsDrawerOpen(_projectSelectionMenu))
            {
                _drawerLayout.OpenDrawer(_projectSelectionMenu);
            }
            else
            {
                _drawerLayout.CloseDrawers();
            }
        }
    }
}
