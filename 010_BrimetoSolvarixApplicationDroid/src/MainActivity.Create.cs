using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.DrawerLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.MapView.Core;

namespace Brimeto.Solvarix.Application.Droid
{
    /// <summary>
    /// The map screen: created by <see cref="Launch"/> once a project is loaded. OnCreate builds the
    /// layout, the drawer and the helper; OnStart hooks the engine's events that OnStop removes.
    /// </summary>
    [Activity(Label = "@string/ApplicationName", Theme = "@style/ThemeMaterial", HardwareAccelerated = true, LaunchMode = LaunchMode.SingleTask,
        WindowSoftInputMode = SoftInput.AdjustPan | SoftInput.StateHidden,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden)]
    public partial class MainActivity : SolvarixActivity,
        IObserver<GNSSPositionData>, IObserver<GNSSSatelliteData>,
        MapViewFragment.MainActivityCallback, DisplayFragment.MainActivityCallback,
        TolerancesFragment.MainActivityCallback, ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
    {
        private const string SOLVARIX_PROJECT_ID = "SOLVARIX_PROJECT_ID";
        // Tags of the fragments shown in the main frame (GetTagFromId).
        private const string MAPVIEW = "MAPVIEW";
        private const string POINTMANAGER = "POINTMANAGER";
        private const string GISMANAGER = "GISMANAGER";
        private const string LAYERMANAGER = "LAYERMANAGER";
        private const string IFEATURE = "IFEATURE";
        private const string DISPLAY = "DISPLAY";
        private const string ABOUT = "ABOUT";
        private const string APPLICATION = "APPLICATION";
        private const string TOLERANCES = "TOLERANCES";
        private const string SYSTEM = "SYSTEM";
        private const string GENERAL = "GENERAL";
        private const string GNSS = "GNSS";
        private const string INCLINOMETER = "INCLINOMETER";

        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly IToastManager _toastManager;
        private readonly INavigationManager _navigationManager;
        private readonly IRepositoryManager _repositoryManager;
        private readonly ICompassUnit _compassUnit;
        private readonly IGNSSDriverModel _gnssDriverModel;

        private MainActivityHelper _mainActivityHelper;
        private ActionBarExpandListener _actionBarExpandListener;
        private CancellationTokenSource _launchCancellationTokenSource;
        private SolvarixProjectModel _solvarixProjectModel;
        private Timer _renderTimer;

        private DrawerLayout _drawerLayout;
        private RecyclerView _recyclerViewNavDrawer;
        private SolvarixActionBarDrawerToggle _drawerToggle;
        private IMenu _menu;
        private IMenuItem _menuItemPNR;
        private IMenuItem _menuItemiFeature;
        private View _inverseResultView;
        private SkyplotDialog _gnssSkyplotDialog;
        private string _title;
        private string _code = string.Empty;

        [InjectView(Resource.Id.imageButton_zoom_position)]
        private SolvarixImageButton _zoomPositionSolvarixImageButton;
        [InjectView(Resource.Id.imageButton_zoom_position_active)]
        private SolvarixImageButton _zoomPositionActiveSolvarixImageButton;
        [InjectView(Resource.Id.imageButton_zoom_position_no_gnss)]
        private SolvarixImageButton _zoomPositionNoGnssSolvarixImageButton;

        private IDisposable _unsubscriber;
        private IDisposable _unsubscriberSatCount;

        private FragID _fragmentId;
        private IMBmodal _lastModalDialog;
        private ContextMenuItem _tabbedContextMenuItem = new ContextMenuItem(-1, string.Empty, null);
        private bool _mapContextMenuFirstTime = true;
        private Coordinate _lastCalculateCenterPosition = new Coordinate();
        private int _lastSavedMapStakeZoom;
        private MainButtonCollectSubMode _lastMainButtonSubMode;
        private TopButtonMode _lastStakeoutTopMode;
        private bool _isStakeoutProgressBarActive;
        private bool _IsStakeoutResultFieldVisible;
        private bool _IsInverseResultFieldVisible;
        private bool _iFeatureVisible;
        private bool _collectionMode123;
        private bool _isRunning;
        private readonly List<int> _currentMain = new List<int>();

        private M_buttonbarfunc[] _mainHomeSet = new M_buttonbarfunc[Model.Instance.ApplicationManager.maxMainButtons];
        private M_buttonbarfunc[] _mainHome123Set;
        private M_buttonbarfunc[] _mainCollectSet = new M_buttonbarfunc[Model.Instance.ApplicationManager.maxMainButtons];

        public MainActivity()
        {
            diagTag = "MainActivity";
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _toastManager = DependencyManager.Get<IToastManager>();
            _navigationManager = DependencyManager.Get<INavigationManager>();
            _repositoryManager = DependencyManager.Get<IRepositoryManager>();
            _compassUnit = DependencyManager.Get<ICompassUnit>();
            _gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
        }

        /// <summary>
        /// Opens the map for the loaded project; the project travels by its id, as to the detail
        /// screen.
        /// </summary>
        public static void Launch(Activity activity, SolvarixProjectViewModel solvarixProjectViewModel)
        {
            var intent = new Intent(activity, typeof(MainActivity));
            var bundle = new Bundle();
            if (solvarixProjectViewModel?.Id != null)
            {
                bundle.PutString(SOLVARIX_PROJECT_ID, solvarixProjectViewModel.Id.ToString());
            }
            intent.PutExtras(bundle);
            activity.StartActivity(intent);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            _diagnostics.CommonDiagnostics(diagTag, "Create", DiagnosticsLevel.Information);

            _intaface = DependencyManager.Get<ISolvarix>();
            SolvarixApplication.CurrentActivity = this;

            SetContentView(Resource.Layout.activity_main);
            Cheeseknife.Inject(this);

            _mainActivityHelper = new MainActivityHelper(_intaface, this);
            _mainActivityHelper.LoadButtonLayouts();
            _mainActivityHelper.populateMainLists();

            _actionBarExpandListener = new ActionBarExpandListener();

            SetNavigationDrawer(bundle);
            SetStatusBarMainPadding();
            // The bar opens in the mode the loading screen left (survey mode: the home buttons).
            SetMainButtons(Model.Instance.ApplicationManager.mainButtonMode);
            // Coding runs on the map (suspended only while the replay or globe view is shown, as the home bar's back resumes it).
            _intaface.EscodeWorker.CodingSuspend = false;

            // The project model is fetched in the background; leaving the screen cancels it.
            _launchCancellationTokenSource = new CancellationTokenSource();
            var projectId = Intent?.GetStringExtra(SOLVARIX_PROJECT_ID);
            if (Guid.TryParse(projectId, out var guid))
            {
                LoadSolvarixProjectModel(guid, _launchCancellationTokenSource.Token);
            }
        }

        private async void LoadSolvarixProjectModel(Guid guid, CancellationToken token)
        {
            try
            {
                var model = await _repositoryManager.GetSolvarixProjectModel(guid);
                if (!token.IsCancellationRequested)
                {
                    _solvarixProjectModel = model;
                }
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "Loading the project model failed.", DiagnosticsLevel.Handled);
            }
        }

        public override void ReferenceStrings()
        {
        }

        /// <summary>
        /// Hooks every handler that OnStop removes, in the same order.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            // Back from another screen, the map is the current activity again (as every other
            // activity sets on resume); the navigation manager starts screens from it.
            SolvarixApplication.CurrentActivity = this;

            _intaface.ChoiceDialogEvent += ShowChoiceDialog;
            _intaface.ChoiceDialogWithHandlerEvent += ShowChoiceDialogWithHandler;

            _intaface.SendData += PNRCodeEventHandler;
            _intaface.StakeoutAccept_Event += StakeOutAccept_Event;
            _intaface.StartIMUCalibrationsOverTMMEvent += StartTMMForCalibrations;

            _intaface.UpdateStakeoutDistanceUI += UpdateStakeoutDistanceUI;
            _intaface.queryGISProcess += _intaface_queryGISProcess;

            _intaface.MainModalEnsureEvent += MainModalEnsureHandler;
            _intaface.GNSSProgressEvent += GNSSProgressUpdate_Event;

            _intaface.ShowMapOptionMenuEvent += ShowMapOptionContextMenu;
            _intaface.SendCoords += ContextMenuNodeHandler;

            _intaface.ShowSkyplot += SkyplotHandler;
            _intaface.ShowNotSupportedMessageEvent += ShowNotSupportedMessage;

            _intaface.PointNumberUpdateEvent += PointNumberUpdateEventHandler;
            _intaface.MainButtonUpdateEvent += MainButtonUpdate_Event;

            _intaface.GISforIncompleteFeatureEvent += _intaface_GISforIncompleteFeatureEvent;
            _intaface.NotificationEvent += NotificationEventHandler;

            _intaface.GNSSrunningEvent += GNSSrunningEventHandler;
            _intaface.GNSSButtonOffEvent += GNSSButtonOffEventHandler;
            _intaface.ShowDialogEvent += ShowDialogHandler;
            _intaface.ShowStakeProgressUI += ShowStakeoutProgressbar;
            _intaface.UpdateStakeProgressUI += UpdateStakeoutProgressbar;

            _intaface.GNSSStartEvent += GNSSStartEventHandler;
            _intaface.GNSSSignalEvent += GNSSSignalEventHandler;

            _intaface.GNSSNumberOfSatellitesEvent += GNSSNumberOfSatellitesEventHandler;
            _intaface.GNSSNotCorrectNTRIPModeEvent += GNSSNotCorrectNTRIPModeEventHandler;
            _intaface.SpinnerDialogEvent += ShowSpinnerDialog;

            _actionBarExpandListener.HomeAsUpOnBack += HomeAsUpOnBackHandler;
            _intaface.LatchButtonEvent += LatchButtonEventHandler;
            _intaface.ActionBarEvent += ActionBarEventHandler;

            _intaface.RoverAntHtChangedEvent += GNSSAntHtChangedEvent;
            _intaface.AddGISdialogEvent += _intaface_AddGISdialogEvent;
            _intaface.AddGISexistingEvent += _intaface_AddGISexistingEvent;

            _intaface.ESChange_Event += _intaface_ESChange_Event;
            _intaface.iFeatureExtendProcess += _intaface_iFeatureExtendProcess;

            _intaface.MainModalStateEvent += MainModalStateEventHandler;
            _intaface.MainModalEnableEvent += MainModalEnableHandler;
            _intaface.StakeoutLineAccept_Event += StakeoutLineAccept_Event;

            _intaface.StakeoutCenter += SetCurrentStakeOutCenter;

            _intaface.TopMessageEvent += ShowTopMessageEvent;
            _intaface.GeneralSignalEvent += GeneralSignalEventHandler;

            _intaface.MessageBoxSlaveEvent += ShowMessageBoxSlaveHandler;
            _intaface.ProgressDialogEvent += ShowProgressDialogHandler;

            _intaface.MessageBoxEvent += ShowMessageBoxHandler;
            _intaface.ChoiceAlertEvent += ShowChoiceAlert;

            _intaface.GeneralSignalPlusEvent += GeneralSignalPlusEventHandler;
            _intaface.GFXselectedEvent += _intaface_GFXselectedEvent;

            _diagnostics.CommonDiagnostics(diagTag, "Start", DiagnosticsLevel.Information);
        }

        /// <summary>
        /// The action bar menu: the point-number and iFeature items open action views whose
        /// collapse goes through the expand listener; the iFeature strip is shown.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.mainItems, menu);
            _menu = menu;

            _menuItemPNR = menu.FindItem(Resource.Id.action_text_input);
            _menuItemiFeature = menu.FindItem(Resource.Id.action_ifeaturepnr);
            _inverseResultView = menu.FindItem(Resource.Id.action_inverseresult)?.ActionView;
            _menuItemPNR?.SetOnActionExpandListener(_actionBarExpandListener);
            _menuItemiFeature?.SetOnActionExpandListener(_actionBarExpandListener);
            // The map's action bar shows the iFeature strip.
            SetupiFeatureStrip(_menuItemiFeature?.ActionView);
            _mainActivityHelper.ShowOnlyIFeature();
            // The new point-number field shows the next number, which the next point takes.
            UpdateInitialPNDisplay();

            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutInt("lastFragment", (int)_fragmentId);
            outState.PutString("code", _code);
            outState.PutBoolean("freenodeMode", _intaface.SetFreeNodes);
            outState.PutBoolean("snapMode", _intaface.SnapMapPoints);
            outState.PutBoolean("collect123", _collectionMode123);
            outState.PutBoolean("IFeatureVisible", _iFeatureVisible);
            base.OnSaveInstanceState(outState);
        }

        /// <summary>
        /// The engine asks for the map option menu at a pressed map position; a null argument
        /// (a modal box is open) closes the menu instead.
        /// </summary>
        private void ShowMapOptionContextMenu(object sender, GISlocateGFXEventArgs e)
        {
            if (e == null)
            {
                _intaface.ContextMenuActive = false;
                _tabbedContextMenuItem = new ContextMenuItem(-1, string.Empty, null);
                return;
            }

            _tabbedContextMenuItem.EventArgs = e;
            _mapContextMenuFirstTime = false;
            var mapView = MapContainer?.View;
            if (mapView != null)
            {
                OpenContextMenu(mapView);
            }
        }

        /// <summary>
        /// The answer of the node search a map context-menu item started: while the item waits
        /// (its Id is not -1), the first node found is opened for editing, none found asks to
        /// select again; either way the menu is closed. Other coordinate answers are not its own.
        /// </summary>
        private void ContextMenuNodeHandler(object sender, SendCoordsEventArgs e)
        {
            if (e == null || _tabbedContextMenuItem.Id < 0 || e.messID != messageid.NodeWasFound)
                return;

            _intaface.ContextMenuActive = false;
            _tabbedContextMenuItem = new ContextMenuItem(-1, string.Empty, null);
            if (e.usercancel)
                return;

            RunOnUiThread(() =>
            {
                if (e.ilist.Count > 0)
                    EditExistingNode(e.ilist[0]);
                else
                    _toastManager.ShowToastShort(Resources.GetText(Resource.String.SelectAgain), ToastType.Warning);
            });
        }

        /// <summary>
        /// The map option menu for the pressed position ShowMapOptionContextMenu keeps: GIS view and
        /// edit where a graphic with GIS lies, GIS add where one without lies, node edit where a
        /// node lies. Opened by the map view itself (registered for it) before a press was
        /// taken, it stays empty.
        /// </summary>
        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            base.OnCreateContextMenu(menu, v, menuInfo);
            var e = _tabbedContextMenuItem.EventArgs;
            if (_mapContextMenuFirstTime || e == null)
                return;

            var gisIndexList = _intaface.GisMain?.GIS_GraphicsWithGIS() ?? new List<int>();
            gisIndexList.Sort();
            var graphicsIndexList = GraphicUnderPickedPosition(e);
            menu.SetHeaderTitle(GetString(Resource.String.ContextMenuMapOptionsTitle));
            if (ExistsGraphicWithGISUnderPickedPosition(e, gisIndexList, graphicsIndexList))
            {
                menu.Add(0, Resource.String.ContextMenuMapViewGIS, 0, Resource.String.ContextMenuMapViewGIS);
                menu.Add(0, Resource.String.ContextMenuMapEditGIS, 1, Resource.String.ContextMenuMapEditGIS);
            }
            if (ExistsGraphicWithoutGISUnderPickedPosition(e, gisIndexList, graphicsIndexList))
                menu.Add(0, Resource.String.ContextMenuMapAddGIS, 2, Resource.String.ContextMenuMapAddGIS);
            if (ExistsNodeUnderPickedPosition(e))
                menu.Add(0, Resource.String.ContextMenuMapEditNode, 3, Resource.String.ContextMenuMapEditNode);
        }

        /// <summary>
        /// A map option taken: the GIS items query the pressed position (queryGISProcess opens
        /// the record), GIS add offers the tables for the first graphic there without GIS, node
        /// edit searches the nearest node, whose answer ContextMenuNodeHandler opens. The menu
        /// counts as active until the item's handler is done.
        /// </summary>
        public override bool OnContextItemSelected(IMenuItem item)
        {
            var e = _tabbedContextMenuItem.EventArgs;
            if (e == null)
                return base.OnContextItemSelected(item);

            _intaface.ContextMenuActive = true;
            switch (item.ItemId)
            {
                case Resource.String.ContextMenuMapViewGIS:
                    _intaface.Send_GISquery(e.c, e.SnapMapRadius, e.RadforScreenPoints, (int)GIS_FindGraphicsMode.mode_Read_ExistingGIS);
                    break;
                case Resource.String.ContextMenuMapEditGIS:
                    _intaface.Send_GISquery(e.c, e.SnapMapRadius, e.RadforScreenPoints, (int)GIS_FindGraphicsMode.mode_Edit_ExistingGIS);
                    break;
                case Resource.String.ContextMenuMapAddGIS:
                    _intaface.ContextMenuActive = false;
                    var gisIndexList = _intaface.GisMain.GIS_GraphicsWithGIS();
                    var withoutGis = GraphicUnderPickedPosition(e).FindAll(i => !gisIndexList.Contains(i));
                    if (withoutGis.Count > 0)
                        ChooseGISforAdd(withoutGis[0]);
                    break;
                case Resource.String.ContextMenuMapEditNode:
                    _tabbedContextMenuItem.Id = item.ItemId;
                    _tabbedContextMenuItem.Text = item.TitleFormatted?.ToString();
                    var coords = new List<coord>();
                    var nodes = new List<int>();
                    _intaface.Store.GetNearestCoords(e.c, ref coords, ref nodes, e.RadforScreenPoints, false);
                    _intaface.SendCoordinates(ref coords, ref nodes, messageid.NodeWasFound);
                    break;
                default:
                    _intaface.ContextMenuActive = false;
                    return base.OnContextItemSelected(item);
            }
            return true;
        }

        /// <summary>
        /// Collapse listener of the point-number and iFeature action views. While suppressed, a
        /// collapse asked for by the user (the home/up arrow) is refused and reported as
        /// HomeAsUpOnBack, so the screen goes back instead; the helper lifts the suppression
        /// while it collapses the views itself.
        /// </summary>
        internal class ActionBarExpandListener : Java.Lang.Object, IMenuItemOnActionExpandListener
        {
            internal bool _issuppressed = true;

            public event EventHandler<MultiPurposeEventArgs> HomeAsUpOnBack;

            public bool OnMenuItemActionCollapse(IMenuItem item)
            {
                if (_issuppressed)
                {
                    HomeAsUpOnBack?.Invoke(this, new MultiPurposeEventArgs(true, item.ItemId));
                    return false;
                }
                return true;
            }

            public bool OnMenuItemActionExpand(IMenuItem item)
            {
                return true;
            }
        }
    }
}
