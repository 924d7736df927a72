using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Brimeto.Solvarix.Application.Droid.Views;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Diagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    /// <summary>
    /// Provide a dialog to fill in the name of a new job
    /// </summary>
    public partial class NewJobDialog : InSphereDialogFragment
    {
        #region fields

        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
        private readonly IRepositoryManager repositoryManager;
        private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider folderProvider;
        private readonly INavigationManager navigationManager;
        private readonly ICoordinateSystemManager coordinateSystemManager;
        private readonly IGNSSSettingManager gnssSettingManager;
        private readonly IToastManager toastManager;
        private readonly ISolvarix solvarix;
        private View dialogView;
        private Spinner templateSpinner;
        private Dictionary<string, TemplateTypes> templates;
        private string selectedTemplate;
        private readonly string defaultProjectName;
        private TemplateTools templateTools;
        private readonly AndroidX.Fragment.App.Fragment hostFragment;
        private bool isWizardPage;

        private readonly char[] invalidCharacters = { ':', '/', '\\', '*', '"', '?', '<', '>', '|' };

        #endregion

        #region properties

        //====================================================================================================
        /// <summary>
        /// Name of the project, taken from the text or, if empty, from the hint
        /// </summary>
        public string ProjectName
        {
            get
            {
                try
                {
                    EditText editText = dialogView.FindViewById<EditText>(Resource.Id.txt_Project);

                    string name = editText.Text;

                    // When the field is empty, the hint (the proposed or passed-in default name)
                    // is used as the name.
                    if (editText.Text.Equals(string.Empty))
                    {
                        name = editText.Hint;
                    }

                    // The result is trimmed, so leading or trailing spaces never count in the name
                    // checks.
                    return name.Trim();
                }
                catch (Exception ex)
                {
                    diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Production);
                    return string.Empty;
                }
            }
        }

        //====================================================================================================
        /// <summary>
        /// Name of the selected template; shows a message if no template was selected
        /// </summary>
        public string TemplateName
        {
            get
            {
                // The PM_TEMPLATE_NONE entry counts as no selection, the same as an empty name.
                if (!selectedTemplate.Equals(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.PM_TEMPLATE_NONE)) && !string.IsNullOrEmpty(selectedTemplate))
                {
                    return selectedTemplate;
                }

                // Reading this property can show a toast, so each read on a missing template warns
                // again.
                toastManager.ShowToastShort(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.PM_SELECT_TEMPLATE), ToastType.Warning);

                return string.Empty;
            }
        }

        //====================================================================================================
        /// <summary>
        /// Comments on the project
        /// </summary>
        public string Comments
        {
            get
            {
                try
                {
                    return dialogView.FindViewById<EditText>(Resource.Id.txt_Comments).Text;
                }
                catch (Exception ex)
                {
                    diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Production);
                    return string.Empty;
                }
            }
        }

        //====================================================================================================
        /// <summary>
        /// Tags of the project
        /// </summary>
        public string Tags
        {
            get
            {
                try
                {
                    return dialogView.FindViewById<EditText>(Resource.Id.txt_Tags).Text;
                }
                catch (Exception ex)
                {
                    diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Production);
                    return string.Empty;
                }
            }
        }

        #endregion

        #region constructors           

        //====================================================================================================
        /// <summary>
        /// General Constructor
        /// </summary>
        public NewJobDialog()
        {
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            navigationManager = DependencyManager.Get<INavigationManager>();
            folderProvider = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
            coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            gnssSettingManager = DependencyManager.Get<IGNSSSettingManager>();
            repositoryManager = DependencyManager.Get<IRepositoryManager>();
            toastManager = DependencyManager.Get<IToastManager>();
            solvarix = Model.Instance.ApplicationManager.iSolvarix;
            dialogView = null;
            templateSpinner = null;
            templates = new Dictionary<string, TemplateTypes>();
            selectedTemplate = string.Empty;
            defaultProjectName = string.Empty;
            templateTools = null;
            hostFragment = this;
            isWizardPage = false;
        }

        //====================================================================================================
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wizardPage">Wizard page</param>
        /// <param name="wizard">Wizard fragment</param>
        public NewJobDialog(View wizardPage, AndroidX.Fragment.App.Fragment wizard) : this()
        {
            // In wizard mode the page view comes from the caller and is not inflated. The host
            // fragment is the wizard, not this dialog.
            dialogView = wizardPage;

            hostFragment = wizard;
            isWizardPage = true;

            // Runs inside the constructor, so the given page must already contain all the controls
            // that CreateDialogView looks up.
            CreateDialogView();
            ReferenceStrings();
            dialogView.Invalidate();
        }

        //====================================================================================================
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="projectName">Name of project</param>
        public NewJobDialog(string projectName = "") : this()
        {
            // An empty or missing name makes CreateDialogView propose a date and time hint
            // instead.
            defaultProjectName = projectName;
            dialogView = null;
        }
        #endregion

        #region overriden methods

        //====================================================================================================
        /// <summary>
        /// Creates the view of the dialog.
        /// </summary>
        /// <param name="inflater">Inflater object</param>
        /// <param name="container">Container view group</param>
        /// <param name="savedInstanceState">Bundle of saved data</param> 
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The title is set before inflating. This relies on Dialog existing, which is only
            // true when the fragment is shown as a dialog.
            base.OnCreateView(inflater, container, savedInstanceState);

            Dialog.SetTitle(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.PAPNEWJOBDIALOG_TOP_LABEL_TEXT));

            dialogView = inflater.Inflate(Resource.Layout.NewJobDialog, container, false);

            return CreateDialogView();
        }

        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Creates the view of the dialog.
        /// </summary>
        /// <returns> View of dialog</returns>
        private View CreateDialogView()
        {
            // A new TemplateTools is made on each call, and templates are listed without forcing a
            // reload of their settings.
            templateTools = new TemplateTools();

            ListTemplates(false);

            templateSpinner = dialogView.FindViewById<Spinner>(Resource.Id.spinner_Template);
            // The handler is attached before the adapter is set, so filling the spinner can
            // already update selectedTemplate.
            templateSpinner.ItemSelected += TemplateSpinner_ItemSelected;

            FillTemplateSpinner();

            if (templates.Count > 0)
            {
                // get the last used template
                string lastTemplate = null;

                config.FindEntry("LastTemplate", ref lastTemplate);

                // Index 0 is the default when no stored template matches.
                int sel = 0; // nothing selected

                // select the previously selected template as the default if its name matches with an available one
                if (!string.IsNullOrEmpty(lastTemplate))
                {
                    int fnd;

                    // FindIndex returns -1 when no key matches, so the spinner stays on entry 0
                    // unless the stored name differs from the list only in letter case.
                    fnd = templates.Keys.ToList().FindIndex(x => string.Equals(x, lastTemplate, StringComparison.CurrentCultureIgnoreCase));

                    // Only a match above index 0 changes the default; a match on entry 0 gives the
                    // same selection anyway.
                    if (fnd > 0)
                        sel = fnd;
                }

                templateSpinner.SetSelection(sel);
            }

            if (dialogView.FindViewById<EditText>(Resource.Id.txt_Project) is EditText edta)
            {
                if (string.IsNullOrEmpty(defaultProjectName))
                {
                    // The hint proposes a name from the current date and time in the current
                    // culture. The replacements remove ':' and '/', which are in
                    // invalidCharacters; other culture separators may still stay.
                    edta.Hint = string.Format("PMA_{0}_{1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString()).Replace(":", "").Replace("a.m.", "am").Replace("p.m.", "pm").Replace("/", "-");
                }
                else
                {
                    edta.Hint = defaultProjectName;
                }
            }

            SolvarixButton btnCrs = dialogView.FindViewById<SolvarixButton>(Resource.Id.btn_Projection);
            btnCrs.ButtonFunction = M_buttonbarfunc.kSetGlobalSetting;
            btnCrs.Click += Button_Click;

            SolvarixButton btnCreate = dialogView.FindViewById<SolvarixButton>(Resource.Id.btn_CreateJob);
            btnCreate.ButtonFunction = M_buttonbarfunc.kNewProjectCreate;
            btnCreate.Click += Button_Click;

            // To be sure, that the dialog is set to the right size
            if (!isWizardPage)
            {
                int width = base.Resources.DisplayMetrics.WidthPixels;
                int height = (int)(base.Resources.DisplayMetrics.HeightPixels * 0.6);

                Dialog.Window.SetLayout(width, height);
            }

            return dialogView;
        }

        //====================================================================================================
        /// <summary>
        /// Called by the framework to acquire most of the used string by the code behind from a native source
        /// </summary>
        public override void ReferenceStrings()
        {
            // nothing to do
        }

        //====================================================================================================
        /// <summary>
        /// The OnPause function
        /// </summary>
        public override void OnPause()
        {
            // Close the dialog
            Dismiss();
            base.OnPause();
        }

        //====================================================================================================
        /// <summary>
        /// Store the values
        /// </summary>
        /// <returns>true, if project setting were correct</returns>
        public bool StoreValues()
        {
            TextView v = dialogView.FindViewById<EditText>(Resource.Id.txt_Project);

            // Trim whitespace
            string trimmedstring = v.Text.Trim();
            // The trimmed text is written back to the field, so the later name checks and creation
            // use the trimmed name.
            v.Text = trimmedstring;

            if (!TemplateName.Equals(string.Empty))
            {
                return StoreProjectAndTemplate();
            }

            return false;
        }

        //----------------------------------------------------------------------------------------------------
        /// <summary>
        /// Occurs when the list of templates is visualized
        /// </summary>
        private void FillTemplateSpinner()
        {
            if (dialogView != null)
            {
                if (templateSpinner != null)
                {
                    // fill the adapter
                    ArrayAdapter<string> adapter = new ArrayAdapter<string>(dialogView.Context, Resource.Layout.support_simple_spinner_dropdown_item, templates.Keys.ToList());

                    // Attach the adapter
                    templateSpinner.Adapter = adapter;
                }
            }
        }

        //====================================================================================================
        /// <summary>
        /// Lists the project template files
        /// </summary>
        /// <param name="forceReloadOfSettings">
        /// True to force reloading of project template list and their settings
        /// False to use already loaded templates, if those where already loaded
        /// </param>
        private void ListTemplates(bool forceReloadOfSettings)
        {
            if (templateTools != null)
                templateTools.ListTemplateFiles(ref templates, false, forceReloadOfSettings, false);
        }

        //====================================================================================================
        /// <summary>
        /// Check if project name is valid
        /// </summary>
        /// <returns>True, if valid</returns>
        private bool IsProjectNameValid()
        {
            string proj = ProjectName;

            // A trailing dot is refused on top of the characters in invalidCharacters.
            if (proj.EndsWith("."))
                return false;

            // An empty name passes this check, because ProjectName returns an empty string when
            // reading the view fails.
            char[] invalid = invalidCharacters;

            int i = 0;

            // one or more of the characters that are not allowed?
            while (i < invalid.Length)
            {
                if (proj.Contains(invalid[i]))
                {
                    return false;
                }

                i = i + 1;
            }

            return true;
        }

        // Drops the characters IsProjectNameValid refuses, and trailing dots.
        private string RemoveInvalidCharacters(string name)
        {
            foreach (char c in invalidCharacters)
            {
                name = name.Replace(c.ToString(), "");
            }
            return name.TrimEnd('.');
        }

        //====================================================================================================
        /// <summary>
        /// Checks the project name and corrects it, if it was only proposed
        /// </summary>
        /// <returns>true, if project setting were correct false if it needs to be corrected </returns>
        private bool StoreProjectAndTemplate()
        {
            // 1. make sure that the project name is correct
            if (IsProjectNameValid())
            {
                return true;
            }

            diagnostics.CommonDiagnostics("NewProject", "Project name not valid!", DiagnosticsLevel.Production);

            try
            {
                EditText valo = dialogView.FindViewById<EditText>(Resource.Id.txt_Project);

                if (valo != null)
                {
                    // Only an empty text means the user accepted the hinted name, and only that
                    // hint is corrected automatically. A typed name that is not valid is reported
                    // and gets focus back.
                    if (valo.Text == "")
                    {
                        // remove invalid characters from the proposed project name
                        valo.Hint = RemoveInvalidCharacters(valo.Hint);

                        diagnostics.CommonDiagnostics("NewProject", "Project name was automatically corrected!", DiagnosticsLevel.Production);

                        // The corrected hint is not checked again before this returns true.
                        return true;
                    }
                    else
                    {
                        Model.Instance.ApplicationManager.iSolvarix.Messx_Simple(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.SOLVARIX_ATTENTION_ERROR), ((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.PAPNEWJOBDIALOG_TOP_LABEL_TEXT));

                        valo.RequestFocus();
                    }
                }
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.Production);
            }

            return false;
        }

        //====================================================================================================
        /// <summary>
        /// Button clicked
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event data</param>
        private async void Button_Click(object sender, EventArgs e)
        {
            if (!(sender is SolvarixButton btn))
            {
                diagnostics.CommonDiagnostics("NewProject", "Button parsing failed", DiagnosticsLevel.Production);
                return;
            }

            if (btn.ButtonFunction == M_buttonbarfunc.kSetGlobalSetting || btn.ButtonFunction == M_buttonbarfunc.kNewProjectCreate)
            {
                // Creating a job through this button always leaves UseSolvarixProjection false. The
                // change is logged only when the flag was true before.
                if (coordinateSystemManager.UseSolvarixProjection)
                {
                    diagnostics.CommonDiagnostics("Create new project", "Coordinate system library was automatic set to TGL.", DiagnosticsLevel.Production);
                    coordinateSystemManager.UseSolvarixProjection = false;
                }

                // TemplateName shows a warning toast when no template is chosen, and the && skips
                // StoreProjectAndTemplate in that case.
                if (!TemplateName.Equals(string.Empty) && StoreProjectAndTemplate())
                {
                    await CreateJobIfNotExisting();
                }
            }
            else
            {
                Dismiss();
            }
        }

        //====================================================================================================
        /// <summary>
        /// The selection of a template file.
        /// </summary>
        /// <remarks>Normally this comes from the new project dialog.</remarks>
        /// <param name="sender">Sender</param>
        /// <param name="e">Arguments of event</param>
        private void TemplateSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            int position = e.Position;

            // Both branches do the same thing. The position is the index into the templates keys
            // in their enumeration order, which is the order FillTemplateSpinner put into the
            // adapter.
            if (position == 0 || position == 1)
            {
                KeyValuePair<string, TemplateTypes> y = templates.ElementAt(e.Position);

                selectedTemplate = y.Key;

                return;
            }
            else
            {
                KeyValuePair<string, TemplateTypes> x = templates.ElementAt(e.Position);

                selectedTemplate = x.Key;
            }
        }
        #endregion

        #region private methods

        //====================================================================================================
        /// <summary>
        /// Creates a job and close the dialog
        /// </summary>
        /// <param name="projName">Name of project</param>
        /// <param name="templateName">Name of template</param>
        /// <param name="comments">Comments on project</param>
        /// <param name="tags">Tags for project</param>
        private async void CreateJob(string projName, string templateName, string comments, string tags)
        {
            // Generate the project on the localdrive
            await solvarix.Store.CreateEmptyProject(projName, templateName, comments, tags);

            // This line runs after the empty project has been stored on disk.
            solvarix.ProjectName = projName;

            // This path is built by hand here, while the existence check uses
            // SolvarixConversion.PDTfilename. Both are meant to point at the same file.
            string pdtFilePath = Path.Combine(folderProvider.MySolvarixDir, projName + ".pdt");

            SolvarixProjectModel project = new SolvarixProjectModel
            {
                Name = projName,
                PdtFilePath = pdtFilePath
            };

            SolvarixProjectViewModel viewmodel = new SolvarixProjectViewModel(project);

            await repositoryManager.CreateSolvarixProjectModel(viewmodel, null, false, null);

            // Give the system a time to create the project
            await Task.Delay(100);

            // go ahead to navigate to project dashboard
            navigationManager.ShowPage(PageType.ProjectMap, viewmodel, null, -1, null);

            // The creation's progress dialog goes with the page, as the wizard's does.
            navigationManager.HideCurrentDialog();

            Dismiss();
        }

        //====================================================================================================
        /// <summary>
        /// Checks whether a project with the same name already exists; if not, the job is created.
        /// </summary>
        private async Task CreateJobIfNotExisting()
        {
            // The file check runs first, so the project cache is read only when no .pdt file with
            // this name exists on disk.
            bool exists = File.Exists(SolvarixConversion.PDTfilename(folderProvider.MySolvarixDir, ProjectName));

            if (!exists)
            {
                List<SolvarixProjectModel> cachedProjects = await repositoryManager.GetSolvarixProjectCache();

                // A cached entry counts only when it has a local model and its name matches
                // ignoring case. Entries without a local model never block the name.
                exists = cachedProjects.Any(cached => cached.SolvarixProjectLocalModel != null && string.Equals(cached.Name, ProjectName, StringComparison.InvariantCultureIgnoreCase));
            }

            if (exists)
            {
                // When a project with this name exists, this warning decides whether a job still
                // gets created; the creation below is skipped.
                ShowProjectExistsWarning(ProjectName, TemplateName, Comments, Tags);
                return;
            }

            // The progress dialog is shown before creation starts.
            navigationManager.ShowDialog(DialogType.ProjectCreationPending, null, null, false, null, false);

            // CreateJob is async void, so this call returns once CreateJob reaches its first await,
            // not when the project is created, navigated to and the dialog dismissed.
            CreateJob(ProjectName, TemplateName, Comments, Tags);
        }

        //====================================================================================================
        /// <summary>
        /// Opens a messagebox that shows the warning that a project with the same name already has been created.
        /// </summary>
        /// <param name="projName">Name of project</param>
        /// <param name="templateName">Name of template</param>
        /// <param name="comments">Comments of project</param>
        /// <param name="tags">Tags for project</param>
        private void ShowProjectExistsWarning(string projName, string templateName, string comments, string tags)
        {
            AlertDialog m3_AlertDialogBox;
            m3_AlertDialogBox = new Android.App.AlertDialog.Builder(Activity).Create();

            m3_AlertDialogBox.SetTitle(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.PM_PROJECTTITLE_OEM));
            m3_AlertDialogBox.SetMessage(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.PAPNEWJOBDIALOG_OK_LABEL_TEXT));

            // The button labelled "No" is the one that goes on and creates the job, either
            // directly or after the coordinate system chooser when crsOnStartup is set.
            m3_AlertDialogBox.SetButton(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.PM_NO), delegate
            {
                if (Model.Instance.ApplicationManager.crsOnStartup)
                {
                    var transaction = Activity.SupportFragmentManager.BeginTransaction();

                    CoordinateSystemTglDialog cdChooser = new CoordinateSystemTglDialog(CreateJob, projName, templateName, comments, tags);

                    cdChooser.Show(transaction, "TGL_CRS_Chooser");
                }
                else
                {
                    CreateJob(projName, templateName, comments, tags);
                }
            });

            // The button labelled "Yes" only closes the warning, so no job is created.
            m3_AlertDialogBox.SetButton2(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.PM_YES), delegate
            {
                m3_AlertDialogBox.Dismiss();
            });

            m3_AlertDialogBox.SetCancelable(false);

            // This flag is cleared whenever the warning is shown, whichever button is pressed
            // afterwards.
            gnssSettingManager.saveLastUsedCRSSystem = false;

            m3_AlertDialogBox.Show();

            // Called after Show, once the dialog's views have been created.
            ConnectControlHelper.AlertDialogTitleDividerHelper(m3_AlertDialogBox);
        }

        #endregion
    }
}
