/*
 * Handles events from the GNSS receiver SDK about RTCM datum transformations, NTRIP and dial-in
 * connections, and RTX initialisation. Most handlers queue their work on the main thread with
 * MainThread.BeginInvokeOnMainThread and then update the status banner. The datum handler instead
 * runs on the raising thread: it converts the SDK parameters into the app's own model, passes them
 * to the online transformation and records its file name in the store. The RTX reference-position
 * callback ends the async setup and sets the shared flags connectedcorr, pointisrecent and IsBusy.
 * It then signals waitEvent and removes the banner three seconds later.
 */
using System;
using System.Threading;
using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Singular;
using Brimeto.Ssi.Interfaces.SSR;
using Brimeto.Ssi.Interfaces.Gnss.RtxQuickStart;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.DriverManagement;
using Brimeto.Ssi.Attributes;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Tools;
using Brimeto.Ssi.DriverCommon.Interfaces.Gnss;
using Brimeto.Ssi.Core.Framework.PropertyGrids.Model;
using Brimeto.Ssi.DriverCommon.Core;
using Xamarin.Essentials;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Solvarix.Core.Utils;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class  GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        #region Event handler
        /// <summary>
        /// Converts a datum transformation received with the RTCM corrections into the app's
        /// DatumRTCMParameters model and applies it. When no RtcmOnlineTransformation is set, the
        /// event is dropped and nothing is logged.
        /// </summary>
        void OnDatumRtcmParametersReceived(object sender, Brimeto.Ssi.Interfaces.Gnss.Rtk.DatumRtcmParametersEventArgs e)
		{
			if (_intaface.RtcmOnlineTransformation != null)
			{
				Brimeto.Solvarix.Core.Model.TypesAndEnums.DatumRTCMParameters datumRTCMParameters = new Brimeto.Solvarix.Core.Model.TypesAndEnums.DatumRTCMParameters();
				// Each SDK computation type is mapped case by case, so an unlisted value becomes
				// RTCMDatumUnknown rather than throwing.
				switch (e.DatumRTCMParameters.ComputationIndicator)
				{
				case RtcmDatumCalculationType.GeodeticOnly:
					datumRTCMParameters.ComputationIndicator = Brimeto.Solvarix.Core.Model.TypesAndEnums.RTCMDatumCalcType.GeodeticOnly;
					break;
				case RtcmDatumCalculationType.Grid2DOnlyText:
					datumRTCMParameters.ComputationIndicator = Brimeto.Solvarix.Core.Model.TypesAndEnums.RTCMDatumCalcType.Grid2dOnly;
					break;
				case RtcmDatumCalculationType.Grid3DOnlyText:
					datumRTCMParameters.ComputationIndicator = Brimeto.Solvarix.Core.Model.TypesAndEnums.RTCMDatumCalcType.Grid3dOnly;
					break;
				case RtcmDatumCalculationType.GeodeticWithGrid:
					datumRTCMParameters.ComputationIndicator = Brimeto.Solvarix.Core.Model.TypesAndEnums.RTCMDatumCalcType.GeodeticWithGrid;
					break;
				default:
					datumRTCMParameters.ComputationIndicator = Brimeto.Solvarix.Core.Model.TypesAndEnums.RTCMDatumCalcType.RTCMDatumUnknown;
					break;
				}
				// The height pairings come from the cases, not the names: for example,
				// NoHeightChangeText becomes RTCMGeometricHeights and ScallingFactorIndicated
				// becomes RTCMLocalPhysicalHeights. Any other value becomes RTCMGeoidUnknown.
				switch (e.DatumRTCMParameters.HeightIndicator)
				{
				case RtcmHeightIndicationType.NoHeightChangeText:
					datumRTCMParameters.HeightIndicator = Brimeto.Solvarix.Core.Model.TypesAndEnums.RTCMHeightIndType.RTCMGeometricHeights;
					break;
				case RtcmHeightIndicationType.OffsetForConvertingEllipsoidHeightsText:
					datumRTCMParameters.HeightIndicator = Brimeto.Solvarix.Core.Model.TypesAndEnums.RTCMHeightIndType.HeightsHorizontal;
					break;
				case RtcmHeightIndicationType.ScallingFactorIndicated:
					datumRTCMParameters.HeightIndicator = Brimeto.Solvarix.Core.Model.TypesAndEnums.RTCMHeightIndType.RTCMLocalPhysicalHeights;
					break;
				default:
					datumRTCMParameters.HeightIndicator = Brimeto.Solvarix.Core.Model.TypesAndEnums.RTCMHeightIndType.RTCMGeoidUnknown;
					break;
				}
				datumRTCMParameters.SourceKey = e.DatumRTCMParameters.SourceKey;
				datumRTCMParameters.TargetName = e.DatumRTCMParameters.TargetName;
				// Counters and indicators are narrowed to byte with a plain cast; in the default
				// unchecked context a value above 255 wraps, so 300 becomes 44.
				datumRTCMParameters.TargetNameCounter = (byte)e.DatumRTCMParameters.TargetNameCounter;
				datumRTCMParameters.Vert7PQualityIndicator = (byte)e.DatumRTCMParameters.Vert7PQualityIndicator;
				datumRTCMParameters.dZ = e.DatumRTCMParameters.DZ;
				datumRTCMParameters.rX = e.DatumRTCMParameters.RX;
				datumRTCMParameters.ValidAreaLonExtents = e.DatumRTCMParameters.ValidAreaLongExtents;
				datumRTCMParameters.ValidAreaLonOrigin = e.DatumRTCMParameters.ValidAreaLongOrigin;
				datumRTCMParameters.SF = e.DatumRTCMParameters.SF;
				datumRTCMParameters.MoloBadekasX = e.DatumRTCMParameters.MoloBadekasX;
				datumRTCMParameters.MoloBadekasY = e.DatumRTCMParameters.MoloBadekasY;
				datumRTCMParameters.MoloBadekasZ = e.DatumRTCMParameters.MoloBadekasZ;
				datumRTCMParameters.SourceName = e.DatumRTCMParameters.SourceName;
				datumRTCMParameters.SourceNameCounter = (byte)e.DatumRTCMParameters.SourceNameCounter;
				datumRTCMParameters.TargetSemiMajorAxis = e.DatumRTCMParameters.TargetSemiMajorAxis;
				datumRTCMParameters.TargetSemiMinorAxis = e.DatumRTCMParameters.TargetSemiMinorAxis;
				datumRTCMParameters.SourceSemiMajorAxis = e.DatumRTCMParameters.SourceSemiMajorAxis;
				datumRTCMParameters.SourceSemiMinorAxis = e.DatumRTCMParameters.SourceSemiMinorAxis;
				datumRTCMParameters.SystemIDNumber = (byte)e.DatumRTCMParameters.SystemIDNumber;
				datumRTCMParameters.TargetKey = e.DatumRTCMParameters.TargetKey;
				datumRTCMParameters.dX = e.DatumRTCMParameters.DX;
				datumRTCMParameters.dY = e.DatumRTCMParameters.DY;
				datumRTCMParameters.Horz7PQualityIndicator = (byte)e.DatumRTCMParameters.Horz7PQualityIndicator;
				datumRTCMParameters.ValidAreaLatExtents = e.DatumRTCMParameters.ValidAreaLatExtents;
				datumRTCMParameters.ValidAreaLatOrigin = e.DatumRTCMParameters.ValidAreaLatOrigin;
				datumRTCMParameters.rY = e.DatumRTCMParameters.RY;
				datumRTCMParameters.rZ = e.DatumRTCMParameters.RZ;
				datumRTCMParameters.InvolvedTransformationMessages = (byte)e.DatumRTCMParameters.InvolvedTransformationMessages;
				datumRTCMParameters.PlateNumber = (byte)e.DatumRTCMParameters.PlateNumber;
				datumRTCMParameters.MessageNumber = e.DatumRTCMParameters.MessageNumber;
				// The log line is written before SetParameters, so it records the source and
				// target datums and both methods even when the parameters are then rejected.
				diagnostics.GNSSDiagnostics("RTCMOnlineTrafo Datum: Source: " + datumRTCMParameters.SourceKey + "|" + datumRTCMParameters.SourceName + " -> Target: " + datumRTCMParameters.TargetKey + "|" + datumRTCMParameters.TargetName + " DtmMethode: " + datumRTCMParameters.ComputationIndicator.ToString() + " HgtMethode: " + datumRTCMParameters.HeightIndicator.ToString());
				// The model is passed by ref, so SetParameters may alter it. The store's file name
				// changes only when the parameters are accepted and the transformation reports
				// Initialised; otherwise it keeps its previous value.
				if (_intaface.RtcmOnlineTransformation.SetParameters(ref datumRTCMParameters))
				{
					if (_intaface.RtcmOnlineTransformation.Initialised)
					{
						_intaface.Store.FileNameRTCMOnlineTransformation = _intaface.RtcmOnlineTransformation.FileName;
					}
				}
			}
		}
        /// <summary>
        /// Shows the init text followed by the configured mount point; the event arguments are not
        /// read. The update is queued on the main thread and the handler returns without waiting.
        /// </summary>
        private void OnMountPointRequested(object sender, Brimeto.Ssi.Interfaces.Gnss.Rtk.MountPointRequestedEventArgs e)
		{
            MainThread.BeginInvokeOnMainThread(() =>
            {
                UpdateBanner(LanguageManager.GetTrText("_S9_Init") + " " + CorrectionParams.NTRIP.MountPoint);
            });
        }
        /// <summary>
        /// Produces the same banner as OnMountPointRequested; the reported status in e is ignored
        /// here.
        /// </summary>
        void OnNtripConnectionStatusChanged(object sender, NtripConnectionStatusChangedEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                UpdateBanner(LanguageManager.GetTrText("_S9_Init") + " " + CorrectionParams.NTRIP.MountPoint);
            });
        }
        /// <summary>
        /// Queues the status display on the main thread, because ShowNtripConnectionStatus does no
        /// marshalling of its own.
        /// </summary>
        void ntripSettings_ConnectionStatusChanged(object sender, NtripConnectionStatusChangedEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                ShowNtripConnectionStatus(sender, e);
            });
        }
        /// <summary>
        /// Maps each connection stage to a banner text, with the translated init text as the second
        /// argument for every in-progress stage. Started is the only case that leaves the first two
        /// arguments empty and passes the connection-OK text with #AS_GOOD.
        /// </summary>
        void ShowNtripConnectionStatus(object sender, NtripConnectionStatusChangedEventArgs e)
        {
            diagnostics.GNSSDiagnostics("ntripSettings_ConnectionStatusChanged status:" + e.Status.ToString());
            string initText = LanguageManager.GetTrText("_S9_Init");
            switch (e.Status)
            {
                // The four stages up to the GPRS connection all show the same internet message.
                case GPRSNtripStartStatus.NotStarted:
                case GPRSNtripStartStatus.Starting:
                case GPRSNtripStartStatus.InitializingModem:
                case GPRSNtripStartStatus.ConnectingGPRS:
                    UpdateBanner(LanguageManager.GetTrText("_SSI_mgs_internet"), initText, "" ,"","");
                    break;
                case GPRSNtripStartStatus.PinCodeRequested:
                    UpdateBanner(LanguageManager.GetTrText("_SSI_mgs_pin"), initText, "", "", "");
                    break;
                case GPRSNtripStartStatus.GPRSConnected:
                    UpdateBanner(LanguageManager.GetTrText("_SSI_mgs_internetok"), initText, "", "", "");
                    break;
                case GPRSNtripStartStatus.Negotiating:
                case GPRSNtripStartStatus.Negotiated:
                    UpdateBanner(LanguageManager.GetTrText("_SSI_mgs_startntrip") + " " + CorrectionParams.NTRIP.MountPoint, initText, "", "", "");
                    break;
                case GPRSNtripStartStatus.WaitingForData:
                    UpdateBanner(LanguageManager.GetTrText("$_awaitingdata"), initText, "", "", "");
                    break;
                case GPRSNtripStartStatus.Started:
                    UpdateBanner("", "", LanguageManager.GetTrText("_NTRIP_ConnOK"), "", "#AS_GOOD");
                    break;
                case GPRSNtripStartStatus.StartingRtxViaIp:
                    // The RTX stages use fixed English text instead of LanguageManager lookups.
                    UpdateBanner("Starting RTX Via IP", initText, "", "", "");
                    break;
                case GPRSNtripStartStatus.RtxViaIpStarted:
                    UpdateBanner("RTX Via IP Started", initText, "", "", "");
                    break;
                case GPRSNtripStartStatus.StartingRtxViaSatellite:
                    UpdateBanner("Starting RTX Via Satellite", initText, "", "", "");
                    break;
                case GPRSNtripStartStatus.RtxViaSatelliteStarted:
                    UpdateBanner("RTX Via Satellite Started", initText, "", "", "");
                    break;
                default:
                    // Any status without its own case shows its enum name as the message.
                    UpdateBanner(e.Status.ToString(), initText, "", "", "");
                    break;
            }
        }
        /// <summary>
        /// Shows only the dialling text, whatever dial-in status is reported.
        /// </summary>
        void OnDialInStatusChanged(object sender, DialInStatusChangedEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                UpdateBanner(LanguageManager.GetTrText("_Dialling"));
            });
        }
        /// <summary>
        /// Completion callback of the asynchronous RTX reference-position setup; it moves the
        /// completion work to the main thread.
        /// </summary>
        private void OnRtxReferencePositionInitialized(IAsyncResult result)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                CompleteRtxReferencePosition(result);
            });
        }
        /// <summary>
        /// An exception from EndInitRtxReferencePosition or any later step lands in the catch,
        /// which switches time-dependent transformation back off and shows the failure banner with
        /// the exception message. When rtxQuickStart is null, the End call is skipped and the setup
        /// counts as successful.
        /// </summary>
        void CompleteRtxReferencePosition(IAsyncResult result)
        {
            try
            {
                if (rtxQuickStart != null)
                {
                    rtxQuickStart.EndInitRtxReferencePosition(result);
                }
                _intaface.CoordinateSystem.IsTimeDependentTransformation = true;
                connectedcorr = true;
                // pointisrecent is set to true only for the ReportPosAcceptability check and then
                // restored, so an earlier false is false again afterwards.
                bool master = pointisrecent;
                pointisrecent = true;
                // goodPos (10) gets the "wait" text and any other status gets "completed". Both
                // messages stay for 5000 ms.
                if (ReportPosAcceptability() == Solvarix.Core.Model.TypesAndEnums.PosAcceptability.goodPos)
                {
                    SecureTopMessageStripEvent(LanguageManager.GetTrText("_RTX_wait"), true, 5000, true);
                }
                else
                {
                    SecureTopMessageStripEvent(LanguageManager.GetTrText("_RTX_completed"), true, 5000, false);
                }
                pointisrecent = master;
                UpdateBanner("", "", LanguageManager.GetTrText("_NTRIP_ConnOK"), "", "#AS_GOOD");
                diagnostics.GNSSDiagnostics("****Sequence_RoverRTXSetup start done");
            }
            catch (Exception ex)
            {
                _intaface.CoordinateSystem.IsTimeDependentTransformation = false;
                UpdateBanner("", "", LanguageManager.GetTrText("_NTRIP_failed"), ex.Message, "#AS_BAD");
                diagnostics.GNSSDiagnostics(ex, "Initialize Rtx position failed");
            }
            finally
            {
                // Runs after both success and failure, so IsBusy is cleared and any thread waiting
                // on waitEvent is released either way.
                IsBusy = false;
                waitEvent.Set();
                // Holds the success or failure banner for 3 seconds before KillBanner removes it.
                // The wait does not block the calling thread, and KillBanner runs on the main thread.
                System.Threading.Tasks.Task.Delay(3000).ContinueWith(t =>
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        KillBanner();
                    });
                });
            }
        }
        /// <summary>
        /// Queues the state change on the main thread, so rtxInitState is written there and not on
        /// the SDK's thread.
        /// </summary>
        void OnRtxInitializationStateChanged(object sender, RtxInitializationStateChangedEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                ApplyRtxInitializationState(sender, e);
            });
        }
        void ApplyRtxInitializationState(object sender, RtxInitializationStateChangedEventArgs e)
        {
            // Keeps only the latest state, overwriting the previous one; this handler does nothing
            // else with it except log it.
            rtxInitState = e.State;
            diagnostics.GNSSDiagnostics("OnRtxInitializationStateChanged: " + e.State.ToString());
        }
        #endregion
    }
}
