/*
 * Drives the GNSS button's satellite badge and routes taps and long presses on the main activity's
 * button bars. Satellite updates enter through UpdateGNSSButtonNotCorrectRealTimeCorrectionAction.
 * It stores the count on the shared interface object, may drop the map cursor and picks an overlay
 * type. It then hands off to ChangeSatButton, which posts the badge redraw to the main thread.
 * MainButton_Click reads the function code from its sender, records a collect sub-mode, then
 * dispatches by exact code or numeric range to the workflow broadcast, GNSS averaging or the
 * activity helper. Long presses open picker dialogs or switch modes, and the remaining methods
 * build the averaging and exit alert dialogs.
 */
using System;
using Android.App;
using Xamarin.Essentials;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics.Types;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

#pragma warning disable 1591, RS1035

namespace Brimeto.Solvarix.Application.Droid
{
    /// <summary>
    /// The Main Activity containing the map and the button bars.
    /// </summary>
    public partial class MainActivity : SolvarixActivity, IObserver<GNSSPositionData>
        , IObserver<GNSSSatelliteData>
        , MapViewFragment.MainActivityCallback
        , DisplayFragment.MainActivityCallback
        , TolerancesFragment.MainActivityCallback
        , ApplicationFragment.MainActivityCallback
        , GNSSFragment.MainActivityCallback
    {
        /// <summary>
        /// Updates the not correct real time correction action.
        /// </summary>
        /// <param name="count">Count.</param>
        /// <param name="notCorrValue">If set to <c>true</c> not corr value.</param>
        /// <param name="isLowerQuality">If set to <c>true</c> is lower quality.</param>
        private void UpdateGNSSButtonNotCorrectRealTimeCorrectionAction(int count, bool notCorrValue, bool isLowerQuality)
        {
            // Without a GNSS button on the bar, nothing happens at all, not even storing the
            // satellite count.
            if (GnssButton != null)
            {
                _intaface.SatCount = count;
                // With a mock location provider the cursor stays on the map whatever the count.
                // Otherwise fewer than four satellites removes it, and RemoveGNSSCursor then
                // overwrites the count stored just above with -1.
                if (!_intaface.AndroidMockLocationConnected)
                {
                    if (count < 4)
                    {
                        RemoveGNSSCursor();
                    }
                }

                // notCorrValue wins: true gives ARCCIRCLE whatever isLowerQuality says. False with
                // lower quality gives ORIENTTRIANG, and both false give the default overlay, which
                // selects the plain-count branch of ChangeSatButtonAction. This path always passes
                // tracked as true.
                ovalsattype ovalType = notCorrValue ? ovalsattype.ARCCIRCLE : (isLowerQuality ? ovalsattype.ORIENTTRIANG : default(ovalsattype));

                ChangeSatButton(count, true, ovalType);
            }
        }
        /// <summary>
        /// Changes the status of the GNSS button to inform the user about the satellite count.
        /// </summary>
        private void ChangeSatButton(int count, bool tracked = false, ovalsattype ovalType = default(ovalsattype))
        {
            // Called off the main thread, the redraw is posted and runs later, so the action
            // checks GnssButton again rather than trusting the check made by its caller.
            MainThread.BeginInvokeOnMainThread(() => ChangeSatButtonAction(count, tracked, ovalType));
        }

        private void ChangeSatButtonAction(int count, bool tracked, ovalsattype ovalType)
        {
            if (GnssButton != null)
            {
                var b = GnssButton;
                var overlayType = ovalType;

                // With an overlay set, a negative count is ignored and the badge keeps its old
                // content. The satellite icon needs an untracked count of ten or more, so calls
                // from the update method, which pass tracked true, never show it. ORIENTTRIANG
                // draws the count in deep sky blue and any other overlay in black.
                if (overlayType != default(ovalsattype))
                {
                    if (count < 0)
                        return;

                    var showSatellite = !tracked && count >= 10;
                    var color = overlayType == ovalsattype.ORIENTTRIANG ? Android.Graphics.Color.DeepSkyBlue : ColorHelper.GetColor(this, Resource.Color.brimeto_black);
                    b.SetBadgeContent(count, color, showSatellite);
                }
                else
                {

                    // Untracked counts are always drawn in black without the icon, negative values
                    // included.
                    if (!tracked)
                    {
                        b.SetBadgeContent(count, ColorHelper.GetColor(this, Resource.Color.brimeto_black), false);
                    }
                    else
                    {
                        // Tracked counts by threshold: 3 gives black, 7 gives the RTK colour, and
                        // 12 gives the RTK colour plus the satellite icon. A negative count clears
                        // the badge to -1, stops the badge info content and replaces the button
                        // text with a string resource.
                        if (count < 0)
                        {
                            b.SetBadgeCount(-1);
                            GnssButton.StopBadgeInfoContent();
                            GnssButton.SetText(Resources.GetString(2131624529), Android.Widget.TextView.BufferType.Normal);
                        }
                        else if (count < 4)
                            b.SetBadgeContent(count, ColorHelper.GetColor(this, Resource.Color.brimeto_black), false);
                        else if (4 <= count && count < 10)
                            b.SetBadgeContent(count, ColorHelper.GetColor(this, Resource.Color.brimeto_rtk), false);
                        else if (count >= 10)
                            b.SetBadgeContent(count, ColorHelper.GetColor(this, Resource.Color.brimeto_rtk), true);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the GNSS cursor from the map.
        /// </summary>
        public void RemoveGNSSCursor()
        {
            // The stored count is reset to -1 on every call, including when the update method has
            // just stored the real count before calling here.
            _intaface.SatCount = -1;

            MapContainer?.RemoveGNSSCursor();

            // Only in GPS stakeout with a target selected (-1 meaning none) is the stakeout focus
            // cleared. In that case the method fills it with an invalid coordinate, redraws the
            // map, switches the progress bar to plan mode and hides the result field.
            if (Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.stakeoutGPS && _intaface.Stakeout.StakeOutTarget != -1)
            {
                _intaface.RedrawMap(Brimeto.Solvarix.Core.Model.TypesAndEnums.RedrawMapMode.Pinch);
                _intaface.FillFocusStakeOut(coord.Invalid);
                StakeoutProgressBarVisibility(TopButtonMode.STAKEOUTPLAN);
                SetStakeoutResultFieldVisibility(false);
            }
        }
        #region ===================================================================== Buttonbar/ TOPbar
        // When a button is tapped once:
        private void MainButton_Click(object sender, System.EventArgs e)
        {
            var buttonCode = M_buttonbarfunc.B_NOFUNCTION;
            var latched = false;

            // Only SolvarixButton carries a latched state. Image buttons and a null sender leave
            // latched false, and a null sender leaves the code at B_NOFUNCTION.
            switch (sender)
            {
                case SolvarixButton pb:
                    buttonCode = pb.ButtonFunction;
                    latched = pb.Latched;
                    break;
                case SolvarixImageButton pib:
                    buttonCode = pib.ButtonFunction;
                    break;
            }
            // The code is logged before dispatch, so an unrecognised sender shows up in the log as
            // B_NOFUNCTION.
            _diagnostics.CommonDiagnostics(diagTag, "MainButton Click: " + buttonCode.ToString(), DiagnosticsLevel.INFORM);

            // These six codes set the collect sub-mode before, and regardless of, whichever
            // dispatch branch runs next. Every other code leaves the sub-mode unchanged.
            switch (buttonCode)
            {
                case M_buttonbarfunc.B_TOTALMEAS:
                    CollectSubMode = MainButtonCollectSubMode.TOTALMEAS;
                    break;
                case M_buttonbarfunc.B_TRACKER:
                    CollectSubMode = MainButtonCollectSubMode.TRACKER;
                    break;
                case M_buttonbarfunc.B_INCLINO:
                    CollectSubMode = MainButtonCollectSubMode.INCLINO;
                    break;
                case M_buttonbarfunc.B_RTS:
                    CollectSubMode = MainButtonCollectSubMode.RTS;
                    break;
                case M_buttonbarfunc.B_STAKEOUT_POINT:
                    CollectSubMode = MainButtonCollectSubMode.STAKEOUT_POINT;
                    break;
                case M_buttonbarfunc.B_STAKEOUT_PLAN:
                    CollectSubMode = MainButtonCollectSubMode.STAKEOUT_PLAN;
                    break;
            }

            var code = (int)buttonCode;

            // Branch order matters. The exact codes tested here are checked before the 600–849 and
            // later ranges, so a code that is both an exact match and inside a range takes the
            // earlier branch.
            if (code >= 850 && code <= 853)
            {
                _intaface.BroadcastMainButtonEvent(buttonCode);
            }
            else if (buttonCode == M_buttonbarfunc.B_EPOCH_START)
            {
                // Epoch start first records point number and code with the GNSS epoch alert, then
                // ends averaging keeping the collected data. Epoch cancel ends averaging and
                // passes a reason text instead.
                PointNumberAndCode(true, PointNumberAlertID.GNSS_EPOCH, sender);
                _intaface.GNSSUnit.StopAveragingUseData();
            }
            else if (buttonCode == M_buttonbarfunc.B_EPOCH_CANCEL)
            {
                _intaface.GNSSUnit.StopAveraging("Epoch cancel button");
            }
            else if (buttonCode == M_buttonbarfunc.SC_POINTVERIFY)
            {
                // The stakeout bar's point verify starts the stakeout again in verify mode.
                ResetGPSstakeout();
                // -1 selects no particular target, and true starts the stakeout in verify mode.
                StartStakeout(-1, true);
            }
            else if (code >= 600 && code <= 849)
            {
                _intaface.BroadcastMainButtonEvent(buttonCode);
            }
            //Top buttonbar in Stakeout Mode
            else if (code >= 869 && code <= 899)
            {
                // Only the stakeout and method handlers receive the latched state, which is false
                // for anything but a SolvarixButton.
                _mainActivityHelper.ReactSTAKEOUT(sender, buttonCode, latched);
            }
            else if (buttonCode == M_buttonbarfunc.GNSS)
            {
                _mainActivityHelper.ReactGNSS(sender, buttonCode);
            }
            else if (code >= 50 && code <= 99)
            {
                // Total-station codes go to the helper's delayed reaction and get no latched
                // state.
                _mainActivityHelper.DelayedReactTOTSTN(sender, buttonCode);
            }
            else if (code >= 100 && code <= 149)
            {
                // do nothing if null return
                if (_mainActivityHelper == null)
                {
                    // A missing helper makes method, photo and home codes return silently, without
                    // the not-implemented toast.
                    return;
                }
                _mainActivityHelper.ReactMETHOD(sender, buttonCode, latched);
            }
            else if (buttonCode == M_buttonbarfunc.B_PHOTOPACKTAKE)
            {
                // do nothing if null return
                if (_mainActivityHelper == null)
                {
                    return;
                }
                _mainActivityHelper.ReactMETHOD(sender, buttonCode, latched);
            }
            else if (code >= 500 && code <= 599)
            {
                //do nothing if null return
                if (_mainActivityHelper == null)
                {
                    return;
                }
                _mainActivityHelper.ReactMainHome(sender, buttonCode);
            }
            else if (buttonCode == M_buttonbarfunc.BaseConfigurationStart)
            {
                (_intaface.MBmodal as MBmodal_BaseConfiguration)?.StartBase();
            }
            else if (buttonCode == M_buttonbarfunc.Cancel)
            {
                // A workflow's bar (extend, calibration, route select) cancels through the engine.
                _intaface.BroadcastMainButtonEvent(buttonCode);
            }
            else
            {
                // Any code matching no branch above ends here.
                NotImplementedToast();
            }
        }

        [InjectOnClick(Resource.Id.map_zoom_plus_button)]
        private void OnClickZoomIn(object sender, System.EventArgs eventArgs)
        {
            // A missing map container or map view makes both zoom buttons a no-op.
            var mapView = MapContainer?.MapView;
            if (mapView == null)
            {
                return;
            }
            mapView.StartZoomIn();
        }

        [InjectOnClick(Resource.Id.map_zoom_minus_button)]
        private void OnClickZoomOut(object sender, System.EventArgs eventArgs)
        {
            var mapView = MapContainer?.MapView;
            if (mapView == null)
            {
                return;
            }

            mapView.StartZoomOut();
        }

        [InjectOnClick(Resource.Id.map_zoom_position_button)]
        private void OnClickZoomPosition(object sender, System.EventArgs eventArgs)
        {
            // The two position buttons only set or clear the GNSS autoscroll flag.
            GNSSAutoscroll = true;
        }

        [InjectOnClick(Resource.Id.map_zoom_position_active_button)]
        private void OnClickZoomPositionActive(object sender, System.EventArgs eventArgs)
        {
            GNSSAutoscroll = false;
        }

        public void ShortCutReactGnss()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // This runs on the main thread because the click handler touches views. It passes
                // the bar's GNSS button as sender; without one the code stays 'no function'.
                MainButton_Click(GnssButton, null);
            });
        }

        public void OpenIFeatureDialog()
        {
            // Opens the feature dialog through its click handler with a null sender and null event
            // args.
            iFeatMain_Click(null, null);
        }

        // When a button is pressed for a long time:
        private void MainButton_LongClick(object sender, Android.Views.View.LongClickEventArgs e)
        {
            // Long presses are handled only for SolvarixButton. Image buttons are ignored.
            var b = sender as SolvarixButton;

            // A null sender or an image button returns before anything is logged.
            if (b == null)
                return;

            _diagnostics.CommonDiagnostics(diagTag, "MainButton LongClick: " + b.ButtonFunction.ToString(), DiagnosticsLevel.INFORM);

            // Codes 600–849 go to the workflow engine as long-press events and return before the
            // switch, so they never reach its default toast.
            var code = (int)b.ButtonFunction;
            if (code >= 600 && code <= 849)
            {
                _intaface.BroadcastMainLongButtonEvent(b.ButtonFunction);
                return;
            }

            switch (b.ButtonFunction)
            {
                case M_buttonbarfunc.GNSS:
                    FragmentTransaction ftrans = SupportFragmentManager.BeginTransaction();

                    SolvarixPickerDialog pickerDialog;
                    // In base configuration the base picker is shown instead of the rover picker.
                    // Both rebuild the collect buttons when the antenna height changes, so the
                    // displayed height stays current, and the inclinometer page takes the new height.
                    if (_intaface.MBmodal is MBmodal_BaseConfiguration)
                    {
                        var gnssBaseDialog = new GnssBasePickerDialog();
                        gnssBaseDialog.AntennaHeightChanged += (_, __) => SetMainButtons(MainButtonMode.collect);
                        gnssBaseDialog.AntennaHeightChanged += OnValueEntered2;
                        pickerDialog = gnssBaseDialog;
                    }
                    else
                    {
                        var gnssDialog = new GNSSPickerDialog();
                        gnssDialog.AntennaHeightChanged += (_, __) => SetMainButtons(MainButtonMode.collect);
                        gnssDialog.AntennaHeightChanged += OnValueEntered;
                        pickerDialog = gnssDialog;
                    }

                    // Both picker variants are shown under the same fragment tag.
                    pickerDialog.Show(ftrans, "GNSS_PickerDialog");

                    break;
                case M_buttonbarfunc.S_STAKEOUT:
                    FragmentTransaction fts = SupportFragmentManager.BeginTransaction();
                    StakeoutPickerDialog stakeoutPickerDialog = new StakeoutPickerDialog();
                    stakeoutPickerDialog.Show(fts, "stakeoutPickerDialog");
                    break;
                case M_buttonbarfunc.B_RTS:
                    // A long press on RTS turns extend mode on and one on manual turns it off.
                    // Both are skipped silently when the helper is missing.
                    if (_mainActivityHelper != null)
                    {
                        _mainActivityHelper.SetExtendMode(true);
                    }
                    break;
                case M_buttonbarfunc.B_MANUAL:
                    if (_mainActivityHelper != null)
                    {
                        _mainActivityHelper.SetExtendMode(false);
                    }
                    break;
                case M_buttonbarfunc.B_FEATURE_WIZARD_MAINTAIN:
                    // Maintain sets the flag and edit clears it. Both then rebuild the collect
                    // buttons so the bar reflects the new value.
                    _collectionMode123 = true;
                    SetMainButtons(MainButtonMode.collect);
                    break;

                case M_buttonbarfunc.B_FEATURE_WIZARD_EDIT:
                    _collectionMode123 = false;
                    SetMainButtons(MainButtonMode.collect);
                    break;
                default:
                    NotImplementedToast();
                    break;
            }
        }
        #endregion

        #region Custom Methods

        public void AskLeaveAveraging()
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            builder.SetTitle(GetString(Resource.String.PenMsgAlerts_CAPTION_LEAVEAVGWINDOW));
            builder.SetMessage(GetString(Resource.String.PenMsgAlerts_LEAVEAVGWINDOW_WARNING));
            // OK and cancel share LeaveAveragingClicked, which therefore has to tell the two apart
            // by the button it receives.
            builder.SetPositiveButton(GetString(Resource.String.ok), LeaveAveragingClicked);
            builder.SetNegativeButton(GetString(Resource.String.cancel), LeaveAveragingClicked);

            ConnectControlHelper.AlertDialogTitleDividerHelper(builder.Show());
        }

        public void ExitProjectAlert(string title, string message)
        {
            AlertDialog.Builder builder;
            // The map is redrawn in normal mode before the exit dialog appears.
            _intaface.RedrawMap(RedrawMapMode.Normal);
            builder = new AlertDialog.Builder(this);
            builder.SetTitle(title);
            builder.SetMessage(message);
            // When exit without saving is allowed, the dialog offers save, discard and cancel.
            // Otherwise it offers only yes and cancel. Every button goes to OnExitClicked, which
            // has to distinguish them by which button was pressed.
            if (Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.allowExitWithoutSave)
            {
                builder.SetPositiveButton(GetString(Resource.String.save), OnExitClicked);
                builder.SetNeutralButton(GetString(Resource.String.discard), OnExitClicked);
                builder.SetNegativeButton(GetString(Resource.String.cancel), OnExitClicked);
            }
            else
            {
                builder.SetPositiveButton(GetString(Resource.String.yes), OnExitClicked);
                builder.SetNegativeButton(GetString(Resource.String.cancel), OnExitClicked);
            }

            ConnectControlHelper.AlertDialogTitleDividerHelper(builder.Show());
        }

        public void ExitAnywayProjectAlert(string title, string message)
        {
            // Unlike ExitProjectAlert, this does not redraw the map and always offers exactly exit
            // and cancel, both routed to OnExitAnywayClicked.
            var builder = new AlertDialog.Builder(this);
            builder.SetTitle(title);
            builder.SetMessage(message);
            builder.SetPositiveButton(GetString(Resource.String.exit), OnExitAnywayClicked);
            builder.SetNegativeButton(GetString(Resource.String.cancel), OnExitAnywayClicked);
            ConnectControlHelper.AlertDialogTitleDividerHelper(builder.Show());
        }

        #endregion
    }
}
