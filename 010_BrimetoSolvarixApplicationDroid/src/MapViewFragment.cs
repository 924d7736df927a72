/*
 * Hosts the map view: builds and configures it when the view is created, and wires it to the core
 * interface each time the fragment resumes. OnAttach stores the host activity, OnCreateView
 * creates the map view and sets its unit mode and three scale steps, OnStart refreshes the host's
 * options menu, and OnResume attaches event handlers before calling Resume on the map view.
 * Because the map view is held in a static field, every instance of this fragment shares it, and
 * the most recent OnCreateView decides which map view MapView returns.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.MapView.Droid;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Application.GUI.Droid.Helper;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Diagnostics;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Interface;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.MapView.Droid.Interface;
using AndroidX.Core.Content;
using System.Timers;
using Android.Text.Method;
using Android.Util;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.Mathematics;
using Android;
using Brimeto.Solvarix.Application.Droid.Views;
using System.Threading;
using Brimeto.Solvarix.Core.Cloud.Sync;


namespace Brimeto.Solvarix.Application.Droid
{
     internal partial class MapViewFragment : SolvarixPropertyFragment
    {
        #region Variables

        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics;
        private MainActivityCallback _mainActivity;
        private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider _folderProvider;
        /// <summary>
        /// Static, so each OnCreateView replaces the map view seen by all instances and by the
        /// MapView property.
        /// </summary>
        private static IMapView _iMapView;
        private readonly ISolvarix _intaface;
        private readonly INotificationManager _notificationManager;
        private readonly ICoordinateSystem _coordinateSystem;
        private readonly ICoordinateSystemManager _coordinateSystemManager;
        private readonly IStore _store;
        private bool _restartFocusGraphics;
        private bool _isMapViewCreated;
        /// <summary>
        /// Besides its name, in the code here it serves as the first scale step (10) of the feet
        /// and miles branch.
        /// </summary>
        private const double _searchDBRadius = 10;
        /// <summary>
        /// Stays coord.Invalid until something assigns a clicked coordinate through the public
        /// setter.
        /// </summary>
        public coord LastCoordinateClicked { get; set; } = coord.Invalid;

        private StoreDrawing _drawing;
        private FocusDrawing _focusDrawing;
        private bool _crsDialogOpen, _pickNodeFromListActive;
        private ProgressDialog _progressDialog;
        private int? _compassCalibrationNotificationId;
        private readonly ICompassUnit _compassUnit;
        private System.Timers.Timer _highlightTimer;
        private int _highlightCounter;
        private List<int> _highlightGraphics;
        private bool _highlightFlash;
        private bool _highlightNodes;

        public IMapView MapView
        {
            get => _iMapView;
        }

        /// <summary>
        /// Write-only; forwards straight to the shared map view, so it needs a map view from
        /// OnCreateView before it is set.
        /// </summary>
        public bool OrientationChangedBeforeResume
        {
            set => _iMapView.OrientationChangedBeforeResume = value;
        }
        List<int> _currentSnappedPoints = new List<int>();
        #endregion

        #region Constructor

        /// <summary>
        /// Resolves every service through DependencyManager. The coordinate system and store are
        /// read from ISolvarix once, here, so the interface must resolve to a non-null instance or
        /// construction throws.
        /// </summary>
        public MapViewFragment()
        {
            _diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            _intaface = DependencyManager.Get<ISolvarix>();
            _folderProvider = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
            _coordinateSystem = _intaface.CoordinateSystem;
            _store = _intaface.Store;
            _notificationManager = DependencyManager.Get<INotificationManager>();
            _coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
            _compassUnit = DependencyManager.Get<ICompassUnit>();
        }

        #endregion

        #region Fragment Overrides

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            _diagnostics.CommonDiagnostics("MapViewFragment", "Started OnCreateView", DiagnosticsLevel.Info);

            // Marks the new view as not yet created, which sends OnResume down its first-time
            // branches.
            _isMapViewCreated = false;

            _diagnostics.CommonDiagnostics("MapViewFragment", "Creating new MapView", DiagnosticsLevel.Info);

            _iMapView = CreateMapView();

            // CreateMapView may yield null, so every later call on the map view in this method is
            // null-guarded.
            if (_iMapView != null)
            {
                _iMapView.MapSettingsChanged = false;
            }

            _iMapView?.ResetMapViewSize();

            // Always three entries, filled by whichever unit branch matches.
            var scaleSteps = new double[3];

            switch (Model.Instance.UnitManager.distanceunit)
            {
                // These five distance units switch the map view to imperial units; any other unit
                // takes the default branch.
                case DistUnitType.FEET:
                case DistUnitType.MilesStatuteNoFraction:
                case DistUnitType.USFEET:
                case DistUnitType.Miles:
                case DistUnitType.ConversionToFoot:
                    _iMapView?.SetImperialUnits(true);
                    // Starts from 10, 5 and 2.5.
                    var metricScaleSteps = new double[] { _searchDBRadius, 5, 2.5 };
                    // Each step is passed through SolvarixUnits.ConvertToMetres with the current
                    // distance unit before it reaches the map view.
                    scaleSteps[0] = SolvarixUnits.ConvertToMetres(metricScaleSteps[0], Model.Instance.UnitManager.distanceunit);
                    scaleSteps[1] = SolvarixUnits.ConvertToMetres(metricScaleSteps[1], Model.Instance.UnitManager.distanceunit);
                    scaleSteps[2] = SolvarixUnits.ConvertToMetres(metricScaleSteps[2], Model.Instance.UnitManager.distanceunit);
                    break;
                default:
                    _iMapView?.SetImperialUnits(false);
                    // Despite the local's name, this branch covers every unit not listed above and
                    // passes 5, 2.5 and 1 through unchanged.
                    var imperialScaleSteps = new double[] { 5, 2.5, 1 };
                    scaleSteps[0] = imperialScaleSteps[0];
                    scaleSteps[1] = imperialScaleSteps[1];
                    scaleSteps[2] = imperialScaleSteps[2];
                    break;
            }

            _iMapView?.SetMapScaleSteps(scaleSteps);


            _diagnostics.CommonDiagnostics("MapViewFragment", "Finished OnCreateView",
                DiagnosticsLevel.Info);

            // Yields null if the map view is null or is not an Android View.
            return _iMapView as View;
        }

        public override void ReferenceStrings()
        {
        }

        public override void BackToScreen()
        {
        }

        public override void OnStart()
        {
            _diagnostics.CommonDiagnostics("Fragment", "MapViewFragment OnStart", DiagnosticsLevel.Info);

            base.OnStart();

            // Relies on _onAttach having stored a MainActivityCallback host; otherwise
            // _mainActivity is still null here.
            _mainActivity.InvalidateOptionsMenu();
        }

        [Obsolete]
        public override void OnAttach(Activity activity)
        {
            base.OnAttach(activity);
            // On SDK levels above 22 it returns early, leaving the Context overload to store the
            // host; on older levels this overload stores it.
            if ((int)Build.VERSION.SdkInt > 22)
                return;
            _onAttach(activity);
        }

        public override void OnAttach(Context activity)
        {
            _diagnostics.CommonDiagnostics("Fragment", "MapViewFragment OnAttach", DiagnosticsLevel.Info);

            base.OnAttach(activity);

            _onAttach(activity);
        }

        private void _onAttach(Context activity)
        {
            try
            {
                // A host that is not a MainActivityCallback leaves _mainActivity unchanged.
                if (activity is MainActivityCallback)
                {
                    _mainActivity = activity as MainActivityCallback;

                }
            }
            catch (Exception e)
            {
                _diagnostics.CommonDiagnostics(e, "", DiagnosticsLevel.Info);
            }
        }

        public override void OnResume()
        {
            // Collects the map button offset in pixels: 45 dp converted by ScalingAndroid.DpToPx,
            // plus the intrinsic height of the nav_point_dig drawable.
            int _buttonMargin = default(int);
            _diagnostics.CommonDiagnostics("Fragment", "Map resuming", DiagnosticsLevel.Info);

            // The null check uses the field captured at construction, but the azimuth is read from
            // the interface's current coordinate system.
            if (_coordinateSystem != null)
                SouthAzimuth(_intaface.CoordinateSystem.SouthAzimuth);

            if (_iMapView != null)
            {
                _iMapView.MapViewOnDown += MapViewOnDown;

                // In test mode the test configuration decides whether manual map rotation is
                // disabled.
                if (Model.Instance.ApplicationManager.testSettings)
                {
                    var testConfig = Model.Instance.ApplicationManager.TestConfig;
                    _iMapView.DisableManualMapRotationGeneral = testConfig.DisableManualMapRotation;
                }

                _iMapView.OnStartHighlightingGraphics += OnStartHighLightGraphics;

                _iMapView.OnSolvarixFocusRender += OnSolvarixFocusRender;

                _iMapView.MapViewOnLongPress += MapViewOnLongPress;

                _iMapView.OnGetCenterFromNodes += OnGetCenterFromNodes;

                _iMapView.OnSaveMapParameters += OnUpdateModelMapParameters;

                _iMapView.OnECompassAccess += OnECompassAccess;

                _iMapView.OnSolvarixStakeoutPointRender += OnSolvarixRenderStakePoints;

                _iMapView.OnSolvarixRender += OnSolvarixRender;

                _iMapView.MapViewOnShowPress += MapViewOnShowPress;

                _iMapView.MapViewOnMove += MapViewOnMove;

                _iMapView.OnSolvarixConstructionRender += OnSolvarixConstructionRender;

                ((Activity)Activity).RegisterForContextMenu(View);

                _iMapView.OnMapViewError += MapViewErrorHandler;

                _iMapView.OnScreenShot += OnThumbnail;

                _iMapView.OnMapConvertPlaneCoordinates += OnMapConvertPlaneCoordinates;

                _buttonMargin += ScalingAndroid.DpToPx(45);

                _iMapView.OnSolvarixRenderSpecificGraphic += OnSolvarixRenderSpecificGraphic;

                _iMapView.OnMapViewDiagEvent += OnMapViewDiagHandler;

                _buttonMargin += ContextCompat.GetDrawable(Activity, Resource.Drawable.nav_point_dig).IntrinsicHeight;

                _iMapView.OnSolvarixRasterBackground += OnSolvarixRasterBackground;

                _iMapView.OnGetWMSConfigParameters += OnGetWMSConfigValues;

                // A map view that counts as created gets its last graphic mode restored; otherwise
                // the node display starts from the model's quickdraw level.
                if (_isMapViewCreated)
                {
                    SetLastUsedGraphicMode();
                }
                else
                {
                    ShowNodesInMap = Model.Instance.ApplicationManager.quickdraw_level;
                }

                // Applied only after both parts of the margin have been added.
                _iMapView.SetButtonHeightOffSet(_buttonMargin);

                // Called after every map view handler above has been attached.
                _iMapView.Resume();
            }

            if (_intaface != null)
            {
                // These handlers connect core interface events (azimuth, construction, focus,
                // specific and full redraws, zoom) to this fragment.
                _intaface.AzimuthEvent += ECompassHandler;

                _intaface.ActivateConstructionGraphicEvent += RenderConstructionGraphicEvent;

                _intaface.RedrawSpecificGraphicEvent += RedrawSpecificGraphicsEvent;

                _intaface.ActivateFocusGraphicEvent += RenderFocusGraphicEvent;

                _intaface.ZoomInEvent += OnZoomIn;

                _intaface.RedrawAllGraphicsEvent += RedrawAllGraphicsEvent;

                // The VeKoS NRW flag is refreshed from the interface on every resume, not only on
                // the first.
                if (_iMapView != null)
                    _iMapView.IsInVeKosNrw = _intaface.IsInVeKosNrw();

                // This runs only before the map view counts as created; the project flag is set
                // only when a map view exists, like the block above.
                if (!_isMapViewCreated)
                {
                    if (_iMapView != null)
                        _iMapView.LoadProject = _intaface.IsProjectLoaded;
                    // Raised directly with this fragment as sender and the DISPLAY_MENU type.
                    OnOfflineMapDownload(this,
                        new OfflineMapDownloadEventArgs() { Type = OfflineMapDownloadEventArgsType.DISPLAY_MENU });

                }
            }

            // Runs on every resume, whether or not a map view exists, before the base class
            // resume.
            BatteryStatus();

            base.OnResume();
        }
        #endregion

    }
}
