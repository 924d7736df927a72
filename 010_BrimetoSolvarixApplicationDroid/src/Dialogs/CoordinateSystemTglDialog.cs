/*
 * A dialog, or a page embedded in the project wizard, for choosing a coordinate system by system,
 * zone, datum and geoid spinners, and for downloading grid files a choice needs. Construction
 * restores the last survey selection from the GNSS settings and loads bounding boxes for
 * filtering. Each spinner change starts StartCrsTask, which runs UpdateParameters on the main
 * thread without blocking the caller. Downloads run one file at a time through a fresh WebClient,
 * and a background thread blocks on _resetWebEvent between files. When the run ends, the main
 * thread either returns to the selection page (cancel or error) or saves and dismisses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.CsdManagementWrapper;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class CoordinateSystemTglDialog : InSphereDialogFragment
    {
        private const string DebugTag = "CoordinateSystemTGLDialog";

        /// <summary>
        /// Starts as Unknown, and DownloadRequiredFiles sets it back to Unknown before saving after
        /// a successful download.
        /// </summary>
        public OkState OkState { get; private set; } = OkState.Unknown;


#region Dependency

        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();

        #endregion

        /// <summary>
        /// Compared with the selected system's Identity in _crsChangedText; while it stays empty,
        /// any selected system counts as changed.
        /// </summary>
        private string _systemOld = string.Empty;

        private readonly Action<Activity, string, string, string, string> _newProjActivityAction;

        /// <summary>
        /// Set only by the constructor that also takes the project name, info, comments and tags.
        /// </summary>
        private readonly Action<string, string, string, string> _newProjFragmentAction;

        /// <summary>
        /// Set only by the constructor that takes the list of missing files.
        /// </summary>
        private readonly Action<bool> _npsActivityAction;

        private int _minTglEasting = 5000000;

        private int _maxTglEasting = 5000000;

        private readonly string _tProjectName;

        private readonly string _tInfo;

        private readonly string _tTags;

        private readonly string _tComments;

        /// <summary>
        /// Starts unsignalled and resets itself after each release, so every Set lets exactly one
        /// WaitOne in LoadGridFiles continue.
        /// </summary>
        private readonly AutoResetEvent _resetWebEvent = new AutoResetEvent(false);

        private List<string> _availableFilesOnFtpServer = new List<string>();

        /// <summary>
        /// Replaced by a new client for every file in LoadGridFiles, so it refers only to the
        /// latest download.
        /// </summary>
        private WebClient _downloadClient;

        private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider _folderProvider = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();

        /// <summary>
        /// Filled by QueryRequiredFileSizesAsync with one entry per required file name and consumed
        /// by DownloadRequiredFiles.
        /// </summary>
        private readonly List<csmGridfile> _csmGridfiles = new List<csmGridfile>();

        private readonly IGNSSSettingManager _ignssSettingManager = DependencyManager.Get<IGNSSSettingManager>();

        /// <summary>
        /// Holds a copy of the caller's list, so later changes to that list do not reach the
        /// dialog; a null argument stays null.
        /// </summary>
        private readonly List<string> _missingFiles;

        /// <summary>
        /// This field and the next three are restored in LoadSettings only from stored strings
        /// containing a comma, and otherwise stay null.
        /// </summary>
        private SystemIdentity _selectedSystem;

        private ZoneIdentity _selectedZone;

        private DatumIdentity _selectedDatum;

        private GeoidIdentity _selectedGeoid;

        private readonly ICoordinateSystemManager _projectionManager = DependencyManager.Get<ICoordinateSystemManager>();

        private readonly IGNSSDriverModel _gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();

        private readonly ITranslationManager _translationManager = DependencyManager.Get<ITranslationManager>();

        private readonly INotificationManager _notificationManager = DependencyManager.Get<INotificationManager>();

        private readonly IToastManager _toastManager = DependencyManager.Get<IToastManager>();

        private ISolvarix _solvarix;

        private View _view;

        /// <summary>
        /// This field and the next three hold the raw stored settings strings, even when they are
        /// too short to build an identity.
        /// </summary>
        private string _survey_system;

        private string _survey_zone;

        private string _survey_datum;

        private string _survey_geoid;

        private bool _haveSystem;

        private bool _haveZone;

        private bool _gotProjection;

        private bool _okPressed;

        private Spinner _systemSpinner;

        private Spinner _zoneSpinner;

        private Spinner _datumSpinner;

        private Spinner _geoidSpinner;

        private CheckBox _bboxControl;

        private ProgressBar _progressBarCRS;

        private List<SystemIdentity> _systems;

        private List<SystemIdentity> _filteredGeoidSystems;

        private List<ZoneIdentity> _zones;

        private List<DatumIdentity> _datums;

        private List<GeoidIdentity> _geoids;

        private List<ZoneIdentity> _filteredTestZones;

        private ArrayAdapter<SystemIdentity> _systemAdapter;

        private ArrayAdapter<ZoneIdentity> _zoneAdapter;

        private ArrayAdapter<DatumIdentity> _datumAdapter;

        private ArrayAdapter<GeoidIdentity> _geoidAdapter;

        private readonly CSMStringListContainer _systemList = new CSMStringListContainer();

        private Brimeto.CsdManagementWrapper.ICoordinateSystem _csmLocalCoordSys;

        private ListView _listView;

        private GroupSetupAdapter _simpleExpandableListAdapter;

        private List<GroupSetupItem> _listViewGroupItems;

        private ViewFlipper _viewFlipper;

        private GroupSetupAdapter _groupAdapter;

        private bool _isManual;

        private bool _isCancellable;

        private bool _isDownloading;

        private string _downloadFileName = string.Empty;

        private bool _gpsIsBrimeto;

        private bool _areNewFilesAvailable;

        private long _tempMinimumFileBytes;

        private long _tempDifferenceFileBytes;

        private CSMCoordinateSystemContainer _csmFilteredProjectionsSystem;

        /// <summary>
        /// Fires every 500 ms once started.
        /// </summary>
        private System.Timers.Timer _progressTimer = new System.Timers.Timer(500d);

        private readonly Activity _activity;

        private CoordinateSystemService _coordinateSystemService;

        private CRSFilter _crsFilter;

        private bool _coordinateSystemOutsideBBOX;

        private SolvarixButton _cancelButton;

        private SolvarixButton _okButton;

        private SolvarixButton _changeFoldersButton;

        private SolvarixButton _downloadMissingFilesButton;

        private SolvarixButton _cancelDownloadButton;

        private RelativeLayout _radioLayout;

        private RelativeLayout _switchLayout;

        private CheckBox _bboxSwitch;

        private View _progressBarGray;

        private LinearLayout _noGridFileLayout;

        private LinearLayout _systemSelectionLayout;

        private TextView _missingGridFilesHeader;

        private TextView _missingGridFilesInfo;

        private LinearLayout _progressInfoLayout;

        private ProgressBar _fileDownloadProgressBar;

        private TextView _downloadStatus;

        private TextView _downloadFilename;

        private ListView _missingGridFilesListView;

        private View _haluBottom;

        /// <summary>
        /// True when the dialog content is a page embedded in the project wizard.
        /// </summary>
        private bool _isEmbedded;

        /// <summary>
        /// True while the "My Systems" entry is selected, whose zones are the user JXL files.
        /// </summary>
        private bool _isUserSystem;
        /// <summary>
        /// Cleared in the task's finally block, so it is non-null only while a load is still
        /// pending or running.
        /// </summary>
        private Task getCRSTask;
        private Task prepareDownloadTask;

        /// <summary>
        /// Only the wizard-page constructor supplies an activity; otherwise this falls back to the
        /// activity the fragment is attached to.
        /// </summary>
        private Activity HostActivity => _activity ?? base.Activity;

        #region plain

        public CoordinateSystemTglDialog(Action<bool> action, List<string> missingFiles) : this()
        {
            _npsActivityAction = action;
            _missingFiles = missingFiles == null ? null : new List<string>(missingFiles);
        }

        /// <summary>
        /// Chaining to this() runs LoadSettings first, which sets _view to null, so the page must
        /// be assigned afterwards. Because the embedded page never gets OnCreateView or OnResume,
        /// this constructor builds the views itself and calls Initialize.
        /// </summary>
        public CoordinateSystemTglDialog(View wizardPage, Activity activity) : this()
        {
            _activity = activity;
            _view = wizardPage;
            OnCreateViewShared(true);
            ReferenceStrings();
            // The embedded page shows no OK or Cancel button.
            GoButtonsVisibility(ViewStates.Gone);
            _view.Invalidate();

            Initialize();
        }

        /// <summary>
        /// Every other constructor chains here, so the service instance and the restored settings
        /// exist before any constructor-specific setup.
        /// </summary>
        public CoordinateSystemTglDialog()
        {
            _coordinateSystemService = CoordinateSystemService.Instance(false, true);
            LoadSettings();
        }

        #endregion

        #region infusion

        public CoordinateSystemTglDialog(Action<string, string, string, string> action,
            string projectName, string tInfo, string comments, string tags) : this()
        {
            _newProjFragmentAction = action;
            _tProjectName = projectName;
            _tInfo = tInfo;
            _tTags = tags;
            _tComments = comments;
        }

        #endregion

        /// <summary>
        /// Reads the application instance, the receiver manufacturer and the four stored survey
        /// selections, then loads the bounding-box filter. It also clears _view, which only the
        /// chained constructors assign again.
        /// </summary>
        private void LoadSettings()
        {
            _solvarix = Model.Instance.ApplicationManager.iSolvarix;
            _view = null;

            // Caches whether the GNSS driver reports the Brimeto manufacturer at the time the
            // dialog is constructed. A receiver change after that is not reflected.
            _gpsIsBrimeto = _gnssDriverModel.gps7_manu == gpsmanufacturer.brimeto;

            _survey_system = _ignssSettingManager.Survey_SystemSelected;
            _survey_zone = _ignssSettingManager.Survey_ZoneSelected;
            _survey_datum = _ignssSettingManager.Survey_DatumSelected;
            _survey_geoid = _ignssSettingManager.Survey_GeoidSelected;

            // The comma check decides whether a stored value is parsed; for example, an empty
            // string or "WGS84" leaves _selectedSystem null.
            if (!string.IsNullOrEmpty(_survey_system))
                if (_survey_system.Contains(","))
                    _selectedSystem = new SystemIdentity(_survey_system);

            if (!string.IsNullOrEmpty(_survey_zone))
                if (_survey_zone.Contains(","))
                    _selectedZone = new ZoneIdentity(_survey_zone);

            if (!string.IsNullOrEmpty(_survey_datum))
                if (_survey_datum.Contains(","))
                    _selectedDatum = new DatumIdentity(_survey_datum);

            if (!string.IsNullOrEmpty(_survey_geoid))
                if (_survey_geoid.Contains(","))
                    _selectedGeoid = new GeoidIdentity(_survey_geoid);

            _crsFilter = new CRSFilter();
            // Bounding boxes come from the fixed folder and are loaded once per dialog instance.
            _crsFilter.LoadBoundingBoxes(_folderProvider.FixedDir);
        }


        /// <summary>
        /// The dialog path inflates its own layout and always sets a title, then shares the rest of
        /// the setup with the embedded page by passing false.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _view = inflater.Inflate(2131427416, container, false);

            //Always Show Title
            Dialog.SetTitle(SolvarixApplication.CurrentActivity.GetString(2131625516));

            return OnCreateViewShared(false);
        }


        /// <summary>
        /// Resolves every control from _view, so _view must already hold the inflated layout or the
        /// wizard page; any id missing from that view leaves its field null.
        /// </summary>
        private void FindViews()
        {
            _viewFlipper = _view.FindViewById<ViewFlipper>(2131232338);
            _systemSpinner = _view.FindViewById<Spinner>(2131232192);
            _zoneSpinner = _view.FindViewById<Spinner>(2131232194);
            _datumSpinner = _view.FindViewById<Spinner>(2131232179);
            _geoidSpinner = _view.FindViewById<Spinner>(2131232185);
            _bboxControl = _view.FindViewById<CheckBox>(2131231578);
            _bboxSwitch = _view.FindViewById<CheckBox>(2131230772);
            _progressBarCRS = _view.FindViewById<ProgressBar>(2131232067);
            _listView = _view.FindViewById<ListView>(2131231917);
            _missingGridFilesListView = _view.FindViewById<ListView>(2131231916);
            _cancelButton = _view.FindViewById<SolvarixButton>(2131230759);
            _okButton = _view.FindViewById<SolvarixButton>(2131230771);
            _changeFoldersButton = _view.FindViewById<SolvarixButton>(2131230764);
            _downloadMissingFilesButton = _view.FindViewById<SolvarixButton>(2131230765);
            _cancelDownloadButton = _view.FindViewById<SolvarixButton>(2131230766);
            _radioLayout = _view.FindViewById<RelativeLayout>(2131230768);
            _switchLayout = _view.FindViewById<RelativeLayout>(2131230767);
            _systemSelectionLayout = _view.FindViewById<LinearLayout>(2131230773);
            _noGridFileLayout = _view.FindViewById<LinearLayout>(2131230761);
            _progressBarGray = _view.FindViewById<View>(2131231013);
            _missingGridFilesHeader = _view.FindViewById<TextView>(2131232274);
            _missingGridFilesInfo = _view.FindViewById<TextView>(2131232278);
            _progressInfoLayout = _view.FindViewById<LinearLayout>(2131230739);
            _fileDownloadProgressBar = _view.FindViewById<ProgressBar>(2131232068);
            _downloadStatus = _view.FindViewById<TextView>(2131232262);
            _downloadFilename = (TextView) _view.FindViewById(2131232263);
            _haluBottom = _view.FindViewById(2131230763);
        }

        #region joined members

        // Named as their pieces use them; each is set and read only by this dialog.
        private readonly object m_Lock = new object();
        private bool m_DistanceUnitChange;
        private bool m_Loading;
        private bool m_HelpEnabled = true;
        private bool m_ClientCancelled;

        private List<string> _requiredFileNames = new List<string>();
        private bool _requiredFilesQueried;
        private Task _queryFilesTask;
        private Task _downloadFilesTask;
        private Task _loadManagerTask;
        private bool _downloadFinished;
        private bool _downloadDialogCanceled;
        private bool _hasToRedraw;
        private long _totalDownLoadSize;
        private long _completedDowloadSize;
        private long _DownloadedDataInKB;
        private bool _bDownloadCancelled;
        private bool _bDownloadError;
        private string _ErrorMessage = string.Empty;
        private ListFilesAdapter _downloadListAdapter;
        private DialogResourceFileSystemListAdapter sysListAdapter;
        private bool checkedTheTGLStatus;
        private string _infoMessage = string.Empty;
        private bool suppressOnDatumChange;
        private bool _spinnersAreLoading;
        private bool _loadDatumIdentities;
        /// <summary>
        /// User-defined geoid and datum ids are counted from the same start id that marks "My
        /// Systems".
        /// </summary>
        private int _maximumGeoidId = TGLUtils.UserCoordSystemStartId;
        private int _maximumDatumId = TGLUtils.UserCoordSystemStartId;
        private string _currentJxlString = string.Empty;
        private bool _jxlIsNotFound;

        /// <summary>
        /// The project holds nodes, so a changed system converts them (warning shown).
        /// </summary>
        private bool IsSessionCrs { get; set; }

        private void SetSessionCrs(bool isSessionCrs) => IsSessionCrs = isSessionCrs;

        /// <summary>
        /// A zone with an empty or null name does not count, so a system with a blank zone is
        /// treated as unzoned.
        /// </summary>
        private bool IsTglZonedSystem => _selectedZone != null && !string.IsNullOrEmpty(_selectedZone.Name);

        /// <summary>
        /// Null parts become empty text; with neither system nor zone selected, the title is just "
        /// / ".
        /// </summary>
        private string _coordinateSystemTitle => _selectedSystem?.Name + " / " + _selectedZone?.Name;

        private string _geoidTitle => _selectedGeoid?.Name ?? string.Empty;

        private string _datumTitle => _selectedDatum?.Name ?? string.Empty;

        /// <summary>
        /// Yields the new identity only when it differs from _systemOld; otherwise the text is
        /// empty.
        /// </summary>
        private string _crsChangedText => _selectedSystem != null && _selectedSystem.Identity != _systemOld ? _selectedSystem.Identity : string.Empty;

        /// <summary>
        /// What OnResume does for the dialog, for the embedded page, which gets no OnResume.
        /// </summary>
        private void Initialize()
        {
            StartUpdateTimer();
            UpdateOptionalViews();
        }

        private void GoButtonsVisibility(ViewStates visibility)
        {
            _okButton.Visibility = visibility;
            _cancelButton.Visibility = visibility;
        }

        private void SetContentVisibility(ViewStates visibility)
        {
            _viewFlipper.Visibility = visibility;
            _systemSelectionLayout.Visibility = visibility;
        }

        /// <summary>
        /// Also toggles the OK button, so confirming is impossible while the spinners are locked.
        /// </summary>
        private void EnableControls(bool enabled)
        {
            _systemSpinner.Enabled = enabled;
            _zoneSpinner.Enabled = enabled;
            _datumSpinner.Enabled = enabled;
            _geoidSpinner.Enabled = enabled;
            _okButton.Enabled = enabled;
        }

        /// <summary>
        /// A local datum has no transformation to choose, so its spinner is locked.
        /// </summary>
        private void UpdateDatumControlAndParameterListView(DatumIdentity datum, bool localCoordinates)
        {
            SetItemInSpinnerDatum(datum, !localCoordinates);
            PopulateParamTable();
        }

        /// <summary>
        /// The startup checkbox belongs to the standalone dialog; the change warning to a project holding nodes.
        /// </summary>
        private void UpdateOptionalViews()
        {
            SetCrsOnStartupVisibility(_isEmbedded ? ViewStates.Gone : ViewStates.Visible);
            SetWarningVisibility(IsSessionCrs);
        }

        /// <summary>
        /// Loads the selected coordinate system on the UI thread, which its table and labels need,
        /// without blocking the caller; act as in UpdateParameters.
        /// </summary>
        private void StartCrsTask(bool act)
        {
            // Task.Run returns at once; the awaited main-thread call is where UpdateParameters
            // actually runs. Exceptions from it are logged rather than rethrown, and the finally
            // block clears getCRSTask in every case.
            getCRSTask = Task.Run(async () =>
            {
                try
                {
                    await Xamarin.Essentials.MainThread.InvokeOnMainThreadAsync(() => UpdateParameters(act));
                }
                catch (Exception ex)
                {
                    _diagnostics.CommonDiagnostics(ex, "CoordinateSystemTGLDialog load CRS");
                }
                finally
                {
                    getCRSTask = null;
                }
            });
        }

        private void OnZoneSelected()
        {
            // Ignores the selection events that fire while the spinners are being repopulated, so
            // a refill does not start a CRS load for every item.
            if (_spinnersAreLoading)
                return;
            _selectedZone = ObjectTypeHelper.Cast<ZoneIdentity>(_zoneSpinner.SelectedItem);
            StartCrsTask(false);
        }

        private void OnSystemSelectionChanged()
        {
            // "My Systems" is recognised by a system id equal to the user start id in string form.
            _isUserSystem = _selectedSystem.SystemId == TGLUtils.UserCoordSystemStartId.ToString();
            // The zone spinner is refilled for the new system before the load starts, so the load
            // sees the matching zone.
            SetItemInSpinnerZone(_selectedSystem, _selectedZone);
            StartCrsTask(false);
        }

        private void OnDatumSelectionChanged()
        {
            // Lets code that sets the datum spinner itself avoid starting a second CRS load.
            if (suppressOnDatumChange)
                return;
            StartCrsTask(false);
        }

        private void OnGeoidSelectionChanged()
        {
            StartCrsTask(false);
        }

        /// <summary>
        /// The system is set first because the zone list depends on it, and the load runs last so
        /// it sees both choices.
        /// </summary>
        private void ApplySystemAndZone(SystemIdentity system, ZoneIdentity zone)
        {
            SetItemInSpinnerSystem(system);
            SetItemInSpinnerZone(system, zone);
            StartCrsTask(false);
        }

        private void SwitchView()
        {
            _viewFlipper.ShowNext();
        }

        /// <summary>
        /// Leaves the confirmation or download state and shows the selection again.
        /// </summary>
        private void CancelDokey()
        {
            // Child 0 of the flipper is the selection page; both progress bars are hidden as well,
            // so no stale progress remains on screen.
            _viewFlipper.DisplayedChild = 0;
            _progressBarCRS.Visibility = ViewStates.Invisible;
            _fileDownloadProgressBar.Visibility = ViewStates.Invisible;
        }

        private void CompleteStartupSelection()
        {
            CancelDokey();
            SetContentVisibility(ViewStates.Visible);
        }

        private void Alert(string message)
        {
            // The button handler does nothing, so the alert simply closes.
            new AlertDialog.Builder(HostActivity).SetMessage(message).SetPositiveButton("OK", (sender, e) => { }).Show();
        }

        private void ShowBadNewsToast(string message)
        {
            _toastManager.ShowToastLong(message, ToastType.Error);
        }

        private async void HandleDownloadButtonClickAsync(bool showFiles)
        {
            // The resource status check is skipped once checkedTheTGLStatus is set, and the UI
            // update waits for the check to finish.
            if (!checkedTheTGLStatus)
                await CheckTglResourceStatusAsync();
            if (showFiles)
                EnableDisableUi();
        }

        /// <summary>
        /// Asks the TGL service for the size of each required file; the sizes fill the download list.
        /// </summary>
        private async Task QueryRequiredFileSizesAsync()
        {
            // Clearing the list first keeps repeated queries from adding duplicate entries.
            _csmGridfiles.Clear();
            foreach (var fileName in _requiredFileNames)
            {
                // Sizes are fetched one file at a time, in the order of _requiredFileNames.
                var size = await _coordinateSystemService.GetFileSize(fileName);
                _csmGridfiles.Add(new csmGridfile
                {
                    file_name = fileName,
                    file_size = size,
                    url = _coordinateSystemService.ServiceUrl + "coordinatesystems/geodataFiles?filename=" + fileName
                });
                // Only rows already in the download list are updated; a name the adapter lacks
                // returns a negative index and is skipped. For example, a size of 2500000 is shown
                // as "2500 KB".
                var index = _downloadListAdapter.FindFileInfo(fileName);
                if (index >= 0)
                    _downloadListAdapter.Items[index].fileSize = $"{size / 1000} KB";
            }
            _requiredFilesQueried = true;
            // The list is refreshed on the main thread once after all sizes are known, because
            // this method may resume on another thread.
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() => _downloadListAdapter.NotifyDataSetChanged());
        }

        /// <summary>
        /// Downloads the files one after another into the geodata folder, each waiting for its completion.
        /// </summary>
        private void LoadGridFiles(List<csmGridfile> gridFiles)
        {
            // Resetting both flags first keeps the result of a previous run from stopping this
            // one.
            _bDownloadCancelled = false;
            _bDownloadError = false;
            // Iterates over a snapshot copy, so changes to the passed list during the run do not
            // break the loop.
            foreach (var gridFile in gridFiles.ToList())
            {
                if (_downloadListAdapter != null)
                    _downloadListAdapter.getCurrentLoadingFileName = gridFile.file_name;
                ShowDownloadFileName(gridFile.file_name);
                try
                {
                    // A new client for each file, with both handlers attached before the download
                    // starts so no event is missed.
                    _downloadClient = new WebClient();
                    _downloadClient.DownloadFileCompleted += OnDownloadFileCompleted;
                    _downloadClient.DownloadProgressChanged += coordinateSystemD_DownloadProgressChanged;
                    // The grid file entry is passed as the user token, so the completion and
                    // progress events can tell which file they belong to.
                    _downloadClient.DownloadFileAsync(new Uri(gridFile.url), System.IO.Path.Combine(_folderProvider.GeodataDir, gridFile.file_name), gridFile);
                }
                catch (Exception ex)
                {
                    // A download that cannot start (no service address) ends the run like a failed one.
                    _bDownloadError = true;
                    _ErrorMessage = ex.Message;
                    break;
                }
                // Blocks the calling thread until the event is set, so this must not run on the UI
                // thread. Without a Set, the loop waits forever.
                _resetWebEvent.WaitOne();
                if (_bDownloadCancelled || _bDownloadError)
                    break;
            }
        }

        /// <summary>
        /// Runs the whole download on the calling thread, then moves the result handling to the
        /// main thread.
        /// </summary>
        private void DownloadRequiredFiles()
        {
            LoadGridFiles(_csmGridfiles);
            // These fields are updated before the UI step, so they already show a finished run
            // while the main-thread work is still queued.
            _downloadFinished = true;
            _downloadFilesTask = null;
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
            {
                if (_bDownloadError)
                    ShowBadNewsToast(_ErrorMessage);
                // A client cancel is treated like a failed or cancelled download; resetting it
                // here lets the next run start clear.
                if (_bDownloadCancelled || _bDownloadError || m_ClientCancelled)
                {
                    m_ClientCancelled = false;
                    CancelDokey();
                    return;
                }
                // Only a fully successful run reaches this point, which saves the selection and
                // closes the dialog.
                OkState = OkState.Unknown;
                SaveAndDismissDialog();
            });
        }

        #endregion
    }
}
