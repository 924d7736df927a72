using System;
using System.Collections.Generic;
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
        /// Stays Unknown until the user leaves the dialog through one of its buttons.
        /// </summary>
        public OkState OkState { get; private set; } = OkState.Unknown;


#region Dependency

        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();

        #endregion

        private string _systemOld = string.Empty;

        /// <summary>
        /// Only one of these callbacks is set per constructor path. The others stay null.
        /// </summary>
        private readonly Action<Activity, string, string, string, string> _newProjActivityAction;

        private readonly Action<string, string, string, string> _newProjFragmentAction;

        private readonly Action<bool> _npsActivityAction;

        /// <summary>
        /// Minimum and maximum start equal, so the allowed easting range is a single value until it
        /// is replaced.
        /// </summary>
        private int _minTglEasting = 5000000;

        private int _maxTglEasting = 5000000;

        private readonly string _tProjectName;

        private readonly string _tInfo;

        private readonly string _tTags;

        private readonly string _tComments;

        /// <summary>
        /// Starts unsignalled, so a wait on it blocks until some code sets it. As an
        /// AutoResetEvent, each Set releases only one waiter.
        /// </summary>
        private readonly AutoResetEvent _resetWebEvent = new AutoResetEvent(false);

        private List<string> _availableFilesOnFtpServer = new List<string>();

        private WebClient _downloadClient;

        private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider _folderProvider = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();

        private readonly List<csmGridfile> _csmGridfiles = new List<csmGridfile>();

        private readonly IGNSSSettingManager _ignssSettingManager = DependencyManager.Get<IGNSSSettingManager>();

        private readonly List<string> _missingFiles;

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

        /// <summary>
        /// Working byte counts for the download in progress. They carry no meaning while no
        /// download is running.
        /// </summary>
        private long _tempMinimumFileBytes;

        private long _tempDifferenceFileBytes;

        private CSMCoordinateSystemContainer _csmFilteredProjectionsSystem;

        /// <summary>
        /// Fires every 500 ms once started, which is how often download progress can be refreshed.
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
        private Task getCRSTask;
        private Task prepareDownloadTask;

        /// <summary>
        /// Prefer the activity given to the wizard constructor. An embedded page has no attached
        /// fragment, so base.Activity would not be usable there.
        /// </summary>
        private Activity HostActivity => _activity ?? base.Activity;

        #region plain

        /// <summary>
        /// Chains to the parameterless constructor so the service and the saved selections are
        /// loaded before the callback and missing-file list are stored.
        /// </summary>
        public CoordinateSystemTglDialog(Action<bool> action, List<string> missingFiles) : this()
        {
            _npsActivityAction = action;
            // Copy the caller's list so later changes to it do not reach this dialog. A null list
            // stays null rather than becoming empty.
            _missingFiles = missingFiles == null ? null : new List<string>(missingFiles);
        }

        public CoordinateSystemTglDialog(View wizardPage, Activity activity) : this()
        {
            _activity = activity;
            _view = wizardPage;
            // In wizard mode the view is built at once, because OnCreateView is never reached for
            // an embedded page. The true argument separates this path from the dialog path in
            // OnCreateView.
            PrepareView(true);
            ReferenceStrings();
            GoButtonsVisibility(ViewStates.Gone);
            // Requests a redraw after buttons have been hidden on a page that is already in the
            // layout.
            _view.Invalidate();

            // Initialize runs only after the views are found and the strings referenced, since it
            // works on those controls.
            Initialize();
        }

        public CoordinateSystemTglDialog()
        {
            // Every constructor runs this one, so each mode gets the service and the stored
            // settings.
            _coordinateSystemService = CoordinateSystemService.Instance(false, true);
            LoadSettings();
        }

        #endregion

        #region infusion

        /// <summary>
        /// Chains to the parameterless constructor first, so the saved selections are already
        /// loaded when the new-project details are kept.
        /// </summary>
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

        private void LoadSettings()
        {
            _solvarix = Model.Instance.ApplicationManager.iSolvarix;
            // _view is cleared here because every constructor chains to this one first. The wizard
            // constructor therefore has to assign its page only after this() has run, or this line
            // would wipe it.
            _view = null;

            // Caches whether the GNSS driver reports the Brimeto manufacturer at the time the
            // dialog is constructed. A receiver change after that is not reflected.
            _gpsIsBrimeto = _gnssDriverModel.gps7_manu == gpsmanufacturer.brimeto;

            _survey_system = _ignssSettingManager.Survey_SystemSelected;
            _survey_zone = _ignssSettingManager.Survey_ZoneSelected;
            _survey_datum = _ignssSettingManager.Survey_DatumSelected;
            _survey_geoid = _ignssSettingManager.Survey_GeoidSelected;

            // A stored selection is parsed only when it contains a comma. Any other non-empty
            // value leaves the matching _selected field null, the same as when nothing was saved.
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
            // Bounding boxes are loaded once per dialog, before any position-based filtering of
            // the choices can run.
            _crsFilter.LoadBoundingBoxes(_folderProvider.FixedDir);
        }


        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflate with attachToRoot false, because the dialog fragment attaches the returned
            // view itself.
            base.OnCreateView(inflater, container, savedInstanceState);

            _view = inflater.Inflate(2131427416, container, false);

            //Always Show Title
            Dialog.SetTitle(SolvarixApplication.CurrentActivity.GetString(2131625516));

            // The dialog path passes false, which is the counterpart of the wizard page's true.
            return PrepareView(false);
        }


        /// <summary>
        /// Needs _view to be set, either inflated in OnCreateView or supplied as a wizard page.
        /// Otherwise every lookup fails.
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
            _cancelButton = _view.FindViewById<SolvarixButton>(2131230771);
            _okButton = _view.FindViewById<SolvarixButton>(2131230759);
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
    }
}
