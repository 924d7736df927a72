/*
 * Starts correction input for the rover through the rtkSurvey object: Sequence_RoverRadioSetup
 * uses a radio link, and Sequence_RoverSBASSetup sets the satellite mask. The radio sequence
 * builds link and correction-source settings and picks a data format with
 * SetSupportedRTKCorrectionsFormat. It then starts the survey and may rerun the whole setup for
 * two recognised error messages. Once past their null checks, both sequences report through the
 * banner and diagnostics, set connectedcorr and signal waitEvent. They then block the calling
 * thread for three seconds before removing the banner. rtkSurvey must be set beforehand, or each
 * sequence returns 1 at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_Dev_BrimetoPrecisionSDKParent: GPS_DeviceParent
    {
        /// <summary>
        /// Returns 1 when rtkSurvey is null and 2 when the requested radio link type is not
        /// supported. It returns 0 in every other case, including a failed start, so callers must
        /// read connectedcorr to learn whether the survey started. Passing true for
        /// CorrectionIndexCombo skips the internal radio channel scan, so radiochlList is left as
        /// it was.
        /// </summary>
        private int Sequence_RoverRadioSetup(bool CorrectionIndexCombo)
        {
            // This return happens before the try, so IsBusy and waitEvent are not touched.
            if (rtkSurvey == null)
            {
                KillBanner();
                return 1;
            }

            // firstTime decides whether the NtripV1 feature is requested; a retry clears it, so
            // the next pass starts without that feature.
            bool firstTime = SupportsEmbeddedCorrDevices();
            // isLastAttempt stays true unless the catch block schedules a retry, and the finally
            // block signals completion only while it is true.
            bool isLastAttempt = true;
            // Each of these two flags allows one retry for its own error. The setup therefore runs
            // at most three passes, for example an XFILL failure followed by a 1036 failure.
            bool secondAttemptBecauseOfLTETimeout = true;
            bool secondAttemptBecauseOfXfill = true;
            IsBusy = true;

            synergyDiagnosticsStart();
            CorrectionParams.Diagnostics();

            int doLoop;
            do
            {
                // Reset on each pass; only the retry branches of the catch block set it back to 1.
                doLoop = 0;
                try
                {
                    // The receivedBytes counter is cleared at the start of every pass, retries
                    // included.
                    receivedBytes = 0;

                    var linkTypes = rtkSurvey.ListSupportedLinkParameterTypes().ToArray();

                    // Removing each handler before adding it keeps a single subscription, so
                    // repeated calls and retry passes do not deliver each event twice.
                    rtkSurvey.SurveyStateChanged -= OnSurveyStateChanged;
                    rtkSurvey.SurveyStateChanged += OnSurveyStateChanged;
                    rtkSurvey.DataReceived -= OnCorrectionDataReceived;
                    rtkSurvey.DataReceived += OnCorrectionDataReceived;

                    // This first source is used only to ask which RTK feature types its Type
                    // supports. Both radio branches replace it with a fresh source before
                    // configuring it.
                    ICorrectionDataSource correctionSettings = rtkSurvey.CreateCorrectionDataSource(CorrectionDataSourceType.E_CorrectionDataSourceType_Radio);
                    SurveySettings surveySettings = null;
                    IList<IRtkFeature> rtkFeatures = new List<IRtkFeature>();
                    IEnumerable<RtkFeatureType> rtkFeatureTypes = rtkSurvey.ListSupportedRtkFeatureTypes(correctionSettings.Type);

                    // Set rtkFeatures
                    if (firstTime && rtkFeatureTypes != null && rtkFeatureTypes.Contains(RtkFeatureType.E_RtkFeatureType_NtripV1))
                    {
                        // Create new RTK feature.
                        var rtkFeature = rtkSurvey.CreateRtkFeature(RtkFeatureType.E_RtkFeatureType_NtripV1);

                        rtkFeatures.Add(rtkFeature);
                    }
                    else
                    {
                        // Also reached when firstTime is true but the device lists no NtripV1
                        // feature type; the survey then starts with an empty feature list.
                        isLastAttempt = true;
                    }

                    // UseInternal chooses between the internal radio, configured by channel id,
                    // and an external serial radio with fixed port settings.
                    if (CorrectionParams.RADIO.UseInternal)
                    {
                        if (!linkTypes.Contains(LinkParameterType.E_LinkParameterType_InternalRadio))
                        {
                            diagnostics.GNSSDiagnostics("    Sequence_RoverRadioSetup: InternalRadio not supported");
                            KillBanner();
                            // Returning from inside the try still runs the finally block.
                            // waitEvent is signalled, IsBusy is cleared and the thread sleeps
                            // three seconds before this value reaches the caller.
                            return 2;
                        }

                        UpdateBanner(CorrectionParams.CommonName, LanguageManager.GetTrText("_S9_SetRadio"), "", "", "");

                        diagnostics.GNSSDiagnostics("    RTK Survey start");

                        // Link Parameters for the PC7000 internal radio are: Port, Channel Id, 
                        var linkExternalRadio = (ILinkParameterInternalRadioSettings)rtkSurvey.CreateLinkParameter(LinkParameterType.E_LinkParameterType_InternalRadio);

                        correctionSettings = rtkSurvey.CreateCorrectionDataSource(CorrectionDataSourceType.E_CorrectionDataSourceType_Radio);

                        var radiorover = correctionSettings as ICorrectionDataSourceRadioRoverSettings;
                        // If the source does not expose rover radio settings, the format, base
                        // station index and channel id stay unset. The survey is then started with
                        // the link and source as created.
                        if (radiorover != null)
                        {
                            // The format follows the preference order in
                            // SetSupportedRTKCorrectionsFormat for the configured stream type.
                            radiorover.DataFormat = SetSupportedRTKCorrectionsFormat(radiorover, CorrectionParams.RADIO.stream);
                            radiorover.BaseStationIndex = -1;

                            // Channel Id
                            linkExternalRadio.ChannelId = CorrectionParams.RADIO.channel;

                            diagnostics.GNSSDiagnostics("****Sequence_RoverRadioSetup scanning frequences");

                            // With CorrectionIndexCombo set, the scan is skipped and radiochlList
                            // keeps its previous entries.
                            if (!CorrectionIndexCombo)
                            {
                                // Scan for channel ids
                                var radioChannels = linkExternalRadio.ScanForChannels().ToList();

                                // The list is rebuilt from the scan result, one entry per channel
                                // in scan order, with four decimals. For example, a frequency of
                                // 450.125 gives 450.1250 MHz.
                                radiochlList.Clear();

                                foreach(var channel in radioChannels)
                                {
                                    // Only the channel whose id matches the configured one updates
                                    // the banner, showing its frequency with three decimals. If no
                                    // scanned channel matches, the banner keeps the setup text.
                                    if (CorrectionParams.RADIO.channel == channel.Id)
                                    {
                                        UpdateBanner(LanguageManager.GetTrText("_S9_SetRadio"), string.Concat(LanguageManager.GetTrText("_S9_Channel") + " " + CorrectionParams.RADIO.channel.ToString() + ","  + LanguageManager.GetTrText("_S9_Frequency") + " " + channel.Frequency.ToString("F3") ));
                                    }

                                    radiochlList.Add(channel.Frequency.ToString("F4") + " MHz");
                                }

                                diagnostics.GNSSDiagnostics("****Sequence_RoverRadioSetup scanning frequences done");
                            }
                        }

                        surveySettings = new SurveySettings(linkExternalRadio, correctionSettings, rtkFeatures);
                    }
                    else
                    {
                        if (!linkTypes.Contains(LinkParameterType.E_LinkParameterType_ExternalRadio))
                        {
                            diagnostics.GNSSDiagnostics("    Sequence_RoverRadioSetup: ExternalRadio not supported");
                            KillBanner();
                            return 2;
                        }

                        UpdateBanner(CorrectionParams.CommonName, LanguageManager.GetTrText("_S9_SetRadio"), "", "", "");

                        diagnostics.GNSSDiagnostics("    RTK Survey start");

                        var linkExternalRadio = (ILinkParameterExternalRadioSettings)rtkSurvey.CreateLinkParameter(LinkParameterType.E_LinkParameterType_ExternalRadio);

                        correctionSettings = rtkSurvey.CreateCorrectionDataSource(CorrectionDataSourceType.E_CorrectionDataSourceType_Radio);

                        var radiorover = correctionSettings as ICorrectionDataSourceRadioRoverSettings;
                        if (radiorover != null)
                        {
                            radiorover.DataFormat = SetSupportedRTKCorrectionsFormat(radiorover, CorrectionParams.RADIO.stream);
                            radiorover.BaseStationIndex = -1;

                            // The external radio is always set to port 1 at 38400 baud, with 8
                            // data bits, no parity and 1 stop bit; no channel scan is done on this
                            // path.
                            linkExternalRadio.Port = 1;
                            linkExternalRadio.Parity = Parity.None;
                            linkExternalRadio.StopBits = 1;
                            linkExternalRadio.DataBits = 8;
                            linkExternalRadio.BaudRate = 38400;
                            diagnostics.GNSSDiagnostics("****Sequence_RoverRadioSetup scanning frequences");
                        }

                        surveySettings = new SurveySettings(linkExternalRadio, correctionSettings, rtkFeatures);
                    }

                    diagnostics.GNSSDiagnostics("****Sequence_RoverRadioSetup start");

                    // Any exception from StartSurvey or from the setup above goes to the catch
                    // block, which chooses between a retry and a failure report.
                    rtkSurvey.StartSurvey(surveySettings);

                    diagnostics.GNSSDiagnostics("****Sequence_RoverRadioSetup start done");

                    // Set only after StartSurvey returns; the finally block uses it to decide
                    // whether to show the success banner.
                    connectedcorr = true;

                    // The performance entry, the start time and performanceLogInit are written
                    // only on a successful start.
                    diagnostics.PerformanceDiagnostics("0;Radio start");
                    rtkStartTime = DateTime.Now;
                    performanceLogInit = true;
                }
                catch (Exception SetUpCorrectionsFailed)
                {
                    diagnostics.GNSSDiagnostics(SetUpCorrectionsFailed, "RTK Survey start failed");

                    // An XFILL failure retries the whole setup once more without the NtripV1
                    // feature. Because isLastAttempt is false, the finally block leaves IsBusy set and the
                    // banner in place during the retry. The retry pass sets it again (firstTime is
                    // then false), so its own outcome releases the wait event.
                    if (SetUpCorrectionsFailed.Message.ToUpper().Contains("XFILL") && secondAttemptBecauseOfXfill)
                    {
                        secondAttemptBecauseOfXfill = false;
                        isLastAttempt = false; // 2nd attempt
                        firstTime = false;
                        doLoop = 1;
                    }
                    else if (SetUpCorrectionsFailed.Message.Contains("1036") && secondAttemptBecauseOfLTETimeout)
                    {
                        // A message containing 1036 gets the same single retry under its own flag.
                        // This test uses the raw message, while the XFILL test upper-cases it
                        // first so any letter case matches.
                        secondAttemptBecauseOfLTETimeout = false;
                        isLastAttempt = false;
                        firstTime = false;
                        doLoop = 1;
                    }
                    else
                    {
                        // Any other error, or a repeat of an error already retried, ends the
                        // sequence. The failure banner shows the exception message, and the
                        // finally block then signals waitEvent.
                        UpdateBanner("", LanguageManager.GetTrText("_NTRIP_failed"), SetUpCorrectionsFailed.Message, "", "#AS_BAD");
                        connectedcorr = false;
                        IsBusy = false;
                    }
                }
                finally
                {
                    // This runs on every pass that is not a retry, including the plain
                    // failure path. The wait event is signalled and the banner is shown for three
                    // seconds before it is removed. The sleep blocks the calling thread.
                    if (isLastAttempt)
                    {
                        // On the failure path connectedcorr is false, so the failure banner set in
                        // the catch block stays up for the three seconds instead.
                        if (connectedcorr)
                        {
                            UpdateBanner("", "", LanguageManager.GetTrText("_NTRIP_ConnOK"), "", "#AS_GOOD");
                        }

                        IsBusy = false;
                        waitEvent.Set();
                        Thread.Sleep(3000);
                        KillBanner();
                    }
                }
            }
            while (doLoop == 1);

            // Reached after the last pass; the result is 0 whether the start succeeded or failed.
            return 0;
        }

        /// <summary>
        /// Writes the opening marker for the radio setup sequence to the GNSS diagnostics log.
        /// </summary>
        private void synergyDiagnosticsStart()
        {
            diagnostics.GNSSDiagnostics("****Sequence_RoverRadioSetup****");
        }

        /// <summary>
        /// Picks the correction format from the formats the source reports, trying a fixed
        /// preference list per stream type and taking the first one present. Returns NONE when
        /// rtkSurvey is null or the stream type is not handled by the switch. It also returns NONE
        /// when a list with no fallback finds no match.
        /// </summary>
        private CorrectionDataFormat SetSupportedRTKCorrectionsFormat(ICorrectionDataSourceAdvanced radiorover, streamtype st)
        {
            var correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_NONE;

            // The check is on rtkSurvey, not on radiorover; the only caller shown passes
            // radiorover after a null check.
            if (rtkSurvey == null)
                return correctionDataFormat;
            var supFormats = radiorover.ListSupportedCorrectionDataFormats().ToList();

            switch (st)
            {
                // Prefers RTCMv3_2, then RTCMv3_1, then RTCMv2, and returns NONE if none is
                // supported. For example, a list holding only CMR formats gives NONE.
                case streamtype.BINR_RTCM23:

                    if (supFormats.Contains(CorrectionDataFormat.E_CorrectionDataFormat_RTCMv3_2))
                    {
                        correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_RTCMv3_2;
                        // The value just assigned is never NONE, so this break always leaves the
                        // switch at the first supported format.
                        if (correctionDataFormat != CorrectionDataFormat.E_CorrectionDataFormat_NONE)
                            break;
                    }

                    if (supFormats.Contains(CorrectionDataFormat.E_CorrectionDataFormat_RTCMv3_1))
                    {
                        correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_RTCMv3_1;
                        if (correctionDataFormat != CorrectionDataFormat.E_CorrectionDataFormat_NONE)
                            break;
                    }

                    if (supFormats.Contains(CorrectionDataFormat.E_CorrectionDataFormat_RTCMv2))
                    {
                        correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_RTCMv2;
                        if (correctionDataFormat != CorrectionDataFormat.E_CorrectionDataFormat_NONE)
                            break;
                    }
                    else
                    {
                        return CorrectionDataFormat.E_CorrectionDataFormat_NONE;
                    }

                    break;

                // Prefers RTCMv2, then RTCMv3_2, then RTCMv3_1; if none is supported it still
                // returns RTCMv2 without checking the list.
                case streamtype.rtcm2:

                    if (supFormats.Contains(CorrectionDataFormat.E_CorrectionDataFormat_RTCMv2))
                    {
                        correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_RTCMv2;
                        if (correctionDataFormat != CorrectionDataFormat.E_CorrectionDataFormat_NONE)
                            break;
                    }

                    if (supFormats.Contains(CorrectionDataFormat.E_CorrectionDataFormat_RTCMv3_2))
                    {
                        correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_RTCMv3_2;
                        if (correctionDataFormat != CorrectionDataFormat.E_CorrectionDataFormat_NONE)
                            break;
                    }

                    if (supFormats.Contains(CorrectionDataFormat.E_CorrectionDataFormat_RTCMv3_1))
                    {
                        correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_RTCMv3_1;
                        if (correctionDataFormat != CorrectionDataFormat.E_CorrectionDataFormat_NONE)
                            break;
                    }

                    correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_RTCMv2;
                    break;

                case streamtype.rtcm3:

                    // Tries RTCMv3_1 and otherwise returns RTCMv3_2 without checking the list. For
                    // example, a list holding only RTCMv3_2 and RTCMv2 gives RTCMv3_2.
                    if (supFormats.Contains(CorrectionDataFormat.E_CorrectionDataFormat_RTCMv3_1))
                    {
                        correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_RTCMv3_1;
                        if (correctionDataFormat != CorrectionDataFormat.E_CorrectionDataFormat_NONE)
                            break;
                    }

                    correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_RTCMv3_2;
                    break;

                // Prefers CMRx, then CMR; if neither is supported the result is NONE.
                case streamtype.cmrx:
                    if (supFormats.Contains(CorrectionDataFormat.E_CorrectionDataFormat_CMRx))
                    {
                        correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_CMRx;
                        if (correctionDataFormat != CorrectionDataFormat.E_CorrectionDataFormat_NONE)
                            break;
                    }

                    if (supFormats.Contains(CorrectionDataFormat.E_CorrectionDataFormat_CMR))
                    {
                        correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_CMR;
                        if (correctionDataFormat != CorrectionDataFormat.E_CorrectionDataFormat_NONE)
                            break;
                    }
                    else
                    {
                        return CorrectionDataFormat.E_CorrectionDataFormat_NONE;
                    }
                    break;

                // BINR is checked before CMRplus, so a source that lists both gets BINR; if
                // neither is listed the result is NONE.
                case streamtype.cmrplus:
                    if (supFormats.Contains(CorrectionDataFormat.E_CorrectionDataFormat_BINR))
                    {
                        correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_BINR;
                        if (correctionDataFormat != CorrectionDataFormat.E_CorrectionDataFormat_NONE)
                            break;
                    }

                    if (supFormats.Contains(CorrectionDataFormat.E_CorrectionDataFormat_CMRplus))
                    {
                        correctionDataFormat = CorrectionDataFormat.E_CorrectionDataFormat_CMRplus;
                        if (correctionDataFormat != CorrectionDataFormat.E_CorrectionDataFormat_NONE)
                            break;
                    }
                    else
                    {
                        return CorrectionDataFormat.E_CorrectionDataFormat_NONE;
                    }
                    break;
            }

            return correctionDataFormat;
        }

        /// <summary>
        /// Returns 1 when rtkSurvey is null and 0 otherwise, whether or not setting the mask
        /// succeeded; connectedcorr tells the two apart. The finally block runs before either
        /// return of 0, so waitEvent is signalled and the thread sleeps three seconds in both
        /// cases.
        /// </summary>
        private int  Sequence_RoverSBASSetup()
        {
           if (rtkSurvey == null)
                return 1;

            try
            {
                diagnostics.GNSSDiagnostics("****Sequence_RoverSBASSetup start");

                // Any exception from this call skips the success banner and leaves connectedcorr
                // to be cleared in the catch block.
                SetSatelliteMask(true, true, true);

                diagnostics.GNSSDiagnostics("****Sequence_RoverSBASSetup start done");

                // The success banner stays visible during the three-second sleep in the finally
                // block and is removed after it.
                UpdateBanner("", "", LanguageManager.GetTrText("_NTRIP_ConnOK"), "", "#AS_GOOD");

                connectedcorr = true;

                return 0;
            }
            catch (Exception e)
            {
                diagnostics.GNSSDiagnostics(e, "SBAS starts failed");

                connectedcorr = false;
                // On failure the banner is removed at once, and again after the sleep in the
                // finally block.
                KillBanner();
            }
            finally
            {
                // Unlike the radio sequence, this sequence does not change IsBusy.
                waitEvent.Set();
                Thread.Sleep(3000);
                KillBanner();
            }
            
            // Reached only after the catch block, so a failed start also returns 0.
            return 0;
        }
    }
}
