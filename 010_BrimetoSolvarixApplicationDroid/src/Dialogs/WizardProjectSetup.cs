/*
 * Runs a five-page project-creation wizard inside a dialog fragment, with one ViewFlipper child
 * per page: new job, coordinate system, GNSS receiver, GNSS corrections and GNSS solution quality.
 * Each page layout is hosted by a helper dialog object that validates and saves its own values,
 * and the shared button handler calls StoreValues before moving the flipper. RefreshDialogs keeps
 * currentPage, the title and the two button functions in step with the displayed child. The last
 * page's create command checks for an existing project with the same name, then builds the project
 * off the UI thread and opens the template page. Progress events from the Solvarix instance are
 * listened to only between OnResume and OnPause and are shown in a ProgressBox.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using EventHandler = System.EventHandler;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Pdt11;
using AndroidX.Fragment.App;
using A = Android;
using AD = Android.App;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;
using Dialog = Android.App.Dialog;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class WizardProjectSetup : InSphereDialogFragment
    {
        /// <summary>
        /// Holds the page views; its DisplayedChild index is the source of truth that currentPage
        /// is copied from.
        /// </summary>
        private ViewFlipper wizardPageController;
        private View viewDialog;
        /// <summary>
        /// Kept as fields because their helper dialogs are created later, each time the page is
        /// shown, not when the view is built.
        /// </summary>
        private View pageGpsCorrectionScheme;
        private View pageGpsQuality;
        private SolvarixButton btnRight;
        private SolvarixButton btnLeft;

        /// <summary>
        /// Services are resolved from the DependencyManager as the fragment is constructed, before
        /// any view exists.
        /// </summary>
        private IDiagnostics.IDiagnostics diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        private IFolderProvider.IFolderProvider folderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
        private IRepositoryManager repositoryManager = DependencyManager.Get<IRepositoryManager>();
        private ICoordinateSystemManager coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
        private IGNSSSettingManager gnssSettingManager = DependencyManager.Get<IGNSSSettingManager>();
        private INavigationManager navigationManager = DependencyManager.Get<INavigationManager>();
        private IToastManager toastManager = DependencyManager.Get<IToastManager>();
        private ISolvarix solvarixInstance;

        /// <summary>
        /// Helpers for the first three pages are created once in OnCreateView; the correction and
        /// quality helpers are replaced on every RefreshDialogs of their page.
        /// </summary>
        private NewJobDialog newJobDialog;
        private CoordinateSystemTglDialog coordinateSystemDialog;
        private GNSSReceiverDialog gnssReceiverDialog;
        private GNSSCorrectionsDialog gnssCorrectionsDialog;
        private GNSSQualityDialog gnssQualityDialog;
        /// <summary>
        /// Set just before every Dismiss call in this class.
        /// </summary>
        private bool isClosing;
        /// <summary>
        /// Values equal the ViewFlipper child indices, so the code casts freely between int and
        /// WizardPage; for example child 3 is GpsCorrection.
        /// </summary>
        private enum WizardPage
        {
            NewJob = 0,
            CoordinateSystem = 1,
            GpsReceiver = 2,
            GpsCorrection = 3,
            GpsQuality = 4
        }

        /// <summary>
        /// Starting page, applied to the flipper in OnResume.
        /// </summary>
        private WizardPage currentPage = WizardPage.NewJob;

        public WizardProjectSetup()
        {
            solvarixInstance = Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix;
        }

        public WizardProjectSetup(int currentPage)
        {
            solvarixInstance = Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix;
            // Casts the caller's index without a range check; passing 4 opens the wizard directly
            // on the quality page.
            this.currentPage = (WizardPage)currentPage;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            // The base view is replaced by the inflated wizard layout right after; the base call
            // is kept for the fragment lifecycle.
            viewDialog = base.OnCreateView(inflater, container, savedInstanceState);

            try
            {
                viewDialog = inflater.Inflate(Resource.Layout.WizardProjectSetup, container, false);

                wizardPageController = viewDialog.FindViewById<ViewFlipper>(Resource.Id.ViewFlipperWizard);

                Dialog.SetTitle(GetString(Resource.String.str_new_project));

                // Blocks dismissal by touching outside or by the default cancel path; closing goes
                // through OurOnBackPressed or a finished project instead.
                Cancelable = false;

                View page;
                
                page = null;
                
                FrameLayout frmPageNewJob = viewDialog.FindViewById<FrameLayout>(Resource.Id.frmPageNewJob);
                // Every page follows the same pattern: inflate its layout, hide the pnlEdit panel,
                // add it to its FrameLayout slot in the flipper.
                page = inflater.Inflate(Resource.Layout.DialogEditProject, null);
                page.FindViewById<LinearLayout>(Resource.Id.pnlEdit).Visibility = ViewStates.Gone;
                frmPageNewJob.AddView(page);
                newJobDialog = new NewJobDialog(page, this);

                FrameLayout frmPageCrs = viewDialog.FindViewById<FrameLayout>(Resource.Id.frmPageCrs);
                
                // The wizard always works with the TGL library, so the Solvarix projection flag is
                // switched off and the change is logged.
                if (coordinateSystemManager.UseSolvarixProjection)
                {
                    diagnostics.CommonDiagnostics("Create new project", "Coordinate system library was automatic set to TGL.",
                        DiagnosticsLevel.Info);
                    coordinateSystemManager.UseSolvarixProjection = false;
                }

                page = inflater.Inflate(Resource.Layout.DialogCoordinateSystemTgl, null);
                page.FindViewById<LinearLayout>(Resource.Id.pnlEdit).Visibility = ViewStates.Gone;
                frmPageCrs.AddView(page);
                // The coordinate-system, receiver and corrections helpers take the Activity or
                // this fragment, as their constructors need.
                coordinateSystemDialog = new CoordinateSystemTglDialog(page, Activity);

                FrameLayout frmPageGpsRx = viewDialog.FindViewById<FrameLayout>(Resource.Id.frmPageGpsRx);
                page = inflater.Inflate(Resource.Layout.DialogGpsReceiver, null);
                ((LinearLayout)page.FindViewById(Resource.Id.pnlEdit)).Visibility = ViewStates.Gone;
                frmPageGpsRx.AddView(page);
                gnssReceiverDialog = new GNSSReceiverDialog(page, Activity);

                FrameLayout frmPageGpsSc = viewDialog.FindViewById<FrameLayout>(Resource.Id.frmPageGpsSc);
                pageGpsCorrectionScheme = inflater.Inflate(Resource.Layout.DialogGpsCorrectionScheme, null);
                ((LinearLayout)pageGpsCorrectionScheme.FindViewById(Resource.Id.pnlEdit)).Visibility = ViewStates.Gone;
                frmPageGpsSc.AddView(pageGpsCorrectionScheme);

                FrameLayout frmPageGpsQuality = viewDialog.FindViewById<FrameLayout>(Resource.Id.frmPageGpsQuality);
                pageGpsQuality = inflater.Inflate(Resource.Layout.DialogGpsQuality, null);
                ((LinearLayout)pageGpsQuality.FindViewById(Resource.Id.pnlEditGpsQuality)).Visibility = ViewStates.Gone;
                frmPageGpsQuality.AddView(pageGpsQuality);

                //Setup Buttons handlers
                btnRight = viewDialog.FindViewById<SolvarixButton>(Resource.Id.btnRight);
                btnRight.ButtonFunction =
                    M_buttonbarfunc.dlgcmd_next;
                // Both buttons share one handler, which acts on the button's current
                // ButtonFunction rather than on which button was pressed.
                btnRight.ClickAndWait += BtnRight_ClickAsyncCommon;

                btnLeft = viewDialog.FindViewById<SolvarixButton>(Resource.Id.btnLeft);
                btnLeft.ButtonFunction =
                    M_buttonbarfunc.dlgcmd_ok;
                btnLeft.ClickAndWait += BtnRight_ClickAsyncCommon;

                // On the first page the left button keeps dlgcmd_ok, which the handler has no case
                // for, so it is disabled to do nothing.
                btnLeft.Enabled = false;

                var displayWidth = Resources.DisplayMetrics.WidthPixels;
                // Full screen width and 80 percent of the height; a 1080 by 2000 pixel display
                // gives a 1080 by 1600 window.
                var displayHeight = (int)(Resources.DisplayMetrics.HeightPixels * 0.8);
                Dialog.Window.SetLayout(displayWidth, displayHeight);
            }
            catch (Exception ex)
            {
                // A failure here is only logged, and the partly built view is still returned.
                diagnostics.CommonDiagnostics(ex.Message, ex.StackTrace, DiagnosticsLevel.Info);
            }

            return viewDialog;
        }

        /// <summary>
        /// Previous moves back without saving, Next moves only if the current page's StoreValues
        /// returns true, and Create saves the last page and then awaits project creation.
        /// </summary>
        private async Task BtnRight_ClickAsyncCommon(object sender, EventArgs args)
        {
            var button = sender as SolvarixButton;

            switch (button.ButtonFunction)
            {
                case M_buttonbarfunc.dlgcmd_previous:
                    PrevPage();
                    // RefreshDialogs runs after the flipper has moved so it reads the new child
                    // index.
                    RefreshDialogs(wizardPageController.DisplayedChild);
                    break;
                case M_buttonbarfunc.dlgcmd_next:
                    if (StoreValues(wizardPageController.DisplayedChild))
                    {
                        NextPage();
                        RefreshDialogs(wizardPageController.DisplayedChild);
                    }

                    break;
                case M_buttonbarfunc.dlgcmd_create:
                    if (StoreValues(wizardPageController.DisplayedChild))
                    {
                        await CreateProject();
                    }

                    break;
            }
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // The key listener gets a back reference to this fragment through OurBoss.
            var ourOnkeyListener = new OurOnKeyListener();
            ourOnkeyListener.OurBoss = this;
            dialog.SetOnKeyListener(ourOnkeyListener);
            return dialog;
        }

        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
        }


        public override void OnAttach(Android.Content.Context activity)
        {
            base.OnAttach(activity);
        }


        public override void OnResume()
        {
            base.OnResume();
            
            // Null when OnCreateView failed before finding the flipper; otherwise the flipper is
            // set to currentPage, which covers both the constructor page and a restored page.
            if (wizardPageController != null)
            {
                wizardPageController.DisplayedChild = (int)currentPage;
                RefreshDialogs(wizardPageController.DisplayedChild);
            }

            // Paired with the unsubscribe in OnPause so progress events reach only a visible
            // wizard and handlers do not stack up on each resume.
            solvarixInstance.ProgressDialogEvent += ShowProgressDialogHandler;
        }


        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            if (wizardPageController != null)
                outState.PutInt("currentPage", wizardPageController.DisplayedChild);
        }

        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            base.OnViewStateRestored(savedInstanceState);
            try
            {
                if (wizardPageController != null)
                {
                    if (savedInstanceState != null)
                    {
                        // GetInt returns 0 when the key is missing, so page 0 and "nothing saved"
                        // look the same and both leave the current page alone.
                        var curPage = savedInstanceState.GetInt("currentPage");

                        if (curPage != 0)
                        {
                            wizardPageController.DisplayedChild = curPage;
                            currentPage = (WizardPage)curPage;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                var exception = ex.Message;
            }
        }

        public override void OnPause()
        {
            solvarixInstance.ProgressDialogEvent -= ShowProgressDialogHandler;
            base.OnPause();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }


        public override void ReferenceStrings()
        {
            try
            {
                // Labels follow ButtonFunction, so this must run after the functions are changed,
                // as RefreshDialogs does.
                this.RefreshButtonText(btnLeft);
                this.RefreshButtonText(btnRight);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex.Message, ex.StackTrace, DiagnosticsLevel.Info);
            }
        }

        /// <summary>
        /// Maps a button function to its label; functions without a case, such as dlgcmd_ok on the
        /// first page, get empty text.
        /// </summary>
        private void RefreshButtonText(SolvarixButton btn)
        {
            switch (btn.ButtonFunction)
            {
                case M_buttonbarfunc.dlgcmd_create:
                    btn.Text = GetString(Resource.String.str_create);
                    break;
                case M_buttonbarfunc.dlgcmd_previous:
                    btn.Text = GetString(Resource.String.str_previous);
                    break;
                case M_buttonbarfunc.dlgcmd_next:
                    btn.Text = GetString(Resource.String.str_next);
                    break;
                default:
                    btn.Text = String.Empty;
                    break;
            }
        }


        private void RefreshDialogs(int displayedPage)
        {
            try
            {
                var button = btnLeft;
                // Enables the left button on every page; only the NewJob case disables it again.
                button.Enabled = true;

                // Keeps currentPage equal to the flipper so a later OnResume or saved state
                // returns to this page.
                currentPage = (WizardPage)displayedPage;

                switch (currentPage)
                {
                    case WizardPage.NewJob:
                        Dialog.SetTitle(GetString(Resource.String.str_new_project));

                        btnLeft.ButtonFunction = M_buttonbarfunc.dlgcmd_ok;
                        btnLeft.Enabled = false;
                        btnRight.ButtonFunction = M_buttonbarfunc.dlgcmd_next;
                        break;
                    case WizardPage.CoordinateSystem:
                        Dialog.SetTitle(GetString(Resource.String.wzd_projection_spheroid));

                        btnRight.ButtonFunction = M_buttonbarfunc.dlgcmd_next;
                        btnLeft.ButtonFunction = M_buttonbarfunc.dlgcmd_previous;
                        break;
                    case WizardPage.GpsReceiver:
                        Dialog.SetTitle(GetString(Resource.String.str_gps_receiver));

                        btnRight.ButtonFunction = M_buttonbarfunc.dlgcmd_next;
                        btnLeft.ButtonFunction = M_buttonbarfunc.dlgcmd_previous;
                        break;
                    case WizardPage.GpsCorrection:
                        Dialog.SetTitle(GetString(Resource.String.str_gps_corrections));

                        // A new corrections helper is built each time the page is shown, so
                        // StoreValues on this page uses the one made by this refresh.
                        gnssCorrectionsDialog = new GNSSCorrectionsDialog(pageGpsCorrectionScheme, this);
                        btnLeft.ButtonFunction = M_buttonbarfunc.dlgcmd_previous;
                        btnRight.ButtonFunction = M_buttonbarfunc.dlgcmd_next;
                        break;
                    case WizardPage.GpsQuality:
                        Dialog.SetTitle(GetString(Resource.String.str_gps_solution_quality));

                        // Same as the corrections page: a fresh quality helper on every visit, and
                        // the right button becomes Create on this last page.
                        gnssQualityDialog = new GNSSQualityDialog(pageGpsQuality);
                        btnLeft.ButtonFunction = M_buttonbarfunc.dlgcmd_previous;
                        btnRight.ButtonFunction = M_buttonbarfunc.dlgcmd_create;
                        break;
                }

                // Refreshes the button labels to match the functions set above.
                ReferenceStrings();
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics("Refresh dialogs", ex.Message + " | " + ex.StackTrace,
                    DiagnosticsLevel.Info);
            }
        }


        /// <summary>
        /// Back closes the whole wizard without saving the current page.
        /// </summary>
        public override void OurOnBackPressed()
        {
            
            isClosing = true;
            Dismiss();
        }

        /// <summary>
        /// Returns true only when the page's helper accepts and saves its values; a false result
        /// keeps the wizard on the same page.
        /// </summary>
        private bool StoreValues(int page)
        {
            switch ((WizardPage)page)
            {
                case WizardPage.NewJob:
                    return newJobDialog.StoreValues();
                case WizardPage.CoordinateSystem:
                    // With no coordinate system chosen, control falls to the final return false
                    // and the page does not advance.
                    if (coordinateSystemDialog.CrsChosen())
                        return coordinateSystemDialog.StoreValues();
                    break;
                case WizardPage.GpsReceiver:
                    return gnssReceiverDialog.StoreValues();
                case WizardPage.GpsCorrection:
                    // With no receiver manufacturer selected, corrections cannot be stored, so
                    // this page returns false; NextPage normally skips it in that case.
                    if (gnssReceiverDialog.Gpsmanufacturer == gpsmanufacturer.none)
                        break;
                    return gnssCorrectionsDialog.StoreValues();
                case WizardPage.GpsQuality:
                    return gnssQualityDialog.StoreValues();
            }

            return false;
        }

        private void PrevPage()
        {
            wizardPageController.SetInAnimation(viewDialog.Context, Resource.Animation.left_in);
            wizardPageController.SetOutAnimation(viewDialog.Context, Resource.Animation.right_out);

            // On the coordinate page with TGL in use and a non-Unknown OkState, the flipper does
            // not move; instead the coordinate helper gets a synthetic click from a temporary
            // button with the ok function.
            if (wizardPageController.DisplayedChild == 1 && !coordinateSystemManager.UseSolvarixProjection &&
                coordinateSystemDialog != null && coordinateSystemDialog.OkState != OkState.Unknown)
            {
                var btnTmp = new SolvarixButton(Activity);
                btnTmp.ButtonFunction =
                    M_buttonbarfunc.dlgcmd_ok;
                coordinateSystemDialog.Button_Click(btnTmp, null);
                return;
            }

            // Mirrors the skip in NextPage: with no manufacturer, going back from quality (4)
            // jumps over corrections (3) to the receiver page (2).
            if (gnssReceiverDialog.Gpsmanufacturer == gpsmanufacturer.none && wizardPageController.DisplayedChild == 4)
            {
                wizardPageController.DisplayedChild = 2;
                return;
            }

            wizardPageController.ShowPrevious();
        }

        private void NextPage()
        {
            wizardPageController.SetInAnimation(viewDialog.Context, Resource.Animation.left_out);
            wizardPageController.SetOutAnimation(viewDialog.Context, Resource.Animation.right_in);

            // With no manufacturer, Next from the receiver page (2) goes straight to quality (4),
            // so the corrections page is never shown.
            if (gnssReceiverDialog.Gpsmanufacturer == gpsmanufacturer.none && wizardPageController.DisplayedChild == 2)
            {
                wizardPageController.DisplayedChild = 4;
                return;
            }

            wizardPageController.ShowNext();
        }

        /// <summary>
        /// Reads the first page's values, then either asks about an existing name or starts
        /// creation in the background.
        /// </summary>
        private async Task CreateProject()
        {
            if (newJobDialog == null)
            {
                toastManager.ShowToastShort("Failed, try again!");
                return;
            }

            string projName = newJobDialog.ProjectName;
            string templateName = newJobDialog.TemplateName;
            string description = newJobDialog.Comments;
            string tags = newJobDialog.Tags;

            try
            {
                // A name counts as taken when its PDT file exists or a cached project with a local
                // model has the same name ignoring case; for example "Road" matches a cached
                // "road".
                var projectExists = File.Exists(SolvarixConversion.PDTfilename(folderProvider.MySolvarixDir, projName)) ||
                    (await repositoryManager.GetSolvarixProjectCache()).Any(projModel =>
                        projModel.SolvarixProjectLocalModel != null &&
                        string.Equals(projModel.Name, projName,
                            StringComparison.InvariantCultureIgnoreCase));
                if (projectExists)
                {
                    SubmitCreateProject(projName, templateName, description, tags);
                }
                else
                {
                    // The pending dialog is shown before the work starts, and PrepareData hides it
                    // on both success and failure.
                    navigationManager.ShowDialog(DialogType.ProjectCreationPending);

                    // Runs project creation on the thread pool; PrepareData catches its own
                    // errors, so this await does not throw for them.
                    await Task.Run(() => PrepareData(projName, templateName, description, tags));
                }
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "Error preparing create project", DiagnosticsLevel.Info);
            }
        }

        /// <summary>
        /// The name is taken already: the same warning as the new-job dialog. Its "No" button goes
        /// on and creates the project, "Yes" only closes the warning.
        /// </summary>
        private void SubmitCreateProject(string projName, string templateName, string description, string tags)
        {
            // The builder uses the fragment's Activity, while the texts are read from
            // SolvarixApplication.CurrentActivity.
            AD.AlertDialog warning = new AD.AlertDialog.Builder(Activity).Create();
            warning.SetTitle(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.PM_PROJECTTITLE_OEM));
            warning.SetMessage(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.PAPNEWJOBDIALOG_OK_LABEL_TEXT));
            warning.SetButton(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.PM_NO), delegate
            {
                navigationManager.ShowDialog(DialogType.ProjectCreationPending);
                // Called from the dialog button on the UI thread, so the work is handed off
                // instead of blocking it.
                PrepareCrs(projName, templateName, description, tags);
            });
            warning.SetButton2(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.PM_YES), delegate
            {
                warning.Dismiss();
            });
            warning.Show();
        }

        private void PrepareCrs(string projectName, string template, string description, string tags)
        {
            // The task is not awaited; errors are logged and shown inside PrepareData.
            System.Threading.Tasks.Task.Run(async () =>
            {
                await PrepareData(projectName, template, description, tags);
            });
        }

        /// <summary>
        /// Order matters: the empty project is created first, then the project name is set, the
        /// repository model is registered, and only then is the template page shown and the wizard
        /// dismissed.
        /// </summary>
        private async Task PrepareData(string projName, string templateName, string description, string tags)
        {
            try
            {
                await solvarixInstance.Store.CreateEmptyProject(projName, templateName, description, tags);

                solvarixInstance.ProjectName = projName;

                var createdProject = new SolvarixProjectModel()
                {
                    Name = projName,
                    PdtFilePath = Path.Combine(folderProvider.MySolvarixDir, projName + ".pdt")
                };

                var viewModel = new SolvarixProjectViewModel(createdProject);

                await repositoryManager.CreateSolvarixProjectModel(viewModel, null, false, null);

                // Short pause between registering the model and navigating to the template page.
                await Task.Delay(100);

                navigationManager.ShowPage(PageType.TemplatePage, viewModel);

                navigationManager.HideCurrentDialog();

                viewModel = null;

                isClosing = true;
                // Ends the wizard only after a successful creation; on failure it stays open so
                // the user can retry.
                Dismiss();
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "Error preparing create project", DiagnosticsLevel.Info);
                // The failure path may run on a thread-pool thread, so UI calls are marshalled to
                // the main thread.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    navigationManager.HideCurrentDialog();
                    toastManager.ShowToastShort("Failed, try again!");
                });
            }
        }

        /// <summary>
        /// At most one progress box exists at a time; null means none is showing.
        /// </summary>
        ProgressBox progressDialog;

        protected void ShowProgressDialogHandler(object sender, MessBoxSlaveEventArgs e)
        {
            // Progress events can arrive on any thread, so the work is posted to the main thread.
            MainThread.BeginInvokeOnMainThread(() => ShowProgressDialogHandlerAction(e));
        }

        protected void ShowProgressDialogHandlerAction(MessBoxSlaveEventArgs e)
        {
            try
            {
                if (e.Close)
                {
                    try
                    {
                        // Dismiss errors are logged, and the field is cleared in finally either
                        // way, so the next event can open a new box.
                        if (progressDialog != null)
                            progressDialog.Dismiss();
                    }
                    catch (Exception ex)
                    {
                        diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Info);
                    }
                    finally
                    {
                        progressDialog = null;
                    }
                }
                else
                {
                    // A box is created only if none is showing; later non-close events while it is
                    // open do not change it.
                    if (progressDialog == null)
                    {
                        progressDialog = new ProgressBox(Activity, e.SubTitle, e.Title, e.percentage, e.ShowPercent, e.ShowNumbers);
                        progressDialog.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Info);
            }
        }
    }
}
