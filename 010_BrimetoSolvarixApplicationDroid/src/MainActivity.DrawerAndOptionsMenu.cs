/*
 * Builds the activity's navigation drawer and handles the options menu, the home button, a
 * location-service check, the GNSS skyplot dialog and the point-number fields in the toolbar.
 * SetNavigationDrawer fills a RecyclerView with drawer entries, sends each clicked FragID to
 * OnNavigationDrawerClicked, and wires the drawer toggle into the action bar. OnPrepareOptionsMenu
 * builds the drawer on demand when it does not exist yet. The point-number helpers read the shared
 * _menu field and stop early when the menu or an action view is missing. The fields _drawerLayout,
 * _recyclerViewNavDrawer, _drawerToggle and _gnssSkyplotDialog carry state between these methods.
 */
using Android.Content;
using Android.Locations;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.DrawerLayout.Widget;
using AndroidX.RecyclerView.Widget;
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class MainActivity : SolvarixActivity,
        IObserver<GNSSPositionData>, IObserver<GNSSSatelliteData>,
        MapViewFragment.MainActivityCallback, DisplayFragment.MainActivityCallback,
        TolerancesFragment.MainActivityCallback, ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
    {
        /// <summary>
        /// Sets up the list, then the adapter, then the toggle. OnPrepareOptionsMenu also calls it
        /// with a null bundle, and that path opens the map view as well.
        /// </summary>
        void SetNavigationDrawer(Bundle bundle)
        {
            _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerlayout);
            _recyclerViewNavDrawer = FindViewById<RecyclerView>(Resource.Id.recyclerview_navigationdrawer);
            RecyclerView.LayoutManager layoutManager = new LinearLayoutManager(this);
            _recyclerViewNavDrawer.SetLayoutManager(layoutManager);
            // The entries appear in the order listed here. The project-name header comes from the
            // last file name. Section headers group the settings and GPS-receiver items, and a
            // divider comes before help and licensing. StatusBarHeight() is passed to the adapter
            // together with the list.
            MainNavMenuAdapter adapter = new MainNavMenuAdapter(new List<IMainNavDrawerItem>
            {
                MainNavDrawerProjectName.Create(Model.Instance.ApplicationManager.lastfilename),

                MainNavMenuSection.Create(Resources.GetString(Resource.String.settings)),
                MainNavMenuItem.Create(FragID.mapview, Resources.GetString(Resource.String.settings), Resource.Drawable.ic_highlight_alt_black_24dp),
                MainNavMenuItem.Create(FragID.TerraFlex, Resources.GetString(Resource.String.TerraFlex), Resource.Drawable.ic_new_releases_black_24dp),
                MainNavMenuItem.Create(FragID.tolerances, Resources.GetString(Resource.String.global_tolerances), Resource.Drawable.ic_aspect_ratio_black_24dp),
                MainNavMenuItem.Create(FragID.gnss, Resources.GetString(Resource.String.GNSS), Resource.Drawable.ic_gps_fixed_black_24dp),
                MainNavMenuItem.Create(FragID.application, Resources.GetString(Resource.String.application_specific), Resource.Drawable.ic_highlight_alt_black_24dp),
                MainNavMenuItem.Create(FragID.PointManager, Resources.GetString(Resource.String.PointManager), Resource.Drawable.ic_highlight_alt_black_24dp),
                MainNavMenuItem.Create(FragID.LayerManager, Resources.GetString(Resource.String.LayerManager), Resource.Drawable.ic_highlight_alt_black_24dp),
                MainNavMenuItem.Create(FragID.GisManager, Resources.GetString(Resource.String.GisManager), Resource.Drawable.ic_highlight_alt_black_24dp),
                MainNavMenuItem.Create(FragID.display, Resources.GetString(Resource.String.sortmap), Resource.Drawable.ic_highlight_alt_black_24dp),

                MainNavMenuSection.Create(Resources.GetString(Resource.String.gpsreceiver)),
                MainNavMenuItem.Create(FragID.Receiver, Resources.GetString(Resource.String.connect), Resource.Drawable.icon_gpsconnect),
                MainNavMenuItem.Create(FragID.ReceiverDisconnect, Resources.GetString(Resource.String.disconnect), Resource.Drawable.icon_gpsconnect),
                MainNavMenuItem.Create(FragID.ReceiverConnectSettings, Resources.GetString(Resource.String.connectsettings), Resource.Drawable.icon_gpsconnect),
                MainNavMenuItem.Create(FragID.GPSSource, Resources.GetString(Resource.String.gpssource), Resource.Drawable.icon_gpsconnect),
                MainNavMenuItem.Create(FragID.CorrDisconnect , Resources.GetString(Resource.String.corrDisconnect), Resource.Drawable.icon_gpsconnect),
                MainNavMenuItem.Create(FragID.inclinometer, Resources.GetString(Resource.String.Inclinometer), Resource.Drawable.icon_gpsconnect),

                MainNavMenuDivider.Create(),
                MainNavMenuItem.Create(FragID.help, Resources.GetString(Resource.String.help), Resource.Drawable.ic_help_outline_black_24dp),
                MainNavMenuItem.Create(FragID.Support, Resources.GetString(Resource.String.support), Resource.Drawable.ic_help_outline_black_24dp),
                MainNavMenuItem.Create(FragID.Licensing, Resources.GetString(Resource.String.licensing), Resource.Drawable.ic_copyright_black_24dp),
                MainNavMenuItem.Create(FragID.ifeature, Resources.GetString(Resource.String.iFeature), Resource.Drawable.ic_highlight_alt_black_24dp),
            }, StatusBarHeight());

            // Each click arrives as a FragID and goes through OnItemClick to
            // OnNavigationDrawerClicked, the same route ShowMapView uses.
            adapter.ItemClick += OnItemClick;

            _recyclerViewNavDrawer.SetAdapter(adapter);

            ActionBar.SetHomeButtonEnabled(true);

            // this line adds the navigation drawer's button (with the hamburger icon) to the ActionBar
            _drawerToggle = new SolvarixActionBarDrawerToggle(
                this,                           //Host activity
                _drawerLayout,                  //The drawer layout that is getting used
                Resource.Drawable.ic_drawer,    //drawer icon
                Resource.String.drawer_open,    //string key description for opened
                Resource.String.drawer_close    //string key description for closed
            );

            _drawerLayout.SetDrawerShadow(Resource.Drawable.drawer_shadow, (int)GravityFlags.Start);

            _drawerLayout.AddDrawerListener(_drawerToggle);

            // Opening the drawer invalidates the options menu, so OnPrepareOptionsMenu runs again
            // and the drawer list is brought to the front.
            _drawerToggle.DrawerOpened += (object o, ActionBarDrawerEventArgs args) =>
            {
                InvalidateOptionsMenu();
            };

            // A null bundle means no saved state, so the map view is opened. When state is
            // restored, the current fragment is left as it is.
            if (bundle == null)
            {
                OnNavigationDrawerClicked(FragID.mapview);
            }
        }

        /// <summary>
        /// Pads the main layout and, on KitKat or later, the nav bar for the status bar. Any
        /// exception is reported as a handled diagnostic and is not rethrown.
        /// </summary>
        void SetStatusBarMainPadding()
        {
            try
            {
                var mainlayout = FindViewById<FrameLayout>(Resource.Id.mainlayout);
                SetStatusBarPadding(mainlayout, 1);

                if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
                {
                    var navbar = FindViewById<FrameLayout>(Resource.Id.navbar);
                    SetStatusBarPadding(navbar, 1);
                }
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, string.Empty, DiagnosticsLevel.Handled);
            }
        }

        public override bool OnPrepareOptionsMenu(IMenu menu)
        {
            // The drawer can still be missing here. If building it throws, false is returned and
            // the menu is not shown.
            if (_recyclerViewNavDrawer == null)
            {
                try
                {
                    SetNavigationDrawer(null);
                }
                catch
                {
                    return false;
                }
            }
            // Keeps the drawer list drawn above sibling views after the menu is rebuilt.
            _recyclerViewNavDrawer.BringToFront();
            var ret = base.OnPrepareOptionsMenu(menu);
            // Runs after the base call, so the strip icons are set on the menu the base has
            // prepared.
            SetiFeatureStripIcons(2);
            return ret;
        }

        protected override void OnPostCreate(Bundle bundle)
        {
            base.OnPostCreate(bundle);

            // Sync the toggle state after onRestoreInstanceState has occurred.
            if (_drawerToggle != null) _drawerToggle.SyncState();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // When the toggle consumes the click, handling stops here. Otherwise it continues to
            // the main-button check below.
            if (_drawerToggle != null)
            {
                var ret = _drawerToggle.OnOptionsItemSelected(item);
                if (ret) return true;
            }

            var mainbuttonmode = Model.Instance.ApplicationManager.mainButtonMode;
            switch (mainbuttonmode)
            {
                // In these two modes the home button does not act as back, so an unfinished marker
                // or camera-pair entry is kept. Other toolbar actions never act as back.
                case MainButtonMode.AddMarker:
                case MainButtonMode.FreestationForTerraFlexAddCameraPair:
                    break;
                default:
                    if (item.ItemId == global::Android.Resource.Id.Home)
                        OnBackPressed();
                    break;
            }

            // The base handler still runs whether or not OnBackPressed was triggered above.
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Returns true only when the GPS provider is enabled. With both providers off, it opens
        /// location settings, shows the request toast and returns false. With only the network
        /// provider on, it opens settings with the go-to-settings toast and returns false.
        /// </summary>
        bool CheckLocationService()
        {
            LocationManager lm = (LocationManager)global::Android.App.Application.Context.GetSystemService(LocationService);
            if (!lm.IsProviderEnabled(LocationManager.GpsProvider) &&
                !lm.IsProviderEnabled(LocationManager.NetworkProvider))
            {
                var intent = new Intent(global::Android.Provider.Settings.ActionLocationSourceSettings);
                StartActivity(intent);
                _toastManager.ShowToastLong(GetString(Resource.String.locationservice_request_message), ToastType.Warning);

                return false;
            }

            // This point is reached only when at least one provider is on, so this check singles
            // out the network-only case.
            if (!lm.IsProviderEnabled(LocationManager.GpsProvider) && lm.IsProviderEnabled(LocationManager.NetworkProvider))
            {
                var intent = new Intent(global::Android.Provider.Settings.ActionLocationSourceSettings);
                StartActivity(intent);
                _toastManager.ShowToastLong(GetString(Resource.String.locationservice_request_gotosettings), ToastType.Warning);

                return false;
            }

            return true;
        }

        /// <summary>
        /// a_bool true opens the skyplot dialog and false closes it. A null field means no dialog
        /// is open, so a repeated open request does nothing and a repeated close request does
        /// nothing.
        /// </summary>
        private void SkyplotHandler(object sender, MultiPurposeEventArgs eventArgs)
        {
            var _skyplotopen = eventArgs.a_bool;
            if(_skyplotopen)
            {
                if(_gnssSkyplotDialog == null)
                {
                    _gnssSkyplotDialog = new SkyplotDialog();
                    var transaction = SupportFragmentManager.BeginTransaction();
                    _gnssSkyplotDialog.Show(transaction, "GNSS_Skyplot_Dialog");
                }
            }
            else
            {
                if(_gnssSkyplotDialog != null)
                {
                    // Dismiss can throw when the dialog is not displayed. The exception is
                    // swallowed and the field is cleared either way, so the next open request
                    // creates a new dialog.
                    try
                    {
                        _gnssSkyplotDialog.ManualDismiss = true;
                        _gnssSkyplotDialog.Dismiss();
                    }
                    catch
                    {
                        //if not displayed
                    }
                    _gnssSkyplotDialog = null;
                }
            }
        }

        public void ShowMapView()
        {
            // Refreshes the home buttons only after the map fragment has been requested.
            OnNavigationDrawerClicked(FragID.mapview);
            RefreshHomeButtons();
        }


        public void ShowMapViewAndRecreateUI()
        {
            // Resets the main buttons for the current mode before showing the map, which is the
            // reverse of the order in ShowMapView.
            SetMainButtons(Model.Instance.ApplicationManager.mainButtonMode);
            OnNavigationDrawerClicked(FragID.mapview);
        }


        void OnItemClick(object sender, FragID id)
        {
            OnNavigationDrawerClicked(id);
        }

        void UpdatePointNumberFields()
        {
            // Uses the point system's current number as the value to show.
            UpdatePointNumberFields(_intaface.Store.Pointsystem.Currentnumber);
        }


        void UpdatePointNumberFields(string number)
        {
            // editPoint5 shows the number passed in. editPoint6 ignores it and shows the point
            // system's current number. Any other state goes to PointNumberAlertHelper and leaves
            // both fields unchanged.
            EditdataValues state = _intaface.Store.Pointsystem.editdata();

            switch(state)
            {
                case EditdataValues.editPoint5:
                    UpdateIFeaturePointNumberButtonText(number);
                    UpdatePointNumberDisplay(number);
                    return;
                case EditdataValues.editPoint6:
                    var updatenumber = _intaface.Store.Pointsystem.Currentnumber;
                    UpdatePointNumberDisplay(updatenumber);
                    UpdateIFeaturePointNumberButtonText(updatenumber);
                    return;
            }

            PointNumberAlertHelper(state);
        }

        /// <summary>
        /// Returns false when the menu, the action view or the edit text is missing, and true once
        /// the text has been set.
        /// </summary>
        bool UpdatePointNumberDisplay(string number)
        {
            if (_menu == null) return false;

            // FindItem is dereferenced directly, so the menu must contain action_text_input.
            var viw = _menu.FindItem(Resource.Id.action_text_input).ActionView;
            if (viw == null) return false;

            var eText = viw.FindViewById<EditText>(Resource.Id.pointnumber_edittext);
            if (eText == null) return false;

            eText.Text = number;

            return true;
        }


        /// <summary>
        /// Returns true when the menu or the button is missing. It returns false only when the
        /// action view is missing.
        /// </summary>
        bool UpdateIFeaturePointNumberButtonText(string pnr)
        {
            if (_menu == null) return true;

            var viw = _menu.FindItem(Resource.Id.action_ifeaturepnr).ActionView;
            if (viw == null) return false;

            var btn = viw.FindViewById<Button>(Resource.Id.pnr_textview);
            if (btn == null) return true;

            // Keeps only the last three characters behind an ellipsis. For example, "12345"
            // becomes "...345", while "123" is left unchanged.
            if (pnr.Length > 3)
                pnr = "..." + pnr.Substring(pnr.Length - 3, 3);

            btn.Text = pnr;

            return true;
        }

        /// <summary>
        /// Shows the iFeature point-number button in light gray with its click handler removed when
        /// point numbering is inactive, and in white with the handler attached when it is active.
        /// </summary>
        void UpdateiFeaturePointNumberButtonState()
        {
            if (_menu == null) return;

            var viw = _menu.FindItem(Resource.Id.action_ifeaturepnr).ActionView;
            if (viw == null) return;

            var btn = viw.FindViewById<Button>(Resource.Id.pnr_textview);
            if (!Model.Instance.ApplicationManager.pointnumberactive)
            {
                if (btn == null) return;

                btn.SetTextColor(ColorHelper.GetColor(this, Resource.Color.light_gray));

                // HasOnClickListeners counts any listener, so the handler is added at most once
                // and is removed only when some listener is present.
                if (!btn.HasOnClickListeners) return;

                btn.Click -= IFeaturePNR_Click;
            }
            else
            {
                if (btn == null) return;

                btn.SetTextColor(ColorHelper.GetColor(this, Resource.Color.white_));
                if (btn.HasOnClickListeners) return;

                btn.Click += IFeaturePNR_Click;
            }
        }

        void UpdateGNSSButtonNotCorrectRealTimeCorrection(int count, bool notCorrValue, bool isLowerQuality)
        {
            // Queues the update on the UI thread through Xamarin.Essentials and returns without
            // waiting for it to run.
            MainThread.BeginInvokeOnMainThread(() => UpdateGNSSButtonNotCorrectRealTimeCorrectionAction(count, notCorrValue, isLowerQuality));
        }
    }
}
