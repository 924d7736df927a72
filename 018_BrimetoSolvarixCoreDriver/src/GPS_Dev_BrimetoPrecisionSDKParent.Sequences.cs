/*
 * Drives a GNSS receiver connection through its start, configure and stop sequences, and reacts to
 * the receiver's streaming-state and license-timer events. Sequence_StartGNSS looks up each
 * receiver interface into shared fields and subscribes to their events. Sequence_ConfigGNSS then
 * uses those fields, especially rtkSurvey, to set masks, antenna, RTX flags and auto-start of
 * corrections, starts position and tilt streaming, and starts a periodic status timer.
 * Sequence_StopGNSS ends the RTK survey and turns streaming off. OnStreamingStateChanged runs on
 * the main thread, keeps the connected and connecting flags, and may restart data logging in the
 * background from values saved before a disconnect.
 */
using System;
using Java.Net;
using Exception = System.Exception;
using Xamarin.Essentials;
using Brimeto.Ssi.Preferences;
using System.Threading.Tasks;
using Android.Content;

using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Android;
using Brimeto.Ssi.DriverManagement.Android;
using System.Threading;

using System.Linq;
using Android.OS;


using Brimeto.Ssi.Interfaces.Gnss.Rtk.Corrections;
using Brimeto.Solvarix.Storage.Core.Types;

using Brimeto.Ssi.Interfaces.Gnss.Rtk.SBAS;

using System.Net.NetworkInformation;


using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Rtk.Corrections.Types;

using Brimeto.Ssi.Interfaces.Gnss.DataLog;

using Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble;

using Brimeto.Ssi.Events.Gnss;

using Brimeto.Ssi.Interfaces.Calibration;

using Brimeto.Ssi.Interfaces.Power;
using Brimeto.Ssi.Portable.V2.Gnss.DataLog.BLevel;
using Brimeto.Ssi.Portable.V2.Gnss.Rtk.Surveys;

using Brimeto.Ssi.Events.Calibration;

using Brimeto.Ssi.Events.Gnss.Rtk.FrameLink;
using Brimeto.Ssi.Events.Storage;
using Brimeto.Solvarix.TypesAndEnums;
using static Android.Content.ClipData;
using static Xamarin.Essentials.Permissions;
using Brimeto.Ssi.Interfaces.Gnss.Rtk.Corrections.Types.Vector;

using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Ssi.Portable.V2.Calibration;

using Brimeto.Ssi.Interfaces.Gnss.InertialNavigation;
using Brimeto.Ssi.Portable.V2.Gnss.InertialNavigation.Ins;

using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Ssi.Interfaces.Gnss.Rtk.CorrectionLinks.BluetoothClassic;
using Brimeto.Ssi.Events.Gnss.Rtk.CorrectionLinks.BluetoothClassic;


namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        /// <summary>
        /// The datum name of a reference system; empty when there is none.
        /// </summary>
        private static string getDatum(IReferenceSystem referenceSystem)
        {
            return referenceSystem == null ? string.Empty : referenceSystem.Name;
        }

        /// <summary>
        /// Joins Id, GlobalEpsgId, ISOId, Name and Epoch with commas, in that order. Unlike
        /// getDatum it dereferences the argument directly, so callers must pass a non-null
        /// reference system.
        /// </summary>
        private static string ReferenceSystemToString(IReferenceSystem referenceSystem)
        {
            return $"{referenceSystem.Id},{referenceSystem.GlobalEpsgId},{referenceSystem.ISOId},{referenceSystem.Name},{referenceSystem.Epoch}";
        }

        /// <summary>
        /// Timer callback; the state argument is ignored. It only acts for SubscriptionBased or
        /// Product licenses, and only when expiry is less than five whole minutes away on either
        /// side. It then raises an alert at most once for each distinct minute count.
        /// </summary>
        private void LicenseTimerCallback(object state)
        {
            if (licensing == null)
            {
                return;
            }

            if (licensing.CatalystLicenseInfo == null)
            {
                return;
            }

            if (licensing.CatalystLicenseInfo.SubscriptionType != Brimeto.Solvarix.TypesAndEnums.SKU.SubscriptionBased && licensing.CatalystLicenseInfo.SubscriptionType != Brimeto.Solvarix.TypesAndEnums.SKU.Product)
            {
                return;
            }


            var expirationDate = licensing.CatalystLicenseInfo.UTCExpiredDateTime;
            // Positive before expiry and negative after it. The subtraction ignores DateTime.Kind,
            // so UTCExpiredDateTime has to hold a UTC value for the difference to be correct.
            var diffTime = expirationDate - DateTime.Now.ToUniversalTime();

            // Math.Abs followed by the int cast truncates toward zero. A license 3.7 minutes from
            // expiry gives 3, and one that expired 2.4 minutes ago gives 2. Anything from 5.0
            // minutes on either side returns below.
            int minuteRemaining = (int)Math.Abs(diffTime.TotalMinutes);

            if (minuteRemaining >= 5)
            {
                return;
            }

            // The sign is kept here because minuteRemaining has lost it. In the 2.4-minutes-ago
            // example, isExpired is true.
            bool isExpired = diffTime.TotalMinutes < 0;

            // Returns when the count matches the value stored by the last alert. Ticks that fall
            // within the same truncated minute therefore neither log nor alert again.
            if (uy == minuteRemaining)
            {
                return;
            }

            diagnostics?.GNSSDiagnostics($"Check License: at {minuteRemaining}min");

            uy = minuteRemaining; 

            // The alert runs on a pool thread so the timer thread is not held up. It captures the
            // locals isExpired and expirationDate, so it sees the values from this tick.
            Task.Run(() =>
            {
                UpdateLicenseExpiredAlert(isExpired, expirationDate);

            });
        }


        // Whether the receiver's streams are connected, and whether a connection is still being made.
        private bool connected;
        private bool connecting;

        /// <summary>
        /// All flag changes run inside BeginInvokeOnMainThread, so the connected and connecting
        /// updates below happen on the main thread. When e.Streaming is false, the handler only
        /// applies the reset check that follows.
        /// </summary>
        private void OnStreamingStateChanged(object sender, StreamingStateChangedEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // If both flags are set, both are cleared. After this, connected stays true only
                // when no connection attempt was flagged.
                if (this.connected && this.connecting)
                {
                    this.connected = false;
                    this.connecting = false;
                }
               
                if (e.Streaming)
                {
                    // Only logs when connected survived the reset above, which means streaming had
                    // already been reported.
                    if (this.connected)
                    {
                        diagnostics?.GNSSDiagnostics("OnStreamingStateChanged() Entered! e.Streaming: " + e.Streaming + " this.connected: " + this.connected.ToString() + " this.connecting: " + this.connecting.ToString());
                    }
                    
                    this.connected = true;
                    
                    // A Power accessory only marks the connection as connected. Nothing else is
                    // done for it.
                    if (e.Accessory.Type == Brimeto.Ssi.DataProvider.Accessory.Type.Power)
                    {


                    }
                    else if (e.Accessory.Type == Brimeto.Ssi.DataProvider.Accessory.Type.Gnss)
                    {
                        
                        // A Gnss accessory ends the connecting phase, and tracking capabilities
                        // are checked again against the receiver now streaming.
                        this.connecting = false;

                        CheckTrackingCapabilities();

                    }
                    else if (e.Accessory.Type == Brimeto.Ssi.DataProvider.Accessory.Type.Log)
                    {
                        // Tries to take over the logging session already running on the receiver
                        // by copying its log id, file, sampling settings, receiver identity,
                        // progress and file list. Any exception thrown by these reads marks the
                        // session as not resumable.
                        bool dataLogging_canResume = true;
                        try
                        {
                            _bluetoothsdkSurveyDetails.dataLoggingId = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurvey>().CurrentLogId;
                            _bluetoothsdkSurveyDetails.dataLoggingState.CurrentFilename = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurvey>().CurrentFile;

                            _bluetoothsdkSurveyDetails.dataLoggingState.DataSamplePeriod = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurvey>().SamplingInterval;
                            _bluetoothsdkSurveyDetails.dataLoggingState.DataSampleTimeOffset = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurvey>().SampleOffset;
                            
                            _bluetoothsdkSurveyDetails.Manufacturer = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurvey>().Manufacturer;
                            _bluetoothsdkSurveyDetails.Receiver = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurvey>().Receiver;


                            _currentSessionRecordingCompletionPercentage = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurvey>().CompletionPercent;
                            _forceBatchData = true;

                            foreach (var aFile in Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurvey>().FilesOnReceiver)
                            {
                                _bluetoothsdkSurveyDetails.dataLoggingState.Files.Add(aFile);
                            }

                            diagnostics?.GNSSDiagnostics("ConnectCompleted DataLogging Survey_Started: CurrentLogId: " + _bluetoothsdkSurveyDetails.dataLoggingId
                                                                                                              + " CurrentFilename: " + _bluetoothsdkSurveyDetails.dataLoggingState.CurrentFilename
                                                                                                              + " DataSamplePeriod: " + _bluetoothsdkSurveyDetails.dataLoggingState.DataSamplePeriod
                                                                                                              + " DataSampleTimeOffset: " + _bluetoothsdkSurveyDetails.dataLoggingState.DataSampleTimeOffset
                                                                                                              + " CompletionPercent: " + Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurvey>().CompletionPercent
                                                                                                              + " isStreamingState: " + Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurvey>().StreamingState
                                                                                                              + $" Manufacturer:{Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurvey>().Manufacturer} Receiver:{Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurvey>().Receiver} "

                                );
                            

                        }
                        catch (Exception exDataLog)
                        {
                            diagnostics?.GNSSDiagnostics("ConnectCompleted DataLogging Survey_Started: Failed " + exDataLog.Message);

                            dataLogging_canResume = false;
                        }
                        
                        // If the session could not be resumed, a device that had stopped logging
                        // gets its packages force-downloaded. The stopped flag is then cleared,
                        // which lets the auto-start check below pass.
                        if (dataLogging_canResume == false)
                        {
                            // We could not resume logging - and now want to go into Sequence_ConfigGNSS and start logging.  Reset the stop/start logging and force it if needed
                            if (dataLoggingedStoppedDevice)
                            {
                                dataLoggingforceDownloadPackages = true;
                            }
                            dataLoggingedStoppedDevice = false;


                        }
                        // Unlike the calls above, these two use diagnostics without a null check.
                        diagnostics.GNSSDiagnostics("ConnectCompleted DataLogging Started: " + getPacketForceLogDetails());
                        diagnostics.GNSSDiagnostics("ConnectCompleted DataLogging Started - LastDataLogFileNameActive: " + AppPreferences.LastDataLogFileNameActiveBeforeDisconnect + " LastDataLogStepBeforeDisconnect:" + AppPreferences.LastDataLogStepBeforeDisconnect + " split:" + AppPreferences.LastDataLogStepBeforeDisconnect + " constellation:" + AppPreferences.LastDataLogStepConstelationBeforeDisconnect);                       

                        // Logging is restarted only when all of these hold: the device has not
                        // stopped logging, no log file was active before the disconnect, license
                        // info is present, and the license is not CAT_AUTO_FREE.
                        if ((dataLoggingedStoppedDevice == false) && (string.IsNullOrEmpty(AppPreferences.LastDataLogFileNameActiveBeforeDisconnect) == true) && (licensing.CatalystLicenseInfo != null) && (licensing.CatalystLicenseInfo.SubscriptionType != Solvarix.TypesAndEnums.SKU.CAT_AUTO_FREE))
                        {
                            // Runs on a pool thread so the receiver configuration calls do not
                            // block the main thread.
                            Task.Run(() =>
                            {
                                // When getPacketForceLogDetails returns true nothing is restarted
                                // here. Otherwise a saved step of 0 selects the tilt channel
                                // setup, and any other step restores the saved template.
                                if (!getPacketForceLogDetails())
                                {
                                    if ((AppPreferences.LastDataLogStepBeforeDisconnect == 0))
                                    {
                                        ConfigureAllLogChannelsForTilt();
                                    }
                                    else
                                    {
                                        // Steps above 3 collapse to 7. A saved step of 5 becomes
                                        // template 7, while a saved step of 2 stays 2.
                                        if (AppPreferences.LastDataLogStepBeforeDisconnect > 3)
                                        {
                                            AppPreferences.LastDataLogStepBeforeDisconnect = 7;
                                        }
                                        _bleSurveyDetails.LPFSetTimestampState = true;
                                        // The timestamp state is pushed to the receiver, and the
                                        // template and constellation are set, before
                                        // SetDataLogRates is called.
                                        Sensor.GetInterface<ISsiDataLogSurvey>().TimestampState = _bleSurveyDetails.LPFSetTimestampState;
                                        _bleSurveyDetails.TemplateSelected = AppPreferences.LastDataLogStepBeforeDisconnect;
                                        _bleSurveyDetails.ConstellationSelected = AppPreferences.LastDataLogStepConstelationBeforeDisconnect;
                                        SetDataLogRates();
                                        // Clearing the saved step means a later reconnect with
                                        // nothing newly saved takes the tilt setup path instead.
                                        AppPreferences.LastDataLogStepBeforeDisconnect = 0;
                                    }
                                }
                            });
                        }
                        
                   }
                }

            });



        }
        
        /// <summary>
        /// Resets the session flags, then looks up each receiver interface in its own try block.
        /// This way one missing interface does not stop the others from being looked up. A failed
        /// lookup is only logged and leaves its field at whatever value it already held.
        /// </summary>
        protected virtual bool Sequence_StartGNSS()
        {
            badcomms = false;

            stopped = false;
            elevmaskchanged = false;
            overrideStartCorrections = true;
            IgnoreSVSwithSNR0 = true;

            UpdateBanner(LanguageManager.GetTrText("_S9_Init"), LanguageManager.GetTrText("_S9_QR"), 55);
            try
            {
                this.power = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Power.ISsiPower>();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
            }
            
            try
            {
                positioning = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.Positioning.ISsiPositioning>();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
            }
            
            try
            {
                satellites = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.Satellites.ISsiSatellites>();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
            }
            
            try
            {
                rtkSurvey = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.Rtk.ISsiRtkSurvey>();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
            }
            

            try
            {
                electronicBubble = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble.ISsiElectronicBubble>();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
            }
            

            try
            {
                calibration = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Calibration.ISsiCalibration>();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
            }
            

            try
            {
                tiltedMeasurement = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.Positioning.ISsiTiltedMeasurementBeta>();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
            }
            

            try
            {
                dataLogSurvey = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.DataLog.ISsiDataLogSurvey>();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
            }
            

            try
            {
                inertialNavigation = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.InertialNavigation.ISsiInertialNavigation>();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
            }
            

            try
            {
                rtxQuickStart = Sensor.GetInterface<Brimeto.Ssi.Interfaces.Gnss.RtxQuickStart.ISsiRtxQuickStartBeta>();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
            }

            // deviceInfo is passed on right after RequestDeviceInfo. HasXFill later reads the same
            // field.
            RequestDeviceInfo();
            UpdateExtraData(deviceInfo);

            UpdateBanner(LanguageManager.GetTrText("_S9_Init"), LanguageManager.GetTrText("_S9_QR"), 65);

            // Handlers are attached only to interfaces that were found, so a missing interface
            // simply produces no events of that kind.
            if (this.power != null)
            {
                this.power.CurrentPowerSourceChanged += PowerChanged;
            }

            if (this.positioning != null)
            {
                this.positioning.NewPositioningObservations += OnNewPositioningObservation;
            }

            if (this.satellites != null)
            {
                this.satellites.SatellitesUpdate += OnSatelliteUpdate;
            }

            if (this.electronicBubble != null)
            {
                this.electronicBubble.TiltValuesChanged += onStreamingTiltValuesChanged;
            }

            // Returns true even when every lookup failed; failures only appear in diagnostics.
            return true;
        }

        protected virtual bool Sequence_StopGNSS()
        {
            bool checkBaseMode = false;
            // Ends the RTK survey first. Position streaming is then set to 0 in Rover mode, and
            // tilt streaming is stopped only on receivers that support the bubble. Always returns
            // true.
            EndRtkSurvey();

            SetStreamingPositioning(0, workingmode.Rover);

            if (supportsBubble == true)
            {
                streamTiltValues(false);
            }
         
            return true;
        }

        /// <summary>
        /// Configures a rover to setup to its last known configuration
        /// </summary>
        /// <returns>bool original return value</returns>
        protected bool Sequence_ConfigGNSS()
        {
            diagnostics.GNSSDiagnostics($" Sequence_ConfigGNSS");

            // Tracking capabilities are checked before the satellite mask and antenna type are
            // applied.
            CheckTrackingCapabilities();
            diagnostics.GNSSDiagnostics($" Sequence_ConfigGNSS CheckTrackingCapabilities done");

            SetSatelliteMask(true, true, false);
            diagnostics.GNSSDiagnostics($" Sequence_ConfigGNSS SetSatelliteMask done");

            SetAntennaType();
            diagnostics.GNSSDiagnostics($" Sequence_ConfigGNSS SetAntennaType done");

            // This is the receiver's own report of RTX support. It is used as-is for both the
            // support and subscription flags; a receiver without the RTK survey interface reports none.
            Brimeto.Ssi.Interfaces.Gnss.Rtk.LinkParameterType[] supported = rtkSurvey?.ListSupportedLinkParameterTypes().ToArray();

            // supported is null when rtkSurvey was not found in Sequence_StartGNSS.
            if (supported != null)
            {
                // Both flags take the same value here, true only if the receiver lists Rtx.
                rtxSubscription = rtxSupported = supported.Contains(LinkParameterType.Rtx);
            }
            else
            {
                rtxSupported = false;
                rtxSubscription = false;
            }
            diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS rtxSupported " + rtxSupported);

            // For the listed receiver types this fallback sets only rtxSupported. rtxSubscription
            // keeps the false value from above. Type 167 with no Rtx listed, for example, ends
            // with rtxSupported true and rtxSubscription false.
            if (!rtxSupported)
            {
                switch (receiverType)
                {
                    case 100: // ProFlex 800 / Ultra Tall / 900 / Max
                    case 104: // g2 / Ultra Tall / X_Plus / X_CL / CL
                    case 108: // ProFlex 900 XPlus
                    case 118: // g2 XHard
                    case 167: // Gen7
                    case 173: // Gen7 VeryU
                    case 312: // Gen7 VXPlus

                        rtxSupported = true;

                        break;
                    default:
                        {
                            break;
                        }
                }
            }

            diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS CorrectionParams.mode " + CorrectionParams.mode);

            // In rover mode, each of the six listed correction modes turns auto-start on. Base
            // mode and any other correction mode leave doAutoStartCorrections unchanged rather
            // than setting it to false.
            if (_gnssDriverModel.BaseMode==false)
            {
                if (CorrectionParams.mode == GpsCorrectionMode.Internet)
                {
                    doAutoStartCorrections = true;
                }
                else if (CorrectionParams.mode == GpsCorrectionMode.SolvarixCloudRtkNtrip)
                {
                    doAutoStartCorrections = true;
                }
                else if (CorrectionParams.mode == GpsCorrectionMode.Bluetooth)
                {
                    doAutoStartCorrections = true;
                }
                else if (CorrectionParams.mode == GpsCorrectionMode.DLan)
                {
                    doAutoStartCorrections = true;
                }
                else if (CorrectionParams.mode == GpsCorrectionMode.Satellite)
                {
                    doAutoStartCorrections = true;
                }
                else if (CorrectionParams.mode == GpsCorrectionMode.MachineLM)
                {
                    doAutoStartCorrections = true;
                }
            }

            diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS StartStreamingPositioning start");

            SetStreamingPositioning(1, workingmode.Rover);
            diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS StartStreamingPositioning done");

            if (supportsBubble == true)
            {
                diagnostics.GNSSDiagnostics("Setup Tilt Sensor");
                streamTiltValues(true);
                // Records when tilt streaming started, together with the tilt setup.
                lastTiltCalibrationAgeRequest = DateTime.Now;
            }

            timerRequestsDelegate = new System.Threading.TimerCallback(RequestStatus_Tick);

            // RequestStatus_Tick first runs 5000 ms after this call and then every 3300 ms until
            // the timer is changed or disposed.
            additionalRequestsTimer = new System.Threading.Timer(timerRequestsDelegate, null, 5000, 3300);

            // Corrections start out reported as disconnected for the configured mode. Listeners
            // are told of this before any correction link comes up.
            connectedcorr = false;
            SendCorrChangeEvent(connectedcorr, 99.9f, 0, CorrectionParams.mode, "");

            diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS done");

            return true;
        }
        
        /// <summary>
        /// The first xFill subscription in the list decides the result. It is true only when the
        /// current UTC time lies within DateStart and DateEnd, both ends inclusive. Any later xFill
        /// entries are never checked. A null deviceInfo, null subscriptions or any exception gives
        /// false.
        /// </summary>
        private bool HasXFill()
        { 
            try
            {
                if (deviceInfo == null)
                {
                    return false;
                }

                if (deviceInfo.Subscriptions == null)
                {
                    return false;
                }

                foreach (var anItem in deviceInfo.Subscriptions)
                {
                    if (anItem.GNSSSubscription == TrmGNSSSubscriptionType.xFill)
                    {
                        // The current time is taken as UTC, so DateStart and DateEnd are compared
                        // as UTC values.
                        var currTime = DateTime.UtcNow;
                        if (currTime >= anItem.DateStart)
                        {
                            if (currTime <= anItem.DateEnd)
                            {
                                return true;
                            }
                        }

                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "HasXFill failed");
                return false;
            }

            return false;
        }
    }
}
