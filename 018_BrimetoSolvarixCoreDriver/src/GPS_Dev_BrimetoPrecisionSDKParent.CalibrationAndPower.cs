/*
 * Runs magnetometer calibration and alignment on the receiver, reports their progress, and reacts
 * to battery and connection events. Each calibration starter takes the first Complete step and
 * subscribes to its state changes. It then starts the run and arms a one-shot timer whose tick
 * confirms that step. SDK callbacks hand their work to the main thread through
 * MainThread.BeginInvokeOnMainThread before touching shared fields such as Battery1Percent,
 * batterylow, instop and emergencyStop. Battery readings feed reacttoStatusFlags, and a failed or
 * dropped link leads to StopGPS and then to the reset in SensorDisconnected.
 */
using System;
using System.Threading;
using Android.Content;
using Brimeto.Solvarix.Core.Driver.Droid;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Discovery;
using Brimeto.Ssi.DriverCommon;
using Brimeto.Ssi.DriverCommon.Core;
using Brimeto.Ssi.DriverManagement;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Power;
using Brimeto.Ssi.Interfaces.Preconditions;
using Brimeto.Ssi.Interfaces.RequestResult;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Ssi.Security;
using Brimeto.Ssi;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Ssi.DriverManagement.Common;
using Brimeto.Solvarix.Tools.Language;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        /// <summary>
        /// Start a precisiontiltcal calibration
        /// </summary>
        /// <param Name="NULL"></param>
        private void DoMagnetometerCalibration(int MagTest)
        {
            diagnostics.GNSSDiagnostics("  **DoMagnetometerCalibration");
            try
            {
                // With no calibration interface, or no calibration of this type, the method
                // returns silently; only a missing Complete step sends the failure progress
                // message.
                if (calibration == null) return;
                if (calibration.HasCalibration(CalibrationType.MagnetometerCalibration) == false)
                    return;
                // Cleared first so that a step left over from an earlier run is not reused when
                // this container has no Complete step.
                currentCalibrationStep = null;
                calibrationContainer =
                    calibration.GetCalibration<MagnetometerCalibration>(CalibrationType.MagnetometerCalibration);

                if (calibrationContainer != null)
                {
                    // Only the first step of type Complete is taken, and only that step gets the
                    // StateChanged handler, so progress reaches the UI only through that step.
                    foreach (var step in calibrationContainer.Steps)
                    {
                        if (step.Type == CalibrationStepType.Complete)
                        {
                            currentCalibrationStep = step;
                            break;
                        }
                    }
                }

                if (currentCalibrationStep != null)
                {
                    if (calibrationContainer != null)
                    {
                        IsCalibrating = true;
                        diagnostics.GNSSDiagnostics("  **DoMagnetometerCalibration 1 Calibrate");
                        currentCalibrationStep.StateChanged += CalibrationStep_StateChanged;
                        calibrationNodeIndex = -1;
                        calibrationContainer.BeginRunCalibration(CalibrationRunCallback);
                        statusTimerCallback = CalibrationConfirm_Tick;
                        // Due time 1000 with period Timeout.Infinite gives a single tick about one
                        // second after the run starts, and CalibrationConfirm_Tick confirms the
                        // step captured above.
                        statusTimer = new Timer(statusTimerCallback, null, 1000, Timeout.Infinite);
                        diagnostics.GNSSDiagnostics("  **DoMagnetometerCalibration 1 Calibrate Done");
                    }
                }
                else
                {
                    // Failure goes through the same progress channel as normal progress, with 254
                    // as the value.
                    SendGPSprogress(LanguageManager.GetTrText("$_calib_failed"), 254);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so an exception after IsCalibrating is set
                // leaves that flag true.
                diagnostics.GNSSDiagnostics(ex, "");
            }

            diagnostics.GNSSDiagnostics("  **DoMagnetometerCalibration Done");
        }

        /// <summary>
        /// Start a Hard iron calibration
        /// </summary>
        /// <param Name="NULL"></param>
        private void DoMagnetometerAlignment(int MagTest)
        {
            diagnostics.GNSSDiagnostics("  **DoMagnetometerAlignment");
            try
            {
                if (calibration == null) return;
                // Same sequence as DoMagnetometerCalibration, but for the MagnetometerAlignment
                // container and calibration type.
                if (calibration.HasCalibration(CalibrationType.MagnetometerAlignment) == false) return;
                currentCalibrationStep = null;
                calibrationContainer =
                    calibration.GetCalibration<MagnetometerAlignment>(CalibrationType.MagnetometerAlignment);

                if (calibrationContainer != null)
                {
                    foreach (var step in calibrationContainer.Steps)
                    {
                        if (step.Type == CalibrationStepType.Complete)
                        {
                            currentCalibrationStep = step;
                            break;
                        }
                    }
                }

                if (currentCalibrationStep != null)
                {
                    if (calibrationContainer != null)
                    {
                        IsCalibrating = true;
                        diagnostics.GNSSDiagnostics("  **DoMagnetometerAlignment 1 Calibrate");
                        currentCalibrationStep.StateChanged += CalibrationStep_StateChanged;
                        calibrationNodeIndex = -1;
                        calibrationContainer.BeginRunCalibration(CalibrationRunCallback);
                        statusTimerCallback = CalibrationConfirm_Tick;
                        statusTimer = new Timer(statusTimerCallback, null, 1000, Timeout.Infinite);
                        diagnostics.GNSSDiagnostics("  **DoMagnetometerAlignment 1 Calibrate Done");
                    }
                }
                else
                {
                    SendGPSprogress(LanguageManager.GetTrText("$_calib_failed"), 254);
                }
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
            }

            diagnostics.GNSSDiagnostics("  **DoMagnetometerAlignment Done");
        }

        /// <summary>
        /// Maps NotCalibrated to 1 and AlignmentIncomplete to 8, and any other state falls through
        /// to 3.
        /// </summary>
        private  ushort CheckCalibrations(MotionSensorState status)
        {
            string statusStuff;
            switch(status)
            { 
                case MotionSensorState.NotCalibrated:
                    statusStuff = LanguageManager.GetTrText("_colmodelistPicker4") + " " + LanguageManager.GetTrText("$_calib_missing") + Environment.NewLine + " ";
                    return 1;
                case MotionSensorState.AlignmentIncomplete:
                    statusStuff = LanguageManager.GetTrText("_colmodelistPicker4") + " " + LanguageManager.GetTrText("$_calib_expired") + Environment.NewLine + " ";
                    return 8;
            }

            return 3;
        }
        /// <summary>
        /// debug calibration code
        /// </summary>
        /// <param Name="NULL"></param>
        public  void CalibrationConfirm_Tick(Object stateInfo)
        {
            // this is in a separate thread.  Spun from timercallback.
            if (Running == false) return;
            // Stops the timer before confirming; when Running is false the method returns first,
            // so the step is left unconfirmed.
            statusTimer.Change(Timeout.Infinite, Timeout.Infinite);
            // Confirms the Complete step captured when the run started; currentCalibrationStep is set before
            // the timer is created.
            currentCalibrationStep.Confirm();
        }

        /// <summary>
        /// Fires at the end of a calibration.
        /// </summary>
        /// <param Name="ar"></param>
        private void CalibrationRunCallback(IAsyncResult ar)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {

            });
        }

        /// <summary>
        /// MOST IMPORTANT!
        /// Main event for Calibration and Alignment
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="CalibrationStateChanged"></param>
        private void CalibrationStep_StateChanged(object sender, CalibrationStateChangedEventArgs CalibrationStateChanged)
        {
            // The handler only queues work, so SendGPSprogress and the logging run on the main
            // thread whatever thread raised the event.
            MainThread.BeginInvokeOnMainThread(() => OnCalibrationProgress(sender, CalibrationStateChanged));
        }

        private void OnCalibrationProgress(object sender, CalibrationStateChangedEventArgs CalibrationStateChanged)
        {
            var progress = CalibrationStateChanged.Progress;
            // The step's Progress value is passed on unchanged with the fixed label "Calibrating".
            SendGPSprogress("Calibrating", progress);
            diagnostics.GNSSDiagnostics("   tiltInterface_TiltCalibrationProgress: " + progress);
        }

        /// <summary>
        /// Power events
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void PowerChanged(object sender, PowerSourceEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() => OnPowerSourceChanged(sender, e));
        }

        private void OnPowerSourceChanged(object sender, PowerSourceEventArgs e)
        {
            // Events are dropped when there is no power interface, or when a sensor exists but is
            // not Connected; a null Sensor still passes this check.
            if (power == null) return;
            if (Sensor != null && Sensor.ConnectionState != ConnectionState.Connected) return;
            try
            {
                var cmp = e.PowerSource;
                switch (cmp)
                {
                    case IBattery _:
                        var battery = (IBattery)cmp;
                        // The (int) cast truncates toward zero, so a fractional level just under
                        // 20 is stored as 19 and counts as low.
                        Battery1Percent = (int)battery.Level;
                        break;
                    case IExternalPower _:
                        // External power returns early, with no flag update, no log and no battery
                        // signal, so Battery1Percent keeps its last battery value.
                        return;
                    default:
                        // Any other kind of power source is treated as a full battery.
                        Battery1Percent = 100;
                        break;
                }
                // The threshold is strict, so 19 raises the warning and 20 does not; roving is
                // passed as true in both branches.
                if (Battery1Percent < 20)
                {
                    reacttoStatusFlags(true, true);
                }
                else
                {
                    reacttoStatusFlags(false, true);
                }

                diagnostics.GNSSDiagnostics("  OnPowerSourceChanged: " + cmp.ToString() + " " + Battery1Percent + "%");
                // Tells the interface to refresh its battery display after Battery1Percent
                // changes.
                _intaface.SendGeneralSignal(this, GeneralSignal.updatebattery);
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "**OnPowerSourceChanged failed");
            }
        }


        protected void reacttoStatusFlags(bool SBbatterywarn, bool SBroving)
        {
            // The warning is shown on every call with the low flag set, not only when the flag
            // changes; at 15 the percentage is formatted into the translated text.
            if (SBbatterywarn == true)
            { //ALWAYS reset
           
                var strTemp = string.Format(LanguageManager.GetTrText(
                                    "$_gp_battery_warning"), Battery1Percent);
                SecureTopMessageStripEvent(strTemp, true, 5000, true); 
            }

            //update battery level
            if (batterylow != SBbatterywarn)
                UpdateBatteryCondition((SBbatterywarn == false) ? 100 : 10);

            // Stored after the comparison, so UpdateBatteryCondition runs only on a change. For
            // example, a change from normal to low sends 10, and two low readings in a row send
            // nothing more.
            batterylow = SBbatterywarn;

            UpdateStaticRoving(SBroving);
        }

        /// <summary>
        /// Same flag update without the warning message and without the change check, so 100 or 10
        /// is sent on every call.
        /// </summary>
        protected  void forceStatusFlags(bool SBbatterywarn, bool SBroving)
        {
            //update battery level
            UpdateBatteryCondition((SBbatterywarn == false) ? 100 : 10);

            batterylow = SBbatterywarn;

            UpdateStaticRoving(SBroving);
        }

        /// <summary>   
        /// Error callback
        /// </summary>
        /// <param Name="ar"></param>
        private void OnErrorCallback(IAsyncResult ar)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
            });
        }

        /// <summary>
        /// Follows the sensor's connection state; called with null arguments right after the
        /// connect starts, when the sensor's own state is read. A link that fails or drops while
        /// the receiver runs is stopped as an emergency stop, as no command can reach the receiver
        /// any more.
        /// </summary>
        private void Sensor_ConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            // A null e makes the method read the sensor's own state, so Sensor must be non-null in
            // that case.
            ConnectionState state = e != null ? e.ConnectionState : Sensor.ConnectionState;
            diagnostics.GNSSDiagnostics("Sensor_ConnectionStateChanged: " + state);
            // While a stop is in progress, state changes are only logged, so StopGPS is not
            // started twice by the link going down during the disconnect.
            if (instop)
            {
                return;
            }

            // Error always triggers a stop, Disconnected triggers one only while Running, and all
            // other states are only logged.
            if (state == ConnectionState.Error || (state == ConnectionState.Disconnected && Running))
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Set before StopGPS is called so that the stop sees it; both run on the main
                    // thread.
                    emergencyStop = true;
                    StopGPS(false);
                });
            }
        }

        /// <summary>
        /// Completion of the disconnect begun by StopGPS: the receiver is gone, so the display is
        /// reset and the stop flags are cleared, as StopGPS does when it has nothing to disconnect.
        /// </summary>
        private void SensorDisconnected(IAsyncResult ar)
        {
            try
            {
                // A failure in EndDisconnect is logged, and the reset below still runs.
                Sensor.EndDisconnect(ar);
            }
            catch (Exception e)
            {
                diagnostics.GNSSDiagnostics(e, "SensorDisconnected");
            }

            MainThread.BeginInvokeOnMainThread(() =>
            {
                _intaface.RedrawMap(Brimeto.Solvarix.Core.Model.TypesAndEnums.RedrawMapMode.Full);
                KillBanner();
                connectedcorr = false;
                // Clearing instop lets Sensor_ConnectionStateChanged react to connection states
                // again.
                instop = false;
                instart = false;
                emergencyStop = false;
                ShowMessageShutDownReceiver = true;
                _intaface.Store.TectonicPlate = -1;
                SendCorrChangeEvent(connectedcorr, 99.9f, 0, CorrectionParams.mode, "");
                _intaface.SendUpdateSatelliteCount(this, -1);
                _intaface.SendGNSSButtonOff();
                _intaface.SendGeneralSignal(this, GeneralSignal.DisableIdleTimer);
                diagnostics.GNSSDiagnostics("*****StopGPS Done " + Running + "******");
            });
        }

        // Handle the connection state
        private void OnConnectionStateChanged(object sender, ConnectionStateChangedEventArgs e)
        {
            var e1 = e;
            // e1 is dereferenced here, so a null e throws, unlike in
            // Sensor_ConnectionStateChanged.
            diagnostics.GNSSDiagnostics("OnConnectionStateChanged: " + e1.ConnectionState);
            MainThread.BeginInvokeOnMainThread(() =>
            {
            });
        }

        /// <summary>
        /// Handler to identify the make and model of receiver
        /// </summary>
        /// <param Name="Mk"></param>
        private void readDeviceDetails(string Mk)
        {
            byte value = 0;
           // Order matters because Contains also matches longer names: "R7-GNSS" is tested before
           // "R7" and "R12i" before "R12". For example, "R12i" gives 104, not 173. An unmatched
           // model keeps 0, and a null Mk throws.
           if ( Mk.Contains("R10"))
                value = 100;
            else if (Mk.Contains("R8-3") )
                value = 71;
            else if (Mk.Contains("R7-GNSS"))
                value = 50;
            else if (Mk.Contains("R7"))
                value = 31;
            else if (Mk.Contains("R12i"))
                value = 104;
            else if (Mk.Contains("R12"))
                value = 173;
           // The chosen value and the driver model are passed to HelpDevice.ResetReceiverMask,
           // which gets _deviceInfo by reference.
           HelpDevice.ResetReceiverMask(ref _deviceInfo, value, _gnssDriverModel);
        }
    }
}
