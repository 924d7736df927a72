/*
 * Loads one project through a fixed series of visible steps (verify, load, template, coordinate
 * system, grid files, starting map), keeps each step's state in a bound collection, and raises
 * LoadingFinished with true or false at the end. Init fetches the project by ProjectId and calls
 * LoadProject. LoadProject verifies the project, then either repairs it or loads it, and
 * PageUpdateWhenLoadingSurveyFinished checks the result flags stage by stage. A failing stage
 * hands off to a handler that downloads missing files from the cloud, asks the user through a
 * dialog, or cancels. Most recoveries call LoadProject again, so loading restarts from
 * verification. A static CancellationTokenSource, created in Init and disposed and cleared on
 * finish or cancel, carries the user's cancel request into the load calls and into the checks
 * between stages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Model.Projection;
using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.ViewModels.ProjectLoadingPage
{
	using IDiagnostics = Brimeto.Solvarix.IDiagnostics.IDiagnostics;
	using IFolderProvider = Brimeto.Solvarix.IFolderProvider.IFolderProvider;

	public partial class ProjectLoadingViewModel : NotificationBase
	{
		/// <summary>
		/// Services passed to the constructor. They are readonly, so each instance keeps the same
		/// services for its whole life.
		/// </summary>
		private readonly IRepositoryManager _repositoryManager;
		private readonly INavigationManager _navigationManager;
		/// <summary>
		/// Model whose Store loads, repairs and combines the project, and whose LastTemplateName
		/// and CoordinateSystem the recovery paths read.
		/// </summary>
		private readonly ISolvarix _solvarixModel;
		private readonly IDiagnostics _diagnostics;
		private readonly INotificationManager _notificationManager;
		private readonly ITranslationManager _translationManager;
		private readonly ICoordinateSystemManager _coordinateSys;
		private readonly IGNSSSettingManager _gnssSettingManager;
		private readonly IFolderProvider _folderProvider;
		private readonly IBrimetoLicensingV2 _brimetoLicensing;
		/// <summary>
		/// Static, so every instance of this class shares it. Init replaces it, CancelLaunch
		/// cancels it, and CancelLoading and TryToExitLoadingScreen dispose it and set it to null.
		/// </summary>
		private static CancellationTokenSource _solvarixCancellationTokenSource;
		/// <summary>
		/// Starts with the six default steps. Repair and CancelLoading steps are not in it until
		/// UpdateLoadingStep first reports them and inserts them.
		/// </summary>
		private readonly ObservableCollection<ProjectLoadingStepViewModel> _loadProjectStepViewModels;

		/// <summary>
		/// event that will be fired ones the project loading finished
		/// </summary>
		public EventHandler<bool> LoadingFinished;

		/// <summary>
		/// Resolves each dependency from DependencyManager and passes them to the main constructor
		/// in the same order.
		/// </summary>
		public ProjectLoadingViewModel() : this(DependencyManager.Get<IRepositoryManager>(),
			DependencyManager.Get<INavigationManager>(), DependencyManager.Get<ISolvarix>(),
			DependencyManager.Get<IDiagnostics>(), DependencyManager.Get<INotificationManager>(),
			DependencyManager.Get<ITranslationManager>(), DependencyManager.Get<ICoordinateSystemManager>(),
			DependencyManager.Get<IGNSSSettingManager>(), DependencyManager.Get<IFolderProvider>(),
			DependencyManager.Get<IBrimetoLicensingV2>())
		{
		}

		/// <summary>
		/// view model to manage loading progress (screen) bar
		/// </summary>
		public ProjectLoadingViewModel(IRepositoryManager repositoryManager,
			INavigationManager navigationManager, ISolvarix solvarix, IDiagnostics diagnostics,
			INotificationManager notificationManager, ITranslationManager translationManager,
			ICoordinateSystemManager coordinateSystemManager, IGNSSSettingManager gnssSettingManager,
			IFolderProvider folderProvider, IBrimetoLicensingV2 brimetoLicensingV2)
		{
			// Only stores the services and builds the step list; nothing is loaded until Init
			// runs.
			_repositoryManager = repositoryManager;
			_navigationManager = navigationManager;
			_notificationManager = notificationManager;
			_solvarixModel = solvarix;
			_diagnostics = diagnostics;
			_translationManager = translationManager;
			_coordinateSys = coordinateSystemManager;
			_gnssSettingManager = gnssSettingManager;
			_folderProvider = folderProvider;
			_brimetoLicensing = brimetoLicensingV2;

			// create default steps
			_loadProjectStepViewModels = new ObservableCollection<ProjectLoadingStepViewModel>
			{
				new ProjectLoadingStepViewModel(LoadProjectStepType.Verify, LoadProjectStepStatus.Waiting, null),
				new ProjectLoadingStepViewModel(LoadProjectStepType.Loading, LoadProjectStepStatus.Waiting, null),
				new ProjectLoadingStepViewModel(LoadProjectStepType.Template, LoadProjectStepStatus.Waiting, null),
				new ProjectLoadingStepViewModel(LoadProjectStepType.Crs, LoadProjectStepStatus.Waiting, null),
				new ProjectLoadingStepViewModel(LoadProjectStepType.Tgl, LoadProjectStepStatus.Waiting, null),
				new ProjectLoadingStepViewModel(LoadProjectStepType.StartingMap, LoadProjectStepStatus.Waiting, null)
			};
		}

		/// <summary>
		/// Must be set before Init, which uses it to fetch the project model.
		/// </summary>
		public Guid ProjectId { get; set; }

		/// <summary>
		/// Set by Init. Most methods read its Name or cloud model, so they need Init to have run
		/// first.
		/// </summary>
		public SolvarixProjectViewModel SolvarixProjectViewModel { get; private set; }
		public ObservableCollection<ProjectLoadingStepViewModel> LoadProjectStepViewModels =>
			_loadProjectStepViewModels;


		/// <summary>
		/// Starts a new load. The outcome is reported through LoadingFinished, not through this
		/// task's result, because dialog callbacks can carry loading on after the task has
		/// completed.
		/// </summary>
		public async Task Init()
		{
			// Creating a new source here replaces whatever the shared static field held from an
			// earlier load.
			_solvarixCancellationTokenSource = new CancellationTokenSource();
			var solvarixProjectModel = await _repositoryManager.GetSolvarixProjectModel(ProjectId);

			SolvarixProjectViewModel = new SolvarixProjectViewModel(solvarixProjectModel);

			await LoadProject();
		}

		/// <summary>
		/// Finds the insert position by adding the new step's type to the existing types, sorting
		/// them by numeric enum value and taking the new type's index. If the existing values are
		/// 0, 2 and 5 and the new one is 3, the sorted list is 0, 2, 3, 5, so the step is inserted
		/// at index 2. This only places the step correctly when the collection is already in enum
		/// order.
		/// </summary>
		private void AddLoadStepSorted(ObservableCollection<ProjectLoadingStepViewModel> loadProjectStepViewModels,
			ProjectLoadingStepViewModel projectLoadingStepViewModel)
		{
			var allListItems = loadProjectStepViewModels.Select(o => o.LoadProjectStepType).ToList();
			allListItems.Add(projectLoadingStepViewModel.LoadProjectStepType);

			var currentPosition = allListItems.OrderBy(i => (int) i).ToList().IndexOf(projectLoadingStepViewModel.LoadProjectStepType);
			loadProjectStepViewModels.Insert(currentPosition, projectLoadingStepViewModel);
		}

		/// <summary>
		/// Filter for HandleCrsLoadFailure. It keeps the upload options whose Identifier equals the
		/// project's cloud identifier, using an ordinal string comparison. That caller only applies
		/// it when the cloud model is not null.
		/// </summary>
		private bool IfNeededToIncludeTemplateInUploadList(UploadOptionModel uploadOptionModel)
		{
			return string.Equals(uploadOptionModel.Identifier, SolvarixProjectViewModel.SolvarixProjectCloudModel.Identifier);
		}

		/// <summary>
		/// Callback from the send-diagnostics dialog. Only the M_KeyInDiag message with result 1
		/// sends anything; in every other case onFinish runs at once. For a send, obj is taken as
		/// the sender address.
		/// </summary>
		private void SendDiagnosticsToSolvarixCallback(int result, ChoiceAlertID messageID, object obj, DeserializeDataResult deserializeDataResult, Action onFinish)
		{
			if (messageID != ChoiceAlertID.M_KeyInDiag || result != 1)
			{
				if (onFinish != null)
				{
					onFinish();
				}

				return;
			}

			var fromAddress = obj as string;
			string toAddress = null;
			// The destination address comes from the DiagnosticToAdress config entry and falls
			// back to the diagnostics default when the entry is not found.
			if (config.FindEntry("DiagnosticToAdress", ref toAddress) == false)
				toAddress = _diagnostics.LoggingConfig.DefaultToAddress;

			string regkey = null;
			config.FindEntry("DiagnosticLabel", ref regkey);

			// The backup is sent on the thread pool without awaiting, so onFinish runs straight
			// away and does not wait for the send to finish.
			Task.Run(() => _diagnostics.SendStoreDiagnosticsToSolvarix(toAddress, fromAddress, deserializeDataResult.BackupPath));

			if (onFinish != null)
			{
				onFinish();
			}
		}

		/// <summary>
		/// Shows Verify in progress, asks the administration whether a repair is needed, then marks
		/// Verify finished. The backup file name comes back through the ref argument and is passed
		/// on to the load or the repair.
		/// </summary>
		private RepairTestResult TestIfProjectNeedsToBeRepaired(out String backupFilename)
		{
			UpdateLoadingStep(LoadProjectStepType.Verify, LoadProjectStepStatus.InProgress, null);

			backupFilename = "";
			var result = _solvarixModel.SolvarixAdministration.TestIfRepairNeeded(SolvarixProjectViewModel.Name, ref backupFilename, false);

			UpdateLoadingStep(LoadProjectStepType.Verify, LoadProjectStepStatus.Finished, null);

			return result;
		}

		/// <summary>
		/// Loads the survey, passing the backup name from verification as the repair-mode argument,
		/// together with the shared cancellation token. An exception is logged and triggers
		/// CancelLoading. The method then returns null, which the caller's checks route to the
		/// failure branch of HandleLoadResult.
		/// </summary>
		private async Task<DeserializeDataResult> LoadPdtProject(string repairMode)
		{
			UpdateLoadingStep(LoadProjectStepType.Loading, LoadProjectStepStatus.InProgress, null);

			try
			{
				var deserializeDataResult = await _solvarixModel.Store.LoadSurvey((SolvarixProjectModel)SolvarixProjectViewModel, repairMode, false, _solvarixCancellationTokenSource.Token);
				UpdateLoadingStep(LoadProjectStepType.Loading, LoadProjectStepStatus.Finished, null);
				return deserializeDataResult;
			}
			catch (Exception exception)
			{
				_diagnostics.LaunchpadDiagnostics(exception, $"Exception during LoadSurvey \"{SolvarixProjectViewModel.Name}\"");
				CancelLoading();
			}

			return null;
		}

		/// <summary>
		/// A specific reason is chosen only when the archive was unpacked and the project file was
		/// read. The checks run in this order: unsupported projection, format too old, format too
		/// new. Anything else gets the generic failure text followed by the project name in
		/// brackets. Each path also writes a launchpad log line.
		/// </summary>
		private string GetLoadingFailedMessage(DeserializeDataResult deserializeDataResult)
		{
			if (deserializeDataResult != null && deserializeDataResult.Unpack && deserializeDataResult.PdnProjectFile == FileReadStatusType.Success)
			{
				if (deserializeDataResult.SupportedProjection == false)
				{
					_diagnostics.LaunchpadDiagnostics($"Project Loading Failed ({SolvarixProjectViewModel.Name}), project containes old solvarix crs");
					return _translationManager.GetTranslationFromId("LoadingErrorIsOldSolvarixCRS");
				}

				if (deserializeDataResult.VersionNumberNotToLow == false)
				{
					_diagnostics.LaunchpadDiagnostics($"Project Loading Failed ({SolvarixProjectViewModel.Name}), format is older than supported");
					return _translationManager.GetTranslationFromId("LoadingErrorOlderFormat");
				}

				if (deserializeDataResult.VersionNumberNotToHigh == false)
				{
					_diagnostics.LaunchpadDiagnostics($"Project Loading Failed ({SolvarixProjectViewModel.Name}), format is newer than supported");
					return _translationManager.GetTranslationFromId("LoadingErrorNewerFormat");
				}
			}

			_diagnostics.LaunchpadDiagnostics($"Project Loading Failed ({SolvarixProjectViewModel.Name}), unknown reason");
			return $"{_translationManager.GetTranslationFromId("ProjectLoadingFailed")} ({SolvarixProjectViewModel.Name})";
		}

		/// <summary>
		/// Checks the load result in stage order: basic load, cancellation, template, CRS, then
		/// grid files. Each passed stage is marked finished before the next one is checked. The
		/// first stage that fails hands off to its handler and returns, so TryToExitLoadingScreen
		/// is reached only when every stage has passed.
		/// </summary>
		protected async Task PageUpdateWhenLoadingSurveyFinished(DeserializeDataResult deserializeDataResult)
		{
			UpdateLoadingStep(LoadProjectStepType.Loading, LoadProjectStepStatus.Finished, null);

			// A missing result, a failed unpack or an unreadable project file goes straight to
			// HandleLoadResult. There, a failed project load shows the reason and ends in
			// CancelLoading.
			if (deserializeDataResult == null ||
			    deserializeDataResult.Unpack == false || deserializeDataResult.PdnProjectFile != FileReadStatusType.Success)
			{
				HandleLoadResult(deserializeDataResult, TryToExitLoadingScreen, CancelLoading);
				return;
			}

			// This runs between the survey load and the template check, so a cancel request that
			// comes in during LoadSurvey is honoured here.
			if (_solvarixCancellationTokenSource.Token.IsCancellationRequested)
			{
				CancelLoading();
				return;
			}

			if (deserializeDataResult.LoadTemplateResult == false)
			{
				// If any of the GIS definition, the LSG file or the feature file was not found,
				// the result first goes through HandleLoadResult. A project that loaded then
				// continues with RetryTemplateLoading as its success action. Other template
				// failures go straight to HandleTemplateLoadFailure.
				if (deserializeDataResult.GisDefinition == FileReadStatusType.NotFound ||
				    deserializeDataResult.Lsg == FileReadStatusType.NotFound ||
				    deserializeDataResult.Feature == FileReadStatusType.NotFound)
				{
					HandleLoadResult(deserializeDataResult, RetryTemplateLoading, CancelLoading);
					return;
				}

				await HandleTemplateLoadFailure();
				return;
			}

			UpdateLoadingStep(LoadProjectStepType.Template, LoadProjectStepStatus.Finished, null);

			if (deserializeDataResult.Crs == false)
			{
				await HandleCrsLoadFailure();
				return;
			}

			UpdateLoadingStep(LoadProjectStepType.Crs, LoadProjectStepStatus.Finished, null);
			if (deserializeDataResult.Tgl == false)
			{
				HandleTglLoadFailure();
				return;
			}

			UpdateLoadingStep(LoadProjectStepType.Tgl, LoadProjectStepStatus.Finished, null);
			HandleLoadResult(deserializeDataResult, TryToExitLoadingScreen, CancelLoading);
		}

		/// <summary>
		/// async void so that it fits the Action parameter of HandleLoadResult; nothing awaits it.
		/// </summary>
		private async void RetryTemplateLoading()
		{
			await HandleTemplateLoadFailure();
		}

		/// <summary>
		/// Builds a template named after the project, then combines the project file with it. The
		/// save result is only passed to diagnostics, so the template step is marked finished and
		/// loading restarts either way.
		/// </summary>
		private async Task HandleTemplateAutoCreate(string pdnFileName)
		{
			_diagnostics.SaveProjectDiagnosticsStart(SolvarixProjectViewModel.Name, "ProjectLoadingViewModel.HandleTemplateAutoCreate(...)");

			await new TemplateFileWorker(_diagnostics, _folderProvider, SolvarixProjectViewModel.Name, SolvarixProjectViewModel.Name).AutoCreateTemplate(SolvarixProjectViewModel.Name);

			var saveResult = this._solvarixModel.Store.Combine(pdnFileName, true, true, SaveSurveyCaller.AutoCreate);

			_diagnostics.SaveProjectDiagnosticsFinish(saveResult, "ProjectLoadingViewModel.HandleTemplateAutoCreate(...)");

			UpdateLoadingStep(LoadProjectStepType.Template, LoadProjectStepStatus.Finished, null);

			await LoadProject();
		}

		/// <summary>
		/// Rewrites the project file so that it points at the chosen global template. If no lookup
		/// model exists for the template name, the user is told, the failure is logged and loading
		/// is cancelled before anything is written.
		/// </summary>
		private async Task HandleTemplateChange(string templateName, string pdnFileName)
		{
			_diagnostics.SaveProjectDiagnosticsStart(SolvarixProjectViewModel.Name, "ProjectLoadingViewModel.HandleTemplateChange(...)");

			var pdnFileWorker = new PdnFileWorker(_diagnostics, _folderProvider, pdnFileName);
			ProjectDataWorkerBase projectDataWorker = pdnFileWorker;
			await projectDataWorker.ReadAll(true, default);

			//copy the values from the template lookup model to the project properties
			var templateLookupFileWorker = new TemplateLookupFileWorker(_diagnostics, _folderProvider);
			var globalTemplateLookupModel = templateLookupFileWorker.ReadGlobalTemplateFileLookupModel(_folderProvider.ConfigFilesDir, templateName);

			if (globalTemplateLookupModel is null)
			{
				_diagnostics.SaveProjectDiagnosticsFinish(false, "ProjectLoadingViewModel.HandleTemplateChange(...)");
				_notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("CannotLoadTemplate"), ToastType.Error);
				_diagnostics.LaunchpadDiagnostics($"Cannot Load or create Template {templateName}");
				CancelLoading();
				return;
			}

			// File names shared by both template versions. The switch below adds the files that
			// only V1 or only V2 uses; any other version gets just these shared names.
			projectDataWorker.ProjectDataContainer.SurveyStaticProperty.FileNameTemplate = templateName;
			projectDataWorker.ProjectDataContainer.SurveyStaticProperty.FileNameSymbol = globalTemplateLookupModel.Symbol;
			projectDataWorker.ProjectDataContainer.SurveyStaticProperty.FileNameSchema = globalTemplateLookupModel.Gis;
			projectDataWorker.ProjectDataContainer.SurveyStaticProperty.FileNameGisDisplay = globalTemplateLookupModel.GisDisplay;
			projectDataWorker.ProjectDataContainer.SurveyStaticProperty.FilenameGisSearch = globalTemplateLookupModel.GisSearch;
			projectDataWorker.ProjectDataContainer.SurveyStaticProperty.FileNameCodes = globalTemplateLookupModel.Feature;
			projectDataWorker.ProjectDataContainer.SurveyStaticProperty.FileNameSofCodes = globalTemplateLookupModel.Sof;

			switch (globalTemplateLookupModel.TemplateVersion) //set the correct file names in the project
			{
				case TemplateVersion.V1:
					projectDataWorker.ProjectDataContainer.SurveyStaticProperty.FileNameLayer = globalTemplateLookupModel.Layer;
					projectDataWorker.ProjectDataContainer.SurveyStaticProperty.FileNamePointStyles = globalTemplateLookupModel.Point;
					projectDataWorker.ProjectDataContainer.SurveyStaticProperty.FileNameLineStyles = globalTemplateLookupModel.Line;
					break;
				case TemplateVersion.V2:
					projectDataWorker.ProjectDataContainer.SurveyStaticProperty.FilenameLsgpl = globalTemplateLookupModel.Lsg;
					projectDataWorker.ProjectDataContainer.SurveyStaticProperty.LocalLanguage = globalTemplateLookupModel.LanguageLocal;
					break;
				default:
					break;
			}

			var saveResult = false;

			// If the write throws, the exception is swallowed. saveResult stays false, and that
			// value is only passed to diagnostics.
			try
			{
				pdnFileWorker.WriteAll();
				saveResult = true;
			}
			catch
			{
				//ignore
			}

			// The out argument replaces globalTemplateLookupModel, so the two upgrade calls below
			// use the model that WriteGlobalToLocal returns.
			templateLookupFileWorker.WriteGlobalToLocal(SolvarixProjectViewModel.Name, templateName, _folderProvider.MySolvarixDir, out globalTemplateLookupModel);
			new TemplateFileWorker(_diagnostics, _folderProvider, SolvarixProjectViewModel.Name, templateName).UpgradeLocalTemplate(SolvarixProjectViewModel.Name, globalTemplateLookupModel);
			templateLookupFileWorker.UpgradeLocalTemplateLookupModel(SolvarixProjectViewModel.Name, templateName, globalTemplateLookupModel);

			_diagnostics.SaveProjectDiagnosticsFinish(saveResult, "ProjectLoadingViewModel.HandleTemplateChange(...)");

			// The combine decides the outcome. On failure the user is told and loading is
			// cancelled; on success the template step is marked finished and loading restarts.
			if (this._solvarixModel.Store.Combine(this.SolvarixProjectViewModel.PdtFilePath, true, true, SaveSurveyCaller.Template) == false)
			{
			    _notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("CannotLoadTemplate"), ToastType.Error);
				_diagnostics.LaunchpadDiagnostics($"Cannot Load or create Template {templateName}");
				CancelLoading();
				return;
			}

			UpdateLoadingStep(LoadProjectStepType.Template, LoadProjectStepStatus.Finished, null);
			await LoadProject();
		}

		/// <summary>
		/// Resolves the cloud identifier to download the template from. A cloud identifier on the
		/// project takes precedence over the argument. With no identifier at all, the method syncs
		/// and reads the upload options: none cancels loading, exactly one is used directly, and
		/// several open a dialog whose choice comes back through OnTemplateSelected.
		/// </summary>
		private async Task HandleMissingTemplate(string templateName, TemplateModel template, string identifier)
		{
			if (this.SolvarixProjectViewModel is null)
				throw new ArgumentNullException("SolvarixProjectViewModel cannot be null!");

			if (string.IsNullOrEmpty(SolvarixProjectViewModel.SolvarixProjectCloudModel?.Identifier) == false)
			{
				identifier = this.SolvarixProjectViewModel.SolvarixProjectCloudModel?.Identifier;
			}

			if (String.IsNullOrEmpty(identifier))
			{
				await _repositoryManager.Sync();

				var solvarixUploadOptions = await _repositoryManager.GetUploadOptionModelList();

				if (solvarixUploadOptions == null || solvarixUploadOptions.Count < 1)
				{
					// With no upload options, nothing is shown and loading is cancelled.
					CancelLoading();
					return;
				}

				if (solvarixUploadOptions.Count == 1)
				{
					identifier = solvarixUploadOptions[0].Identifier;
				}
				else
				{
					// The dialog passes the chosen option's identifier back with the same
					// download-type template. A null choice passes a null identifier, which leads
					// back to the sync and this dialog.
					_navigationManager.ShowSelectionDialog(DialogType.TemplateSelection, solvarixUploadOptions,
						x => OnTemplateSelected(templateName, template, x?.Identifier), "", "");
					return;
				}
			}

			// If a single option had an empty identifier, the else branch applies: with
			// synchronization active the user is asked to sync first and loading is cancelled;
			// otherwise nothing further happens here.
			if (String.IsNullOrEmpty(identifier) == false)
			{
				var result = await DownloadTemplate(new UploadOptionModel
				{
					Identifier = identifier,
					FileName = this._solvarixModel.LastTemplateName
				});
				// A failed download warns the user and then offers the local template selection.
				if (result)
				{
					UpdateLoadingStep(LoadProjectStepType.Template, LoadProjectStepStatus.Finished, null);
					await LoadProject();
				}
				else
				{
					_notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("NoServerTemplate"), ToastType.Warning);
					SendTemplateFileMissingNotificationAndLogging(templateName);
				}
			}
			else if (_repositoryManager.SynchronizationActive)
			{
				_notificationManager.SendSolvarixNotification($"{_translationManager.GetTranslationFromId("SyncFirst")} ({SolvarixProjectViewModel.Name})", ToastType.Warning);
				CancelLoading();
			}
		}

		/// <summary>
		/// Takes the template name from LastTemplateName by dropping the extension and removing
		/// "template.". For example, "template.roads.xml" becomes "template.roads" and then
		/// "roads". When the device is online, the cloud is available and the project has a cloud
		/// model, the template files are downloaded with the project's identifier and loading
		/// restarts. In every other case the user is asked to choose a template.
		/// </summary>
		private async Task HandleTemplateLoadFailure()
		{
			UpdateLoadingStep(LoadProjectStepType.Template, LoadProjectStepStatus.InProgress, null);

			var templateName = string.Empty;
			if (string.IsNullOrEmpty(_solvarixModel.LastTemplateName) == false)
			{
				templateName = Path.GetFileNameWithoutExtension(_solvarixModel.LastTemplateName).Replace("template.", "");

				if (Connectivity.NetworkAccess == NetworkAccess.Internet && _repositoryManager.CloudAvailable &&
				    SolvarixProjectViewModel.SolvarixProjectCloudModel != null)
				{
					var uploadOptionModel = new UploadOptionModel
					{
						Identifier = SolvarixProjectViewModel.SolvarixProjectCloudModel.Identifier,
						FileName = _solvarixModel.LastTemplateName
					};

					if (await _repositoryManager.DownloadTemplateFiles(uploadOptionModel, OnTemplateDownloadProgress))
					{
						await LoadProject();
						UpdateLoadingStep(LoadProjectStepType.Template, LoadProjectStepStatus.Finished, null);
						return;
					}
				}
			}

			// Also reached when LastTemplateName is empty, in which case the selection dialog gets
			// an empty template name.
			_notificationManager.SendSolvarixNotification($"{_translationManager.GetTranslationFromId("tm_ChooseTemplate")} ({SolvarixProjectViewModel.Name})", ToastType.Warning);
			SendTemplateFileMissingNotificationAndLogging(templateName);
		}

		/// <summary>
		/// Logs the missing JXL file for the selected zone. A download is only offered with a
		/// subscription license in Connect cloud mode and at least one upload option.
		/// </summary>
		private async Task HandleCrsLoadFailure()
		{
			UpdateLoadingStep(LoadProjectStepType.Crs, LoadProjectStepStatus.InProgress, null);

			var jxlFileName = TGLUtils.GetJXLFileName(_gnssSettingManager.Survey_ZoneSelected);
			_diagnostics.LaunchpadDiagnostics($"Project Loading Failed ({SolvarixProjectViewModel.Name}), missing file: {jxlFileName}");

			var isCloudLicense = _brimetoLicensing.LicenseFlavor == LicensingFlavor.subscription &&
			                     _repositoryManager.ServiceModel.CloudMode == CloudMode.Connect;

			var uploadOptions = await _repositoryManager.GetUploadOptionModelList();

			// Narrows the options to those matching the project's cloud identifier, but keeps the
			// full list when none match. For example, options A, B and C with a project identifier
			// of B leave only B, which is then downloaded without a dialog.
			if (SolvarixProjectViewModel.SolvarixProjectCloudModel != null && uploadOptions != null)
			{
				var projectUploadOptions = uploadOptions.Where(IfNeededToIncludeTemplateInUploadList).ToList();
				if (projectUploadOptions.Any())
				{
					uploadOptions = projectUploadOptions;
				}
			}

			if (isCloudLicense == false || uploadOptions == null || uploadOptions.Count < 1)
			{
				_notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("SolvarixCRSUserDefinitionIsMissing"), ToastType.Error);
				CancelLoading();
				return;
			}

			// Exactly one option is downloaded directly; several open a selection dialog that gets
			// the JXL file name.
			if (uploadOptions.Count == 1)
			{
				await DownloadCoordinateSystem(uploadOptions[0]);
				return;
			}

			_navigationManager.ShowSelectionDialog(DialogType.UserCrsSelection, uploadOptions, OnCoordinateSystemSelected, "", Path.GetFileName(jxlFileName));
		}

		/// <summary>
		/// async void adapter so the dialog can call DownloadCoordinateSystem as its callback.
		/// </summary>
		private async void OnCoordinateSystemSelected(UploadOptionModel uploadOptionModel)
		{
			await DownloadCoordinateSystem(uploadOptionModel);
		}

		/// <summary>
		/// A null choice or an unset cloud mode cancels loading. The download's own result is not
		/// checked; success is instead judged by the projection being TGL and by the zone's JXL
		/// file existing afterwards.
		/// </summary>
		private async Task DownloadCoordinateSystem(UploadOptionModel uploadOptionModel)
		{
			if (uploadOptionModel == null || _repositoryManager.ServiceModel.CloudMode == CloudMode.UnSet)
			{
				_notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("SolvarixCRSUserDefinitionIsMissing"), ToastType.Error);
				CancelLoading();
				return;
			}

			await _repositoryManager.DownloadUserCoordinateSystemFiles(uploadOptionModel, OnCoordinateSystemDownloadProgress);

			var tglProjectionProperty = _solvarixModel.Store.ProjectDataContainer.ProjectionProperty as TglProjectionPropertyModel;
			if (tglProjectionProperty == null)
			{
				_notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("LoadingErrorIsOldSolvarixCRS"), ToastType.Error);
				CancelLoading();
				return;
			}

			var jxlFileExists = File.Exists(TGLUtils.GetJXLFileName(tglProjectionProperty.ZoneSelected));
			// The CRS step is marked finished before the file check, so a missing file shows the
			// step as finished just before loading is cancelled.
			UpdateLoadingStep(LoadProjectStepType.Crs, LoadProjectStepStatus.Finished, null);

			if (jxlFileExists == false)
			{
				_notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("SolvarixCRSUserDefinitionIsMissing"), ToastType.Error);
				CancelLoading();
				return;
			}

			await LoadProject();
		}

		/// <summary>
		/// Reports its progress on the Template step through OnServerTemplateDownloadProgress.
		/// </summary>
		private async Task<bool> DownloadTemplate(UploadOptionModel uploadOptionModel)
		{
			return await _repositoryManager.DownloadTemplateFiles(uploadOptionModel, OnServerTemplateDownloadProgress);
		}

		/// <summary>
		/// The old projection is no longer supported, so it ends loading with a warning. Otherwise
		/// the grid-file dialog is shown with the required grid files, and OnTglDialogFinished
		/// continues from there. An exception is logged at error level and the method returns.
		/// </summary>
		private void HandleTglLoadFailure()
		{
			UpdateLoadingStep(LoadProjectStepType.Tgl, LoadProjectStepStatus.InProgress, null);

			try
			{
				if (_coordinateSys.UseSolvarixProjection)
				{
					_diagnostics.LaunchpadDiagnostics("Load Project", "Old Solvarix coordinate system not supported anymore");
					_notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("SolvarixCRSDefinitionNotSupported"), ToastType.Warning);
					CancelLoading();
					return;
				}

				List<string> requiredGridFiles = _solvarixModel.CoordinateSystem.RequiredGridFiles;
				_navigationManager.ShowTglDialog(OnTglDialogFinished, requiredGridFiles);
			}
			catch (Exception exception)
			{
				_diagnostics.CommonDiagnostics(exception, "", DiagnosticsLevel.Error);
			}
		}

		/// <summary>
		/// A false result cancels loading. A true result marks the grid step finished and restarts
		/// loading on the thread pool without awaiting it.
		/// </summary>
		private void OnTglDialogFinished(bool successful)
		{
			if (successful == false)
			{
				CancelLoading();
				return;
			}

			UpdateLoadingStep(LoadProjectStepType.Tgl, LoadProjectStepStatus.Finished, null);
			Task.Run(() => LoadProject());
		}

		/// <summary>
		/// Entry point for each attempt and for every restart after a recovery, so each pass begins
		/// again with verification. The cancel check comes after verification so that a cancel
		/// request is seen before the long load starts.
		/// </summary>
		private async Task LoadProject()
		{
			var testRepairResult = this.TestIfProjectNeedsToBeRepaired(out var backupFilename);

			// View: Cancel/Back/Page Exit
			if (_solvarixCancellationTokenSource.Token.IsCancellationRequested)
			{
				CancelLoading();
				return;
			}

			if (testRepairResult == RepairTestResult.Repair)
			{
				await RepairProject(backupFilename);
				return;
			}

			_diagnostics.LaunchpadDiagnostics($"Load project: {SolvarixProjectViewModel.Name}");
			// The backup file name from verification is passed as LoadSurvey's repair-mode
			// argument.
			var solvarixLoadResult = await LoadPdtProject(backupFilename);
			await PageUpdateWhenLoadingSurveyFinished(solvarixLoadResult);
		}

		/// <summary>
		/// repairing the solvarix project asynchronous
		/// </summary>
		private async Task RepairProject(string backupFilename)
		{
			UpdateLoadingStep(LoadProjectStepType.Repair, LoadProjectStepStatus.InProgress, null);
			_diagnostics.LaunchpadDiagnostics($"Repair project: {SolvarixProjectViewModel.Name}");
			_diagnostics.SaveProjectDiagnosticsStart(SolvarixProjectViewModel.Name, "ProjectLoadingViewModel.RepairProject(...)");

			DeserializeDataResult deserializeDataResult = null;

			try
			{
				// Same load as LoadPdtProject but with the repair flag set to true.
				deserializeDataResult = await _solvarixModel.Store.LoadSurvey((SolvarixProjectModel)SolvarixProjectViewModel, backupFilename, true, _solvarixCancellationTokenSource.Token);
			}
			catch (Exception exception)
			{
				_diagnostics.LaunchpadDiagnostics(exception, $"Exception during LoadSurvey \"{SolvarixProjectViewModel.Name}\"");
				CancelLoading();
			}

			// Success here is judged by LoadResult, not by the LoadProjectResult flag that
			// HandleLoadResult reads.
			var result = deserializeDataResult != null && deserializeDataResult.LoadResult;
			_diagnostics.SaveProjectDiagnosticsFinish(result, "ProjectLoadingViewModel.RepairProject(...)");

			// On this failure path, LoadingFinished is raised only if the exception branch above
			// has already called CancelLoading.
			if (result == false)
			{
				_solvarixModel.SendNotification($"{_translationManager.GetTranslationFromId("ProjectLoadingFailed")} {SolvarixProjectViewModel.Name}", ToastType.Error);
				_diagnostics.LaunchpadDiagnostics($"Project Loading Failed {SolvarixProjectViewModel.Name}");
				SolvarixProjectViewModel.IsLoadingProject = false;
				return;
			}

			// Make sure escode is in coding state
			if (_solvarixModel.EscodeWorker.ESCODE_GetCurrentCode() != null)
			{
				_solvarixModel.EscodeWorker.CodingActive = true;
				_solvarixModel.EscodeWorker.CodingDisabled = false;
			}

			UpdateLoadingStep(LoadProjectStepType.Repair, LoadProjectStepStatus.Finished, null);

			// A successful repair then goes through the same stage checks as a normal load.
			await PageUpdateWhenLoadingSurveyFinished(deserializeDataResult);
		}

		/// <summary>
		/// User cancel. It marks the cancel step and signals the shared token, doing nothing more
		/// when the source is null or already cancelled. It does not raise LoadingFinished itself;
		/// the stage checks and LoadSurvey react to the token and end in CancelLoading.
		/// </summary>
		public void CancelLaunch()
		{
			UpdateLoadingStep(LoadProjectStepType.CancelLoading, LoadProjectStepStatus.InProgress, null);

			if (_solvarixCancellationTokenSource != null && _solvarixCancellationTokenSource.IsCancellationRequested)
			{
				return;
			}
			
			if (_solvarixCancellationTokenSource is null)
			{
				return;
			}
			
			_solvarixCancellationTokenSource.Cancel();
		}

		/// <summary>
		/// Last step of a successful load. It warns about the point-number format, switches the
		/// main button to survey mode, checks for raster backgrounds, releases the shared token
		/// source, clears the project's loading flag and raises LoadingFinished with true.
		/// </summary>
		private void TryToExitLoadingScreen()
		{
			UpdateLoadingStep(LoadProjectStepType.StartingMap, LoadProjectStepStatus.InProgress, null);

			CheckPointNumberFormat();
			Model.Instance.ApplicationManager.mainButtonMode = MainButtonMode.SurveyMode;
			_solvarixModel.CheckForRasterBackgrounds();

			if (_solvarixCancellationTokenSource != null)
			{
				_solvarixCancellationTokenSource.Dispose();
			}

			_solvarixCancellationTokenSource = null;

			SolvarixProjectViewModel.IsLoadingProject = false;
			OnLoadingFinished(true);
		}

		/// <summary>
		/// Does nothing when there is no model, when the format is None, or when the format is
		/// alphanumeric. Only a numeric format is logged and triggers the unsupported-format
		/// warning.
		/// </summary>
		private void CheckPointNumberFormat()
		{
			if (_solvarixModel == null || _solvarixModel.Store.Pointsystem.Currentformat == PtnoFormat.None)
			{
				return;
			}

			if (_solvarixModel.Store.Pointsystem.is_alphanumeric)
			{
				return;
			}

			_diagnostics.CommonEvent("UseNumericPointSystemFormat", null);
			_notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("PointNumberFormatNoSupport"), ToastType.Warning);
		}

		/// <summary>
		/// Ends loading as failed. It shows the cancel step, disposes the shared source, clears it
		/// and raises LoadingFinished with false. The null check lets a repeated call skip the
		/// Dispose.
		/// </summary>
		private void CancelLoading()
		{
			UpdateLoadingStep(LoadProjectStepType.CancelLoading, LoadProjectStepStatus.InProgress, null);

			if (_solvarixCancellationTokenSource != null)
			{
				_solvarixCancellationTokenSource.Dispose();
			}

			_solvarixCancellationTokenSource = null;

			OnLoadingFinished(false);
		}

		/// <summary>
		/// Cloud templates are listed only when the device is online with a subscription license in
		/// Connect mode. An empty list shows an error and returns without cancelling. Otherwise the
		/// selection dialog's choice goes to OnTemplateSelected with no identifier.
		/// </summary>
		private void SendTemplateFileMissingNotificationAndLogging(string templateFilename)
		{
			var includeCloudTemplates = Connectivity.NetworkAccess == NetworkAccess.Internet &&
			                            _brimetoLicensing.LicenseFlavor == LicensingFlavor.subscription &&
			                            _repositoryManager.ServiceModel.CloudMode == CloudMode.Connect;
			var templates = new TemplateTools().ListTemplateFiles(true, false, includeCloudTemplates);

			if (templates == null || templates.Any() == false)
			{
				_notificationManager.SendSolvarixNotification(_translationManager.GetTranslationFromId("DownloadTemplatesFailed") + $" ({SolvarixProjectViewModel.Name})", ToastType.Error);
				return;
			}

			_navigationManager.ShowSelectionDialog(DialogType.TemplateSelection, templates,
				template => OnTemplateSelected(templateFilename, template, null), "", templateFilename);
			_diagnostics.LaunchpadDiagnostics($"No valid template available ({SolvarixProjectViewModel.Name}), missing file: {templateFilename}");
		}

		/// <summary>
		/// Runs the template handling on the thread pool without awaiting it, so the dialog
		/// callback returns at once.
		/// </summary>
		private void OnTemplateSelected(string templateName, TemplateModel template, string identifier = null)
		{
			Task.Run(() => UseSelectedTemplate(templateName, template, identifier));
		}

		/// <summary>
		/// A null template cancels loading. Otherwise the template type decides the path: existing
		/// switches the project to that template, autoCreate builds one, download fetches it from
		/// the cloud, and any other type cancels.
		/// </summary>
		private async Task UseSelectedTemplate(string templateName, TemplateModel template, string identifier = null)
		{
			if (template == null)
			{
				CancelLoading();
				return;
			}

			_diagnostics.LaunchpadDiagnostics($"Template to use: {template.Name}");

			var pdnFileName = SolvarixConversion.PDNfilename(_folderProvider.MySolvarixDir, _solvarixModel.ProjectName);

			switch (template.TemplateType)
			{
				case TemplateTypes.existing:
					await HandleTemplateChange(template.Name, pdnFileName);
					break;

				case TemplateTypes.autoCreate:
					await HandleTemplateAutoCreate(pdnFileName);
					break;

				case TemplateTypes.download:
					await HandleMissingTemplate(templateName, template, identifier);
					break;

				default:
					CancelLoading();
					break;
			}
		}

		/// <summary>
		/// Turns per-file progress into overall progress as (fileIndex + percentage / 100) /
		/// fileCount * 100. For example, file index 1 of 4 at 50 percent gives (0.125 + 0.25) * 100
		/// = 37.5, which the int cast truncates to 37. Negative percentages are ignored.
		/// </summary>
		private void OnTemplateDownloadProgress(DialogType dialogType, string message, int fileIndex, int fileCount, double percentage)
		{
			if (percentage < 0d)
			{
				return;
			}

			var progress = (percentage / 100d / fileCount + (double)fileIndex / fileCount) * 100d;
			UpdateLoadingStep(LoadProjectStepType.Template, LoadProjectStepStatus.InProgress, (int)progress);
		}

		/// <summary>
		/// Same formula, used for the download that DownloadTemplate starts; it also reports on the
		/// Template step.
		/// </summary>
		private void OnServerTemplateDownloadProgress(DialogType dialogType, string message, int fileIndex, int fileCount, double percentage)
		{
			if (percentage < 0d)
			{
				return;
			}

			var progress = (percentage / 100d / fileCount + (double)fileIndex / fileCount) * 100d;
			UpdateLoadingStep(LoadProjectStepType.Template, LoadProjectStepStatus.InProgress, (int)progress);
		}

		/// <summary>
		/// Same formula, reported on the CRS step during the user coordinate-system download.
		/// </summary>
		private void OnCoordinateSystemDownloadProgress(DialogType dialogType, string message, int fileIndex, int fileCount, double percentage)
		{
			if (percentage < 0d)
			{
				return;
			}

			var progress = (percentage / 100d / fileCount + (double)fileIndex / fileCount) * 100d;
			UpdateLoadingStep(LoadProjectStepType.Crs, LoadProjectStepStatus.InProgress, (int)progress);
		}

		/// <summary>
		/// Shows the step's new state. A step not in the list (repair, cancel) is added in its
		/// place by step type. The list is bound to the page, so it is changed on the main thread.
		/// </summary>
		private void UpdateLoadingStep(LoadProjectStepType loadProjectStepType, LoadProjectStepStatus loadProjectStepStatus, int? progress)
		{
			// The update is queued to the main thread, so it may be applied after this method
			// returns. It changes the first step with a matching type; a null progress clears that
			// step's progress.
			MainThread.BeginInvokeOnMainThread(() =>
			{
				var step = _loadProjectStepViewModels.FirstOrDefault(s => s.LoadProjectStepType == loadProjectStepType);
				if (step == null)
				{
					AddLoadStepSorted(_loadProjectStepViewModels, new ProjectLoadingStepViewModel(loadProjectStepType, loadProjectStepStatus, progress));
					return;
				}

				step.LoadProjectStepStatus = loadProjectStepStatus;
				step.Progress = progress;
			});
		}

		/// <summary>
		/// A project whose data loaded goes on with onSuccess (a load with warnings tells the user
		/// first); its template is judged by the caller, which goes on with the template's retry
		/// when parts of it are missing. A failed load tells why, offers to send the backup to
		/// support, and then goes on with onFailure.
		/// </summary>
		private void HandleLoadResult(DeserializeDataResult deserializeDataResult, Action onSuccess, Action onFailure)
		{
			if (deserializeDataResult != null && deserializeDataResult.LoadProjectResult)
			{
				if (deserializeDataResult.LoadedWithWarning)
				{
					_notificationManager.SendSolvarixNotification($"{_translationManager.GetTranslationFromId("ProjectLoadedWithWarning")} ({SolvarixProjectViewModel.Name})", ToastType.Warning);
				}

				onSuccess?.Invoke();
				return;
			}

			_notificationManager.SendSolvarixNotification(GetLoadingFailedMessage(deserializeDataResult), ToastType.Error);

			if (deserializeDataResult == null || string.IsNullOrEmpty(deserializeDataResult.BackupPath))
			{
				onFailure?.Invoke();
				return;
			}

			_navigationManager.ShowSendDiagnostics(
				(result, messageID, obj) => SendDiagnosticsToSolvarixCallback(result, messageID, obj, deserializeDataResult, onFailure),
				DiagnosticsType.SendLoadBackup);
		}

		/// <summary>
		/// Raised with true by TryToExitLoadingScreen and with false by CancelLoading. The
		/// null-conditional call means having no subscribers is harmless.
		/// </summary>
		protected virtual void OnLoadingFinished(bool successful)
		{
			LoadingFinished?.Invoke(this, successful);
		}
	}
}
