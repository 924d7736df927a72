/*
 * Handles GNSS position and satellite updates for the main screen as an observer, and manages the
 * IMU calibration launch and the stakeout progress bar. Each position update flows through a
 * series of checks: RTK status, compass declination, then the GNSS-off path or the map cursor and
 * precision badge, and finally the stakeout or navigation display for the current main button
 * mode. The first precise fix ends the receiver's starting phase, after which satellite updates
 * also store the satellite count. The progress bar state lives in _isStakeoutProgressBarActive and
 * _lastStakeoutTopMode, and these tie its two visibility methods together.
 */
using System;
using System.Linq;
using System.Numerics;
using Android.App;
using Android.Content;
using Android.OS;
using Brimeto.Solvarix.Core.Model;
using Android.Runtime;
using Android.Widget;
using System.Diagnostics;
using Android.Text;
using Android.Views;
using Xamarin.Essentials;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Diagnostics;
using Brimeto.Solvarix.Exif;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Core.Driver;
using Debug = System.Diagnostics.Debug;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;
using Environment = Android.OS.Environment;
using ToastType = Brimeto.Solvarix.Core.Model.TypesAndEnums.ToastType;
using Android.Util;
using Android.Net;
using Android.Provider;
using Brimeto.Solvarix.Application.ViewModels;
using Brimeto.Solvarix.Application.Droid.Views;
using Brimeto.Solvarix.Core.Cloud.Model;
using LorbeVio;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Integer = Java.Lang.Integer;
using Brimeto.Solvarix.StringExtension;
using Android.Content.Res;
using Brimeto.Solvarix.Core.Cloud.Sync;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Activity = Android.App.Activity;
using Object = Java.Lang.Object;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Constants = Brimeto.Solvarix.Core.Model.Constants;
using SolvarixUnits = Brimeto.Solvarix.Mathematics.SolvarixUnits;


namespace Brimeto.Solvarix.Application.Droid
{
    public partial class MainActivity : SolvarixActivity, IObserver<GNSSPositionData>, IObserver<GNSSSatelliteData>, MapViewFragment.MainActivityCallback, DisplayFragment.MainActivityCallback, TolerancesFragment.MainActivityCallback, ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
    {
        /// <summary>
        /// Called when the position stream ends: the GNSS cursor is removed, the RTK notification
        /// is dropped when the helper exists, and the subscription is released.
        /// </summary>
        public void OnCompleted()
        {
            RemoveGNSSCursor();
            if (_mainActivityHelper != null)
                _mainActivityHelper.NotificationRemove(MainActivityHelper.notifyType.rtk);
            Unsubscribe();
        }

        /// <summary>
        /// Errors are only reported to diagnostics; the subscription and the on-screen state are
        /// left unchanged.
        /// </summary>
        public void OnError(Exception ex)
        {
            _diagnostics.CommonDiagnostics(ex);
        }
        
        public void OnNext(GNSSSatelliteData value)
        {
            if (value == null)
                return;

            // The count is stored only after the starting phase has ended, which happens on the
            // first precise position fix, while the satellite button is updated on every message.
            if (!_intaface.GNSSSensorStarting)
            {
                _intaface.SatCount = value.Satellites.Count;
            }
            this.ChangeSatButton(value.Satellites.Count);
        }

        public void OnNext(GNSSPositionData value)
        {
            if (value == null)
                return;

            // The RTK status display is refreshed only for messages flagged as RTK updates, and
            // only when a helper exists.
            if (value.UpdataRTK)
            {
                _mainActivityHelper?.UpdateRTKStatusDisplay(value);
            }
            // Only a declination above TOLERANCE replaces the compass value, so zero or any
            // negative declination keeps the previous one.
            if (value.Declination > Constants.TOLERANCE)
            {
                _compassUnit.Declination = value.Declination;
            }
            // With GNSS off, the button label is restored and the badge and cursor are cleared;
            // the stakeout and navigation updates below are skipped.
            if (!_intaface.GNSS_ON)
            {
                GnssButton.SetText(Resources.GetString(Resource.String.Text_GNSS), TextView.BufferType.Normal);
                GnssButton.StopBadgeInfoContent();
                MapContainer?.RemoveGNSSCursor();
            }
            else
            {
                // A zero coordinate carries no fix, so the message is dropped before any
                // conversion.
                if (!value.Coordinate.IsNonZero())
                    return;

                // The WGS84 latitude and longitude come back in radians and are converted to
                // degrees for the map; the altitude is passed on unconverted.
                var coordinatesWGS84 =
                    _intaface.CoordinateSystem.DeriveWGS84FromCoordKeepCalibration(value.Coordinate);
                var latitude_degrees =
                    SolvarixUnits.RadiansToDegrees(coordinatesWGS84.lat);
                var longitude_degrees =
                    SolvarixUnits.RadiansToDegrees(coordinatesWGS84.lon);
                var altitude_degrees = coordinatesWGS84.alt;

                // A position within TOLERANCE_DEGREES of both zero latitude and zero longitude is
                // treated as invalid and dropped. For example, 0.0/0.0 returns here, while
                // 47.0/0.0 continues.
                if ((Math.Abs(longitude_degrees) < Constants.TOLERANCE_DEGREES) &&
                    (Math.Abs(latitude_degrees) < Constants.TOLERANCE_DEGREES))
                {
                    return;
                }

                // Unless a stakeout target is selected (StakeOutTarget is not -1), the flag stays
                // true and is passed as the last argument of UpdateGNSSCursor.
                var centerMapIsDisable = true;
                if (_intaface.Stakeout.StakeOutTarget != -1)
                    centerMapIsDisable = false;
                // MapContainer is read once into a local; when it is null, the badge and the
                // mode-specific updates below are skipped as well.
                var mapview = MapContainer;
                if (mapview == null)
                    return;
                mapview.UpdateGNSSCursor(GNSSCursorType.Type_RTK, (int)GetCursorMode(value),
                    latitude_degrees, longitude_degrees, altitude_degrees, centerMapIsDisable);
                // The badge replaces the button text only when a horizontal precision above
                // TOLERANCE is reported. The first such fix also ends the starting phase: it logs
                // the change, clears the flag and hides the skyplot.
                if (value.PrecisionHorizontal > Constants.TOLERANCE)
                {
                    if (GnssButton != null)
                    {
                        GnssButton.SetText(string.Empty, TextView.BufferType.Normal);
                        GnssButton.SetBadgeInfoContent(value.PrecisionHorizontal);
                    }
                    if (_intaface.GNSSSensorStarting)
                    {
                        _diagnostics.GNSSDiagnostics("GNSSSensorStarting: " + false.ToString() + " " + DateTime.Now.ToString());
                        _intaface.GNSSSensorStarting = false;
                        _intaface.SendShowSkyplot(false);
                    }
                }
                // Only the guide, properties and distance modes get extra updates; any other mode
                // ends here.
                var mainButtonMode = Model.Instance.ApplicationManager.mainButtonMode;
                switch (mainButtonMode)
                {
                    case MainButtonMode.AppGuide:
                        // Without a selected stakeout target, the guide mode has nothing to centre
                        // on.
                        if (_intaface.Stakeout.StakeOutTarget == -1)
                            return;

                        if (_intaface.IsStakeoutActive())
                        {
                            if (MapContainer != null)
                            {
                                MapContainer.LastSavedStakeZoom =
                                    _lastSavedMapStakeZoom; // must do this before we initialize the stake interval
                            }
                        }

                        var stakeLocationWGS84 = GetCurrentStakeoutPointWGS84();
                        // The map centre depends on the stage. In a stage not listed here,
                        // _lastCalculateCenterPosition keeps the value from an earlier update.
                        switch (_intaface.Stakeout.Stakestage)
                        {
                            // These stages centre the map midway between the stake point and the
                            // current position. For example, a stake latitude of 10.0 and a
                            // current latitude of 10.2 give 10.1.
                            case StakeOutStage.err_normalize_last_stake_wrong:
                            case StakeOutStage.err_camera_not_pointing_down:
                                _lastCalculateCenterPosition.Latitude = (stakeLocationWGS84.Latitude + latitude_degrees) / 2.0f;
                                _lastCalculateCenterPosition.Longitude = (stakeLocationWGS84.Longitude + longitude_degrees) / 2.0f;
                                break;
                            // These stages redraw the map around the staked point and use that
                            // point itself as the centre.
                            case StakeOutStage.err_camera_error:
                            case StakeOutStage.err_must_orientate:
                                _intaface.RedrawMap(RedrawMapMode.centerStakedPoint);
                                _lastCalculateCenterPosition.Latitude = stakeLocationWGS84.Latitude;
                                _lastCalculateCenterPosition.Longitude = stakeLocationWGS84.Longitude;
                                break;
                        }
                        // The centre is pushed on every guide-mode update, together with the
                        // unconverted coordinate from the message.
                        MapContainer?.UpdateCurrentStakeoutMapCenter(_lastCalculateCenterPosition, value.Coordinate);
                        
                        break;
                    case MainButtonMode.AppProperties:
                    case MainButtonMode.AppDistance:
                        // Each field shows "--" until the model has a value; otherwise it shows
                        // the distance in the current unit followed by its short unit name.
                        string navigateOffsetValue = "--";
                        if (_intaface.MBmodal.CurrentNavigationOffset != null)
                        {
                            navigateOffsetValue = 
                                $"{SolvarixString.DisplayDistance(_intaface.MBmodal.CurrentNavigationOffset.Value, Model.Instance.UnitManager.distanceunit)} {SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit)}";
                        }
                        NavigateOffsetButton?.SetText(navigateOffsetValue, TextView.BufferType.Normal);

                        string navigateDistanceValue = "--";
                        if (_intaface.MBmodal.CurrentNavigationDistance != null)
                        {
                            navigateDistanceValue =
                                $"{SolvarixString.DisplayDistance(_intaface.MBmodal.CurrentNavigationDistance.Value, Model.Instance.UnitManager.distanceunit)} {SolvarixString.getunitsShort(Model.Instance.UnitManager.distanceunit)}";
                        }
                        NavigateDistanceButton?.SetText(navigateDistanceValue, TextView.BufferType.Normal);

                        break;
                }
            }
        }

        /// <summary>
        /// The corrections dialog opens only when a GNSS unit exists and its manufacturer is not
        /// gpsmanufacturer.CHC; it is shown through a new fragment transaction under a fixed tag.
        /// </summary>
        public void OpenSettingGNSSDatacorrection()
        {
            if((_intaface.GNSSUnit != null) && _intaface.GNSSUnit.GPS_manufacturer() != gpsmanufacturer.CHC)
                new GNSSCorrectionsDialog().Show(SupportFragmentManager.BeginTransaction(), "GNSSService_Chooser");
        }

        /// <summary>
        /// Adapts the event-handler signature to StartIMUCalibrationOverTMM and ignores the sender
        /// and arguments.
        /// </summary>
        private void StartTMMForCalibrations(object sender, System.EventArgs e)
        {
            StartIMUCalibrationOverTMM();
        }

        /// <summary>
        /// Only receivers that support IMU can be calibrated through the external app. A running
        /// receiver is shut down first, with its shutdown message suppressed, and the app is
        /// launched (CalibrateIMUOverTMMClick) once shutdown completes. A stopped receiver
        /// launches the app at once.
        /// </summary>
        public void StartIMUCalibrationOverTMM()
        {
            if (_intaface.GNSSUnit == null || _intaface.GNSSUnit.supportsIMU == false)
                return;

            Action action = CalibrateIMUOverTMMClick;

            if (_intaface.GNSSUnit.Running)
            {
                // The info toast is shown before the shutdown request, and the action passed to
                // TurnOffGNSS runs once shutdown finishes.
                _intaface.SendNotification(Resources.GetString(Resource.String.Unplug_and_power_down_GPS2),
                    ToastType.Info);
                _intaface.GNSSUnit.ShowMessageShutDownReceiver = false;
                _intaface.TurnOffGNSS(action);
            }
            else
            {
                if (action != null)
                {
                    action();
                }
            }
        }

        /// <summary>
        /// Maps the unit's acceptability verdict for the RTK quality and horizontal precision to a
        /// cursor mode: Best gives Active, Acceptable gives Acceptable, and every other result, a
        /// missing unit or a null value gives Error.
        /// </summary>
        private CursorMode GetCursorMode(GNSSPositionData value)
        {
            const CursorMode cursormode = CursorMode.Error;
            var gnss = _intaface.GNSSUnit;
            if (gnss == null || value == null)
            {
                return cursormode;
            }

            var acceptableRTK =
                _intaface.GNSSUnit.ReportPosAcceptability(value.RTKQuality, value.PrecisionHorizontal, null, false);

            switch (acceptableRTK)
            {
                case PosAcceptability.Best:
                    return CursorMode.Active;
                case PosAcceptability.Acceptable:
                    return CursorMode.Acceptable;
                case PosAcceptability.Poor:
                    return CursorMode.Error;
                case PosAcceptability.SensorNotRunning:
                    return CursorMode.Error;
                default:
                    return cursormode;
            }
        }

        /// <summary>
        /// Sets the maximum of the stakeout time bar; the bar is looked up by id on each call.
        /// </summary>
        private void SetMaxStakeProgress(int maxProgress)
        {
            var stakeProgressBar = FindViewById<ProgressBar>(Resource.Id.stakeouTimeBar);
            stakeProgressBar.Max = maxProgress;
        }

        /// <summary>
        /// Two callers share this method. With propertiesActive true, showing marks the bar active
        /// and re-evaluates it for the last top mode, while hiding makes it invisible and marks it
        /// inactive. With propertiesActive false, the visibility is applied only while the bar is
        /// marked active.
        /// </summary>
        public void InactiveStakeoutProgressBarVisibility(bool visibility, bool propertiesActive)
        {
            var progressbarLayout = FindViewById<View>(Resource.Id.stakeout_bar);

            if (propertiesActive)
            {
                if (visibility)
                {
                    // Marked active first: the re-evaluation only shows the bar while it is active.
                    _isStakeoutProgressBarActive = true;
                    StakeoutProgressBarVisibility(_lastStakeoutTopMode);
                    return;
                }
                progressbarLayout.Visibility = ViewStates.Invisible;
                _isStakeoutProgressBarActive = false;
                return;
            }
            if (!_isStakeoutProgressBarActive)
                return;
            if (visibility)
            {
                // Invisible rather than Gone keeps the bar's layout space when it is hidden.
                progressbarLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                progressbarLayout.Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// Decides whether the bar is shown. In the stakeout setup and reset modes, horizontal
        /// navigation stages follow the stakeout's UseVertical setting, select_stake always shows
        /// the bar, and every other stage or mode hides it.
        /// </summary>
        public void StakeoutProgressBarVisibility(TopButtonMode mode)
        {
            bool useVertical;
            switch (mode)
            {
                case TopButtonMode.MapStakeout_Reset:
                case TopButtonMode.MapStakeout_Setup:
                    var stage = _intaface.Stakeout.Stakestage;
                    switch (stage)
                    {
                        case StakeOutStage.hztl_nav:
                        case StakeOutStage.hztl_nav_no_camera:
                        case StakeOutStage.hztl_nav_offset:
                        case StakeOutStage.hztl_nav_offset_no_camera:
                            useVertical = _intaface.Stakeout.UseVertical;
                            break;
                        case StakeOutStage.select_stake:
                            useVertical = true;
                            break;
                        default:
                            useVertical = false;
                            break;
                    }
                    break;
                default:
                    useVertical = false;
                    break;
            }
            // The mode is stored so that InactiveStakeoutProgressBarVisibility can reapply it once
            // the bar becomes active again.
            _lastStakeoutTopMode = mode;
            // Passing propertiesActive false means the result takes effect only while the bar is
            // marked active.
            InactiveStakeoutProgressBarVisibility(useVertical, false);
        }

        /// <summary>
        /// Shows correct UI when navigate to distance button is selected via AppDrawer
        /// </summary>
        private void ShowStakeoutDistanceUI()
        {
            var mode = Model.Instance.ApplicationManager.mainButtonMode;
            
            try
            {
                var firstResultRowView =
                    _inverseResultView.FindViewById<TextView>(Resource.Id.navigate_first_measureUnit_information);
                var measureUntiSecondResultRow =
                    _inverseResultView.FindViewById<TextView>(Resource.Id.navigate_second_measureUnit_information);

                // The distance mode hides both unit information rows, and every other mode shows
                // them.
                switch (mode)
                {
                    case MainButtonMode.AppDistance:
                        firstResultRowView.Visibility = ViewStates.Invisible;
                        measureUntiSecondResultRow.Visibility = ViewStates.Invisible;
                        break;
                    default:
                        firstResultRowView.Visibility = ViewStates.Visible;
                        measureUntiSecondResultRow.Visibility = ViewStates.Visible;
                        break;
                }
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex);
            }
        }
    }
}
