/*
 * Starts a rover RTK survey whose corrections come from an NTRIP caster or a direct IP connection,
 * carried over either the receiver's internal modem or the controller's own internet link. Each
 * setup method builds a link parameter, a correction data source with its format, host and port,
 * and an optional distance-to-base-assurance feature. It then hooks the survey and connection
 * events and calls BeginStartSurvey without waiting. StartSurveyCallBack later ends the start,
 * sets connectedcorr, clears IsBusy and signals waitEvent. The methods share rtkSurvey,
 * ntripSettings or directIPSettings, receivedBytes, rtkStartTime and performanceLogInit with the
 * rest of the class.
 */
using System;
using System.Threading;
using System.Linq;
using System.Collections.Generic;
using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Ssi.Interfaces.Gnss;

// RTK access: the Solvarix model assumes a ports-based Brimeto-specific communications API/SDK 
// The abstract methods specified in the Ports API are over-ridden with calls to BrimetoPrecisionSDK 

namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>Implementation of a RTK device using Precision SDK
    /// </summary>
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        /// <summary>
        /// Starts an RTK survey fed by an NTRIP caster. Returns 1 when rtkSurvey is null, 2 when the
        /// chosen internet link type is not offered by the receiver, otherwise 0, even after a
        /// failed start. With onlyProbingSupport set, blank credentials and an empty mount point
        /// are sent so the caster answers with its mount point list through OnMountPointRequested.
        /// </summary>
        int Sequence_RoverNtripSetup(bool onlyProbingSupport)
        {
            // Without a survey object nothing can be set up, so the banner is removed and 1 is
            // returned before IsBusy is touched.
            if (rtkSurvey == null)
            {
                KillBanner();
                return (1);
            }

            // Kept in a local so that the retry below can drop the feature for this call alone.
            var addDistanceToBaseAssurance = UseDistanceToBaseAssurance();
            // From here IsBusy stays true until the start callback or the catch below clears it.
            IsBusy = true;

            diagnostics.GNSSDiagnostics("****Sequence_RoverNtripSetup****");

            CorrectionParams.Diagnostics();

            // The loop runs at most twice. A second pass happens only when the first start throws
            // an "XFILL" message while the feature was requested, and that pass has the flag
            // cleared.
            while (true)
            {
                try
                {
                    // Create settings
                    var linkParameterTypes = rtkSurvey.ListSupportedLinkParameterTypes().ToArray();
                    // The survey state and data handlers are attached before the start is
                    // requested, so events raised during the start reach them.
                    rtkSurvey.SurveyStateChanged += OnSurveyStateChanged;
                    receivedBytes = 0;
                    rtkSurvey.DataReceived += OnCorrectionDataReceived;
                    ILinkParameter linkParameter = null;
                    // UseInternal selects the receiver's internal internet link, which needs
                    // bearer settings; otherwise the controller's internet link is used with no
                    // extra settings.
                    if (CorrectionParams.NTRIP.UseInternal)
                    {
                        if (!linkParameterTypes.Contains(LinkParameterType.InternalInternet))
                        {
                            diagnostics.GNSSDiagnostics("    Sequence_RoverNtripSetup: InternalInternet not supported");
                            KillBanner();
                            return 2;
                        }
                        linkParameter = rtkSurvey.CreateLinkParameter(LinkParameterType.InternalInternet);
                        // The cast assumes an InternalInternet parameter exposes these settings;
                        // if it yields null, the next line throws and the catch treats that as a
                        // failed start.
                        var internetInternalSetting = linkParameter as ILinkParameterInternalInternetSettings;
                        internetInternalSetting.APN = BEARER_params.APN;

                        // Trim makes a whitespace-only PIN count as blank, so "  " becomes "0000".
                        // A null Pin throws here and ends up in the catch below.
                        if (BEARER_params.Pin.Trim() == string.Empty)
                            internetInternalSetting.Pin = "0000";
                        else
                            internetInternalSetting.Pin = BEARER_params.Pin;

                        // A blank user name or password is replaced by "?" rather than sent empty.
                        if (BEARER_params.UserID.Trim() == string.Empty)
                            internetInternalSetting.User   = "?";
                        else
                            internetInternalSetting.User = BEARER_params.UserID;

                        if (BEARER_params.Password.Trim() == string.Empty)
                            internetInternalSetting.Password = "?";
                        else
                            internetInternalSetting.Password = BEARER_params.Password;
                    }
                    else
                    {
                        // Unlike the internal branch, this branch clears IsBusy before it returns
                        // 2.
                        if (!linkParameterTypes.Contains(LinkParameterType.ControllerInternet))
                        {
                            diagnostics.GNSSDiagnostics("    Sequence_RoverNtripSetup: ControllerInternet not supported");
                            KillBanner();
                            IsBusy = false;
                            return 2;
                        }
                        linkParameter = rtkSurvey.CreateLinkParameter(LinkParameterType.ControllerInternet);
                    }

                    // If the source does not implement the NTRIP settings interface, ntripSettings
                    // is null, the block below is skipped and the source is used as created.
                    var correctionDataSource = rtkSurvey.CreateCorrectionDataSource(CorrectionDataSourceType.Ntrip);
                    
                    ntripSettings = correctionDataSource as ICorrectionDataSourceNTRIPSettings;
                    
                    if (ntripSettings != null)
                    {   
                        // Connection status changes from the caster are reported through
                        // OnNtripConnectionStatusChanged.
                        ntripSettings.ConnectionStatusChanged += OnNtripConnectionStatusChanged;


                        // Matching is case-insensitive, so "cmr+" and "CmrX" both select Cmr. Any
                        // other value, including an unknown one, selects Rtcm3. A null Format
                        // throws and counts as a failed start.
                        switch (CorrectionParams.NTRIP.Format.ToUpper())
                        {
                            case "CMRPLUS":
                            case "CMR+":
                            case "CMRX":
                                ntripSettings.DataFormat = CorrectionDataFormat.Cmr;
                                break;
                            default:
                                ntripSettings.DataFormat = CorrectionDataFormat.Rtcm3;
                                break;
                        }

                        ntripSettings.ServerAddress = CorrectionParams.NTRIP.Host.Address;

                        // 2101 is used when the configured port does not parse. For example, "abc"
                        // or "" throws, gets logged and gives 2101, while " 2102 " parses to 2102
                        // because surrounding whitespace is allowed.
                        var port = 2101;
                        try
                        {
                            port = Int32.Parse(CorrectionParams.NTRIP.Host.Port);
                        }
                        catch (Exception e)
                        {
                            port = 2101;
                            diagnostics.GNSSDiagnostics(e, "general exception");
                        }

                        ntripSettings.ServerPort = port;
                        // In probing mode the caster is contacted with no real mount point, so it
                        // can offer its list through OnMountPointRequested.
                        if (onlyProbingSupport)
                        {
                            // This null check always holds, since the enclosing block runs only
                            // when ntripSettings is not null.
                            if (ntripSettings != null)
                                ntripSettings.MountPointRequested += OnMountPointRequested;
                            ntripSettings.User = " ";
                            ntripSettings.Password = " ";
                            ntripSettings.MountPoint = string.Empty;
                        }
                        else
                        {
                            // A normal start passes the configured NTRIP user, password and mount
                            // point through unchanged.
                            ntripSettings.User = CorrectionParams.NTRIP.UserID;
                            ntripSettings.Password = CorrectionParams.NTRIP.Password;
                            ntripSettings.MountPoint = CorrectionParams.NTRIP.MountPoint;
                        }

                    }

                    // The list stays empty when the feature is not wanted, when the supported list
                    // is null or when the feature is not supported for this source type.
                    var rtkFeatures = new List<IRtkFeature>();
                    // Supported features are queried per correction source type, here NTRIP.
                    var supportedRtkFeatures = rtkSurvey.ListSupportedRtkFeatureTypes(correctionDataSource.Type);
                    if (addDistanceToBaseAssurance)
                    {
                        if (supportedRtkFeatures != null)
                        {
                            if (supportedRtkFeatures.Contains(RtkFeatureType.DistanceToBaseAssurance))
                            {
                                var rtkFeatureDISTANCE_TO_BASE_ASSURANCE = rtkSurvey.CreateRtkFeature(RtkFeatureType.DistanceToBaseAssurance);
                                rtkFeatures.Add(rtkFeatureDISTANCE_TO_BASE_ASSURANCE);

                            }
                        }
                    }

                    // The survey settings bundle the link, the correction source and the feature
                    // list for the single start call.
                    var surveySettings = new SurveySettings(linkParameter, correctionDataSource, rtkFeatures);

                    UpdateBanner(CorrectionParams.CommonName, LanguageManager.GetTrText("_NTRIP_ConnTo"), "", "", "");

                    diagnostics.GNSSDiagnostics("****Sequence_RoverNtripSetup start");

                    // The start runs asynchronously and the call returns at once, so the 0
                    // returned below means only that the start was requested. The result arrives
                    // in StartSurveyCallBack.
                    rtkSurvey.BeginStartSurvey(surveySettings, StartSurveyCallBack);

                    diagnostics.PerformanceDiagnostics("0;NTRIP start");

                    // The start time and performanceLogInit are set only after the start request
                    // was accepted without throwing.
                    rtkStartTime = DateTime.Now;

                    performanceLogInit = true;
                    return (0);

                }

                catch (Exception e)
                {
                    diagnostics.GNSSDiagnostics(e, "RTK Survey start failed");
                    // When the feature was requested and the message contains "XFILL" in any case,
                    // the loop retries the whole setup without the feature. No banner is shown and
                    // IsBusy is not cleared on that path.
                    if (addDistanceToBaseAssurance && e.Message.ToUpper().Contains("XFILL"))
                    {
                        addDistanceToBaseAssurance = false;
                        continue;
                    }

                    // In probing mode the failure is only logged, with no failure banner.
                    if (!onlyProbingSupport)
                        UpdateBanner("", LanguageManager.GetTrText("_NTRIP_failed"), e.Message, "", "#AS_BAD");
                    connectedcorr = false;
                    IsBusy = false;
                    // waitEvent is released here just as the callback would release it, so a
                    // caller waiting for the outcome is not blocked after a synchronous failure.
                    waitEvent.Set();
                    // The calling thread sleeps 3 seconds so that the failure banner stays visible
                    // before it is removed.
                    Thread.Sleep(3000);

                    KillBanner();
                }
                // Reached only after a failure that is not retried, and it returns the same 0 as a
                // successful request.
                return 0;
            }

        }

        /// <summary>
        /// Starts an RTK survey from a direct IP correction source, with the same link choice,
        /// bearer defaults, feature retry and return codes 1, 2 and 0 as Sequence_RoverNtripSetup.
        /// It reads the host, port, format and UseInternal from the NTRIP parameters, and its
        /// result arrives in StartDirectIpSurveyCallBack.
        /// </summary>
        int Sequence_RoverIpDirectSetup()
        {
            if (rtkSurvey == null)
            {
                KillBanner();
                return (1);
            }

            var addDistanceToBaseAssurance = UseDistanceToBaseAssurance();

            IsBusy = true;
            diagnostics.GNSSDiagnostics("****Sequence_RoverIpDirectSetup****");

            CorrectionParams.Diagnostics();

            while (true)
            {
                try
                {
                    // Create settings
                    var linkParameterTypes = rtkSurvey.ListSupportedLinkParameterTypes().ToArray();
                    rtkSurvey.SurveyStateChanged += OnSurveyStateChanged;
                    receivedBytes = 0;
                    rtkSurvey.DataReceived += OnCorrectionDataReceived;
                    ILinkParameter linkParameter = null;
                    // The same NTRIP flag decides between the internal and controller links for
                    // direct IP.
                    if (CorrectionParams.NTRIP.UseInternal)
                    {
                        if (!linkParameterTypes.Contains(LinkParameterType.InternalInternet))
                        {
                            // The log text carries the NTRIP method's name even on this path.
                            diagnostics.GNSSDiagnostics("    Sequence_RoverNtripSetup: InternalInternet not supported");
                            KillBanner();
                            return 2;
                        }

                        linkParameter = rtkSurvey.CreateLinkParameter(LinkParameterType.InternalInternet);
                        var internetInternalSetting = linkParameter as ILinkParameterInternalInternetSettings;
                        internetInternalSetting.APN = BEARER_params.APN;

                        if (BEARER_params.Pin.Trim() == string.Empty)
                            internetInternalSetting.Pin = "0000";
                        else
                            internetInternalSetting.Pin = BEARER_params.Pin;

                        if (BEARER_params.UserID.Trim() == string.Empty)
                            internetInternalSetting.User = "?";
                        else
                            internetInternalSetting.User = BEARER_params.UserID;

                        if (BEARER_params.Password.Trim() == string.Empty)
                            internetInternalSetting.Password = "?";
                        else
                            internetInternalSetting.Password = BEARER_params.Password;
                    }
                    else
                    {
                        if (!linkParameterTypes.Contains(LinkParameterType.ControllerInternet))
                        {
                            diagnostics.GNSSDiagnostics("    Sequence_RoverNtripSetup: ControllerInternet not supported");
                            KillBanner();
                            IsBusy = false;
                            return 2;
                        }

                        linkParameter = rtkSurvey.CreateLinkParameter(LinkParameterType.ControllerInternet);
                    }

                    // If the source does not implement the direct IP settings, directIPSettings is
                    // null and no format, address or port is set.
                    var correctionDataSource = rtkSurvey.CreateCorrectionDataSource(CorrectionDataSourceType.DirectIp);
                    directIPSettings = correctionDataSource as ICorrectionDataSourceDirectIPSettings;
                    if (directIPSettings != null)
                    {
                        directIPSettings.ConnectionStatusChanged += OnNtripConnectionStatusChanged;


                        // Format mapping here differs from the NTRIP setup: "CMRPLUS" and "CMR+"
                        // give CmrPlus, "CMRX" gives CmrX, and anything else gives Rtcm2.
                        switch (CorrectionParams.NTRIP.Format.ToUpper())
                        {
                            case "CMRPLUS":
                            case "CMR+":
                                directIPSettings.DataFormat = CorrectionDataFormat.CmrPlus;
                                break;
                            case "CMRX":
                                directIPSettings.DataFormat = CorrectionDataFormat.CmrX;
                                break;
                            default:
                                directIPSettings.DataFormat = CorrectionDataFormat.Rtcm2;
                                break;
                        }

                        directIPSettings.ServerAddress = CorrectionParams.NTRIP.Host.Address;

                        // There is no standard default port for direct IP, so a port that does not
                        // parse becomes 0. The port is then written through the TCP settings
                        // interface, and if that cast fails the exception goes to the catch below.
                        var port = 0;
                        try
                        {
                            port = Int32.Parse(CorrectionParams.NTRIP.Host.Port);
                        }
                        catch (Exception e)
                        {
                            port = 0;
                            diagnostics.GNSSDiagnostics(e, "general exception");
                        }

                        ((ICorrectionDataSourceTCPSettings)directIPSettings).ServerPort = port;
                    }

                    var rtkFeatures = new List<IRtkFeature>();
                    var supportedRtkFeatures = rtkSurvey.ListSupportedRtkFeatureTypes(correctionDataSource.Type);
                    if (addDistanceToBaseAssurance)
                    {
                        if (supportedRtkFeatures != null)
                        {
                            if (supportedRtkFeatures.Contains(RtkFeatureType.DistanceToBaseAssurance))
                            {
                                var rtkFeatureDISTANCE_TO_BASE_ASSURANCE = rtkSurvey.CreateRtkFeature(RtkFeatureType.DistanceToBaseAssurance);
                                rtkFeatures.Add(rtkFeatureDISTANCE_TO_BASE_ASSURANCE);

                            }
                        }
                    }

                    var surveySettings = new SurveySettings(linkParameter, correctionDataSource, rtkFeatures);

                    UpdateBanner(CorrectionParams.CommonName, LanguageManager.GetTrText("_NTRIP_ConnTo"), "", "", "");

                    diagnostics.GNSSDiagnostics("****Sequence_RoverIpDirectSetup start");

                    rtkSurvey.BeginStartSurvey(surveySettings, StartDirectIpSurveyCallBack);

                    diagnostics.PerformanceDiagnostics("0;IpDirect start");

                    rtkStartTime = DateTime.Now;

                    performanceLogInit = true;

                    return (0);

                }

                catch (Exception e)
                {
                    // The failure is logged. Unless the XFILL retry applies, control leaves the
                    // catch and returns 0.
                    diagnostics.GNSSDiagnostics(e, "RTK Survey start (IpDirect) failed");

                    // This uses the same one-time retry rule as the NTRIP setup, so a second pass
                    // runs with the feature left out.
                    if (addDistanceToBaseAssurance && e.Message.ToUpper().Contains("XFILL"))
                    {
                        addDistanceToBaseAssurance = false;
                        continue;
                    }

                }
                return 0;
            }
        }

        /// <summary>
        /// Completes a survey start begun with BeginStartSurvey. As with the synchronous starts,
        /// connectedcorr is set only when the start did not throw, and the waiter is released and
        /// the final banner shown for 3 seconds either way.
        /// </summary>
        private void StartSurveyCallBack(IAsyncResult result)
        {
            try
            {
                // EndStartSurvey rethrows any error from the asynchronous start, which sends a
                // failed connection to the catch.
                rtkSurvey.EndStartSurvey(result);
                diagnostics.GNSSDiagnostics("****Sequence_RoverNtripSetup start done");
                connectedcorr = true;
                UpdateBanner("", "", LanguageManager.GetTrText("_NTRIP_ConnOK"), "", "#AS_GOOD");
            }
            catch (Exception e)
            {
                diagnostics.GNSSDiagnostics(e, "RTK Survey start failed");
                connectedcorr = false;
                UpdateBanner("", "", LanguageManager.GetTrText("_NTRIP_failed"), e.Message, "#AS_BAD");
            }
            finally
            {
                // These steps run on success and on failure, so IsBusy is always cleared and any
                // waiter is released before the banner goes.
                IsBusy = false;
                waitEvent.Set();
                // The 3-second sleep blocks the thread that runs the callback, not the thread that
                // called the setup method.
                Thread.Sleep(3000);
                KillBanner();
            }
        }

        /// <summary>
        /// Completes the direct IP survey start; the outcome is handled as for NTRIP.
        /// </summary>
        private void StartDirectIpSurveyCallBack(IAsyncResult result)
        {
            // Logs the direct IP completion and then shares the NTRIP completion handling,
            // including its log text and banners.
            diagnostics.GNSSDiagnostics("****Sequence_RoverIpDirectSetup start completing");
            StartSurveyCallBack(result);
        }
    }
}
