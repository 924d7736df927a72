/*
 * Shuts down a GNSS receiver session and exposes the receiver's capability flags and its tilt and
 * IMU controls to the rest of the driver. StopGPS cancels timers, corrections, averaging and event
 * handlers. If the sensor link is still up, it then starts an asynchronous disconnect with
 * SensorDisconnected as the callback and returns early; otherwise it resets its flags and notifies
 * the UI itself. RestartIMU and setIMU switch the inertial navigation mode and report the result
 * as toasts. sensorConfig handles electronic bubble and tilt-sensor requests, and several members
 * act only while Running is true.
 */
using System;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble;
using Brimeto.Ssi.Interfaces.Gnss.InertialNavigation;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Core.Driver;

public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
{
    public override void StopGPS(bool sendShutdownGnss)
    {
        Brimeto.Solvarix.IDiagnostics.IDiagnostics diag = diagnostics;
        diag.GNSSDiagnostics("*****StopGPS TPSDK******");
        // Marks a stop as in progress. instop and instart are cleared again only on the path that
        // does not hand off to BeginDisconnect.
        instop = true;
        instart = false;
        forcedStopRTK = false;
        DisposeTimers();
        // With emergencyStop set, the corrections and GNSS stop sequence are skipped, and so is
        // CleanupEvents further down. The flag is reset to false only at the end of the
        // non-disconnect path.
        if (!emergencyStop)
        {
            StopCorrections();
            Sequence_StopGNSS();
        }

        diagnostics.GNSSDiagnostics("*****StopGPS TPSDK 1****");
        CoordStoreMostRecent = -1;
        stopsamepointtimer();
        StopAveraging("StopGPS");
        StopContinuous();
        KillBanner();
        // If the session is not marked running, the method stops here, so the observers, the
        // Running flag and the UI notifications below are left as they are.
        if (!Running) return;
        diagnostics.GNSSDiagnostics("*****StopGPS TPSDK 2****");
        // Event cleanup is tried only while the link is Ready or Connected. An exception is logged
        // and the shutdown carries on.
        if (Sensor.ConnectionState == ConnectionState.Ready || Sensor.ConnectionState == ConnectionState.Connected)
        {
            try
            {
                PresentBanner(LanguageManager.GetTrText("_disconnectTS"), LanguageManager.GetTrText("_PleaseWait"), -1);
                diagnostics.GNSSDiagnostics("*****StopGPS TPSDK unload events****");
                if (!emergencyStop)
                {
                    diagnostics.GNSSDiagnostics("*****StopGPS TPSDK unload events 2****");
                    CleanupEvents();
                }

                diagnostics.GNSSDiagnostics("*****StopGPS TPSDK unload events done****");
            }
            catch (Exception e)
            {
                diagnostics.GNSSDiagnostics(e, "*****StopGPS TPSDK unload events failed");
            }
        }

        // Runs whatever the connection state, once the session was running.
        UnloadObservers();
        diagnostics.GNSSDiagnostics("*****StopGPS TPSDK 3****");
        KillBanner();
        Running = false;
        antennaHeightConfigured = false;
        if (Sensor.ConnectionState == ConnectionState.Ready || Sensor.ConnectionState == ConnectionState.Connected)
        {
            // A true sendShutdownGnss keeps DisconnectMode.Default; false selects ReturnToHost.
            DisconnectMode dMode = DisconnectMode.Default;
            if (!sendShutdownGnss)
            {
                dMode = DisconnectMode.ReturnToHost;
            }

            try
            {
                getInfo = false;
                diagnostics.GNSSDiagnostics("*****StopGPS TPSDK Sensor.Disconnect");
                // The handler is detached before disconnecting, so the disconnect's own state
                // changes are not delivered to Sensor_ConnectionStateChanged.
                Sensor.ConnectionStateChanged -= new EventHandler<ConnectionStateChangedEventArgs>(Sensor_ConnectionStateChanged);
                Sensor.BeginDisconnect(dMode, SensorDisconnected);
                // Returns once the asynchronous disconnect has started. The resets and
                // notifications below run only when the link was not Ready or Connected, or when
                // BeginDisconnect threw.
                return;
            }
            catch (Exception e)
            {
                diagnostics.GNSSDiagnostics(e, "*****StopGPS TPSDK Sensor.Disconnect failed");
            }
        }

        diagnostics.GNSSDiagnostics("*****StopGPS TPSDK 4****");
        _intaface.RedrawMap(RedrawMapMode.Full);
        KillBanner();
        connectedcorr = false;
        instop = false;
        instart = false;
        emergencyStop = false;
        ShowMessageShutDownReceiver = true;
        _intaface.Store.TectonicPlate = -1;
        SendCorrChangeEvent(connectedcorr, 99.9f, 0, CorrectionParams.mode, "");
        _intaface.SendUpdateSatelliteCount(this, -1);
        _intaface.SendGNSSButtonOff();
        _intaface.SendGeneralSignal(this, GeneralSignal.DisableIdleTimer);
        _intaface.RedrawMap(RedrawMapMode.Full);
        diagnostics.GNSSDiagnostics("*****StopGPS Done " + Running + "******");
    }

    public override void RestartIMU()
    {
        // Does nothing when inertialNavigation is null or cannot be disabled. Otherwise the mode
        // is set to Disabled and then to Enabled, and a warning toast is shown.
        if (inertialNavigation != null && inertialNavigation.IsSupported(InertialNavigationMode.Disabled))
        {
            diagnostics.GNSSDiagnostics("RestartIMU - IMU will be restarted");
            diagnostics.GNSSDiagnostics("RestartIMU - disable IMU");
            inertialNavigation.SetInertialNavigationMode(InertialNavigationMode.Disabled);
            diagnostics.GNSSDiagnostics("RestartIMU - enable IMU");
            inertialNavigation.SetInertialNavigationMode(InertialNavigationMode.Enabled);
            tn = false;
            _intaface.SendNotification(LanguageManager.GetTrText("_messBx188"), ToastType.Warning);
        }
    }

    /// <summary>
    /// Enables inertial navigation only while running, on an IMU-capable receiver, and only if the
    /// current mode is Disabled. showIMUExpiredMessage is set whenever an IMU-capable receiver is
    /// running, even if nothing else changes.
    /// </summary>
    private void setIMU()
    {
        InertialNavigationMode imuMode = InertialNavigationMode.Disabled;
        if (Running)
        {
            if (supportsIMU && inertialNavigation != null)
            {
                showIMUExpiredMessage = true;
                imuMode = inertialNavigation.GetInertialNavigationMode();
                diagnostics.GNSSDiagnostics("StartGPS IMU NavigationMode: " + imuMode);
                // Leaves the mode untouched if it is already something other than Disabled, or if
                // Enabled is not supported.
                if (imuMode != InertialNavigationMode.Disabled || !inertialNavigation.IsSupported(InertialNavigationMode.Enabled)) return;
                inertialNavigation.SetInertialNavigationMode(InertialNavigationMode.Enabled);
                // Reads the mode back after setting it. If it still says Disabled, a
                // no-subscription warning replaces the enabled info toast.
                if (inertialNavigation.GetInertialNavigationMode() == InertialNavigationMode.Disabled)
                {
                    diagnostics.GNSSDiagnostics("StartGPS IMU is disabled");
                    _intaface.SendNotification("IMU " + LanguageManager.GetTrText("_RTX_noSubcription"), ToastType.Warning);
                    return;
                }

                diagnostics.GNSSDiagnostics("StartGPS IMU was enabled: " + DateTime.Now);
                _intaface.SendNotification(LanguageManager.GetTrText("_messBx189"), ToastType.Info);
            }
        }
    }

    public override bool SkyPlotActive
    {
        get => skyplotactive;
        // Turning the sky plot on redraws satellites from satsmem with the current pdop before
        // streaming starts. Turning it off only stops streaming. skyplotmodechanged is set either
        // way.
        set
        {
            skyplotactive = value;
            skyplotmodechanged = true;
            diagnostics.GNSSDiagnostics("SkyPlotActive set: " + skyplotactive);
            if (!skyplotactive) SetSatelliteStreaming(false);
            else
            {
                UpdateSats(satsmem, sattype.OnlyActiveUsed, IgnoreSVSwithSNR0, (float)pdop);
                SetSatelliteStreaming(true);
            }
            diagnostics.GNSSDiagnostics("SkyPlotActive set done");
        }
    }

    public override bool gives2Drms => true;

    public override double elevmask
    {
        get => elevationmask;
        set
        {
            // The value is stored as a byte, so 10.7 becomes 10. When not running, only the stored
            // field changes and no mask is sent.
            elevationmask = (byte)value;
            if (!Running) return;
            SetSatelliteMaskOnMainThread(true, true, false);
            elevmaskchanged = true;
        }
    }

    public override bool SupportsSensor => true;

    public override bool RunningProcess
    {
        get
        {
            // Any one of initialising, busy or calibrating counts as a running process.
            if (InInit || IsBusy || IsCalibrating)
            {
                return true;
            }

            return false;
        }
    }

    public override bool supportsRefMode => true;
    public override bool supportsGPRS => false;
    public override bool supportsGPRSExternal => true;
    public override bool supportsGSM => true;
    public override bool supportsGSMoverBluetooth => true;
    public override bool supportsGSMoverCable => true;
    public override bool supportsGSMExternal => true;
    public override bool supportsRADIO => true;
    public override bool supportsRADIOExternal => false;
    public override bool supportsMobileAtController => true;
    public override bool supportsSBAS => true;
    public override bool supportsRTX => rtxSupported;

    public override bool SupportsBase
    {
        get
        {
            // Base support is withdrawn whenever tp is set.
            if (tp) return false;
            return true;
        }
    }

    public override bool ShowMessageShutDownReceiver
    {
        get => sdmessage;
        set => sdmessage = value;
    }

    public override bool BubbleActive 
    {
        get => bubbleactive;
        // Setting true starts tilt streaming. Setting false only clears the field; streaming is
        // not stopped here.
        set
        {
            bubbleactive = value;
            if (bubbleactive)
            {
                streamTiltValues(true);
            }
        }
    }

    /// <summary>
    /// Does nothing unless bubble support is reported, electronicBubble is non-null and the session
    /// is running. Arguments are unboxed per case: arg1 as int for the calibration cases and arg0
    /// as bool for eBubbleDisableCheck. A value of another type throws InvalidCastException.
    /// </summary>
    private void sensorConfig(GPS_DeviceParent.SensorConfigType sct, object arg0, object arg1)
    {
        if (!supportsBubble) return;
        ISsiElectronicBubble ssiElectronicBubble = electronicBubble;
        if (ssiElectronicBubble == null) return;
        bool flag = Running;
        if (!flag) return;

        string location = "";

        switch (sct)
        {
            case GPS_DeviceParent.SensorConfigType.eBubbleSmoothness: // set eBubbleSmoothness
                _ = (byte)arg0;

                break; // fall to the end

            case GPS_DeviceParent.SensorConfigType.eBubbleDoCalibration1:
            case GPS_DeviceParent.SensorConfigType.eBubbleDoCalibration2:
            case GPS_DeviceParent.SensorConfigType.eBubbleDoCalibration3:
                // set eBubbleDoCalibration
                int startstop = (int)arg1;

                RunTiltCalibration(sct, startstop);
                break; // fall to the end

            case GPS_DeviceParent.SensorConfigType.eBubbleAbortCalibration: // set eBubbleAbortCalibration
                break; // fall to the end

            case GPS_DeviceParent.SensorConfigType.eBubbleGetStatus:
                try
                {
                    location = "eBubbleGetStatus 1";
                    MotionSensorState be = electronicBubble.ElectronicBubbleState;
                    // Stores TiltFlag and then the hours left. If getTiltFlag throws,
                    // TiltCalibrationHoursLeft keeps its earlier value and the exception is only
                    // logged.
                    TiltFlag = getTiltFlag(be);

                    location = "eBubbleGetStatus 2";
                    TiltCalibrationHoursLeft = getstatussytemscalibration();

                    location = "eBubbleGetStatus 3";
                }
                catch (Exception e)
                {
                    diagnostics.GNSSDiagnostics(e, "eBubbleGetStatus exception");
                }

                break;

            case GPS_DeviceParent.SensorConfigType.eMagnetometerGetStatus:
                if (tiltedMeasurement != null)
                {
                    try
                    {
                        TiltSensorCalibrationState tcs = tiltedMeasurement.GetTiltSensorCalibrationState();
                        int bubbleState = -1;
                        // Maps the calibration state to a bubble code: CalibratingTiltSensor 100,
                        // NotCalibrated 101, CalibratingMotionSensor 102, Calibrated 103,
                        // MotionSensorNotAvailable 104. Any other state leaves -1, and
                        // UpdateBubbles is skipped.
                        switch (tcs)
                        {
                            case TiltSensorCalibrationState.MotionSensorNotAvailable:
                                bubbleState = 104;
                                break;

                            case TiltSensorCalibrationState.NotCalibrated:
                                bubbleState = 101;
                                break;

                            case TiltSensorCalibrationState.CalibratingMotionSensor:
                                bubbleState = 102;
                                break;

                            case TiltSensorCalibrationState.Calibrated:
                                bubbleState = 103;
                                break;

                            case TiltSensorCalibrationState.CalibratingTiltSensor:
                                bubbleState = 100;
                                break;
                        }

                        try
                        {
                            // Uses the TiltCalibrationHoursLeft from the latest eBubbleGetStatus
                            // request, so the hours shown are only as fresh as that call.
                            if (bubbleState != -1) UpdateBubbles(TiltY, TiltX, bubbleState, TiltCalibrationHoursLeft);
                        }
                        catch (Exception e)
                        {
                            diagnostics.GNSSDiagnostics(e, "");
                        }
                    }
                    catch (Exception e)
                    {
                        diagnostics.GNSSDiagnostics(e, "eBubbleGetStatus exception: at: " + location);
                    }

                    break;
                }

                break;

            case GPS_DeviceParent.SensorConfigType.eBubbleDisableCheck: // set eBubbleDisableCheck
                // Setting IsCalibrating here also makes RunningProcess report true.
                IsCalibrating = (bool)arg0;
                break;
        }
    }

    /// <summary>
    /// Computes hours until calibration expires as LastCalibration plus CalibrationAgeLimit hours
    /// minus the current time converted to UTC. Example: calibrated at 10:00, limit 24, now 20:00
    /// gives 14. The result goes negative once expired. Missing information or an exception returns
    /// 0.
    /// </summary>
    private double getstatussytemscalibration()
    {
        try
        {
            CalibrationAgeInformation cai = electronicBubble.GetCalibrationAgeInformation();
            if (cai == null) return 0;

            DateTime now = DateTime.Now, tcal;
            tcal = cai.LastCalibration;
            now = now.ToUniversalTime();
            TimeSpan ts = tcal.AddHours(cai.CalibrationAgeLimit) - now;
            return ts.TotalHours;
        }
        catch (Exception e)
        {
            diagnostics.GNSSDiagnostics(e, "");
            return 0;
        }
    }

    public override void SetUpdateRate(bool isfast)
    {
        // Only Rover mode changes the positioning rate. An active sky plot forces the slow rate.
        if (currentWorkingMode != GPS_Dev_BrimetoPrecisionSDKParent.workingmode.Rover) return;
        if (SkyPlotActive)
        {
            isfast = false;
        }

        // Streaming is restarted only when the requested speed differs from the last one. Going
        // from slow to fast calls SetStreamingPositioning with 0 and then 5; fast to slow calls it
        // with 0 and then 1. Repeating the same request does nothing.
        if (isfast && !lastwasfast)
        {
            SetStreamingPositioning(0, currentWorkingMode);
            SetStreamingPositioning(5, currentWorkingMode);
        }
        else if (!isfast && lastwasfast)
        {
            SetStreamingPositioning(0, currentWorkingMode);
            SetStreamingPositioning(1, currentWorkingMode);
        }

        // Records the rate after every Rover call, including one forced slow by the sky plot.
        lastwasfast = isfast;
    }

    /// <summary>
    /// Returns at once unless tr is set. Otherwise it resets uy to -1 and queues the hub setup
    /// sequence.
    /// </summary>
    private void restartRtkCorrectionHub()
    {
        if (!tr)
        {
            return;
        }

        uy = -1;
        if (diagnostics != null)
        {
            diagnostics.GNSSDiagnostics("RestartRtkCorrectionHub()");
        }

        // BeginInvokeOnMainThread from Xamarin.Essentials queues the setup and does not wait, so
        // this method may return before Sequence_RoverBrimetoHubSetup runs.
        MainThread.BeginInvokeOnMainThread(() => Sequence_RoverBrimetoHubSetup());
    }
}
