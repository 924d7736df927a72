/*
 * Drives the stakeout workflow of the main activity: starting a stakeout on a node index,
 * resetting it in GNSS or total-station mode, exiting it, and showing its progress in the UI.
 * StartStakeout subscribes StakeObjectStakeOutEvent to the shared _intaface.Stakeout object. The
 * reset and exit paths unsubscribe it before StopAndCleanup, so RestartStakeOutFunctionality adds
 * it back afterwards. Each path sets the stake-out stage, main button mode, top progress panel and
 * map stakeout drawing together. UpdateStakeoutProgressBar turns a deviation and error limit into
 * a coloured gauge with a stepped maximum, and PresentStakeDone shows the acceptance dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.Droid.Views;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Application.Droid.Activities;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class MainActivity : SolvarixActivity, System.IObserver<GNSSPositionData>, System.IObserver<GNSSSatelliteData>, MapViewFragment.MainActivityCallback, DisplayFragment.MainActivityCallback, TolerancesFragment.MainActivityCallback, ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
    {
        /// <summary>
        /// Shares one result view between inverse and stakeout results. Any call with the view
        /// present clears the inverse flag, so the two uses never count as shown at once. If
        /// _inverseResultView is null, nothing changes, including both flags.
        /// </summary>
        private void SetStakeoutResultFieldVisibility(bool visibility)
        {
            if (_inverseResultView != null)
            {
                _IsInverseResultFieldVisible = false;
                if (visibility)
                {
                    // The bearing row is hidden when the view serves stakeout results, leaving
                    // only the rows that ShowStakeoutDistanceUI fills.
                    _inverseResultView.FindViewById<TableRow>(Resource.Id.inverseresult_bearing_row).Visibility = ViewStates.Gone;
                    _inverseResultView.Visibility = ViewStates.Visible;
                    _IsStakeoutResultFieldVisible = true;
                    ShowStakeoutDistanceUI();
                }
                else
                {
                    // Invisible rather than Gone, so the view keeps its place in the layout.
                    _inverseResultView.Visibility = ViewStates.Invisible;
                    _IsStakeoutResultFieldVisible = false;
                }
            }
        }

        #region Geodetic 2.0 Updates


        /// <summary>
        /// Does nothing if the StakeProgress panel is absent or not visible, so callers can send
        /// updates whenever they like. The image changes only for a real function, not none; the
        /// text is always copied.
        /// </summary>
        private void UpdateStakeoutProgressBar(UpdateStakeProgressUIEventArgs fe)
        {
            if (fe == null)
                return;

            View stkBar = this.FindViewById<View>(Resource.Id.StakeProgress);
            if (stkBar == null || stkBar.Visibility != ViewStates.Visible)
                return; //Panel is closed
            
            ImageView functionImageView = this.FindViewById<ImageView>(Resource.Id.StakeoutModeImage);
            TextView functionTextView = this.FindViewById<TextView>(Resource.Id.StakeoutModeText);
            ProgressBar progressBar = this.FindViewById<ProgressBar>(Resource.Id.CurrentStakeProgress);

            if (functionImageView != null && fe.function != M_buttonbarfunc.none)
            {
                functionImageView.SetImageDrawable(_mainActivityHelper.GetImageFromMButtonType(fe.function));
            }
            if (functionTextView != null)
            {
                functionTextView.Text = fe.text;
            }

            if (progressBar != null)
            {
                Drawable drawable = null;
                
                // With a NaN value these defaults stay in place: the drawable is null, progress is
                // 0, and the stored maximum is not changed.
                int value = 0;
                int maxvalue = 100;
                if (!double.IsNaN(fe.value))
                {
                    double errlimit = System.Math.Abs(fe.errorlimit);
                    double absValue = System.Math.Abs(fe.value);
                    // Values under 0.01 are scaled by 1000 rather than 100 so that small
                    // deviations still move the bar. For example, 0.005 gives 5, while 0.5 gives
                    // 50.
                    if (absValue < 0.01)
                        value = (int)(absValue * 1000);
                    else
                        value = (int)(absValue * 100);

                    drawable = AndroidX.Core.Content.ContextCompat.GetDrawable(this, Resource.Drawable.tachometerRed); //Default: NOT ok number read 

                    // Colour choice uses the absolute error limit L. Orange covers a value at or
                    // below L, or any value when the limit is exactly zero. Green covers a value
                    // above 2L. Red covers values between L and 2L. For example, with L = 0.02:
                    // 0.01 is orange, 0.03 is red, and 0.05 is green.
                    if ((absValue <= errlimit) || fe.errorlimit.Equals(0))
                        drawable = AndroidX.Core.Content.ContextCompat.GetDrawable(this, Resource.Drawable.tachometerOrange); // sSNAP PRO Control
                    else if (absValue > (System.Math.Abs(fe.errorlimit + fe.errorlimit)))
                        drawable = AndroidX.Core.Content.ContextCompat.GetDrawable(this, Resource.Drawable.tachometerGreen); // SNAP PRO OK

                    // update progress bar to right value
                    if (absValue > 3)
                    {
                        // The maximum steps down as the deviation shrinks, which keeps the bar
                        // readable. For example, 2.0 gives value 200 with maximum 200, and 0.3
                        // gives value 30 with maximum 50. A value of 5.0 gives 500, which is
                        // clipped to 400 just below.
                        maxvalue = 400;
                    }
                    else if (absValue > 1)
                    {
                        maxvalue = 200;
                    }
                    else if (absValue > 0.5)
                    {
                        maxvalue = 100;
                    }
                    else if (absValue > 0.25)
                    {
                        maxvalue = 50;
                    }
                    else if (absValue > 0.10)
                    {
                        maxvalue = 30;
                    }
                    else
                    {
                        maxvalue = 10;
                    }
                    SetMaxStakeProgress(maxvalue);
                    if (value > maxvalue)
                        value = maxvalue;
                }

                progressBar.ProgressDrawable = drawable;
                progressBar.Progress = value;
                progressBar.Invalidate();
            }
        }
        #endregion

        /// <summary>
        /// Returns the GNSS stakeout to its no-selection state but keeps the stakeout screen. It
        /// unsubscribes the event handler, stops the stakeout, sets GNSS mode, hides the result
        /// field and clears the stakeout from the map. The map zoom returned by the cleanup is kept
        /// in _lastSavedMapStakeZoom.
        /// </summary>
        private void ResetGPSstakeout()
        {
            if (_intaface.Stakeout == null)
                return;

            // Removing a newly created delegate works because delegates with the same target and
            // method compare equal.
            _intaface.Stakeout.StakeOutEvent -= new EventHandler<StakeoutEventArgs>(StakeObjectStakeOutEvent);
            _intaface.Stakeout.StopAndCleanup(3);
            _intaface.UpdateStakeOutStage(StakeOutStage.StakeOutStage_NoSelection);
            SetMainButtons(MainButtonMode.stakeoutGPS);
            _intaface.Stakeout.SetMode(true);
            MainScrollPos = 0;
            StakeoutProgressBarVisibility(TopButtonMode.StakeoutGPSSnapProButtonMode);
            SetStakeoutResultFieldVisibility(false);
            SetMainButtonImages();
            if (MapContainer != null)
            {
                _lastSavedMapStakeZoom = MapContainer.CleanUpStakeoutInMap(true);
            }
        }
        /// <summary>
        /// Same sequence as ResetGPSstakeout, but for total-station mode: SetMode(false) and the
        /// total-station top panel. This path leaves the result field visibility unchanged.
        /// </summary>
        private void ResetTSstakeout()
        {
            if (_intaface.Stakeout == null)
                return;

            _intaface.Stakeout.StakeOutEvent -= new EventHandler<StakeoutEventArgs>(StakeObjectStakeOutEvent);
            _intaface.Stakeout.StopAndCleanup(3);
            _intaface.UpdateStakeOutStage(StakeOutStage.StakeOutStage_NoSelection);
            SetMainButtons(MainButtonMode.stakeoutTS);
            _intaface.Stakeout.SetMode(false);
            MainScrollPos = 0;
            StakeoutProgressBarVisibility(TopButtonMode.StakeoutTotalStationButtonMode);
            SetMainButtonImages();

            if (MapContainer != null)
            {
                _lastSavedMapStakeZoom = MapContainer.CleanUpStakeoutInMap(true);
            }
        }


        /// <summary>
        /// A nodeindex of zero or more starts staking that node directly at the initial-misaligned
        /// stage. A negative index only prepares the screen at the no-selection stage. Either way,
        /// the event handler is subscribed and IsStakeOutStarted is set.
        /// </summary>
        private void StartStakeout(int nodeindex, bool verifyMode)
        {
            bool tsOK = false;
            if (_intaface.TSUnit != null && _intaface.Store.IsValidNodeIndex(_intaface.TSUnit.ResectionIndex))
                tsOK = true; //Resection exists done, OK

            bool initial = true;
            bool GPS = false;
            bool TS = false;

            if (initial)
                GPS = true;
            else if (tsOK)
                TS = true;

            if (GPS)
            {
                // FromPointManager is set only when a node index is given.
                // RestartStakeOutFunctionality later uses it to choose between leaving stakeout
                // and resetting it.
                _intaface.UpdateStakeOutStage(nodeindex >= 0 ? StakeOutStage.StakeOutStage_DealingWithStaffPointsInitialMisaligned : StakeOutStage.StakeOutStage_NoSelection);
                SetMainButtons(MainButtonMode.stakeoutGPS);
                _intaface.Stakeout.SetMode(GPS);
                _intaface.Stakeout.VerifyMode = verifyMode;
                _intaface.Stakeout.StakeOutEvent += new EventHandler<StakeoutEventArgs>(StakeObjectStakeOutEvent);
                MainScrollPos = 0;
                StakeoutProgressBarVisibility(TopButtonMode.StakeoutGPSSnapProButtonMode);
                SetStakeoutResultFieldVisibility(false);
                if (nodeindex < 0)
                    SetMainButtonImages();
                if (nodeindex >= 0)
                {
                    _intaface.Stakeout.FromPointManager = nodeindex >= 0 ? true : false;
                    _intaface.Stakeout.StartWithIndex(nodeindex, true);
                }
            }
            else if (TS)
            {
                _intaface.UpdateStakeOutStage(nodeindex >= 0 ? StakeOutStage.StakeOutStage_DealingWithStaffPointsInitialMisaligned : StakeOutStage.StakeOutStage_NoSelection);
                SetMainButtons(MainButtonMode.stakeoutTS);
                _intaface.Stakeout.SetMode(false);
                _intaface.Stakeout.StakeOutEvent += new EventHandler<StakeoutEventArgs>(StakeObjectStakeOutEvent);
                MainScrollPos = 0;
                StakeoutProgressBarVisibility(TopButtonMode.StakeoutTotalStationButtonMode);
                SetMainButtonImages();
                if (nodeindex >= 0)
                {
                    _intaface.Stakeout.FromPointManager = nodeindex >= 0 ? true : false;
                    _intaface.Stakeout.StartWithIndex(nodeindex, true);
                }
            }
            _intaface.Stakeout.IsStakeOutStarted = true;
            if (MapContainer != null)
            {
                MapContainer.DrawSavedStakeoutPoints = true;
            }

            // When GNSS is on, the satellite button is refreshed with the current count as
            // stakeout begins.
            if (_intaface.GNSS_ON) //Update Sats count
                ChangeSatButton(_intaface.SatCount, false, ovalsattype.normal);
        }

        /// <summary>
        /// A stakeout started from a node index is exited and the app navigates to the start
        /// fragment. Otherwise the stakeout is reset in its current mode and the handler is
        /// re-subscribed, since both reset methods remove it.
        /// </summary>
        public void RestartStakeOutFunctionality()
        {
            if (_intaface.Stakeout.FromPointManager)
            {
                ExitStakeoutFunctionality();
                OnNavigationDrawerClicked(FragID.Fragment_ToStart);
            }
            else
            {
                if (_intaface.Stakeout.IsGNSS)
                    ResetGPSstakeout();
                else
                    ResetTSstakeout();

                _intaface.ResetFocusSavedCircleValues();
                _intaface.Stakeout.StakeOutEvent += new EventHandler<StakeoutEventArgs>(StakeObjectStakeOutEvent);
            }
        }
        
        public void ExitStakeoutFunctionality()
        {
            // The compass default setting is read before the e-compass is stopped, and it decides
            // which stored navigation points the map removes.
            bool verifyMode = _compassUnit.DefaultActivatedInStakeout;
            _intaface.Stakeout.StopECompassInStakeout();
            MapViewFragment map = this.MapContainer;
            if (map != null)
            {
                map.RemoveStoredNavigationPoints(verifyMode);
            }

            _intaface.Stakeout.FromPointManager = false;
            // A StakeOutTarget of -1 means there is no target, so map cleanup runs only when one
            // was set. The returned zoom is discarded here, unlike in the reset methods.
            if (_intaface.Stakeout.StakeOutTarget != -1)
            {
                if (MapContainer != null)
                {
                    MapContainer.CleanUpStakeoutInMap(false);
                }
            }

            // The report is generated and the exit event is broadcast before StopAndCleanup(0)
            // runs.
            _intaface.GenerateStakeoutReport();
            _intaface.ResetFocusSavedCircleValues();
            _intaface.BroadcastMainButtonEvent(M_buttonbarfunc.StakeoutExit);
            _intaface.Stakeout.StakeOutEvent -= new EventHandler<StakeoutEventArgs>(StakeObjectStakeOutEvent);
            _intaface.Stakeout.StopAndCleanup(0);
            _intaface.Stakeout.IsStakeOutStarted = false;
            StakeoutProgressBarVisibility(TopButtonMode.none);
            SetStakeoutResultFieldVisibility(false);

            MainButtonMode mainmode = MainButtonMode.ButtonMode_MainMenu;

            // Exit returns to collection mode when it was active, otherwise to the main menu. The
            // chosen mode is applied to the buttons and also stored on the model's
            // ApplicationManager.
            if (_collectionMode123)
                mainmode = MainButtonMode.ButtonMode_ColMode;

            SetMainButtons(mainmode);
            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.mainButtonMode = mainmode;
        }


        #region Stakeout acceptance
        /// <summary>
        /// Shows the stakeout acceptance dialog for the given event data through a new fragment
        /// transaction, tagged "Info_Stakeout_dialog".
        /// </summary>
        public void PresentStakeDone(StakeoutAcceptEventArgs e)
        {
            var transaction = this.SupportFragmentManager.BeginTransaction();
            var dialogFragment = new Info_Stakeout(e);
            dialogFragment.Show(transaction, "Info_Stakeout_dialog");
        }
        #endregion
    }
}
