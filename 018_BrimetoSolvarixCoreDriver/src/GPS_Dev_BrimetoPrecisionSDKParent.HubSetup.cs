/*
 * Runs the receiver's RTK correction session and its periodic checks for a GNSS rover driver.
 * Sequence_RoverBrimetoHubSetup configures a hub correction source, attaches the survey and
 * connection handlers, and begins an asynchronous survey start over the controller's internet
 * link. EndRtkSurvey ends or cancels that survey. RequestStatus_Tick is a timer callback that
 * animates the dialing banner, auto-starts corrections once a valid coordinate exists, finishes
 * RTX quick start, and polls the tilt sensors and the RTCM transformation state. The methods share
 * rtkSurvey, IsBusy, the banner and several flags, and RunTiltCalibration feeds a calibration
 * choice back through OnTiltCalibrationChoice.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Ssi;
using System.Linq;
using Brimeto.Ssi.Connection;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Solvarix.Tools.Language;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        /// <summary>
        /// Starts a correction session through the hub correction source over the controller's
        /// internet link. Returns 1 when rtkSurvey is null, 2 when the receiver lists no
        /// ControllerInternet link, and 0 otherwise, including when the start throws or the source
        /// could not be created.
        /// </summary>
        private int Sequence_RoverBrimetoHubSetup()
        {
            if (rtkSurvey == null)
            {
                return 1;
            }
            // IsBusy is raised before the source is created and is lowered on every failure path
            // here. On the successful start path it stays true when the method returns, and
            // EndRtkSurvey lowers it in its finally block.
            IsBusy = true;
            diagnostics.GNSSDiagnostics("****Sequence_RoverBrimetoHubSetup****");
            CorrectionParams.Diagnostics();
            // The cast assumes this factory call returns a hub settings source. When the source is null
            // nothing is subscribed and the method still returns 0 with IsBusy cleared.
            brimetoHubSettings = (ICorrectionDataSourceBrimetoHubSettings)rtkSurvey.CreateCorrectionDataSource(CorrectionDataSourceType.BrimetoHubSetting);
            try
            {
                if (brimetoHubSettings != null)
                {
                    // RTX fallback and the survey monitor are switched on and local settings are
                    // switched off for this source before it is passed to SurveySettings.
                    brimetoHubSettings.UseRTXFallBack = true;
                    brimetoHubSettings.UseSurveyMonitor = true;
                    brimetoHubSettings.UseLocalSettings = false;
                    // The supported link types are copied to an array once, so the
                    // ControllerInternet check below works on that snapshot.
                    LinkParameterType[] array = rtkSurvey.ListSupportedLinkParameterTypes().ToArray();
                    rtkSurvey.SurveyStateChanged += OnSurveyStateChanged;
                    // The counter is reset to zero before OnCorrectionDataReceived is attached, so
                    // no data event for this session can arrive while the old count is still in
                    // place.
                    receivedBytes = 0;
                    rtkSurvey.DataReceived += OnCorrectionDataReceived;
                    // The connection status of the hub source goes to the same handler that the
                    // NTRIP path names.
                    brimetoHubSettings.ConnectionStatusChanged += OnNtripConnectionStatusChanged;
                    if (array.Contains(LinkParameterType.ControllerInternet))
                    {
                        // The link parameter and the feature list built here are the two other
                        // inputs to SurveySettings.
                        ILinkParameter iLinkParameter = rtkSurvey.CreateLinkParameter(LinkParameterType.ControllerInternet);
                        List<IRtkFeature> list = new List<IRtkFeature>();
                        // The Mapping feature is added only when UseMappingFeature() asks for it and the receiver
                        // lists it for this source type. Otherwise the survey starts with an empty
                        // feature list.
                        bool useMapping = UseMappingFeature();
                        // The feature types are queried for this source's Type. A null result is
                        // treated like a list without Mapping.
                        IEnumerable<RtkFeatureType> enumerable = rtkSurvey.ListSupportedRtkFeatureTypes(brimetoHubSettings.Type);
                        if (useMapping)
                        {
                            if (enumerable != null && enumerable.Contains(RtkFeatureType.Mapping))
                            {
                                IRtkFeature iRtkFeature = rtkSurvey.CreateRtkFeature(RtkFeatureType.Mapping);
                                list.Add(iRtkFeature);
                            }
                        }
                        SurveySettings surveySettings = new SurveySettings(iLinkParameter, brimetoHubSettings, list);
                        // The banner shows the correction source's common name with the translated
                        // "connecting" text while the asynchronous start runs.
                        UpdateBanner(CorrectionParams.CommonName, LanguageManager.GetTrText("_NTRIP_ConnTo"), "", "", "");
                        diagnostics.GNSSDiagnostics("****Sequence_RoverNtripSetup start");
                        // The start is asynchronous and completes in StartSurveyCallBack. rtkStartTime marks the
                        // start so the stop log can report elapsed seconds.
                        rtkSurvey.BeginStartSurvey(surveySettings, StartSurveyCallBack);
                        diagnostics.PerformanceDiagnostics("0;NTRIP start");
                        rtkStartTime = DateTime.Now;
                        // performanceLogInit marks that rtkStartTime now holds this session's
                        // start time.
                        performanceLogInit = true;
                    }
                    else
                    {
                        diagnostics.GNSSDiagnostics("    Sequence_RoverBrimetoHubSetup: ControllerInternet not supported");
                        // The banner is removed and IsBusy is cleared before returning 2, because
                        // no start was begun.
                        KillBanner();
                        IsBusy = false;
                        return 2;
                    }
                }
                else
                {
                    diagnostics.GNSSDiagnostics("    Sequence_RoverBrimetoHubSetup: correction data source not created");
                    IsBusy = false;
                }
            }
            catch (Exception ex)
            {
                // The exception message goes into the banner's detail field with the "#AS_BAD"
                // style.
                UpdateBanner("", "", LanguageManager.GetTrText("_NTRIP_failed"), ex.Message, "#AS_BAD");
                diagnostics.GNSSDiagnostics(ex, "RTK Survey start failed:");
                // connectedcorr is cleared and waitEvent is set, so code waiting on the start is
                // released with the session marked as not connected.
                connectedcorr = false;
                IsBusy = false;
                waitEvent.Set();
                // The calling thread sleeps 3 s so the failure banner stays visible before
                // KillBanner removes it.
                Thread.Sleep(3000);
                KillBanner();
            }
            // The caller cannot tell a started survey from a missing source or a failed start,
            // because each of these returns 0.
            return 0;
        }

        /// <summary>
        /// Ends a connected or data-flowing survey, or cancels one that is still starting. Any
        /// other state is treated as already ended and returns true. Returns false only when rtkSurvey is
        /// null or the end call throws.
        /// </summary>
        private bool EndRtkSurvey()
        {
            if (rtkSurvey == null)
            {
                return false;
            }
            diagnostics.GNSSDiagnostics("RTK Survey end State=" + rtkSurvey.SurveyState.ToString());
            try
            {
                // Only Connected and DataIsAvailable count as a running survey, and only those
                // call EndSurvey.
                if (rtkSurvey.SurveyState == SurveyState.Connected || rtkSurvey.SurveyState == SurveyState.DataIsAvailable)
                {
                    rtkSurvey.EndSurvey();
                    // In Internal_RTK_AS mode the RTK initialization on the sensor is reset after
                    // the survey ends. An error there is logged and does not change the result.
                    if (CorrectionParams.mode == GpsCorrectionMode.Internal_RTK_AS)
                    {
                        try
                        {
                            Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.RtkInitialization.ISsiRtkInitialization>().Reset();
                        }
                        catch (Exception ex)
                        {
                            diagnostics.GNSSDiagnostics(ex, "");
                        }
                    }
                }
                else if (rtkSurvey.SurveyState == SurveyState.Starting)
                {
                    // A survey that is still starting is cancelled instead of ended.
                    rtkSurvey.CancelStartSurvey();
                }
                diagnostics.GNSSDiagnostics("RTK Survey end OK");
                // Elapsed seconds since rtkStartTime are rounded with "F0". For example, 42.6 s is
                // logged as "43;RTK stop".
                diagnostics.PerformanceDiagnostics($"{(DateTime.Now - rtkStartTime).TotalSeconds.ToString("F0")};RTK stop");
                return true;
            }
            catch (Exception ex2)
            {
                diagnostics.GNSSDiagnostics(ex2, "RTK Survey end failed");
                return false;
            }
            finally
            {
                // The finally block clears IsBusy and the banner on both the true and the false
                // result once rtkSurvey is non-null.
                IsBusy = false;
                KillBanner();
            }
        }

        /// <summary>
        /// Each tick runs its stages in a fixed order: the dialing banner, auto-start, RTX quick
        /// start, the IMU expiry prompt, bubble polling, and the RTCM transformation wait. A stage
        /// can return early and skip all later stages when a non-null Sensor is not connected.
        /// </summary>
        private void RequestStatus_Tick(object timerState)
        {
            if (showDialingBanner)
            {
                // The dot count grows by one on each tick while the dialing banner is shown.
                dialingDotCount++;
                string dots = "";
                // Cycles one to five dots: a count of 6 gives 1 dot and 10 gives 5. The default
                // case is reached only after the count wraps negative.
                switch ((dialingDotCount % 5))
                {
                    case 1:
                        dots = "●";
                        break;

                    case 2:
                        dots = "●●";
                        break;

                    case 3:
                        dots = "●●●";
                        break;

                    case 4:
                        dots = "●●●●";
                        break;

                    case 0:
                        dots = "●●●●●";
                        break;

                    default:
                        dots = string.Empty;
                        break;
                }
                // The banner shows the translated dialing text followed by the GSM number, with
                // the dots as its detail.
                UpdateBanner(LanguageManager.GetTrText("_SSI_mgs_dialing") + " " + CorrectionParams.GSM.Number, LanguageManager.GetTrText("$_gsm"), "", dots, "");
            }
            // A null Sensor does not stop the tick. Only a present sensor that is not connected
            // does.
            if (Sensor != null && Sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected) return;
            // Nothing past this point runs while a process or a tilted measurement is in progress.
            if (RunningProcess || tiltedMeasurementRunning) return;
            // One timestamp is taken for the quick-start timeout and the calibration-age check.
            DateTime localtime = DateTime.Now;
            if (!_gnssDriverModel.BaseMode)
            {
                if (Sensor != null && Sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected) return;
                if (doAutoStartCorrections && node.grec.validcoord)
                {
                    // Auto-start is one-shot. The flag is cleared before the mode switch, so a
                    // mode that is not listed, or an Internal_RTK_AS receiver without RTX support,
                    // also ends the auto-start without starting anything.
                    doAutoStartCorrections = false;
                    switch (CorrectionParams.mode)
                    {
                        case GpsCorrectionMode.Internal_RTK_TSIP:
                        case GpsCorrectionMode.External_RTCM3_VIA_TSIP:
                        case GpsCorrectionMode.External_RTCM31_VIA_TSIP:
                        case GpsCorrectionMode.MSM_FROM_RECEIVER:
                        case GpsCorrectionMode.SPARTN_VIA_IP_TSIP:
                            StartCorrections();
                            break;

                        case GpsCorrectionMode.Internal_RTK_AS:
                            if (!rtxSupported)
                            {
                                break;
                            }
                            // With RTX support but no subscription, quick start is stopped and a
                            // no-subscription banner is shown for 2 s. During that time the timer
                            // callback is blocked.
                            if (rtxSubscription)
                            {
                                StartCorrections();
                            }
                            else
                            {
                                rtxQuickstartRunning = false;
                                PresentBanner(LanguageManager.GetTrText("_RTX_Subcription"), LanguageManager.GetTrText("_RTX_noSubcription"), -1);
                                Thread.Sleep(2000);
                                KillBanner();
                            }
                            break;
                    }
                }
            }
            if (rtxQuickstartRunning && rtxQuickStart != null)
            {
                if (Sensor != null && Sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected)
                {
                    return;
                }
                try
                {
                    // Quick start is completed as soon as the position is judged goodPos. This
                    // shows a completion banner.
                    if (ReportPosAcceptability(false) == PosAcceptability.goodPos)
                    {
                        rtxQuickstartRunning = false;
                        PresentBanner(LanguageManager.GetTrText("_RTX_init"), LanguageManager.GetTrText("_RTX_completed"), -1);
                        rtxQuickStart.CompleteInitialization();
                    }
                    else if ((localtime - rtxQuickStartTime).TotalSeconds > 5 * 60.0)
                    {
                        rtxQuickstartRunning = false;
                        rtxQuickStart.CompleteInitialization();
                    }
                }
                catch (Exception ex2)
                {
                    diagnostics.GNSSDiagnostics(ex2, "");
                }
                finally
                {
                    // This finally block runs on every tick that enters the try. Each tick while
                    // quick start runs therefore waits 2 s and removes the banner, even when
                    // neither completion condition was met.
                    Thread.Sleep(2000);
                    KillBanner();
                }
            }
            if (supportsIMU)
            {
                if (Sensor != null && Sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected) return;
                if (showIMUExpiredMessage)
                {
                    // The flag is cleared before IsCalibrationExpired() is checked, so the expired-calibration
                    // prompt is offered at most once per request even when IsCalibrationExpired() declines.
                    showIMUExpiredMessage = false;
                    if (IsCalibrationExpired())
                    {
                        string message = LanguageManager.GetTrText("_modalName15");
                        List<string> list = new List<string>();
                        list.Add(LanguageManager.GetTrText("_adjust_now"));
                        list.Add(LanguageManager.GetTrText("_gl_Skip"));
                        string message2 = "Pole Bias " + LanguageManager.GetTrText("_adjustment_expired");
                        // The choice is tagged TiltCalibrationDue, so the answer can be matched to
                        // this prompt.
                        _intaface.ChoiceAlert(this, message, message2, list, ChoiceAlertID.TiltCalibrationDue, null);
                    }
                }
            }
            if (supportsBubble)
            {
                if (Sensor != null && Sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected) return;
                if (electronicBubble != null)
                {
                    try
                    {
                        // The bubble state is read in its own try block, so a failed read does not
                        // stop the calibration-age check below.
                        MotionSensorState state = electronicBubble.ElectronicBubbleState;
                        TiltFlag = getTiltFlag(state);
                    }
                    catch (Exception ex3)
                    {
                        diagnostics.GNSSDiagnostics(ex3, "RequestStatus_Tick CalibrationState failed");
                    }
                    try
                    {
                        // Calibration age is read at most once every 33 s. The timestamp is set
                        // before GetCalibrationHoursLeft() runs, so a failing read is also retried only after 33 s.
                        if (localtime > lastTiltCalibrationAgeRequest.AddSeconds(33.0))
                        {
                            diagnostics.GNSSDiagnostics("RequestStatus_Tick: GetCalibrationAge");
                            lastTiltCalibrationAgeRequest = DateTime.Now;
                            TiltCalibrationHoursLeft = GetCalibrationHoursLeft();
                            diagnostics.GNSSDiagnostics("RequestStatus_Tick: GetCalibrationAge remaining hours: " + TiltCalibrationHoursLeft);
                            // The tilt sensor check runs only on a tick that also refreshed the
                            // calibration age, and only when allowTiltCalibration is set.
                            if (allowTiltCalibration)
                            {
                                CheckTiltSensor();
                            }
                        }
                    }
                    catch (Exception ex4)
                    {
                        diagnostics.GNSSDiagnostics(ex4, "RequestStatus_Tick GetCalibrationAge failed");
                    }
                }
            }
            if (rtcmOnlineTransformationEnabled)
            {
                if (Sensor != null && Sensor.ConnectionState != Brimeto.Ssi.Connection.ConnectionState.Connected) return;
                if (connectedcorr)
                {
                    // While corrections are connected and the RTCM online transformation is
                    // missing or not yet initialised, the waiting message strip is posted again on
                    // each tick.
                    if (_intaface.RtcmOnlineTransformation == null || !_intaface.RtcmOnlineTransformation.Initialised)
                    {
                        SecureTopMessageStripEvent("Waiting for RTCM Online Transformation data", true, 1800, false);
                    }
                }
            }
        }

        private void RunTiltCalibration(GPS_DeviceParent.SensorConfigType calibrationType, int count)
        {
            // Does nothing unless the bubble is supported and both electronicBubble and calibration exist. An unlisted
            // calibration type shows only the "#C" prefix as its message. The choice callback
            // receives the same type and count.
            if (supportsBubble)
            {
                // A missing bubble or calibration object ends the method silently, with no log
                // entry and no prompt.
                if (electronicBubble == null || calibration == null)
                {
                    return;
                }
                diagnostics.GNSSDiagnostics("Run Tilt Calibration");
                string message = "";
                string message2;
                switch (calibrationType)
                {
                    case GPS_DeviceParent.SensorConfigType.eBubbleDoCalibration1:
                        message = LanguageManager.GetTrText("$_calib_warn2");
                        break;

                    case GPS_DeviceParent.SensorConfigType.eBubbleDoCalibration2:
                        message = LanguageManager.GetTrText("$_calib_warn3");
                        break;

                    case GPS_DeviceParent.SensorConfigType.eBubbleDoCalibration3:
                        message = LanguageManager.GetTrText("$_calib_warn4");
                        break;
                }
                // The general calibration warning becomes the alert's first argument and the
                // type-specific text its second.
                message2 = LanguageManager.GetTrText("$_calib_warn1");
                message = "#C" + message;
                List<string> list = new List<string>
                {
                    LanguageManager.GetTrText("$_calib_now"),
                    LanguageManager.GetTrText("_Cancel")
                };
                // The two choices are the translated "calibrate now" and cancel texts, in that
                // order.
                navigationManager.ShowChoiceAlert(message2, message, list, choice => OnTiltCalibrationChoice(choice, calibrationType, count), null);
                return;
            }
        }
    }
}
