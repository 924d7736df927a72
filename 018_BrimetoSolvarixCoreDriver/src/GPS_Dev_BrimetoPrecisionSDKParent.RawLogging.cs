/*
 * Raw satellite data logging on the receiver runs through the dataLogSurvey interface, together
 * with tilt sensor streaming and tilt calibration. StartRaw first ends any earlier session by way
 * of RawCleanup, then works out the node index. It builds the log settings in PrepareStartLogging
 * and begins an asynchronous survey whose completion is handled by onLoggingStartSurveyCompleted.
 * The three EndRaw methods each begin an asynchronous end that completes in
 * onLoggingEndSurveyCompleted. Tilt events are moved to the main thread, where they become
 * horizontal offsets and bubble updates. CheckTiltSensor and DoTiltSencorCalibration read and act
 * on the shared TiltFlag and calibration fields.
 */
using System;
using System.Threading;
using Xamarin.Essentials;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Ssi.Interfaces.Gnss.Antenna;
using Brimeto.Ssi.Interfaces.Gnss.DataLog;
using Brimeto.Ssi.Interfaces.Calibration;
using Math = System.Math;
using Boolean = System.Boolean;
using CalibrationType = Brimeto.Ssi.Interfaces.Calibration.CalibrationType;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        /// <summary>
        /// Returns null when no survey interface is present; otherwise the interval parameter is
        /// always included, and every other parameter is added only when the receiver reports
        /// support for it with this session type.
        /// </summary>
        private LogSettings PrepareStartLogging(SurveyLogSessionType measMethod, double measInterval, string pointName, string pointCode, double antennaHeight)
        {

            ISsiDataLogSurvey liLoggingApp = dataLogSurvey;
            if (liLoggingApp == null) { diagnostics.GNSSDiagnostics("PrepareStartLogging: dataLogSurveyInterface == null"); return null; }





            // The interval parameter is created first because the LogSettings constructor takes
            // it.
            ILogIntervalParameter logintervalsetting = dataLogSurvey.CreateLogParameter<ILogIntervalParameter>(LogParameterType.LogInterval);

            LogSettings logsettings = new LogSettings(measMethod, logintervalsetting);


            logintervalsetting.Interval = measInterval;


            // The optional parameters below all follow one pattern: check support for this session
            // type, create the parameter, fill it in, then add it.
            if (dataLogSurvey.IsSupported(measMethod, LogParameterType.LogStartTime))
            {
                ILogStartTimeParameter logstarttimesetting = dataLogSurvey.CreateLogParameter<ILogStartTimeParameter>(LogParameterType.LogStartTime);
                logstarttimesetting.StartTime = DateTime.Now;
                logsettings.Add(logstarttimesetting);
            }

            if (dataLogSurvey.IsSupported(measMethod, LogParameterType.LogDuration))
            {
                ILogDurationParameter logdurationsetting = dataLogSurvey.CreateLogParameter<ILogDurationParameter>(LogParameterType.LogDuration);
                // This evaluates to 5,184,000, in whatever unit the Duration property uses.
                logdurationsetting.Duration = 1440 * 3600;
                logsettings.Add(logdurationsetting);
            }

            if (dataLogSurvey.IsSupported(measMethod, LogParameterType.LogPointName))
            {
                ILogPointNameParameter logpointnamesetting = dataLogSurvey.CreateLogParameter<ILogPointNameParameter>(LogParameterType.LogPointName);
                logpointnamesetting.Name = pointName;
                logsettings.Add(logpointnamesetting);
            }

            if (dataLogSurvey.IsSupported(measMethod, LogParameterType.LogPointCode))
            {
                ILogPointCodeParameter logpointcodesetting = dataLogSurvey.CreateLogParameter<ILogPointCodeParameter>(LogParameterType.LogPointCode);
                logpointcodesetting.Code = pointCode;
                logsettings.Add(logpointcodesetting);
            }

            if (dataLogSurvey.IsSupported(measMethod, LogParameterType.LogAntennaHeight))
            {
                ILogAntennaHeightParameter logantennaheightsetting = dataLogSurvey.CreateLogParameter<ILogAntennaHeightParameter>(LogParameterType.LogAntennaHeight);
                // The height is passed as measured vertically, using the model's total rover
                // antenna height supplied by the caller.
                logantennaheightsetting.HeightConfiguration = new AntennaHeightConfiguration
                    (
                        antennaHeight,
                        MeasurementMethod.Vertical
                    );
                logsettings.Add(logantennaheightsetting);
            }

            // The fast static times apply only to static and dynamic survey sessions, and even
            // then only when the receiver supports them.
            if (measMethod == SurveyLogSessionType.StaticSurvey || measMethod == SurveyLogSessionType.DynamicSurvey)
            {
                if (dataLogSurvey.IsSupported(measMethod, LogParameterType.LogFastStaticTime))
                {
                    ILogFastStaticTimeParameter logfaststatictimesetting = dataLogSurvey.CreateLogParameter<ILogFastStaticTimeParameter>(LogParameterType.LogFastStaticTime);
                    // The three properties receive 1200, 900 and 480.
                    logfaststatictimesetting.Time6SV = 1200;
                    logfaststatictimesetting.Time5SV = 900;
                    logfaststatictimesetting.Time4SV = 480;
                    logsettings.Add(logfaststatictimesetting);
                }
            }

            return logsettings;
        }

        public override void StartRaw(int nodeindex)
        {
            ISsiDataLogSurvey liLoggingApp = dataLogSurvey;
            if (liLoggingApp == null) { return; }

            // Cleanup runs with the previous index before it is overwritten, so RawCleanup sees
            // the old session's value rather than the new one.
            RawCleanup(rawnodeindex);

            rawnodeindex = nodeindex;
            // An index of -1 means that only the cleanup happens and no new logging is started.
            if (rawnodeindex == -1)
            {
                return;
            }
            else
            {
                if (rawnodeindex == -999)
                {//Intreba parintele
                        // For -999 the next index after the store's last one is used; for example,
                        // a last index of 41 gives 42, which then becomes the point name "42".
                        rawnodeindex = _intaface.Store.GetLastIndex() + 1;
                }
                // The session is always a dynamic survey at interval 1.0, with the index text as
                // the point name and the literal "code" as the point code.
                Start(SurveyLogSessionType.DynamicSurvey, 1.0, rawnodeindex.ToString(), "code", _gnssDriverModel.TotalRoverAntennaHeight);
            }
        }


        private void Start(SurveyLogSessionType measMethod, double measInterval, string pointName, string pointCode, double antennaHeight)
        {
            try
            {
                LogSettings settings = PrepareStartLogging(measMethod, measInterval, pointName, pointCode, antennaHeight);

                // PrepareStartLogging returns null when the survey interface is absent, and in
                // that case nothing is started.
                if (settings == null || this.dataLogSurvey == null)
                {
                    return;
                }

                // The start is asynchronous, and its result arrives in
                // onLoggingStartSurveyCompleted; exceptions thrown synchronously here are logged
                // by the catch below.
                this.dataLogSurvey.BeginStartSurvey(settings, this.onLoggingStartSurveyCompleted);

            }
            catch (Exception e)
            {
                diagnostics.GNSSDiagnostics(e, "Start logging failed");
            }
        }

        private void onLoggingStartSurveyCompleted(IAsyncResult ar)
        {
            try
            {
                // EndStartSurvey completes the asynchronous start, and any failure it reports is
                // only logged, not passed back to StartRaw.
                this.dataLogSurvey.EndStartSurvey(ar);
                diagnostics.GNSSDiagnostics("onLoggingStartSurveyCompleted start done");

            }
            catch (Exception e)
            {
                diagnostics.GNSSDiagnostics(e, "onLoggingStartSurveyCompleted start failed");
            }
        }

        /// <summary>
        /// All three end methods send the same end request, and any exception thrown while starting
        /// it is swallowed.
        /// </summary>
        public override void EndRawNormal()
        {
            if (dataLogSurvey != null)
            {
                try
                {
                    dataLogSurvey.BeginEndSurvey(new AsyncCallback(onLoggingEndSurveyCompleted));
                }
                catch { }
            }
        }
        /// <summary>
        /// The node index argument is not read here; this ends the session exactly as EndRawNormal
        /// does.
        /// </summary>
        public override void EndRawAveraged(int nodeindex)
        {
            if (dataLogSurvey != null)
            {
                try
                {
                    dataLogSurvey.BeginEndSurvey(new AsyncCallback(onLoggingEndSurveyCompleted));
                }
                catch { }
            }
        }
        /// <summary>
        /// The caller text is not read here; it is passed only by RawCleanup.
        /// </summary>
        public override void EndRawUnwanted(String caller)
        {
            if (dataLogSurvey != null)
            {
                try
                {
                    dataLogSurvey.BeginEndSurvey(new AsyncCallback(onLoggingEndSurveyCompleted));
                }
                catch { }
            }
        }

        private void onLoggingEndSurveyCompleted(IAsyncResult ar)
        {
            try
            {
                // EndEndSurvey completes the asynchronous end, and its failures are logged only.
                this.dataLogSurvey.EndEndSurvey(ar);
                diagnostics.GNSSDiagnostics("onLoggingEndSurveyCompleted start done");
            }
            catch (Exception e)
            {
                diagnostics.GNSSDiagnostics(e, "onLoggingEndSurveyCompleted start failed");

            }
        }

        public override void RawCleanup(int currentnodeindex)
        {
            ISsiDataLogSurvey liLoggingApp = dataLogSurvey;


            // The index is logged before the null check, so every call appears in the diagnostics.
            diagnostics.GNSSDiagnostics("RawCleanup: " + currentnodeindex);
            if (liLoggingApp == null) { return; }

            // For -999 the session is ended and the method returns; any other negative index also
            // ends it, while an index of zero or more leaves the session running.
            if (currentnodeindex == -999)
            {
                EndRawUnwanted("EndRawPremature -999");
                return;
            }
            if (currentnodeindex < 0)
            {
                EndRawUnwanted("EndRawPremature " + currentnodeindex + " bad node index");
            }

        }

        /// <summary>
        /// Returns false only when there is no electronic bubble; it returns true even if the start
        /// or stop call threw, and IsBusy is cleared in every case.
        /// </summary>
        private Boolean streamTiltValues(Boolean startOrStop)
        {
            if (electronicBubble == null) { return false; }

            try
            {
                if (startOrStop)
                {
                    diagnostics.GNSSDiagnostics("Start streaming tilt");
                    electronicBubble.StartStreamingTiltValues();
                    diagnostics.GNSSDiagnostics("Start streaming tilt OK");
                }
                else
                {
                    diagnostics.GNSSDiagnostics("Stop streaming tilt");
                    electronicBubble.StopStreamingTiltValues();
                    diagnostics.GNSSDiagnostics("Stop streaming tilt OK");
                }
            }
            catch (Exception exc)
            {
                if (startOrStop)
                {
                    diagnostics.GNSSDiagnostics(exc, "Start streaming tilt failed");
                }
                else
                {
                    diagnostics.GNSSDiagnostics(exc, "Stop streaming tilt failed");
                }
            }
            finally
            {
                IsBusy = false;
            }

            return true;
        }

        private void onStreamingTiltValuesChanged(object sender, Ssi.Interfaces.Gnss.ElectronicBubble.TiltValuesChangedEventArgs args)
        {
            // The handler queues the update on the main thread, so the properties and the bubble
            // display change there rather than on the thread that raised the event.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                updateTiltValues(sender, args);
            });
        }

        private void updateTiltValues(object sender, Ssi.Interfaces.Gnss.ElectronicBubble.TiltValuesChangedEventArgs args)
        {

            // Each horizontal offset is the sine of a tilt angle in radians times the antenna
            // height, with X taken from the Y angle and Y from the X angle; for example, a height
            // of 2 and an angle of 0.05 give about 0.1.
            TiltX = Math.Sin(args.TiltValues.Y) * _gnssDriverModel.TotalRoverAntennaHeight;
            TiltY = Math.Sin(args.TiltValues.X) * _gnssDriverModel.TotalRoverAntennaHeight;
            // Tilt is the length of the offset vector, so offsets of 0.3 and 0.4 give 0.5.
            Tilt = Math.Sqrt((TiltX * TiltX) + (TiltY * TiltY));

            // In Angle mode, Roll and Pitch are updated only while not averaging, so they keep
            // their last values during averaging; in every other mode they are overwritten.
            if (collectionMode == CollectionMode.Angle)
            {
                if (!averaging)
                {
                    Roll = SolvarixUnits.RadiansToDegrees(args.TiltValues.X);
                    Pitch = SolvarixUnits.RadiansToDegrees(args.TiltValues.Y);
                    Yaw = 0;
                }
            }
            else
            {
                Roll = -999.999;
                Pitch = -999.999;
            }
            TiltDir = 0;

            // The offsets are zeroed unless TiltFlag is 3 or 5, but Tilt was computed beforehand
            // and keeps its magnitude.
            if (TiltFlag != 3 && TiltFlag != 5)
            {
                TiltY = 0;
                TiltX = 0;
            }

            // Exceptions from the bubble update are logged, so none escape from the event path.
            try
            {
                UpdateBubbles(TiltY, TiltX, TiltFlag, TiltCalibrationHoursLeft);
            }
            catch (Exception Exc)
            {
                diagnostics.GNSSDiagnostics(Exc);
            }
        }
        private void CheckTiltSensor()
        {
            diagnostics.GNSSDiagnostics("CheckTiltSensor: " + TiltFlag);
            // Nothing is checked unless Running is set, and each pair of TiltFlag values selects
            // one message group.
            if (Running)
            {
                String result = "";
                if (TiltFlag == 8 || TiltFlag == 9)
                {
                    result = LanguageManager.GetTrText("_colmodelistPicker4") + " " + LanguageManager.GetTrText("$_calib_expired") + System.Environment.NewLine + " ";
                }
                else
                if (TiltFlag == 1 || TiltFlag == 2)
                {
                    result = LanguageManager.GetTrText("_colmodelistPicker4") + " " + LanguageManager.GetTrText("$_calib_missing") + System.Environment.NewLine + " ";

                }
                else
                if (TiltFlag == 3 || TiltFlag == 5)
                {
                    // Hours are truncated and days are found by integer division, so 70.9 hours
                    // gives 70 hours and 2 days, which shows the days message when the valid
                    // interval exceeds 48.
                    int expiringInHours = (int)TiltCalibrationHoursLeft;
                    int expiringInDays = expiringInHours / 24;
                    if (expiringInDays < 3 && _gnssDriverModel.gpscoll_tiltcalib_valid_interval > 48)
                    {
                        result = string.Format(LanguageManager.GetTrText("$_calib_expireDays"), expiringInDays) + System.Environment.NewLine + System.Environment.NewLine + " ";
                    }
                    else
                    {
                        // Otherwise, the hours message appears only at 4 hours or fewer; for
                        // example, 3.5 hours left with an interval of 24 gives 3.
                        if (expiringInHours <= 4)
                        {
                            result = string.Format(LanguageManager.GetTrText("$_calib_expireHours"), expiringInHours) + System.Environment.NewLine + System.Environment.NewLine + " ";
                        }
                    }
                }
                // The composed text is only written to the diagnostics here.
                if (result != "")
                {
                    lastTiltCalibrationAgeRequest.AddMinutes(5);
                    diagnostics.GNSSDiagnostics("CheckTiltSensor result: " + result);
                }
            }
        }

        private void DoTiltSencorCalibration(int nodeindex)
        {
            diagnostics.GNSSDiagnostics("  **DoTiltSencorCalibration");
            try
            {
                if (calibration == null)
                {
                    return;
                }
                // The current step is cleared before the search, so a step found on an earlier
                // call is not reused.
                calibrationContainer = calibration.GetCalibration<TiltSensorCalibration>(CalibrationType.TiltSensorCalibration);
                {
                    currentCalibrationStep = null;
                }
                if (calibrationContainer != null && calibration.HasCalibration(CalibrationType.TiltSensorCalibration))
                {
                    // The first step of type Calibrate is taken, and only when the container
                    // exists and a tilt sensor calibration is reported.
                    foreach (ICalibrationStep s in calibrationContainer.Steps)
                    {
                        if (s.Type == CalibrationStepType.Calibrate)
                        {
                            currentCalibrationStep = s;
                            break;
                        }
                    }
                }

                if (currentCalibrationStep != null && calibrationContainer != null)
                {
                    this.IsCalibrating = true;
                    diagnostics.GNSSDiagnostics("  **DoTiltSencorCalibration 1 Calibrate");
                    // The step's state changes go to CalibrationStep_StateChanged, and the node
                    // index is stored for use by the callbacks.
                    currentCalibrationStep.StateChanged += new EventHandler<Ssi.Interfaces.Calibration.CalibrationStateChangedEventArgs>(this.CalibrationStep_StateChanged);
                    this.calibrationNodeIndex = nodeindex;
                    this.calibrationContainer.BeginRunCalibration(new AsyncCallback(this.CalibrationRunCallback));
                    statusTimerCallback = new TimerCallback(CalibrationConfirm_Tick);
                    // The timer fires once after 1000 ms, because an infinite period stops it from
                    // repeating.
                    statusTimer = new System.Threading.Timer(statusTimerCallback, null, 1000, System.Threading.Timeout.Infinite);
                    diagnostics.GNSSDiagnostics("  **DoTiltSencorCalibration 1 Calibrate Done");
                }
                else
                {
                    // When no Calibrate step is found, a failure progress message with code 254 is
                    // sent instead.
                    SendGPSprogress(LanguageManager.GetTrText("$_calib_failed"), 254);
                }
            }
            catch (Exception Exc)
            {
                // Exceptions are logged, and the closing diagnostic line below is written whatever
                // the outcome.
                diagnostics.GNSSDiagnostics(Exc);
            }
            diagnostics.GNSSDiagnostics("  **DoTiltSencorCalibration Done");
        }
    }
}
