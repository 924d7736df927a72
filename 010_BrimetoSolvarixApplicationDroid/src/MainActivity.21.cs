using System;
using Android.Views;
using AndroidX.Fragment.App;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.GUI.Droid;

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
            if (id == FragID.FragMapView || id == FragID.MapViewFragment || id == FragID.MAP)
                id = FragID.mapview;
            if (!NavigationDrawerItemAllowed(id))
                return;
            string tag = GetTagFromId(id);
            if (tag == null)
                return;
            Fragment fragment = SupportFragmentManager.FindFragmentByTag(tag) ?? CreateFragment(id);
            if (fragment == null)
                return;
            StatusAndActionBarPadding(fragment);
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.navHostFragment, fragment, tag).Commit();
            _drawerLayout?.CloseDrawers();
        }

        private static Fragment CreateFragment(FragID id)
        {
            switch (id)
            {
                case FragID.mapview: return new MapViewFragment();
                case FragID.iFeatureFragment: return new IFeatureEditFragment();
                case FragID.DisplayDlg: return new DisplayFragment();
                case FragID.AboutDlg: return new AboutFragment();
                case FragID.ApplicationDlg: return new ApplicationFragment();
                case FragID.tolerances: return new TolerancesFragment();
                case FragID.SystemDlg: return new SystemFragment();
                case FragID.GeneralDlg: return new GeneralFragment();
                case FragID.GNSSDlg: return new GNSSFragment();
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
    }
}
