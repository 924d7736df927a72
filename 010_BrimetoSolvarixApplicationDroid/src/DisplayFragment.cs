/*
 * Builds the map display settings screen. It inflates the layout, loads the current values from
 * the shared model and map settings into checkboxes, seekbars and spinners, and keeps the user's
 * edits in fields until the apply button writes them back. Picking a tile source starts a
 * background thread that loads WMS capabilities, either from the tile cache or from the server.
 * That thread then posts work to the main thread, which fills the layer and projection spinners
 * from the capability layer tree. The apply button saves everything in a fixed order and pushes it
 * to the hosting activity through MainActivityCallback, while cancel only returns to the map.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using System;
using System.Collections.Generic;
using System.Threading;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Brimeto.Solvarix.MapView.Droid.Core.Web;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class DisplayFragment : SolvarixPropertyFragment
    {
        /// <summary>
        /// Contract the hosting activity implements so this fragment can read the map's zoom level
        /// and push display settings and view changes back to it. The apply and cancel paths call
        /// it without a null check, so the activity has to implement it.
        /// </summary>
        public interface MainActivityCallback
        {
            /// <summary>
            /// Set from the quick draw seekbar when its value changes on apply. It uses the same 0
            /// to 28 scale that the label in displaySeekBar_ProgressChanged interprets.
            /// </summary>
            int ShowNodesInMap { get; set; }
            void ShowMapView();
            int CurrentZoomLevel { get; }
            /// <summary>
            /// Called on apply after the WMS source, layer and CRS have been written to the store,
            /// so the map rebuilds its tiles from the new values.
            /// </summary>
            void SetWMSandRestartTileRendering();
            bool SmoothZoom { set; }
            int SnapMode { set; }
            bool GNSSAutoscroll { set; }
            /// <summary>
            /// Called only when the raster background configuration differs from the one stored
            /// before apply, or when a previously shown background is turned off.
            /// </summary>
            void LoadRasterBackground();
            bool ShowCommentsInMap { set; }
        }

        // dependency functions
        readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics = null;
        /// <summary>
        /// Supplies the WMS folder passed to ChangeDisplaySettings on apply.
        /// </summary>
        private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider _folder;
        private readonly IToastManager _toastManager;

        // MainActivityCallback: callback to MainActivity
        private MainActivityCallback mCallback = null;

        // member
        private Spinner spinnerRasterLayer = null;

        private View mainView;
        /// <summary>
        /// Shared application model, resolved once in the constructor. Its Store holds the saved
        /// WMS source, layer, CRS and raster background configuration that this screen reads and
        /// writes.
        /// </summary>
        private readonly ISolvarix model;
        private bool gnssAutoscroll;
        private int snapMode;

        /// <summary>
        /// Capabilities of the currently picked web tile source. The value is null until a
        /// background load succeeds, and it is reset to null by ClearWMSManagement or when a load
        /// fails or throws. A non-null value is what makes apply pass true to
        /// ChangeDisplaySettings.
        /// </summary>
        private WMSCapabilities capabilities;
        /// <summary>
        /// Titles shown in the WMS layer spinner, index-aligned with wmsRasterLaName. Position n in
        /// the spinner is title n here and layer name n there.
        /// </summary>
        private List<string> wmsRasterLayers = null;

        private List<string> rasterMapNames;
        /// <summary>
        /// WMS layer names matching wmsRasterLayers entry by entry. The name, not the title, is
        /// what gets stored as the configured layer.
        /// </summary>
        private List<string> wmsRasterLaName;

        /// <summary>
        /// CRS codes shown in the projection spinner for the selected layer. selectProjectionWMS
        /// indexes into this list.
        /// </summary>
        private List<string> valueCRS = null;

        private List<string> valueStyleRasterLayers = null;

        /// <summary>
        /// Raster background opacity from 0 to 1, derived from the opacity seekbar as progress /
        /// 100. For example, progress 35 gives 0.35. It starts at -1 until a stored configuration
        /// or the seekbar sets it.
        /// </summary>
        private double rasterBackgroundOpacity = -1F;

        /// <summary>
        /// Holds the map provider used by the tile renderer. This fragment only replaces it on
        /// apply, so picking a source in the spinner alone changes nothing for the map.
        /// </summary>
        private TileServiceManager _tileServiceManager = new TileServiceManager();
        private MapProvider _selectedMapProvider = null;
        private string selectedStyle = string.Empty;
        private bool smoothZoom;
        private bool zoomControl;
        /// <summary>
        /// Spinner positions of the chosen WMS layer and projection. -1 means nothing chosen yet,
        /// and saving skips the value then.
        /// </summary>
        private int selectWMS;
        private int selectProjectionWMS;
        /// <summary>
        /// Full ARGB value of the transparent colour, kept as stored or as picked, including alpha.
        /// </summary>
        private uint transparentColor;
        private bool showCommentsInMap;

        /// <summary>
        /// Resolves all services through DependencyManager and sets the -1 and empty sentinels that
        /// the save methods test before writing anything back.
        /// </summary>
        public DisplayFragment()
        {
            _diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            _folder = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
            _toastManager = DependencyManager.Get<IToastManager>();
            model = DependencyManager.Get<ISolvarix>();
            capabilities = null;
            valueStyleRasterLayers = new List<string>();
            rasterMapNames = new List<string>();
            wmsRasterLaName = new List<string>();
            selectedStyle = string.Empty;
            rasterBackgroundOpacity = -1;
            selectWMS = -1;
            selectProjectionWMS = -1;
            transparentColor = 0;
            mainView = null;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The base view is replaced by the inflated layout straight away; only the inflated
            // view is used from here on.
            mainView = base.OnCreateView(inflater, container, savedInstanceState);

            mainView = inflater.Inflate(Resource.Layout.display_fragment, container, false);

            _diagnostics.CommonDiagnostics("Fragment", "Display started");
            if (mainView == null)
                return null;
            // StatusAndActionBarPadding returns the view to use, so its result replaces mainView.
            mainView = StatusAndActionBarPadding(mainView);

            // Tints the wait spinner shown while WMS capabilities load by multiplying its drawable
            // with the action bar colour.
            mainView.FindViewById<ProgressBar>(Resource.Id.progrssWait).IndeterminateDrawable.SetColorFilter(ColorHelper.GetColor(Activity, Resource.Color.solvarix_actionbar_background_color3), PorterDuff.Mode.Multiply);

            spinnerRasterLayer = mainView.FindViewById<Spinner>(Resource.Id.spinnerRasterLayer);

            mainView.FindViewById<ImageView>(Resource.Id.b_UserWMSLayer).Click += b_UserWMSLayer_Click;

            // These spinner handlers only copy the chosen position into fields; nothing is saved
            // until apply.
            mainView.FindViewById<Spinner>(Resource.Id.valueRasterLayer).ItemSelected += valueRasterLayer_ItemSelected;
            mainView.FindViewById<Spinner>(Resource.Id.valueProjection).ItemSelected += valueProjection_ItemSelected;
            mainView.FindViewById<Spinner>(Resource.Id.rasterStyle).ItemSelected += rasterStyle_ItemSelected;
            mainView.FindViewById<Spinner>(Resource.Id.snapMode).ItemSelected += snapMode_ItemSelected;

            ((CheckBox)mainView.FindViewById(Resource.Id.cb_gnssAutoscroll)).Click += cb_gnssAutoscroll_Click;
            ((CheckBox)mainView.FindViewById(Resource.Id.cb_smoothZoom)).Click += cb_smoothZoom_Click;
            ((CheckBox)mainView.FindViewById(Resource.Id.cb_zoomcontrol)).Click += cb_zoomControl_Click;

            mainView.FindViewById<SeekBar>(Resource.Id.rasterOpacitySeekbar).ProgressChanged += opacityChanged;

            ColorPickerPanelView tc = mainView.FindViewById<ColorPickerPanelView>(Resource.Id.tc);
            tc.Click += Tc_Click;

            ((CheckBox)mainView.FindViewById(Resource.Id.cb_showCommentsInMap)).Click += cb_showCommentsInMap_Click;

            // The handler is attached before Progress is set, so the label next to the seekbar
            // reflects the stored quick draw level as soon as the view appears.
            SeekBar SeekBar1 = mainView.FindViewById<SeekBar>(Resource.Id.seekBar1);
            SeekBar1.ProgressChanged += displaySeekBar_ProgressChanged;
            SeekBar1.Progress = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.quickdraw_level;

            ((Button)mainView.FindViewById(Resource.Id.b_currentZoomLevel)).Click += b_currentZoomLevel_Click;

            // Runs after every control has been found and wired, because it writes the stored
            // values into those same controls.
            LoadModel();

            // Both buttons share one click handler that branches on ButtonFunction, so each
            // button's function must be set before it is clicked.
            SolvarixButton b_applyWMS = mainView.FindViewById<SolvarixButton>(Resource.Id.b_applyWMS);
            b_applyWMS.ButtonFunction = M_buttonbarfunc.ApplyWMS;
            b_applyWMS.Click += SolvarixButton_Click;

            SolvarixButton cancelSaveWMSLayer = mainView.FindViewById<SolvarixButton>(Resource.Id.b_CancelSaveWMSLayer);
            cancelSaveWMSLayer.ButtonFunction = M_buttonbarfunc.CancelChanges;
            cancelSaveWMSLayer.Click += SolvarixButton_Click;

            return mainView;
        }

        /// <summary>
        /// Copies the map's current zoom level into the quick draw seekbar. It is only written to
        /// the application manager when apply is pressed.
        /// </summary>
        private void b_currentZoomLevel_Click(object sender, EventArgs e)
        {
            mainView.FindViewById<SeekBar>(Resource.Id.seekBar1).Progress = mCallback.CurrentZoomLevel;
        }

        /// <summary>
        /// Turns the seekbar value into its label: 0 and 1 show the none text, 28 and above show
        /// the infinity text, and anything between shows the quick draw text followed by the
        /// number, for example "… 12".
        /// </summary>
        private void displaySeekBar_ProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            TextView textView = mainView.FindViewById<TextView>(Resource.Id.quickDrawLevel);

            int level = e.Progress;
            if (level <= 1)
                textView.Text = Resources.GetString(Resource.String.quickdrawvalue_none);
            else if (level >= 28)
                textView.Text = Resources.GetString(Resource.String.quickdrawvalue_infinity);
            else
                textView.Text = $"{Resources.GetString(Resource.String.quickdrawvalue)} {level}";
        }

        /// <summary>
        /// The tile source handler is attached only while the fragment is resumed and removed again
        /// in OnPause. Without the removal, each resume would add another subscription and a single
        /// selection would start several capability loads.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            spinnerRasterLayer.ItemSelected += spinnerRasterLayer_ItemSelected;
        }

        public override void OnPause()
        {
            base.OnPause();

            spinnerRasterLayer.ItemSelected -= spinnerRasterLayer_ItemSelected;
        }

        private void HideValuesProgressControls()
        {
            SetProgressControlsVisibility(ViewStates.Gone);
        }

        // The layer, projection and style choices only mean something once a server's capabilities are loaded.
        private void SetWMSControlsVisibility(ViewStates viewState)
        {
            if (mainView == null)
                return;
            foreach (int id in new[] { Resource.Id.valueRasterLayer, Resource.Id.valueProjection, Resource.Id.rasterStyle })
            {
                View view = mainView.FindViewById(id);
                if (view != null)
                    view.Visibility = viewState;
            }
        }

        /// <summary>
        /// Forgets the loaded capabilities and every choice made from them.
        /// </summary>
        private void ClearWMSManagement()
        {
            // Resets the capabilities and all choices made from them, so apply stores no layer or
            // CRS and passes false for capabilities until a new source loads. The lists
            // wmsRasterLaName and valueStyleRasterLayers are cleared in place, while
            // wmsRasterLayers and valueCRS are dropped to null.
            capabilities = null;
            wmsRasterLayers = null;
            wmsRasterLaName.Clear();
            valueCRS = null;
            valueStyleRasterLayers.Clear();
            selectedStyle = string.Empty;
            selectWMS = -1;
            selectProjectionWMS = -1;
        }

        private void ShowValuesProgressControls()
        {
            SetProgressControlsVisibility(ViewStates.Visible);
        }

        /// <summary>
        /// Shows or hides the progress text and wait bar together, used around the background
        /// capability load.
        /// </summary>
        private void SetProgressControlsVisibility(ViewStates viewState)
        {
            mainView.FindViewById<TextView>(Resource.Id.textViewProgress).Visibility = viewState;
            mainView.FindViewById<ProgressBar>(Resource.Id.progrssWait).Visibility = viewState;
        }

        public override void ReferenceStrings()
        {
        }

        /// <summary>
        /// Re-reads the stored settings whenever the screen is shown again. LoadModel also clears
        /// any loaded capabilities and hides the WMS spinners.
        /// </summary>
        public override void BackToScreen()
        {
            _diagnostics.CommonDiagnostics("Fragment", "Display back to screen");
            LoadModel();
        }

        public override void OnAttach(Android.App.Activity activity)
        {
            base.OnAttach(activity);

            // On API level 23 and above this overload does not forward to OnAttachWrapper; there
            // only the Context overload does. On level 22 and lower this overload forwards as
            // well.
            if ((int)Build.VERSION.SdkInt > 22)
                return;

            OnAttachWrapper(activity);
        }

        public override void OnAttach(Context activity)
        {
            base.OnAttach(activity);

            OnAttachWrapper(activity);
        }

        /// <summary>
        /// Keeps the activity as mCallback only when it implements MainActivityCallback; otherwise
        /// mCallback stays null.
        /// </summary>
        private void OnAttachWrapper(Context activity)
        {
            try
            {
                if (activity is MainActivityCallback)
                {
                    mCallback = activity as MainActivityCallback;
                }
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, "");
            }
        }

        /// <summary>
        /// Copies map settings into the edit fields, then fills the controls from them.
        /// ClearWMSManagement runs last, so a reopened screen never shows stale WMS spinners until
        /// a source is picked again.
        /// </summary>
        private void LoadModel()
        {
            int modelSnapMode = Model.Instance.MapSettingModel.snapMode;
            // A negative stored snap mode becomes 1, which is the Manual entry in the two-item
            // spinner filled by PopulateSnapMode.
            snapMode = modelSnapMode < 0 ? 1 : modelSnapMode;
            gnssAutoscroll = Model.Instance.MapSettingModel.gnssAutoscroll;
            smoothZoom = Model.Instance.MapSettingModel.smoothZoom;
            zoomControl = Model.Instance.MapSettingModel.zoomControl;
            showCommentsInMap = Model.Instance.MapSettingModel.showCommentsInMap;

            SetupSpinners();
            SetupCheckboxValuesAndProgressbars();
            PopulateSnapMode();
            ClearWMSManagement();
            SetWMSControlsVisibility(ViewStates.Gone);
        }

        private void SetupCheckboxValuesAndProgressbars()
        {
            ((CheckBox)mainView.FindViewById(Resource.Id.cb_gnssAutoscroll)).Checked = gnssAutoscroll;
            ((CheckBox)mainView.FindViewById(Resource.Id.cb_smoothZoom)).Checked = smoothZoom;
            ((CheckBox)mainView.FindViewById(Resource.Id.cb_zoomcontrol)).Checked = zoomControl;
            ((CheckBox)mainView.FindViewById(Resource.Id.cb_showCommentsInMap)).Checked = showCommentsInMap;
            ((ProgressBar)mainView.FindViewById(Resource.Id.rasterOpacitySeekbar)).Progress = 50;

            if (model.Store.SurveyStaticPropertyModel != null)
            {
                TocConfig rasterConfig = model.Store.SurveyStaticPropertyModel.RasterConfig;
                if (rasterConfig != null)
                {
                    rasterBackgroundOpacity = rasterConfig.Opacity;
                    ((ProgressBar)mainView.FindViewById<SeekBar>(Resource.Id.rasterOpacitySeekbar)).Progress = (int)(rasterBackgroundOpacity * 100);
                    // The colour panel is given only the red, green and blue parts, so it shows
                    // the colour fully opaque. transparentColor still keeps the stored value with
                    // its alpha.
                    Color chosenColor = new Color((int)rasterConfig.TransparentColor);
                    mainView.FindViewById<ColorPickerPanelView>(Resource.Id.tc).Color = new Color(chosenColor.R, chosenColor.G, chosenColor.B);
                    ((CheckBox)mainView.FindViewById(Resource.Id.chkUseTransparent3)).Checked = rasterConfig.UseTransparentColor;
                    transparentColor = rasterConfig.TransparentColor;
                }
            }

        }

        /// <summary>
        /// Position 0 is Automatic and position 1 is Manual, and the spinner position is stored
        /// directly as snapMode. The order of these two strings is therefore the meaning of the
        /// stored number.
        /// </summary>
        private void PopulateSnapMode()
        {
            List<string> snapModeStrings = new List<string>(2)
            {
                Resources.GetString(Resource.String.Automatic),
                Resources.GetString(Resource.String.Manual)
            };

            ArrayAdapter<string> snapModeAdapter = new ArrayAdapter<string>(mainView.Context, Resource.Layout.spinner_item_layout, snapModeStrings);

            Spinner snapModeSpinner = mainView.FindViewById<Spinner>(Resource.Id.snapMode);
            if (snapModeSpinner is not null)
            {
                snapModeSpinner.Adapter = snapModeAdapter;
                snapModeSpinner.SetSelection(snapMode);
            }
        }

        /// <summary>
        /// Runs on the background thread started by spinnerRasterLayer_ItemSelected, so every view
        /// change here is posted to the main thread. Non-web providers just hide the progress and
        /// WMS controls. Web providers load capabilities, from the tile cache folder when the
        /// provider is a cache and from the server URL with credentials otherwise.
        /// </summary>
        private void UpdateMapProvider(MapProvider mapProvider)
        {
            try
            {
                if (mapProvider == null)
                    return;
                providerType providerType = mapProvider.Type;
                if (providerType != providerType.web)
                {
                    Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
                    {
                        HideValuesProgressControls();
                        SetWMSControlsVisibility(ViewStates.Gone);
                    });
                    return;
                }
                bool IsCache = mapProvider.IsCache;
                if (IsCache)
                    capabilities = WMSCapabilities.GetCachedWMSCapability(mapProvider.TileCacheFolder, mapProvider.Name);
                else
                    capabilities = WMSCapabilities.GetWMSCapability(mapProvider.PreprocessedUrl, mapProvider.Credentials);

                // A failed load clears _selectedMapProvider, so apply then neither stores this
                // source's name nor switches the tile renderer to it.
                if (capabilities == null)
                {
                    _toastManager.ShowToastShort(GetString(Resource.String.wms_capabilities_load_failed), ToastType.Failure);
                    _selectedMapProvider = null;
                    Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
                    {
                        HideValuesProgressControls();
                        SetWMSControlsVisibility(ViewStates.Gone);
                    });
                    return;
                }

                _toastManager.ShowToastShort(GetString(Resource.String.wms_capabilities_load_succeeded), ToastType.Success);
                // FillWMSControls queues its own main-thread work before the visibility change
                // below is queued.
                FillWMSControls();
                Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
                {
                    HideValuesProgressControls();
                    SetWMSControlsVisibility(ViewStates.Visible);
                });
            }
            catch (Exception)
            {
                // Any exception during the load leaves no capabilities, so apply treats the source
                // as not loaded.
                capabilities = null;
            }
        }

        /// <summary>
        /// The two posts run in order on the main thread. FillProjection needs the selectWMS index
        /// and the title list that FillWMSRasterLayer sets first.
        /// </summary>
        private void FillWMSControls()
        {
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(FillWMSRasterLayer);
            Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(FillProjection);
        }

        /// <summary>
        /// Passed to WMSUserDialog as its callback. A true argument forgets the loaded capabilities
        /// and every WMS choice, and false changes nothing.
        /// </summary>
        private void hideCredential(bool clear)
        {
            if (!clear)
                return;
            ClearWMSManagement();
        }

        /// <summary>
        /// Walks the layer tree depth first and appends each layer that has both a title and a name
        /// to the title list and to wmsRasterLaName together, which keeps the two lists
        /// index-aligned.
        /// </summary>
        private void PerformRasterLayer(WMSCapability.WMSServerLayer[] layers, List<string> tmpWMSRasterLayerTitle)
        {
            if (layers == null)
                return;
            int i = 0;
            while (i < layers.Length)
            {
                WMSCapability.WMSServerLayer myLayer = layers[i];
                // A layer without a title is skipped together with its whole subtree. A titled
                // layer without a name is not listed, but its children still are.
                if (myLayer.Title != null)
                {
                    if (myLayer.Name != null)
                    {
                        tmpWMSRasterLayerTitle.Add(myLayer.Title);
                        wmsRasterLaName.Add(myLayer.Name);
                    }
                    if (myLayer.ChildLayers != null && myLayer.ChildLayers.Length != 0)
                        PerformRasterLayer(myLayer.ChildLayers, tmpWMSRasterLayerTitle);
                }
                i++;
            }
        }

        /// <summary>
        /// Builds the layer spinner from the capability tree and preselects the stored layer by
        /// name. If the stored layer is not found, the first entry is used.
        /// </summary>
        private void FillWMSRasterLayer()
        {
            wmsRasterLaName.Clear();
            List<string> tmpWMSRasterLayerTitle = new List<string>();
            // The root is listed itself only when its child array exists and is empty. A null
            // child array makes this comparison false, so the root is not added then.
            if (capabilities.Capability.Layer.ChildLayers?.Length == 0)
            {
                if (capabilities.Capability.Layer.Title != null && capabilities.Capability.Layer.Name != null)
                {
                    tmpWMSRasterLayerTitle.Add(capabilities.Capability.Layer.Title);
                    wmsRasterLaName.Add(capabilities.Capability.Layer.Name);
                }
            }
            PerformRasterLayer(capabilities.Capability.Layer.ChildLayers, tmpWMSRasterLayerTitle);
            ArrayAdapter<string> adapter = new ArrayAdapter<string>(mainView.Context, Resource.Layout.spinner_item_layout, tmpWMSRasterLayerTitle);
            ((AdapterView<ISpinnerAdapter>)mainView.FindViewById<Spinner>(Resource.Id.valueRasterLayer)).Adapter = adapter;
            wmsRasterLayers = tmpWMSRasterLayerTitle;
            if (wmsRasterLaName.Count <= 0)
                return;
            // The stored configuration holds a layer name, so the lookup uses wmsRasterLaName. For
            // example, stored "roads" at index 2 selects title 2 in the spinner.
            int layerIndex = wmsRasterLaName.IndexOf(model.Store.WMSConfigLayer);
            if (layerIndex == -1)
                layerIndex = 0;
            Spinner rasterLayerSpinner = mainView.FindViewById<Spinner>(Resource.Id.valueRasterLayer);
            if (rasterLayerSpinner != null)
                rasterLayerSpinner.SetSelection(layerIndex);
            selectWMS = layerIndex;
        }

        /// <summary>
        /// Appends each CRS of the layer that is not yet in the list, so codes inherited from the
        /// root and repeated by a child appear once.
        /// </summary>
        private void FillWMSValueCRS(ref List<string> tmpWMSValueCRS, WMSCapability.WMSServerLayer myLayer)
        {
            if (myLayer.Crs == null)
                return;
            int i = 0;
            while (i < myLayer.Crs.Length)
            {
                string value = myLayer.Crs[i];
                if (tmpWMSValueCRS.IndexOf(value) == -1)
                    tmpWMSValueCRS.Add(value);
                i++;
            }
        }

        /// <summary>
        /// Builds the projection list for the layer title at selectWMS. It starts with the root's
        /// CRS codes, which child layers share, then adds the codes of every layer in the tree
        /// whose title equals the selected one. It leaves selectProjectionWMS to the spinner's
        /// selection handler.
        /// </summary>
        private void FillProjection()
        {
            if (capabilities == null || wmsRasterLayers == null || wmsRasterLayers.Count == 0)
                return;
            if (selectWMS == -1 || selectWMS >= wmsRasterLayers.Count)
                return;
            bool rootUsable = true;
            string str = wmsRasterLayers[selectWMS];
            List<string> tmpWMSValueCRS = new List<string>();
            if (capabilities.Capability.Layer.Crs != null && capabilities.Capability.Layer.Crs.Length != 0)
                FillWMSValueCRS(ref tmpWMSValueCRS, capabilities.Capability.Layer);
            // A root without children is usable only when it has both a title and a name.
            // Otherwise the list gathered so far is cleared and the projection spinner ends up
            // empty.
            if (capabilities.Capability.Layer.ChildLayers?.Length == 0)
            {
                if (capabilities.Capability.Layer.Title != null && capabilities.Capability.Layer.Name != null)
                    FillWMSValueCRS(ref tmpWMSValueCRS, capabilities.Capability.Layer);
                else
                    rootUsable = false;
            }
            if (rootUsable)
                FillProjectionRasterLayer(capabilities.Capability.Layer.ChildLayers, str, ref tmpWMSValueCRS);
            else
                tmpWMSValueCRS.Clear();
            ArrayAdapter<string> adapter = new ArrayAdapter<string>(mainView.Context, Resource.Layout.spinner_item_layout, tmpWMSValueCRS);
            ((AdapterView<ISpinnerAdapter>)mainView.FindViewById<Spinner>(Resource.Id.valueProjection)).Adapter = adapter;
            valueCRS = tmpWMSValueCRS;
            if (valueCRS.Count <= 0)
                return;
            // Preselection tries the stored CRS first, then EPSG:4326, then the first entry. For
            // example, with the list [EPSG:3857, EPSG:4326] and no stored match, index 1 is
            // chosen.
            int seclectedProj = valueCRS.IndexOf(model.Store.WMSConfigCRS);
            if (seclectedProj == -1)
            {
                seclectedProj = valueCRS.IndexOf("EPSG:4326");
                if (seclectedProj == -1)
                    seclectedProj = 0;
            }
            Spinner projectionSpinner = mainView.FindViewById<Spinner>(Resource.Id.valueProjection);
            if (projectionSpinner == null)
                return;
            projectionSpinner.SetSelection(seclectedProj);
        }

        /// <summary>
        /// Matches layers by title, not by name, so two layers with the same title both contribute
        /// their CRS codes. It follows the same skip rule as PerformRasterLayer: untitled layers
        /// and their subtrees are ignored.
        /// </summary>
        private void FillProjectionRasterLayer(WMSCapability.WMSServerLayer[] layers, string selectedLayerTitle, ref List<string> tmpWMSValueCRS)
        {
            if (layers == null)
                return;
            int index = 0;
            while (index < layers.Length)
            {
                WMSCapability.WMSServerLayer layer = layers[index];
                if (layer.Title != null)
                {
                    if (layer.Title == selectedLayerTitle)
                        FillWMSValueCRS(ref tmpWMSValueCRS, layer);
                    if (layer.ChildLayers != null && layer.ChildLayers.Length != 0)
                        FillProjectionRasterLayer(layer.ChildLayers, selectedLayerTitle, ref tmpWMSValueCRS);
                }
                index++;
            }
        }

        /// <summary>
        /// Updates the percentage label and the working opacity together. For example, progress 70
        /// shows "70 %" and sets 0.7.
        /// </summary>
        private void opacityChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            mainView.FindViewById<TextView>(Resource.Id.rasterOpacityValue3).Text = $"{e.Progress}" + " %";
            rasterBackgroundOpacity = (double)e.Progress / 100f;
        }

        /// <summary>
        /// Fills the raster map spinner with "None" at position 0 followed by the stored raster map
        /// names. It selects the current raster map by its index in that same list, and selects
        /// "None" when the current map is "None".
        /// </summary>
        private void SetupSpinners()
        {
            MapSettingModel mapSettings = Model.Instance.MapSettingModel;

            // The raster map, opacity and transparent colour controls are shown only when at least
            // one raster map exists.
            ShowWMSRasterLayerControls(mapSettings.rasterMaps.Count != 0);

            List<string> spinnerItemList = new List<string>() { "None" };

            spinnerItemList.AddRange(mapSettings.rasterMaps.Keys);

            ArrayAdapter<string> spinnerArrayAdapter = new ArrayAdapter<string>(mainView.Context, Resource.Layout.spinner_item_layout, spinnerItemList);

            mainView.FindViewById<Spinner>(Resource.Id.rasterStyle).Adapter = spinnerArrayAdapter;
            rasterMapNames = spinnerItemList;

            int selection = 0;
            if (!mapSettings.currentRasterMap.Equals("None"))
                selection = rasterMapNames.IndexOf(mapSettings.currentRasterMap);

            Spinner rasterMapSpinner = mainView.FindViewById<Spinner>(Resource.Id.rasterStyle);
            if (rasterMapSpinner is null)
                return;
            rasterMapSpinner.SetSelection(selection);
        }

        #region UI Controlling

        private void ShowWMSRasterLayerControls(bool layerRaster)
        {
            ViewStates viewState = layerRaster ? ViewStates.Visible : ViewStates.Gone;

            mainView.FindViewById<TextView>(Resource.Id.textviewRasterLayer).Visibility = viewState;
            mainView.FindViewById<Spinner>(Resource.Id.rasterStyle).Visibility = viewState;
            mainView.FindViewById<TextView>(Resource.Id.textViewCrs3).Visibility = viewState;
            mainView.FindViewById<SeekBar>(Resource.Id.rasterOpacitySeekbar).Visibility = viewState;
            mainView.FindViewById<TextView>(Resource.Id.textViewTransparentColor).Visibility = viewState;
            mainView.FindViewById<LinearLayout>(Resource.Id.rasterOpacitySeekbarLayout).Visibility = viewState;
            mainView.FindViewById<LinearLayout>(Resource.Id.colorPickerTransparentControl).Visibility = viewState;
            mainView.FindViewById<LinearLayout>(Resource.Id.linearLayoutTransparent).Visibility = viewState;
        }

        #endregion

        /// <summary>
        /// Opens the colour dialog on the panel's current colour; the chosen colour comes back
        /// through App_OnColorChanged.
        /// </summary>
        private void Tc_Click(object sender, EventArgs e)
        {
            Brimeto.Solvarix.Application.GUI.Droid.Controls.ColorPicker.ColorPickerDialog colorPicker = new Brimeto.Solvarix.Application.GUI.Droid.Controls.ColorPicker.ColorPickerDialog(mainView.FindViewById<ColorPickerPanelView>(Resource.Id.tc).Color, App_OnColorChanged);

            var transaction = ParentFragmentManager.BeginTransaction();
            colorPicker.Show(transaction, "ColorPicker");
        }

        /// <summary>
        /// Updates both the panel and the stored ARGB value. Only transparentColor is saved on
        /// apply, not the panel.
        /// </summary>
        private void App_OnColorChanged(Color newColor)
        {
            mainView.FindViewById<ColorPickerPanelView>(Resource.Id.tc).Color = newColor;
            transparentColor = (uint)newColor.ToArgb();
        }

        #region UI Events

        private void b_UserWMSLayer_Click(object sender, EventArgs e)
        {
            WMSUserDialog customDialog = new WMSUserDialog(hideCredential);
            var transaction = ParentFragmentManager.BeginTransaction();
            customDialog.Show(transaction, "UserWMS");
        }

        private void SolvarixButton_Click(object sender, EventArgs e)
        {
            // The sender's ButtonFunction decides the action, so both buttons can share this
            // handler.
            M_buttonbarfunc buttonFunction = ((SolvarixButton)sender).ButtonFunction;

            switch (buttonFunction)
            {
                case M_buttonbarfunc.ApplyWMS:
                    // Apply order matters. The WMS selections reach the store before
                    // ChangeDisplaySettings and SetWMSandRestartTileRendering read them, and the
                    // callback setters run before the map view is shown.
                    setQuickDraw();
                    SaveSelectedItemsToModel();
                    SaveWMSLayerAndBackgroundSettings();
                    SaveMapSettings();
                    model.Store.ChangeDisplaySettings(_folder.SolvarixWMS, gnssAutoscroll, snapMode, capabilities != null);
                    // Warns only when a tile source other than the first spinner entry is chosen
                    // and the device reports no internet access. The settings are still applied.
                    if (spinnerRasterLayer.SelectedItemPosition != 0 && Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
                        model.messx_SimpleWarning(GetString(Resource.String.wms_const_no_internet_connection), GetString(Resource.String.createDefaultProjectTitle));
                    mCallback.SetWMSandRestartTileRendering();
                    mCallback.ShowMapView();
                    break;

                // Cancel only returns to the map. The edits held in this fragment's fields are not
                // written to the model or the callback.
                case M_buttonbarfunc.CancelChanges:
                    mCallback.ShowMapView();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Writes the quick draw level and notifies the activity only when the seekbar differs from
        /// the stored level, so an unchanged value triggers nothing.
        /// </summary>
        private void setQuickDraw()
        {
            SeekBar seekBarQuickDraw = mainView.FindViewById<SeekBar>(Resource.Id.seekBar1);

            if (Model.Instance.ApplicationManager.quickdraw_level == seekBarQuickDraw.Progress)
                return;
            Model.Instance.ApplicationManager.quickdraw_level = seekBarQuickDraw.Progress;

            mCallback.ShowNodesInMap = seekBarQuickDraw.Progress;
        }

        /// <summary>
        /// Stores the source name whenever a provider is selected. Version, layer and CRS are
        /// stored only once capabilities are loaded, and each only when its index lies inside its
        /// list.
        /// </summary>
        private void SaveSelectedItemsToModel()
        {
            if (_selectedMapProvider == null)
                return;
            model.Store.WMSConfigSource = _selectedMapProvider.Name;

            if (capabilities == null)
                return;

            // Only the four listed WMS versions are stored. Any other version string leaves the
            // previous stored version in place.
            if (capabilities.version == "1.0.0" || capabilities.version == "1.1.0" || (capabilities.version == "1.1.1" || capabilities.version == "1.3.0"))
                model.Store.WMSConfigVersion = capabilities.version;

            if (selectWMS > -1)
            {
                if (wmsRasterLaName.Count > 0 && selectWMS < wmsRasterLaName.Count)
                    model.Store.WMSConfigLayer = wmsRasterLaName[selectWMS];
            }
            if (selectProjectionWMS <= -1)
                return;
            if (valueCRS.Count <= 0)
                return;
            if (selectProjectionWMS >= valueCRS.Count)
                return;
            model.Store.WMSConfigCRS = valueCRS[selectProjectionWMS];
        }

        /// <summary>
        /// Snapshots the current raster configuration, rebuilds the raster collection from the
        /// chosen style, and asks the activity to reload the background only if the result differs
        /// from the snapshot. For example, with an old configuration of "Topo.pmw" at opacity 0.5,
        /// picking Topo again with the same colour settings triggers no reload, but opacity 0.6
        /// does.
        /// </summary>
        private void SaveWMSLayerAndBackgroundSettings()
        {
            uint localTransparentColor = 0;
            bool useTransparentColor = false;
            double opacity = -1F;
            string visibleRasterItemName = string.Empty;

            try
            {
                TocConfig tocConfig = null;
                if (model.Store.SurveyStaticPropertyModel != null)
                    tocConfig = model.Store.SurveyStaticPropertyModel.RasterConfig;
                if (tocConfig != null)
                {
                    visibleRasterItemName = tocConfig.TOCItemName;
                    opacity = tocConfig.Opacity;
                    useTransparentColor = tocConfig.UseTransparentColor;
                    localTransparentColor = tocConfig.TransparentColor;
                }

                // The collection is always emptied first, so after apply it holds at most the one
                // chosen raster map.
                model.RasterCollections.Clear();

                if (selectedStyle.Equals("None") == false && Model.Instance.MapSettingModel.rasterMaps.Count != 0)
                {
                    RasterCollectionModel rasterCollection = new RasterCollectionModel(Model.Instance.MapSettingModel.rasterMaps[selectedStyle])
                    {
                        Visible = true,
                        UseTransparentColor = ((Android.Widget.CompoundButton)mainView.FindViewById<CheckBox>(Resource.Id.chkUseTransparent3)).Checked,
                        TransparentColor = transparentColor,
                        Opacity = rasterBackgroundOpacity,
                    };

                    model.RasterCollections.Add(rasterCollection);

                    TocConfig tocRasterConfiguration = new TocConfig()
                    {
                        TOCType = TocType.WMS,
                        Visible = rasterCollection.Visible,
                        UseTransparentColor = rasterCollection.UseTransparentColor,
                        TransparentColor = rasterCollection.TransparentColor,
                        Opacity = rasterCollection.Opacity,
                        TOCItemName = $"{selectedStyle}{".pmw"}"
                    };

                    if (model.Store.SurveyStaticPropertyModel != null)
                        model.Store.SurveyStaticPropertyModel.RasterConfig = tocRasterConfiguration;
                    if (visibleRasterItemName.Equals(tocRasterConfiguration.TOCItemName) == false || localTransparentColor != tocRasterConfiguration.TransparentColor || useTransparentColor != tocRasterConfiguration.UseTransparentColor || opacity.Equals(tocRasterConfiguration.Opacity) == false)
                        mCallback.LoadRasterBackground();
                }
                else
                {
                    // Choosing "None" removes the stored raster configuration. A reload is
                    // requested only if a background was shown before.
                    if (selectedStyle.Equals("None") && model.Store.SurveyStaticPropertyModel != null)
                        model.Store.SurveyStaticPropertyModel.RasterConfig = null;

                    if (!visibleRasterItemName.Equals(string.Empty))
                        mCallback.LoadRasterBackground();
                }
            }
            catch { }
        }

        /// <summary>
        /// The tile renderer's provider changes only when a source was picked and its capabilities
        /// did not fail to load. The remaining settings are copied to the map settings model and
        /// then pushed to the activity.
        /// </summary>
        private void SaveMapSettings()
        {
            if (_selectedMapProvider != null)
                _tileServiceManager.SelectedMapProvider = _selectedMapProvider;

            MapSettingModel mapSettings = Model.Instance.MapSettingModel;
            mapSettings.currentRasterMap = selectedStyle;
            mapSettings.gnssAutoscroll = gnssAutoscroll;
            mapSettings.snapMode = snapMode;
            mapSettings.smoothZoom = smoothZoom;
            mapSettings.zoomControl = zoomControl;
            mapSettings.showCommentsInMap = showCommentsInMap;

            mCallback.SmoothZoom = smoothZoom;
            mCallback.SnapMode = snapMode;
            mCallback.GNSSAutoscroll = gnssAutoscroll;
            mCallback.ShowCommentsInMap = showCommentsInMap;
        }

        /// <summary>
        /// This and the three checkbox handlers below only record the new state; it is saved when
        /// apply runs SaveMapSettings.
        /// </summary>
        private void cb_showCommentsInMap_Click(object sender, EventArgs e)
        {
            showCommentsInMap = ((Android.Widget.CompoundButton)((CheckBox)sender)).Checked;
        }

        private void cb_gnssAutoscroll_Click(object sender, EventArgs e)
        {
            gnssAutoscroll = ((Android.Widget.CompoundButton)((CheckBox)sender)).Checked;
        }

        private void cb_smoothZoom_Click(object sender, EventArgs e)
        {
            smoothZoom = ((Android.Widget.CompoundButton)((CheckBox)sender)).Checked;
        }

        private void cb_zoomControl_Click(object sender, EventArgs e)
        {
            zoomControl = ((Android.Widget.CompoundButton)((CheckBox)sender)).Checked;
        }

        private void snapMode_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The spinner position is the snap mode value itself: 0 is Automatic and 1 is Manual.
            snapMode = e.Position;
        }

        private void spinnerRasterLayer_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Hides the WMS spinners at once so a previous source's layers cannot be picked while
            // the new source loads.
            SetWMSControlsVisibility(ViewStates.Gone);
            Spinner spinner = sender as Spinner;
            ListToStringAdapter<MapProvider> mpAdapter = spinner?.Adapter as ListToStringAdapter<MapProvider>;
            // The provider is taken from the spinner's adapter by position. Any other adapter type
            // gives null, and nothing further happens.
            _selectedMapProvider = mpAdapter != null ? mpAdapter.Items[e.Position] : null;
            if (_selectedMapProvider == null)
                return;
            if (_selectedMapProvider.Type == providerType.web)
                Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(ShowValuesProgressControls);
            else
                Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(HideValuesProgressControls);
            // Capabilities can come from the network, so they are loaded on a background thread.
            // That thread reads _selectedMapProvider when it runs, not when it was started.
            new Thread(UpdateWMS) { IsBackground = true, Priority = ThreadPriority.Normal }.Start();
        }

        private void valueRasterLayer_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Changing the layer rebuilds the projection list, because the available CRS codes
            // depend on the selected layer title.
            selectWMS = e.Position;
            FillProjection();
        }

        private void valueProjection_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            selectProjectionWMS = e.Position;
        }

        private void rasterStyle_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // The position indexes rasterMapNames as built by SetupSpinners, so position 0 gives
            // "None".
            selectedStyle = rasterMapNames[e.Position];
        }

        bool match(MapProvider map)
        {
            // Compares providers by name with the tile service manager's current provider.
            return string.Equals(map.Name, _tileServiceManager.SelectedMapProvider.Name);
        }

        /// <summary>
        /// Updates the WMSCapabilities if necessary
        /// </summary>
        private void UpdateWMS()
        {
            // Thread entry point that loads capabilities for whichever provider is selected at the
            // moment it runs.
            UpdateMapProvider(_selectedMapProvider);
        }
        #endregion
    }
}
