using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Base.ButtonBar;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Android.Views;
using Fragment = AndroidX.Fragment.App.Fragment;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;

namespace Brimeto.Solvarix.Application.Droid
{
    /// <summary>
    /// Numbers of the iFeature strip's buttons: the code buttons are 1 up to the number of codes
    /// allowed at once (FeatureButton_Click tags), the fixed buttons follow them.
    /// </summary>
    internal static class StandardRecorderDialogButtons
    {
        public const int AlterEC = 13;
        public const int DescEC = 14;
        public const int PageDown = 15;
        public const int AddEC = 17;
    }

    /// <summary>
    /// What a refresh of the iFeature strip is for: codes running, or none.
    /// </summary>
    internal static class EscodeButtonState
    {
        public const int inactive = 0;
        public const int coding = -1;
    }

    public partial class MainActivity
    {
        #region iFeature strip
        private int _iFeatureLastButton;
        private bool _inactiveFeaturesShown;

        // Code button n shows code n-1 of the list; -1 when the button holds no code.
        private int GetcodeindexFromButtonNumber(int which)
        {
            int index = which - 1;
            return index >= 0 && index < _intaface.EscodeWorker.Escodes.Count ? index : -1;
        }

        /// <summary>
        /// Brings the strip in line with the code list after a change made through button "which"
        /// (or another caller id); the action bar is rebuilt, which sets the strip's icons again.
        /// </summary>
        internal void UpdateiFeatureButtons(int which = 0)
        {
            _iFeatureLastButton = which;
            var worker = _intaface.EscodeWorker;
            if (worker.EscodeIndex >= worker.Escodes.Count)
                worker.EscodeIndex = worker.Escodes.Count - 1;
            InvalidateOptionsMenu();
        }

        internal void UpdateiFeatureButtons(FragID caller) => UpdateiFeatureButtons();

        /// <summary>
        /// Shows or hides the buttons of the codes that are not the running one; with no codes there
        /// is nothing to show.
        /// </summary>
        internal void InactiveFeatureVisibility(bool visible, int which = 0)
        {
            _inactiveFeaturesShown = visible && _intaface.EscodeWorker.Escodes.Count > 0;
            InvalidateOptionsMenu();
        }

        private static readonly int[] FeatButtonIds =
        {
            Resource.Id.Feat1, Resource.Id.Feat2, Resource.Id.Feat3, Resource.Id.Feat4, Resource.Id.Feat5, Resource.Id.Feat6,
            Resource.Id.Feat7, Resource.Id.Feat8, Resource.Id.Feat9, Resource.Id.Feat10, Resource.Id.Feat11, Resource.Id.Feat12
        };

        /// <summary>
        /// Hooks the buttons of the strip (the iFeature action view, made anew with the menu) on their handlers, adds
        /// a button for each code (its number as tag, as FeatureButton_Click reads it; the codes not running only
        /// while shown) and shows the next point number.
        /// </summary>
        private void SetupiFeatureStrip(View strip)
        {
            if (strip == null)
                return;
            var main = strip.FindViewById(Resource.Id.iFeatButMain);
            main.Click += iFeatMain_Click;
            main.LongClick += iFeatMain_LongClick;
            strip.FindViewById(Resource.Id.iFeatImbutType).Click += iFeatType_Click;
            var end = strip.FindViewById(Resource.Id.iFeatImbutEnd);
            end.Click += iFeatEnd_Click;
            end.LongClick += iFeat_End_LongClick;
            strip.FindViewById(Resource.Id.iFeatImbutGIS).Click += iFeatGIS_Click;
            strip.FindViewById(Resource.Id.iFeatButPnr).LongClick += IFeaturePNR_LongClick;
            var undoRedo = new Listener.UndoRedoOnTouchListener(this);
            strip.FindViewById(Resource.Id.imageUndo).SetOnTouchListener(undoRedo);
            strip.FindViewById(Resource.Id.imageRedo).SetOnTouchListener(undoRedo);

            var codes = strip.FindViewById<ViewGroup>(Resource.Id.iFeatButMainContainer);
            var escodes = _intaface.EscodeWorker.Escodes;
            for (int n = 1; n <= escodes.Count && n <= FeatButtonIds.Length; n++)
            {
                var button = new Android.Widget.Button(this) { Id = FeatButtonIds[n - 1], Tag = n, Text = escodes[n - 1].Name };
                button.Visibility = _inactiveFeaturesShown || n - 1 == _intaface.EscodeWorker.EscodeIndex ? ViewStates.Visible : ViewStates.Gone;
                button.Click += FeatureButton_Click;
                codes.AddView(button);
            }
            UpdateIFeaturePointNumberButtonText(_intaface.Store.Pointsystem.Currentnumber);
            // The strip is on screen: the nodes that come are coded.
            _intaface.EscodeWorker.ESCODE_CodingGUIshowing(true);
        }

        /// <summary>
        /// Sets the strip's state icons (list/map view, graphic, close-on-end) from the current code.
        /// </summary>
        private void SetiFeatureStripIcons(int reason)
        {
            UpdateiFeaturePointNumberButtonState();
        }
        #endregion

        #region Drawer navigation
        /// <summary>
        /// Shows the page chosen in the drawer in the main frame, re-using the fragment already
        /// there under its tag. Pages blocked while a stakeout runs are refused.
        /// </summary>
        private void OnNavigationDrawerClicked(FragID id)
        {
            if (!NavigationDrawerItemAllowed(id))
                return;
            // Entries that open no page: the receiver's choice, stopping it, the help link-out.
            switch (id)
            {
                case FragID.Receiver:
                    new Brimeto.Solvarix.Application.Droid.Helper.GNSSPropertiesHelper(SupportFragmentManager, this).GNSSReceiverClicked();
                    _drawerLayout?.CloseDrawers();
                    return;
                case FragID.ReceiverDisconnect:
                    _intaface.TurnOffGNSS();
                    _drawerLayout?.CloseDrawers();
                    return;
                case FragID.help:
                    _navigationManager.ShowPage(Brimeto.Solvarix.TypesAndEnums.PageType.openWebPage);
                    _drawerLayout?.CloseDrawers();
                    return;
                // Support opens the activity's own link-out; licensing the about page with the
                // licences the device holds.
                case FragID.Support:
                    StartActivity(new Android.Content.Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(HELPURL)));
                    _drawerLayout?.CloseDrawers();
                    return;
                case FragID.Licensing:
                    OnNavigationDrawerClicked(FragID.about);
                    return;
                // The receiver's settings (as the GNSS picker's settings button), the phone's GPS
                // source (the location settings when it is off), stopping the corrections.
                case FragID.ReceiverConnectSettings:
                    new Dialogs.GNSSSettingsDialog().Show(SupportFragmentManager.BeginTransaction(), "GNSS_Settings_Dialog");
                    _drawerLayout?.CloseDrawers();
                    return;
                case FragID.GPSSource:
                    CheckLocationService();
                    _drawerLayout?.CloseDrawers();
                    return;
                case FragID.CorrDisconnect:
                    if (_intaface.GNSSUnit != null && _intaface.GNSSUnit.ConnectedCorr)
                        _intaface.GNSSUnit.StopCorrections();
                    _drawerLayout?.CloseDrawers();
                    return;
                // The point and layer managers are Forms pages of their own screen.
                case FragID.PointManager:
                    // The page's stakeout and zoom start the map's stakeout of the node it names, or show it.
                    Xamarin.Forms.MessagingCenter.Unsubscribe<Brimeto.Solvarix.Application.ViewModels.PointManager.PointManagerViewModel, int>(this, "StakeoutPoint");
                    Xamarin.Forms.MessagingCenter.Subscribe<Brimeto.Solvarix.Application.ViewModels.PointManager.PointManagerViewModel, int>(this, "StakeoutPoint", (sender, nodeIndex) => StartStakeout(nodeIndex, false));
                    Xamarin.Forms.MessagingCenter.Unsubscribe<Brimeto.Solvarix.Application.ViewModels.PointManager.PointManagerViewModel, int>(this, "ZoomToPoint");
                    Xamarin.Forms.MessagingCenter.Subscribe<Brimeto.Solvarix.Application.ViewModels.PointManager.PointManagerViewModel, int>(this, "ZoomToPoint", (sender, nodeIndex) => MapContainer?.ZoomInBoundingBox(new List<int> { nodeIndex }));
                    _navigationManager.ShowPointManagerPage();
                    _drawerLayout?.CloseDrawers();
                    return;
                case FragID.LayerManager:
                    Activities.XamarinFormsContainerActivity.Launch(this, "LayerManagerPage");
                    _drawerLayout?.CloseDrawers();
                    return;
                case FragID.GisManager:
                    // The record manager's zoom (passed on by the table list) shows the record's graphics: the map zooms to their nodes.
                    Xamarin.Forms.MessagingCenter.Unsubscribe<Brimeto.Solvarix.Application.ViewModels.GisManager.GisDefinitionManagerViewModel, Brimeto.Solvarix.Application.ViewModels.GisManager.Results.GisDefinitionManagerResult>(this, "GisDefinitionManagerResult");
                    Xamarin.Forms.MessagingCenter.Subscribe<Brimeto.Solvarix.Application.ViewModels.GisManager.GisDefinitionManagerViewModel, Brimeto.Solvarix.Application.ViewModels.GisManager.Results.GisDefinitionManagerResult>(this, "GisDefinitionManagerResult", (sender, result) =>
                        MapContainer?.ZoomInBoundingBox(_intaface.GisMain.GIS_GraphicsIndicesFrom_GisRecord(_intaface.GisMain.ReadGisRecordModelForGraphic(result.GisRecordManagerResult.GisRecordGuid, false, false))
                            .SelectMany(graphicId => _intaface.Store.GFX_GetData(graphicId)?.nodes ?? new List<int>()).ToList()));
                    Activities.XamarinFormsContainerActivity.Launch(this, "GisDefinitionManagerPage");
                    _drawerLayout?.CloseDrawers();
                    return;
            }
            string tag = GetTagFromId(id);
            if (tag == null)
                return;
            Fragment fragment = SupportFragmentManager.FindFragmentByTag(tag) ?? CreateFragment(id);
            if (fragment == null)
                return;
            StatusAndActionBarPadding(fragment);
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.navHostFragment, fragment, tag).Commit();
            // The screen shown, as the title, the saved state and the leave read it.
            _fragmentId = id;
            // The coding strip works on the map only: away from it no code is running (the feature
            // library's editor offers edit and delete then).
            _intaface.EscodeWorker.ESCODE_CodingGUIshowing(id == FragID.mapview);
            _drawerLayout?.CloseDrawers();
        }

        private static Fragment CreateFragment(FragID id)
        {
            switch (id)
            {
                case FragID.mapview: return new MapViewFragment();
                case FragID.ifeature: return new IFeatureEditFragment();
                case FragID.display: return new DisplayFragment();
                case FragID.about: return new AboutFragment();
                case FragID.application: return new ApplicationFragment();
                case FragID.tolerances: return new TolerancesFragment();
                case FragID.system: return new SystemFragment();
                case FragID.general: return new GeneralFragment();
                case FragID.gnss: return new GNSSFragment();
                case FragID.inclinometer: return new InclinoMeterViewFragment();
                default: return null;
            }
        }

        // The bar is drawn again for the mode it is in.
        private void RefreshHomeButtons()
        {
            SetMainButtonImages();
        }
        #endregion
            #region Save and exit
        /// <summary>
        /// Saves and leaves the project: the map first writes its thumbnail, after which
        /// LeaveAfterThumbnail saves and shows the project list; without a map it goes on at once.
        /// </summary>
        internal void SaveAndExitProject()
        {
            var map = MapContainer;
            if (map != null)
                map.Thumbnail();
            else
                LeaveAfterThumbnail();
        }

        /// <summary>
        /// After the GIS record of the graphic that ended a feature is entered, the feature-end
        /// choice made before (finish) is carried out, and the choice is cleared.
        /// </summary>
        private void CanSaveAndExitProject(int graphicId)
        {
            var worker = _intaface.EscodeWorker;
            if (worker.FeatureEndGraphicID != graphicId)
                return;
            bool finish = worker.FeatureEndCallback == IFeatureEndCallback.finish;
            worker.ResetIFeatureEndAutoFields();
            if (finish)
                SaveAndExitProject();
        }
        #endregion

        // Hides or shows the main button bar.
        private void MainControlsVisibility(bool visible)
        {
            foreach (var container in MainButtonContainers)
            {
                if (container != null)
                    container.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        private SolvarixButton NavigateOffsetButton
        {
            get { return MainButtons?.FirstOrDefault(b => b != null && b.ButtonFunction == M_buttonbarfunc.NAVIGATE_OFFSET); }
        }

        private SolvarixButton NavigateDistanceButton
        {
            get { return MainButtons?.FirstOrDefault(b => b != null && b.ButtonFunction == M_buttonbarfunc.NAVIGATE_DISTANCE); }
        }

        /// <summary>
        /// A plain message box with an OK button; cancelable says whether it may be dismissed
        /// without pressing it.
        /// </summary>
        private void ShowAlertDialog(string title, string message, bool cancelable)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(title);
            builder.SetMessage(message);
            builder.SetCancelable(cancelable);
            builder.SetPositiveButton(GetString(Resource.String.ok), (s, e) => { });
            ConnectControlHelper.AlertDialogTitleDividerHelper(builder.Show());
        }

        /// <summary>
        /// A graphic picked for GIS editing: its record is opened when it has one, otherwise a
        /// record of the code's GIS table is added to it.
        /// </summary>
        private void AddOrEditGISExistingGraphicAutomatic(string gisName, int gfxIndex)
        {
            var graphicsWithGis = _intaface.GisMain?.GIS_GraphicsWithGIS();
            if (graphicsWithGis != null && graphicsWithGis.Contains(gfxIndex))
                EditExistingGIS(gfxIndex);
            else if (!string.IsNullOrEmpty(gisName))
                AddGIStoExistingGraphic(gisName, gfxIndex);
        }

        /// <summary>
        /// Before the closed features get their GIS records, graphics that are no longer in the
        /// store are taken off the list.
        /// </summary>
        internal void CheckEscodeGraphicGISListForAutomaticClose()
        {
            var graphicGisList = _intaface.EscodeWorker.GraphicGISList;
            foreach (var gfxIndex in graphicGisList.Keys.Where(g => g < 0 || g >= _intaface.Store.GFX_ListCount).ToList())
                graphicGisList.Remove(gfxIndex);
        }

        /// <summary>
        /// The graphics of the closed features that carry GIS get their records: a single one at
        /// once, several through the graphic selection (EDITGIS), as a GIS query does.
        /// </summary>
        internal void AddGISAndShowGISObjectsAutomatic()
        {
            var graphicGisList = _intaface.EscodeWorker.GraphicGISList;
            var graphics = graphicGisList.Keys.ToList();
            if (graphics.Count == 0)
                return;
            if (graphics.Count == 1)
            {
                AddOrEditGISExistingGraphicAutomatic(graphicGisList[graphics[0]].GISname, graphics[0]);
                return;
            }
            _mainActivityHelper?.CollapseAllActionViews();
            _intaface.MBmodal = new MBmodal_GraphicSelect(_intaface, graphics, GFXselfunc.EDITGIS, null, null);
        }

        public partial class MainActivityHelper
        {
            // The enabled state of each main button, kept while all are disabled.
            private readonly bool[] enabledStore = new bool[12];

            // The button images are drawables named by the button bar configuration; null when
            // the app has none of that name.
            private Android.Graphics.Drawables.Drawable BIS_GetImageFromNameIfAvailable(string imageName)
            {
                int id = _activity.Resources.GetIdentifier(imageName, "drawable", _activity.PackageName);
                return id == 0 ? null : AndroidX.Core.Content.ContextCompat.GetDrawable(_activity, id);
            }

            private void StartReplaceEditFunction()
            {
                _intaface.respond_menu_replacegraphic();
            }

            /// <summary>
            /// Fills the home, home-123 and collect button sets from the button bar configuration
            /// (defaults, or the positions the user saved).
            /// </summary>
            private void populateButtonList()
            {
                int max = Model.Instance.ApplicationManager.maxMainButtons;
                _activity._mainHomeSet = ButtonSet(_buttonBarFactory.LoadConfigurableButtons(), max);
                _activity._mainCollectSet = ButtonSet(_buttonBarFactory.LoadConfigurableButtons(M_buttonbarfunc.mbf_SurveyNewPoint), max);
                // The numbered home bar differs only in its survey button.
                _activity._mainHome123Set = (M_buttonbarfunc[])_activity._mainHomeSet.Clone();
                for (int i = 0; i < max; i++)
                {
                    if (_activity._mainHome123Set[i] == M_buttonbarfunc.mbf_SurveyNewPoint)
                        _activity._mainHome123Set[i] = M_buttonbarfunc.mbf_SurveyNewPointNumbered;
                }
            }

            private static M_buttonbarfunc[] ButtonSet(List<ButtonConfigurationModel> buttons, int max)
            {
                var set = new M_buttonbarfunc[max];
                for (int i = 0; i < max; i++)
                    set[i] = M_buttonbarfunc.mbf_Undefined;
                if (buttons == null)
                    return set;
                foreach (var button in buttons)
                {
                    if (button.Postition >= 0 && button.Postition < max)
                        set[button.Postition] = button.MButtonBarFunction;
                }
                return set;
            }

            private void populateCollectList()
            {
                M_buttonbarfunc[] bfunc = _activity._mainCollectSet;
                for (int i = 0; i < bfunc.Length; i++)
                {
                    _activity.MainCollect.Add(new MainButtonContent(bfunc[i], false));
                }
            }

            /// <summary>
            /// The construction start bar holds the choice of construction type, the same buttons
            /// MBmodal_Construction offers before a type is chosen.
            /// </summary>
            private void populateConstrStartList()
            {
                M_buttonbarfunc[] bfunc = { M_buttonbarfunc.CN_PARALLEL, M_buttonbarfunc.CN_PARPERP, M_buttonbarfunc.CN_ANGLED, M_buttonbarfunc.CN_BEARING, M_buttonbarfunc.CN_CIRCLE, M_buttonbarfunc.CN_EXIT };
                for (int i = 0; i < bfunc.Length; i++)
                {
                    _activity.MainConstrStart.Add(new MainButtonContent(bfunc[i], false));
                }
            }

            /// <summary>
            /// The GNSS stakeout bar: the receiver's button (StartStakeout refreshes its satellite
            /// count) and the stakeout top-bar functions respond_menu_stakeout opens.
            /// </summary>
            private void populateStakeGNSSList()
            {
                M_buttonbarfunc[] bfunc = { M_buttonbarfunc.GNSS, M_buttonbarfunc.stakepoint, M_buttonbarfunc.navigate, M_buttonbarfunc.locatepoint, M_buttonbarfunc.navigateline, M_buttonbarfunc.stakeout };
                for (int i = 0; i < bfunc.Length; i++)
                {
                    _activity.MainStakeGNSS.Add(new MainButtonContent(bfunc[i], false));
                }
                // The point verify (SC_POINTVERIFY) is presented as the SO_verify setting says.
                if (_intaface.Stakeout.PresentVerifyButton)
                    _activity.MainStakeGNSS.Add(new MainButtonContent(M_buttonbarfunc.SC_POINTVERIFY, false));
            }

            /// <summary>
            /// Shows the receiver's battery levels in the battery notification; without a running
            /// receiver the notification is taken away.
            /// </summary>
            private void UpdateBatteryDisplayAction()
            {
                int battery1 = GetGNSSBatteryPercent(1);
                int battery2 = GetGNSSBatteryPercent(2);
#pragma warning disable CS0618
                if (battery1 < 0 && battery2 < 0)
                {
                    NotificationRemove(notifyType.gnssBattery);
                    return;
                }
                string title = _activity.Resources.GetString(Resource.String.GNSSBatteryLevel);
                string levels = battery1 + " %" + (battery2 >= 0 ? " / " + battery2 + " %" : "");
                Notify(notifyType.gnssBattery, title, levels, title + ": " + levels);
#pragma warning restore CS0618
            }
        }
    }
}
