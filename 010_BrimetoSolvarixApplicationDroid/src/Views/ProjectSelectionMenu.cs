/*
 * Builds the navigation drawer as a vertical RecyclerView and sends each tapped entry to a page, a
 * dialog, a toast or a logout message. The constructor resolves its services through
 * DependencyManager, subscribes to cloud-mode changes and builds the first menu. The menu is
 * rebuilt from the current license flavor and cloud mode whenever that mode changes or the cloud
 * settings dialog returns. Selecting cloud projects syncs, lists the projects and downloads one on
 * a background task, with progress shown in a dialog. Any exception on that path is logged and
 * reported as a warning toast instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.Content;
using Android.Util;

using AndroidX.RecyclerView.Widget;

using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage.Results;
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Core.Cloud.Sync;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;

using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Utils.Enums;
using System.Linq;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Essentials;
using Brimeto.Solvarix.Application.GUI.Droid.NavigationDrawer;
using Brimeto.Solvarix.Application.GUI.Droid;

using Brimeto.Solvarix.DependencyInjection;
using Xamarin.Forms;
using INavigationManager = Brimeto.Solvarix.Core.Utils.Interfaces.INavigationManager;



namespace Brimeto.Solvarix.Application.Droid.Views
{
    /// <summary>
    /// Its (Context, IAttributeSet) constructor is the one Android uses when the view is inflated
    /// from a layout.
    /// </summary>
    public sealed class ProjectSelectionMenu : RecyclerView
    {
        /// <summary>
        /// All services are resolved once in the constructor and never reassigned.
        /// </summary>
        readonly IDiagnostics.IDiagnostics _diagnostics;
        readonly IRepositoryManager _repositoryManager;
        readonly INavigationManager _navManager;
        readonly INotificationManager _notificationManager;
        readonly IBrimetoLicensingV2 _brimetoLicenseService;
        readonly Core.Model.Interfaces.ISolvarix _solvarix;

        /// <summary>
        /// Raised with null event args at the start of the cloud project flow, so a listener can
        /// close the drawer before the loading dialog takes over.
        /// </summary>
        public event EventHandler CloseDrawerRequested;

        public ProjectSelectionMenu(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

            // The layout manager must be set before any adapter can lay out items.
            SetLayoutManager(new LinearLayoutManager(context));

            _solvarix = DependencyManager.Get<Core.Model.Interfaces.ISolvarix>();

            _repositoryManager = DependencyManager.Get<IRepositoryManager>();
            // From here on, every cloud-mode change rebuilds the menu, so its header and cloud
            // section follow the current mode.
            _repositoryManager.CloudModeUpdated += HandleCloudModeUpdated;

            _navManager = DependencyManager.Get<INavigationManager>();

            _brimetoLicenseService = DependencyManager.Get<IBrimetoLicensingV2>();

            _notificationManager = DependencyManager.Get<INotificationManager>();

            // Runs last because GetMenu reads the repository manager and license service, which
            // must already be resolved.
            GenerateSolvaRixMenuItems();

        }

        /// <summary>
        /// Builds a fresh item list and adapter on every call rather than updating the existing
        /// one; 0 is passed to the adapter as its second argument.
        /// </summary>
        void GenerateSolvaRixMenuItems()
        {
            // Create Menu
            var items = GetMenu();

            ProjectNavDrawerAdapter adapter = new ProjectNavDrawerAdapter(items, 0);
            // The handler goes on the new adapter; once SetAdapter replaces the old one, taps
            // reach only this instance.
            adapter.ItemClick += NavItemClickHandler;

            // SetAdapter touches the view, so it is marshalled to the UI thread and callers on any
            // thread can rebuild the menu.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                SetAdapter(adapter);
            });
        }

        /// <summary>
        /// Each case either acts directly or sets the page or dialog to open, which is applied
        /// after the switch. Every tap is logged at Critical level. The method has no awaits, so it
        /// finishes synchronously.
        /// </summary>
        async void NavItemClickHandler(object sender, Id e)
        {
            _diagnostics.CommonDiagnostics(GetType().Name, $"NavDrawerItemClick: {e}", DiagnosticsLevel.Critical);

            PageType? navigateToPage = null;
            DialogType? dialogToShow = null;
            Action<object> dialogCallback = null;

            switch (e)
            {
                // Gated: allowed outside VeKosNrw, or inside it only in admin mode; otherwise a
                // no-license toast is shown.
                case GUI.Droid.Id.LoginOptions:
                    {
                        // ** Settings (Work Settings, Debug Settings and Account Info) **
                        if (!_solvarix.IsInVeKosNrw() || _solvarix.IsInVeKosNrwAdminMode())
                        {
                            // Non-Team flavors open the settings page directly with an info toast;
                            // Team opens the cloud service settings dialog, whose callback
                            // rebuilds the menu.
                            if (_brimetoLicenseService.LicenseFlavor != LicensingFlavor.Team)
                            {
                                _navManager.ShowPage(PageType.OomAdmSetting);

                                _notificationManager.SendSolvarixNotification(Resources.GetString(Resource.String.oomMode), ToastType.Info);
                                // Leaves the switch with no page or dialog recorded, so nothing
                                // more happens after the switch.
                                break;
                            }
                            else
                            {
                                dialogToShow = DialogType.CloudServiceSettings;
                                dialogCallback = OnSettingsClicked;
                            }
                        }
                        else
                        {
                            _notificationManager.SendSolvarixNotification(Resources.GetString(Resource.String.noLicenseForAction), ToastType.Info);
                        }
                        break;
                    }

                case GUI.Droid.Id.Options:
                    {
                        // Opens the same page as the non-Team header entry, but with no gate and
                        // no toast.
                        navigateToPage = PageType.OomAdmSetting;
                        break;
                    }

                case GUI.Droid.Id.CloudProject:
                    {
                        // ** Cloud Project Selection **
                        if (!_solvarix.IsInVeKosNrw() || _solvarix.IsInVeKosNrwAdminMode())
                        {
                            // The loading animation appears at once, while sync and selection run
                            // on the thread pool. The task is not awaited, so the handler returns
                            // immediately, and RunWithFailureNotice turns any exception into a
                            // warning toast.
                            _navManager.ShowDialog(DialogType.LoadingAnimation);
                            Task.Run(() => RunWithFailureNotice(SyncAndSelectProject));
                        }
                        else
                        {
                            _notificationManager.SendSolvarixNotification(Resources.GetString(Resource.String.noLicenseForAction), ToastType.Info);
                        }

                        break;
                    }

                case GUI.Droid.Id.DataCollection:
                    {
                        // ** ACTIVE DATA COLLECTION (single point stakeout) **
                        if (!_solvarix.IsInVeKosNrw() || _solvarix.IsInVeKosNrwAdminMode())
                        {
                            // Same VeKosNrw gate as the header and cloud project entries.
                            navigateToPage = PageType.DataCollection;
                        }
                        else
                        {
                            _notificationManager.SendSolvarixNotification(Resources.GetString(Resource.String.noLicenseForAction), ToastType.Info);
                        }
                        break;
                    }

                case GUI.Droid.Id.System:
                    {
                        navigateToPage = PageType.LaunchPadSystem;
                        break;
                    }

                case GUI.Droid.Id.About:
                    {
                        navigateToPage = PageType.LaunchPadAbout;
                        break;
                    }

                case GUI.Droid.Id.FileKml:
                    {
                        navigateToPage = PageType.OomFileManager;
                        break;
                    }

                case GUI.Droid.Id.Upgrade:
                    {
                        // ** Feature Upgrade **
                        navigateToPage = PageType.FeatureUpgrade;
                        break;
                    }

                case GUI.Droid.Id.EntryPage:
                    {
                        // Shown directly, not through navigateToPage.
                        _navManager.ShowEntryPage(false);
                        break;
                    }

                case GUI.Droid.Id.CompleteCoordSetup:
                    {
                        navigateToPage = PageType.SelectCoordinateSystem;
                        break;
                    }

                case GUI.Droid.Id.Documentation:
                    {
                        navigateToPage = PageType.openWebPage;
                        break;
                    }

                // Broadcasts a result with RequiresLogout set under the message name
                // "ProjectSelectionMenuResult"; only subscribers registered for that name and this
                // sender type receive it.
                case GUI.Droid.Id.Logout:
                    {
                        // ** Request logout **
                        MessagingCenter.Send(this, "ProjectSelectionMenuResult", new ProjectSelectionMenuResult() { RequiresLogout = true });
                        break;
                    }

                // No action is taken for this id.
                case GUI.Droid.Id.Exit:
                    {
                        // ** EXIT **
                        break;
                    }

                default:
                    {
                        // Do nothing.
                        break;
                    }
            }

            // Handle dialogs or pages.
            if (navigateToPage.HasValue)
            {
                // No case sets both values, and a page would win if one did.
                _navManager.ShowPage(navigateToPage.Value);
            }
            else if (dialogToShow.HasValue)
            {
                _navManager.ShowDialog(dialogToShow.Value, dialogCallback);
            }
        }

        void OnCloseDrawerRequested()
        {
            // The null-conditional makes raising safe when no listener is attached.
            CloseDrawerRequested?.Invoke(this, null);
        }

        /// <summary>
        /// Catches any exception from the work, logs it, hides the current dialog (normally the
        /// loading animation) and shows a download-failed warning. The exception is not rethrown,
        /// so the surrounding Task.Run task completes normally.
        /// </summary>
        async Task RunWithFailureNotice(Func<Task> work)
        {
            try
            {
                await work();
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(GetType().Name, $"Cloud project operation failed: {ex}", DiagnosticsLevel.Critical);
                _navManager.HideCurrentDialog();
                _notificationManager.SendSolvarixNotification(Resources.GetString(Resource.String.MenuProjectsDownloadFailed), ToastType.Warning);
            }
        }

        /// <summary>
        /// Closes the drawer, syncs the repository, then fetches the project list. The sync is
        /// awaited first so the list reflects the latest server state.
        /// </summary>
        async Task SyncAndSelectProject()
        {
            OnCloseDrawerRequested();

            // Make sure we're online.
            await _repositoryManager.Sync();

            // Done with synchronization. Get project list for user.
            var projectsToChooseFrom = await _repositoryManager.GetUploadOptionModelList();

            // A null or empty list just hides the loading dialog and shows no toast.
            if ((projectsToChooseFrom == null) || (projectsToChooseFrom.Count < 1))
            {
                _navManager.HideCurrentDialog();
                return;
            }

            // With exactly one project, it downloads without asking the user to choose.
            if (projectsToChooseFrom.Count == 1)
            {
                await DownloadSelectedProject(projectsToChooseFrom[0]);
                return;
            }

            // With two or more projects, the user picks one in a selection dialog, and the choice
            // arrives in OnProjectSelected.
            _navManager.ShowSelectionDialog(DialogType.ProjectDownload, projectsToChooseFrom, OnProjectSelected, "", "");
        }

        /// <summary>
        /// A null selection, such as a cancel, or an unset cloud mode hides the dialog and stops.
        /// </summary>
        void OnProjectSelected(UploadOptionModel selectedProject)
        {
            if (selectedProject == null || _repositoryManager.ServiceModel.CloudMode == CloudMode.UnSet)
            {
                _navManager.HideCurrentDialog();
                return;
            }

            // Runs the download off the UI callback, with the same exception handling as the sync
            // path.
            Task.Run(() => RunWithFailureNotice(() => DownloadSelectedProject(selectedProject)));
        }

        /// <summary>
        /// Downloads template files first, then user coordinate system files only if the templates
        /// succeeded. Either step returning false leads to the warning toast. Exceptions propagate
        /// to RunWithFailureNotice.
        /// </summary>
        async Task DownloadSelectedProject(UploadOptionModel projectToOpen)
        {
            _navManager.ShowDialog(DialogType.LoadingAnimation);
            bool downloaded = await _repositoryManager.DownloadTemplateFiles(projectToOpen, UpdateFilesDialog);

            if (downloaded)
            {
                downloaded = await _repositoryManager.DownloadUserCoordinateSystemFiles(projectToOpen, UpdateFilesDialog);
            }

            // Hidden before either toast, so the loading or progress dialog never outlives the
            // result.
            _navManager.HideCurrentDialog();

            if (downloaded)
            {
                _notificationManager.SendSolvarixNotification(Resources.GetString(Resource.String.MenuProjects), ToastType.Success);
            }
            else
            {
                _notificationManager.SendSolvarixNotification(Resources.GetString(Resource.String.MenuProjectsDownloadFailed), ToastType.Warning);
            }
        }

        /// <summary>
        /// Scales the per-file progress by the share of files already done. For example, 2 of 4
        /// files at 50 percent gives (1/4)·2·0.5 = 0.25, shown as 25.
        /// </summary>
        void UpdateFilesDialog(DialogType dialogType, string data, int filesDownloaded, int filesToDownload, double progressPercent)
        {
            double progress = (1.0d / filesToDownload) * filesDownloaded * (progressPercent / 100.0d);
            _navManager.ShowDialog(dialogType, null, progress * 100, true);
        }

        /// <summary>
        /// Fires for every cloud-mode change; the rebuild happens on the UI thread via
        /// GenerateSolvaRixMenuItems.
        /// </summary>
        void HandleCloudModeUpdated(object o, EventArgs e)
        {
            GenerateSolvaRixMenuItems();
        }

        /// <summary>
        /// The dialog result is ignored; the menu is rebuilt because the cloud settings may have
        /// changed.
        /// </summary>
        void OnSettingsClicked(object result)
        {
            GenerateSolvaRixMenuItems();
        }

        /// <summary>
        /// Order in the list is display order: header, project management, optional cloud section,
        /// administration, then two divider-separated groups.
        /// </summary>
        List<IProjectNavDrawerItem> GetMenu() 
        {
            // The header reads cloud mode from the login model's service model, while the cloud
            // section below reads _repositoryManager.ServiceModel.
            CloudLoginModel model = _repositoryManager.LoginModel;

            var items = new List<IProjectNavDrawerItem>();

            // The header shows the service name and user name only for a Team license with a set
            // cloud mode; otherwise it shows the offline label. Both variants use the LoginOptions
            // id, so tapping the header always goes through that case.
            if (_brimetoLicenseService.LicenseFlavor == LicensingFlavor.Team
                && model.ServiceModel.CloudMode != CloudMode.UnSet)
            {
                items.Add(ProjectNavDrawerItem.Create(GUI.Droid.Id.LoginOptions
                    , model.ServiceModel.Name
                    , model.NetworkCredential.UserName
                    ));
            }
            else
            {
                items.Add(ProjectNavDrawerItem.Create(GUI.Droid.Id.LoginOptions
                    , Resources.GetString(Resource.String.projectOffline)
                    , string.Empty
                    ));
            }
            
            // Section entries carry only a title and no id.
            items.Add(ProjectNavDrawerSection.Create(Resources.GetString(Resource.String.projectManagementSection)));

            items.Add(ProjectNavDrawerItem.Create(GUI.Droid.Id.Options
                , Resources.GetString(Resource.String.menuSettings)
                , Resource.Mipmap.tune_black_36
                ));
            items.Add(ProjectNavDrawerItem.Create(GUI.Droid.Id.System
                , Resources.GetString(Resource.String.Title_ActivitySystem)
                , Resource.Mipmap.tune_black_36
                ));
            items.Add(ProjectNavDrawerItem.Create(GUI.Droid.Id.About
                , Resources.GetString(Resource.String.menu_about)
                , Resource.Mipmap.help_icon_36
                ));

            // The cloud section appears only for Team licenses in Connect mode; other set modes
            // show the service name in the header but no cloud project entry.
            if (_brimetoLicenseService.LicenseFlavor == LicensingFlavor.Team
                && _repositoryManager.ServiceModel.CloudMode == CloudMode.Connect)
            {
                items.Add(ProjectNavDrawerSection.Create(Resources.GetString(Resource.String.cloudSection)));

                items.Add(ProjectNavDrawerItem.Create(GUI.Droid.Id.CloudProject
                    , Resources.GetString(Resource.String.MenuProjects)
                    , Resource.Mipmap.cloud_download_black_36
                    ));
            }

            // DataCollection here is gated in the click handler, while FileKml is not.
            items.Add(ProjectNavDrawerSection.Create(Resources.GetString(Resource.String.administrationSection)));

            items.Add(ProjectNavDrawerItem.Create(GUI.Droid.Id.DataCollection
                , Resources.GetString(Resource.String.dataCollection)
                , Resource.Mipmap.file_download_black_36
                ));
            items.Add(ProjectNavDrawerItem.Create(GUI.Droid.Id.FileKml
                , Resources.GetString(Resource.String.menuKmlMangement)
                , Resource.Mipmap.file_download_black_36
                ));

            // A divider separates the upgrade and setup group from administration.
            items.Add(ProjectNavMenuDivider.Create());

            items.Add(ProjectNavDrawerItem.Create(GUI.Droid.Id.Upgrade
                , Resources.GetString(Resource.String.menuFeatureUpgrade)
                , Resource.Mipmap.shop_black_36
                ));
            items.Add(ProjectNavDrawerItem.Create(GUI.Droid.Id.EntryPage
                , Resources.GetString(Resource.String.menuEntryPage)
                , Resource.Mipmap.shop_black_36
                ));
            items.Add(ProjectNavDrawerItem.Create(GUI.Droid.Id.CompleteCoordSetup
                , Resources.GetString(Resource.String.menuCompleteCooordinateSetup)
                , Resource.Mipmap.swap_horiz_black_36
                ));

            // A second divider sets documentation apart at the end of the list.
            items.Add(ProjectNavMenuDivider.Create());

            items.Add(ProjectNavDrawerItem.Create(GUI.Droid.Id.Documentation
                , Resources.GetString(Resource.String.menuDocumentation)
                , Resource.Mipmap.help_icon_36
                ));

            return items;
        }
    }
}
