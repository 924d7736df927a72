/*
 * Lets the user pick an export format for one cloud project and run it on the processing service.
 * Launch passes the project id as an intent extra. OnCreate resolves the project, downloads the
 * export configuration, appends the user's CSV formats and fills the spinner. The export button
 * stays disabled until formats are loaded and the project's cloud model is a
 * BrimetoConnectSolvarixProjectCloudModel. A click turns the chosen format into a ProcessorTask,
 * waits on it while progress messages are shown, and maps the final status to a message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Model.Export;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Processor;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Application.Droid.Activities
{
    /// <summary>
    /// Server-side export of a cloud project: the export formats come from the processor's export
    /// configuration, and the chosen one is run as a processor task into the project's export folder.
    /// </summary>
    [Activity(Theme = "@style/ThemeMaterial", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ProjectExportActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Extras key written by Launch and read back in OnCreate.
        /// </summary>
        private static readonly string SOLVARIX_PROJECT_ID = "SOLVARIX_PROJECT_ID";

        private readonly IRepositoryManager repositoryManager;
        private readonly IAuthenticationHandler authenticationHandler;
        private readonly IServiceUrlProvider serviceUrlProvider;
        private readonly IDiagnostics.IDiagnostics diagnostics;

        private SolvarixProjectModel project;
        /// <summary>
        /// Starts empty, so the click guard's bounds check holds before the configuration arrives.
        /// </summary>
        private List<ExportFileType> exportFileTypes = new List<ExportFileType>();
        private TextView statusText;
        private Spinner typeSpinner;
        private ProgressBar progressBar;
        private Button exportButton;

        public static void Launch(Activity activity, SolvarixProjectViewModel model)
        {
            var intent = new Intent(activity, typeof(ProjectExportActivity));
            var bundle = new Bundle();
            // Only the id crosses to the new activity; OnCreate reloads the full model from the
            // repository.
            bundle.PutString(SOLVARIX_PROJECT_ID, model.Id.ToString());
            intent.PutExtras(bundle);
            activity.StartActivity(intent);
        }

        public ProjectExportActivity()
        {
            // Services are resolved when Android constructs the activity, so they must be
            // registered with DependencyManager beforehand.
            repositoryManager = DependencyManager.Get<IRepositoryManager>();
            authenticationHandler = DependencyManager.Get<IAuthenticationHandler>();
            serviceUrlProvider = DependencyManager.Get<IServiceUrlProvider>();
            diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        }

        protected override async void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_project_export);
            Title = GetString(Resource.String.export_project_title);

            statusText = FindViewById<TextView>(Resource.Id.exportProject);
            typeSpinner = FindViewById<Spinner>(Resource.Id.exportContainer);
            progressBar = FindViewById<ProgressBar>(Resource.Id.progressBarExport);
            exportButton = FindViewById<Button>(Resource.Id.Export_OK);
            exportButton.Text = GetString(Resource.String.export_project);
            // Stays disabled until OnCreate has a format list and a suitable project; the click
            // handler checks both again anyway.
            exportButton.Enabled = false;
            exportButton.Click += ExportButton_Click;

            // A missing or unparsable id leaves project null, which keeps export disabled and
            // skips the user CSV formats.
            if (Guid.TryParse(Intent?.Extras?.GetString(SOLVARIX_PROJECT_ID), out var id))
            {
                project = await repositoryManager.GetSolvarixProjectModel(id);
            }

            statusText.Text = GetString(Resource.String.project_export_downloading_configuration);
            progressBar.Visibility = ViewStates.Visible;
            try
            {
                var configuration = await new SolvarixProcessorClient().GetPpmExportConfiguration();
                // A null configuration or list becomes an empty list, so the count check below
                // decides what the user sees.
                exportFileTypes = configuration?.ExportFileTypes ?? new List<ExportFileType>();
                if (project != null)
                {
                    exportFileTypes.AddRange(await repositoryManager.GetUserCsvFileTypes(project, null));
                }
            }
            catch (Exception ex)
            {
                // A failure keeps whatever formats were gathered before it; it is logged and the
                // screen falls through to the count check.
                diagnostics.LaunchpadDiagnostics(ex, "ProjectExportActivity configuration");
            }
            progressBar.Visibility = ViewStates.Gone;

            // With no formats, the screen stops at a failure message and the button stays
            // disabled.
            if (exportFileTypes.Count == 0)
            {
                statusText.Text = GetString(Resource.String.project_export_settings_failed);
                return;
            }

            statusText.Text = GetString(Resource.String.export_type);
            // The spinner shows each ExportFileType through its ToString in list order, so spinner
            // positions match indexes into exportFileTypes.
            var adapter = new ArrayAdapter<ExportFileType>(this, Android.Resource.Layout.SimpleSpinnerItem, exportFileTypes);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            typeSpinner.Adapter = adapter;
            exportButton.Enabled = project?.SolvarixProjectCloudModel is BrimetoConnectSolvarixProjectCloudModel;
        }

        private async void ExportButton_Click(object sender, EventArgs e)
        {
            int position = typeSpinner.SelectedItemPosition;
            // SelectedItemPosition is -1 when nothing is selected, which the bounds check covers;
            // the pattern match binds cloudModel for the task below.
            if (position < 0 || position >= exportFileTypes.Count || !(project?.SolvarixProjectCloudModel is BrimetoConnectSolvarixProjectCloudModel cloudModel))
            {
                return;
            }

            var exportFileType = exportFileTypes[position];
            // Defaults to PROD; QA maps to QA, Staging maps to STAGE, and any other endpoint type
            // stays PROD.
            var env = "PROD";
            switch (serviceUrlProvider.BrimetoServicesDeploymentEnvironmentType)
            {
                case BrimetoEndpointType.QA: env = "QA"; break;
                case BrimetoEndpointType.Staging: env = "STAGE"; break;
            }

            var processorTask = new ProcessorTask
            {
                AccessToken = null,
                Environment = env,
                FilesList = new List<string> { Path.GetFileName(project.PdtFilePath) },
                FolderIdentifier = cloudModel.BrimetoConnectExportFolderIdentifier,
                Description = exportFileType.Description,
                ProcessType = exportFileType.ProcessType,
                ProjectIdentifier = cloudModel.BrimetoConnectProjectIdentifier,
                HorizontalUnits = exportFileType.AvailableHorizontalUnitTypes?.Count > 0 ? exportFileType.AvailableHorizontalUnitTypes[0].ToString() : string.Empty,
                VerticalUnits = exportFileType.AvailableVerticalUnitTypes?.Count > 0 ? exportFileType.AvailableVerticalUnitTypes[0].ToString() : string.Empty,
                OnlyNewChangedDeleted = false,
                Source = PtSourceType.PPM
            };

            // Disabled while the task runs so a second click cannot start another; it is
            // re-enabled after any outcome.
            exportButton.Enabled = false;
            progressBar.Visibility = ViewStates.Visible;
            statusText.Text = GetString(Resource.String.starting_export);
            try
            {
                // Fetched inside the try, so a failure to get the user is reported like any export
                // failure.
                processorTask.User = await authenticationHandler.GetUserEMail();
                var client = new SolvarixProcessorClient();
                // Progress messages get the format description as a prefix and are posted with
                // RunOnUiThread, so the TextView is only touched on the UI thread.
                var status = await client.WaitOn(processorTask, exportFileType.Description + ": ", message => RunOnUiThread(() => statusText.Text = message));
                switch (status)
                {
                    case ProcessorTaskStatus.Successful:
                        statusText.Text = GetString(Resource.String.project_export_finished);
                        break;
                    case ProcessorTaskStatus.Unknown:
                        statusText.Text = GetString(Resource.String.project_export_status_unknown);
                        break;
                    default:
                        // Other statuses show the client's error message, or a generic failure
                        // text when it has none.
                        statusText.Text = string.IsNullOrEmpty(client.ErrorMessage) ? GetString(Resource.String.project_export_status_failed_unknown) : client.ErrorMessage;
                        break;
                }
            }
            catch (Exception ex)
            {
                diagnostics.LaunchpadDiagnostics(ex, "ProjectExportActivity export");
                statusText.Text = GetString(Resource.String.project_export_status_failed_unknown);
            }
            progressBar.Visibility = ViewStates.Gone;
            exportButton.Enabled = true;
        }
    }
}
