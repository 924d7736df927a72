/*
 * Starts, stops and reconfigures the receiver's correction-data stream for each correction mode
 * (NTRIP, cellular NTRIP, internal and external radio, GSM, RTX, RACAL). It also seeds RTX
 * quick-start from a known point and routes the RTK configuration screen by mode. StartCorrections
 * stops any active survey through StopCorrections before it dispatches to the per-mode setup
 * sequence. StopCorrections clears the shared correction state (connectedcorr, the reference
 * source fields, the quick-start flags, forcedDisconnect) that the next start depends on.
 * ChangedRealTimeConfig chains stop, config reload and start, in that order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Gnss.RtxQuickStart;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        /// <summary>
        /// Rebuilds referenceSourceSystem from a "TYPE:number" code and a "name;value" info string,
        /// leaving it null when the code is empty or has no colon. Example: "EPSG:1234" with
        /// "Name;2.5" gives epsgCode 1234, otherCode 0, isoCode 0, name "Name" and value 2.5.
        /// "ABC:7" instead puts 7 in otherCode.
        /// </summary>
        private void SetReferenceSourceSystem(string systemCode, string systemInfo)
        {
            int epsgCode = 0, isoCode = 0;
            string systemName;
            string[] infoParts;
            string systemType;
            // Cleared first so every early return leaves no stale system from an earlier
            // connection.
            this.referenceSourceSystem = null;
            if (string.IsNullOrEmpty(systemCode))
                return;
            // Split into system and number parts
            string[] codeParts = systemCode.Split(':');
            if (codeParts.Length <= 1)
                return;
            int otherCode = 0;
            systemType = codeParts[0];
            switch (systemType)
            {
                case "ISO":
                    // TryParse leaves the out value at 0 when the number part does not parse, so a
                    // malformed code still builds a system, just with a zero code.
                    int.TryParse(codeParts[1], out isoCode);
                    break;

                case "EPSG":
                    int.TryParse(codeParts[1], out epsgCode);
                    break;

                default:
                    int.TryParse(codeParts[1], out otherCode);
                    break;
            }
            double numericValue = 0.0;
            systemName = string.Empty;
            infoParts = systemInfo.Split(';');
            if (infoParts.Length > 1)
            {
                systemName = infoParts[0];
                numericValue = Convert.ToDouble(infoParts[1], CultureInfo.InvariantCulture);
            }
            this.referenceSourceSystem = new ReferenceSystem(otherCode, systemName, numericValue, epsgCode, isoCode);
        }

        /// <summary>
        /// Returns early when the driver is not running, and when Radio mode is chosen but neither
        /// internal nor external radio is supported.
        /// </summary>
        public override void StartCorrections()
        {
            if (!Running)
                return;

            if (to)
            {
                LicenseInfo licenseInfo = licensing.CatalystLicenseInfo;
                if (licenseInfo != null && licenseInfo.SubscriptionType == SKU.SmartPhoneConsumerNTRIP)
                {
                    _intaface?.SendNotification("Correction data services are not supported with " + licenseInfo.LicenseName, ToastType.DEBUG);
                }
            }

            if (CorrectionParams.mode == GpsCorrectionMode.Radio)
            {
                if (!supportsRADIO && !supportsRADIOExternal)
                {
                    if (_intaface == null)
                        return;
                    _intaface.SendNotification("Radio correction data service not supported with " + _intaface.GNSSModelName(GPS_model()) + " receiver", ToastType.DEBUG);
                    return;
                }
            }
            diagnostics?.GNSSDiagnostics("StartCorrections Mode: " + CorrectionParams.mode + " RTKage: " + RTKage);
            // When corrections are already current (age below the same 99.9 this method later
            // reports as the reset age), a pending override request is consumed here. With
            // automatic bearer settings the method then stops without restarting anything.
            if (RTKage < 99.9f)
            {
                if (overrideStartCorrections)
                {
                    overrideStartCorrections = false;
                    if (BEARER_params.Auto) return;
                }
            }
            // A survey that is not stopped is ended first, so the new mode starts from the state
            // StopCorrections clears.
            if (rtkSurvey != null && rtkSurvey.SurveyState != SurveyState.Stopped)
            {
                StopCorrections();
            }
            // Cleared again because the earlier branch only clears it when the age test passes.
            overrideStartCorrections = false;
            _intaface.CoordinateSystem.IsTimeDependentTransformation = false;
            // These handlers are removed again in StopCorrections with delegates to the same
            // methods. The transformation object is created on first use only.
            if (rtcmOnlineTransformationEnabled && rtkSurvey != null)
            {
                if (_intaface?.RtcmOnlineTransformation == null)
                {
                    _intaface.RtcmOnlineTransformation = new Brimeto.Solvarix.CoordinateSystem.RTCMOnlineTransformation(CorrectionParams.NTRIP.UseRTCMOnlineTransformation, "");
                }
                rtkSurvey.DatumRTCMParametersUpdate += new EventHandler<DatumRtcmParametersEventArgs>(this.OnDatumRtcmParametersReceived);
                rtkSurvey.DatumRTCMGridResidualsUpdate += new EventHandler<DatumRtcmGridResidualsEventArgs>(this.OnDatumRtcmGridResiduals);
            }
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            dictionary.Add("GPS_Model", GPS_model().ToString());
            this.diagnostics.CommonEvent(string.Format("Start_Correction_{0}", CorrectionParams.mode), dictionary);
            switch (CorrectionParams.mode)
            {
                case GpsCorrectionMode.NTRIP:
                    {
                        // NTRIP and CELL_NTRIP run the same setup, but only NTRIP rebuilds
                        // referenceSourceSystem from the stored UID1 and UID2 strings.
                        base.PresentBanner(LanguageManager.GetTrText("_NTRIP_ConnTo"), CorrectionParams.CommonName, -1);
                        this.Sequence_RoverNtripSetup(false);
                        this.SetReferenceSourceSystem(CorrectionParams.NTRIP.UID1, CorrectionParams.NTRIP.UID2);
                        break;
                    }
                case GpsCorrectionMode.RADIO_INT:
                    {
                        base.PresentBanner(LanguageManager.GetTrText("_NTRIP_ConnTo"), CorrectionParams.CommonName, -1);
                        this.Sequence_RoverRadioSetup(false);
                        break;
                    }
                case GpsCorrectionMode.GSM:
                    {
                        base.PresentBanner(LanguageManager.GetTrText("_NTRIP_ConnTo"), CorrectionParams.CommonName, -1);
                        this.Sequence_RoverGSMSetup();
                        break;
                    }
                case GpsCorrectionMode.Radio:
                    // External radio setup runs on the thread pool without a banner, so this
                    // method returns before setup finishes.
                    Task.Run(() => this.Sequence_RoverRadioSetup(false));
                    break;
                case GpsCorrectionMode.RTX:
                    {
                        base.PresentBanner(LanguageManager.GetTrText("_NTRIP_ConnTo"), CorrectionParams.CommonName, -1);
                        Task.Run(new Action(this.Sequence_RoverRTXSetup));
                        // RTX returns here, unlike every other mode, so forcedDisconnect is not
                        // cleared and no change event is sent from this path.
                        return;
                    }
                case GpsCorrectionMode.CELL_NTRIP:
                    {
                        base.PresentBanner(LanguageManager.GetTrText("_NTRIP_ConnTo"), CorrectionParams.CommonName, -1);
                        this.Sequence_RoverNtripSetup(false);
                        break;
                    }
                case GpsCorrectionMode.RACAL:
                    base.PresentBanner(LanguageManager.GetTrText("_NTRIP_ConnTo"), CorrectionParams.CommonName, -1);
                    // RACAL reuses the RTX setup but runs it synchronously and falls through to
                    // the common tail.
                    this.Sequence_RoverRTXSetup();
                    break;
            }

            forcedDisconnect = false;
            // Reports the current connection flag with age 99.9 and zero bytes so listeners reset
            // their display for the mode.
            SendCorrChangeEvent(this.connectedcorr, 99.9f, 0u, CorrectionParams.mode, "");
        }

        /// <summary>
        /// Does nothing in base mode or when the driver is not running.
        /// </summary>
        public override void StopCorrections()
        {
            if (_gnssDriverModel.BaseMode)
            {
                return;
            }

            if (!Running)
            {
                return;
            }

            diagnostics.GNSSDiagnostics("StopCorrections");
            // A quick-start still in progress is completed before the flags below are cleared.
            if (this.rtxQuickstartRunning)
            {
                if (this.rtxQuickStart != null)
                {
                    this.rtxQuickStart.CompleteInitialization();
                }
            }
            if (this.rtcmOnlineTransformationEnabled)
            {
                if (this.rtkSurvey != null)
                {
                    this.rtkSurvey.DatumRTCMParametersUpdate -= new EventHandler<DatumRtcmParametersEventArgs>(this.OnDatumRtcmParametersReceived);
                    this.rtkSurvey.DatumRTCMGridResidualsUpdate -= new EventHandler<DatumRtcmGridResidualsEventArgs>(this.OnDatumRtcmGridResiduals);
                }
            }
            // Stays true for modes that do not end the survey here, so forcedDisconnect is then
            // always set.
            bool flag = true;
            connectedcorr = false;
            this.rtxQuickstartRunning = false;
            this.tr = false;
            this.correctionsRestartRequested = false;
            this.referenceSource = null;
            this.referenceSourceSystem = null;
            if (_intaface.CoordinateSystem != null)
            {
                _intaface.CoordinateSystem.IsTimeDependentTransformation = false;
                _intaface.CoordinateSystem.ResetStoredNtripTransformer();
            }
            // Only GSM, NTRIP and RADIO_INT, or a forced RTK stop, end the survey. Other modes
            // leave it to their own handling.
            if (forcedStopRTK || CorrectionParams.mode == GpsCorrectionMode.GSM || CorrectionParams.mode == GpsCorrectionMode.NTRIP || CorrectionParams.mode == GpsCorrectionMode.RADIO_INT)
            {
                flag = this.EndRtkSurvey();
            }
            if (CorrectionParams.mode == GpsCorrectionMode.RTX)
            {
                if (this.rtxQuickStart != null)
                {
                    // Unsubscribing without clearing rtxQuickStart keeps the object, while
                    // NotPossible marks that no initialization is under way.
                    this.rtxQuickStart.RtxInitializationStateChanged -= new EventHandler<RtxInitializationStateChangedEventArgs>(this.OnRtxInitializationStateChanged);
                    this.rtxInitState = RtxInitializationState.NotPossible;
                }
            }
            if (flag)
            {
                forcedDisconnect = true;
            }
            // The received-byte counter restarts from zero for the next session, and the event
            // reports the connection as down.
            receivedBytes = 0;
            connectedcorr = false;
            SendCorrChangeEvent(this.connectedcorr, 99.9f, 0u, CorrectionParams.mode, "");
        }

        /// <summary>
        /// Returns false when the driver is not running, RTX is unsupported or no quick-start
        /// object exists, and also when the seeding call throws. The three banner cases return
        /// true.
        /// </summary>
        public override bool RTXInitKnownPoint(earthcoord wgs84)
        {
            double altitude;
            bool wasRecent;
            bool result = true;
            if (!Running) return false;
            if (!supportsRTX) return false;
            if (rtxQuickStart == null) return false;
            // The current state is read fresh from rtxQuickStart on every call. Only states outside the three
            // named ones start a new reference position.
            rtxInitState = rtxQuickStart.CurrentState;

            try
            {
                switch (rtxInitState)
                {
                    case RtxInitializationState.NotPossible:
                        PresentBanner("RTX", LanguageManager.GetTrText("_RTX_init_notpossible"), -1);
                        break;

                    case RtxInitializationState.WaitingForPosition:
                        rtxQuickStart.CompleteInitialization();
                        break;

                    case RtxInitializationState.Running:
                        PresentBanner("RTX", LanguageManager.GetTrText("_RTX_init_already"), -1);
                        break;

                    default:
                        diagnostics.GNSSDiagnostics("Initialize Rtx position: " + wgs84.ToString());
                        // The point's altitude is raised by the total rover antenna height before
                        // it is passed as the reference position.
                        altitude = wgs84.alt + _gnssDriverModel.TotalRoverAntennaHeight;
                        diagnostics.GNSSDiagnostics("Initialize Rtx position started 1");
                        rtxQuickStart.InitRtxReferencePosition(new Brimeto.Ssi.Interfaces.Gnss.Coordinates(wgs84.lon, wgs84.lat, altitude));
                        diagnostics.GNSSDiagnostics("Initialize Rtx position started 2");
                        // pointisrecent is forced true only around the acceptability check and
                        // then restored, so the check treats the position as fresh without
                        // changing the stored flag.
                        wasRecent = this.pointisrecent;
                        this.pointisrecent = true;
                        if (ReportPosAcceptability(false) != PosAcceptability.goodPos)
                        {
                            SecureTopMessageStripEvent(LanguageManager.GetTrText("_RTX_wait"), true, 5000, true);
                        }
                        this.pointisrecent = wasRecent;
                        this.rtxQuickstartRunning = true;
                        // Recorded together with the running flag so StopCorrections can finish
                        // the quick-start later.
                        this.rtxQuickStartTime = DateTime.Now;
                        break;
                }
            }
            catch (Exception ex)
            {
                this.diagnostics.GNSSDiagnostics(ex, "Initialize Rtx position failed");
                result = false;
            }
            finally
            {
                // Runs after every branch, including the exception path, blocking the calling
                // thread for 2.5 seconds so a banner stays visible before it is removed.
                System.Threading.Thread.Sleep(2500);
                KillBanner();
            }
            return result;
        }

        /// <summary>
        /// A negative index is ignored. Otherwise corrections are stopped before the new index is
        /// saved and the config is reloaded, then restarted with it.
        /// </summary>
        public override void ChangedRealTimeConfig(int configindex, string configname, GpsCorrectionMode oldmode)
        {
            if (configindex < 0)
            {
                return;
            }
            this.StopCorrections();
            this._gnssDriverModel.gps_lastconfig = configindex;
            Droid.GNSSGpsConfig.saveSolvarix7gpsDGPSlast(_gnssDriverModel, _intaface, RTconfigprefix);
            CorrectionParams = LoadRealTimeConfig(_gnssDriverModel.gps_lastconfig);
            // CorrParamsChanged is only set, never cleared here, and the old copy is updated so
            // the next comparison is against this config.
            if (!CorrectionParams.IsEqual(this.CorrParams_Old))
            {
                this.CorrParamsChanged = true;
                this.CorrParams_Old.CopyFrom(this.CorrectionParams);
            }
            // The driver flag and the shared transformation object are both updated, so
            // StartCorrections subscribes the datum handlers according to the new config.
            rtcmOnlineTransformationEnabled = this.CorrectionParams.NTRIP.UseRTCMOnlineTransformation;
            if (_intaface.RtcmOnlineTransformation != null)
            {
                _intaface.RtcmOnlineTransformation.UseRTCMOnlineTrafo = this.CorrectionParams.NTRIP.UseRTCMOnlineTransformation;
            }
            this.StartCorrections();
        }

        protected override void DoShowRTKConfig(GPS_CorrCombined_params parameters, string configname, string savename)
        {
            int configNumberFromName = this.GetConfigNumberFromName(configname);
            TrmGNSSSubscriptionType subscriptionType = TrmGNSSSubscriptionType.Unknown;
            switch (parameters.mode)
            {
                case GpsCorrectionMode.NTRIP:
                case GpsCorrectionMode.Radio:
                case GpsCorrectionMode.CELL_NTRIP:
                case GpsCorrectionMode.RADIO_INT:
                    this.CorrectionServicePicked(parameters, configNumberFromName, configname, savename, null);
                    return;

                case GpsCorrectionMode.RTX:
                case GpsCorrectionMode.RACAL:
                    {
                        // RTX and RACAL look up the receiver subscription of the matching type and
                        // pass its end date to the picker. Other modes pass null.
                        subscriptionType = ((parameters.mode == GpsCorrectionMode.RTX) ? TrmGNSSSubscriptionType.LandXPandXRTXLicense : TrmGNSSSubscriptionType.Racal);
                        var subscription = this.deviceInfo.Subscriptions.FirstOrDefault(s => s.GNSSSubscription == subscriptionType);
                        this.CorrectionServicePicked(parameters, configNumberFromName, configname, savename, new DateTime?(subscription.DateEnd));
                        return;
                    }

                case GpsCorrectionMode.GSM:
                    {
                        // The two lists are parallel: each connection code at index i is shown
                        // with the name at the same index, for example "#3" as "Int. Modem".
                        List<string> connections = new List<string>();
                        connections.Add("BT");
                        connections.Add("1");
                        connections.Add("2");
                        connections.Add("#3");
                        List<string> connectionNames = new List<string>();
                        connectionNames.Add("Receiver BT");
                        connectionNames.Add("Port 1");
                        connectionNames.Add("Port 2");
                        connectionNames.Add("Int. Modem");
                        this._intaface.SendGSMParameterWanted(parameters, configNumberFromName, configname, savename, new EventHandler<GNSSWantGSMParameterEventArgs>(this.GSMParameterPicked_Event), supportsMobileAtController, connections, connectionNames);
                        return;
                    }
            }

            // Reached only by modes not handled above.
            this.ShowMessageBox("ShowRTKConfig", "RTK mode " + parameters.mode.ToString() + " not supported!");
        }
    }
}
