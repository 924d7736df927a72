/*
 * Starts an RTK survey whose corrections come over a GSM dial-in link, taking one of three modem
 * paths (internal, Bluetooth or controller modem) from the stored GSM correction parameters. Each
 * path first checks that the survey lists the matching link type. It then builds the link
 * parameter with a PIN and a correction data source carrying the dial-in number and the dial, init
 * and hang-up commands. These go to StartSurvey together with any network RTK feature, after the
 * survey-state and data-received handlers are attached. A start failure whose message contains one
 * specific token gets a single retry with the Sequence_Step1 result treated as false. Every pass
 * that ends with exit set clears IsBusy and signals waitEvent.
 */
using System;
using System.Linq;
using System.Threading;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Ssi;
using Brimeto.Ssi.DriverManagement;
using Brimeto.Ssi.Interfaces.Gnss.Base;
using Brimeto.Ssi.Interfaces.Portable.Device;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Portable;
using Common = Brimeto.Ssi.Common;
using Brimeto.Solvarix.Core.Utils;
using System.Collections.Generic;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Solvarix.Tools.Language;
using LangMan = Brimeto.Solvarix.Tools.Language.LanguageManager;
using Brimeto.Solvarix.IDiagnostics;
using static Brimeto.Ssi.Interfaces.Gnss.Rtk.LinkParameterConfiguration;
using Brimeto.Licensing;
using Android.Content.PM;
using static Brimeto.Ssi.DriverCommon.Common.BrimetoLocation;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        /// <returns>0: success, 1: no RTK survey exists, 2: a setting (bluetooth, internal, or external modems) not supported</returns>
        private int Sequence_RoverGSMSetup()
        {
            // This returns before IsBusy is set or any banner is shown, so there is no UI state to
            // undo.
            if (rtkSurvey == null)
            {
                return 1;
            }

            // The result of Sequence_Step1 decides whether the network RTK feature is requested,
            // and whether a failed start may be retried.
            bool stepOk = Sequence_Step1();
            bool exit = true;

            IsBusy = true;
            diagnostics.GNSSDiagnostics("****Sequence_RoverGSMSetup****");
            CorrectionParams.Diagnostics();

            ILinkParameter selectedLinkParameter = null;
            ICorrectionDataSource selectedCorrectionDataSource;
            List<IRtkFeature> rtkFeaturesToActivate = new List<IRtkFeature>();
            IEnumerable<LinkParameterType> supportedLinkParameterTypes;
            IEnumerable<RtkFeatureType> supportedRtkFeatureTypes;

            ICorrectionDataSourceGSMBaseSettings cdsBase;

            bool retry;
            do
            {
                retry = false;
                // This is reset on each pass so that the finally block only unsubscribes the
                // handler attached during that pass.
                cdsBase = null;

                try
                {
                    supportedLinkParameterTypes = rtkSurvey.ListSupportedLinkParameterTypes().ToArray();

                    rtkSurvey.SurveyStateChanged += OnSurveyStateChanged;

                    // The field is zeroed before the DataReceived handler is attached, so it
                    // starts from zero for this survey start.
                    receivedBytes = 0;

                    rtkSurvey.DataReceived += OnCorrectionDataReceived;

                    selectedLinkParameter = null;

                    // This source exists here only to supply the Type for the feature query below;
                    // each modem branch replaces it with the source it actually configures.
                    selectedCorrectionDataSource = rtkSurvey.CreateCorrectionDataSource(CorrectionDataSourceType.InternalGsmModem);

                    rtkFeaturesToActivate = new List<IRtkFeature>();

                    supportedRtkFeatureTypes = rtkSurvey.ListSupportedRtkFeatureTypes(selectedCorrectionDataSource.Type);

                    // On the first pass, with stepOk true and the feature supported, the feature
                    // is added. On a retry pass stepOk is false, so the else branch runs. That
                    // sets exit back to true, which lets the retry pass's finally block do the
                    // cleanup.
                    if (stepOk && (supportedRtkFeatureTypes != null) && (supportedRtkFeatureTypes.Contains(RtkFeatureType.RTCM3NetworkRtkInformation)))
                    {
                        var rtkFeature = rtkSurvey.CreateRtkFeature(RtkFeatureType.RTCM3NetworkRtkInformation);
                        rtkFeaturesToActivate.Add(rtkFeature);
                    }
                    else
                    {
                        exit = true;
                    }

                    // The internal modem takes priority over Bluetooth mode, and any other COM
                    // mode falls through to the controller modem.
                    if (CorrectionParams.GSM.UseInternal)
                    {
                        if (!supportedLinkParameterTypes.Contains(LinkParameterType.InternalModem))
                        {
                            KillBanner();
                            diagnostics.GNSSDiagnostics("    Sequence_RoverGSMSetup: InternalModem not supported");
                            ShowMessageBox("RTK", "InternalModem not supported");

                            // This return still passes through finally. Since exit is true there,
                            // IsBusy is cleared, waitEvent is set and the three-second pause runs
                            // before the method returns 2.
                            return 2;
                        }

                        UpdateBanner(CorrectionParams.CommonName, LanguageManager.GetTrText("_NTRIP_ConnTo"), "", "", "");

                        diagnostics.GNSSDiagnostics("    RTK Survey start");

                        selectedLinkParameter = rtkSurvey.CreateLinkParameter(LinkParameterType.InternalModem);
                        ILinkParameterInternalModemSettings linkParamIntMdm = selectedLinkParameter as ILinkParameterInternalModemSettings;
                        // A blank or whitespace-only PIN is replaced by "0000". The same default
                        // is used in all three branches.
                        if (CorrectionParams.GSM.PIN.Trim() == string.Empty)
                            linkParamIntMdm.Pin = "0000";
                        else
                            linkParamIntMdm.Pin = CorrectionParams.GSM.PIN;

                        selectedCorrectionDataSource = rtkSurvey.CreateCorrectionDataSource(CorrectionDataSourceType.InternalGsmModem);
                        ICorrectionDataSourceGSMInternalSettings cdsIntMdm = selectedCorrectionDataSource as ICorrectionDataSourceGSMInternalSettings;
                        // If the cast fails, cdsBase stays null and the unconfigured source is
                        // still passed to the survey.
                        if (cdsIntMdm != null)
                        {
                            cdsBase = cdsIntMdm;
                            cdsBase.DialInStatusChanged += OnDialInStatusChanged;
                            cdsIntMdm.DataFormat = CorrectionDataFormat.RTKEncapsulatedUnknownStructure;
                            cdsIntMdm.DialInNumber = CorrectionParams.GSM.Number;
                            cdsIntMdm.DialCommand = CorrectionParams.GSM.Dial;
                            // A blank first init string falls back to the plain "AT" command.
                            if (CorrectionParams.GSM.Init1.Trim() == string.Empty)
                                cdsIntMdm.DialInitCommand = "AT";
                            else
                                cdsIntMdm.DialInitCommand = CorrectionParams.GSM.Init1;
                        }
                    }
                    else if (CorrectionParams.GSM.COMpar.Mode == comparams.paramsMode.DeviceBluetooth)
                    {
                        if (!supportedLinkParameterTypes.Contains(LinkParameterType.BluetoothModem))
                        {
                            KillBanner();
                            diagnostics.GNSSDiagnostics("    Sequence_RoverGSMSetup: BluetoothModem not supported");
                            ShowMessageBox("RTK", "BluetoothModem not supported");

                            return 2;
                        }

                        UpdateBanner(CorrectionParams.CommonName, LanguageManager.GetTrText("_NTRIP_ConnTo"), "", "", "");

                        diagnostics.GNSSDiagnostics("    RTK Survey start");

                        selectedLinkParameter = rtkSurvey.CreateLinkParameter(LinkParameterType.BluetoothModem);
                        ILinkParameterBluetoothModemSettings linkParamBluMdm = selectedLinkParameter as ILinkParameterBluetoothModemSettings;
                        // The Bluetooth modem is addressed by the address stored in the GSM COM
                        // parameters.
                        linkParamBluMdm.BluetoothAddress = CorrectionParams.GSM.COMpar.address;
                        if (CorrectionParams.GSM.PIN.Trim() == string.Empty)
                            linkParamBluMdm.ModemPin = "0000";
                        else
                            linkParamBluMdm.ModemPin = CorrectionParams.GSM.PIN;

                        selectedCorrectionDataSource = rtkSurvey.CreateCorrectionDataSource(CorrectionDataSourceType.ExternalGsmModem);
                        ICorrectionDataSourceGSMExternalSettings cdsBluMdm = selectedCorrectionDataSource as ICorrectionDataSourceGSMExternalSettings;
                        if (cdsBluMdm != null)
                        {
                            cdsBase = cdsBluMdm;
                            cdsBase.DialInStatusChanged += OnDialInStatusChanged;
                            cdsBluMdm.DataFormat = CorrectionDataFormat.RTKEncapsulatedUnknownStructure;
                            cdsBluMdm.DialInNumber = CorrectionParams.GSM.Number;
                            cdsBluMdm.DialCommand = CorrectionParams.GSM.Dial;
                            if (CorrectionParams.GSM.Init1.Trim() == string.Empty)
                                cdsBluMdm.DialInitCommand = "AT";
                            else
                                cdsBluMdm.DialInitCommand = CorrectionParams.GSM.Init1;
                            // Only the Bluetooth and controller paths set a hang-up command; the
                            // internal path does not.
                            cdsBluMdm.HangUpCommand = CorrectionParams.GSM.Hangup;
                        }
                    }
                    else
                    {
                        if (!supportedLinkParameterTypes.Contains(LinkParameterType.ControllerModem))
                        {
                            KillBanner();
                            diagnostics.GNSSDiagnostics("    Sequence_RoverGSMSetup: ControllerModem not supported");
                            ShowMessageBox("RTK", "ControllerModem not supported");

                            return 2;
                        }

                        UpdateBanner(CorrectionParams.CommonName, LanguageManager.GetTrText("_NTRIP_ConnTo"), "", "", "");

                        diagnostics.GNSSDiagnostics("    RTK Survey start");

                        selectedLinkParameter = rtkSurvey.CreateLinkParameter(LinkParameterType.ControllerModem);
                        ILinkParameterControllerModemSettings linkParamCtrlModem = selectedLinkParameter as ILinkParameterControllerModemSettings;

                        if (CorrectionParams.GSM.PIN.Trim() == string.Empty)
                            linkParamCtrlModem.Pin = "0000";
                        else
                            linkParamCtrlModem.Pin = CorrectionParams.GSM.PIN;

                        int portNum = 1;
                        try
                        {
                            // Everything after the first three characters is parsed as the port
                            // number, so "COM4" gives 4. A name like "COM" (empty tail), a name
                            // shorter than three characters, or a non-numeric tail throws, and the
                            // port falls back to 1.
                            portNum = int.Parse(CorrectionParams.GSM.PortName.Substring(3));
                        }
                        catch (Exception exc)
                        {
                            diagnostics.GNSSDiagnostics(exc, "general exception");
                            portNum = 1;
                        }

                        linkParamCtrlModem.Port = portNum;

                        selectedCorrectionDataSource = rtkSurvey.CreateCorrectionDataSource(CorrectionDataSourceType.ExternalGsmModem);
                        ICorrectionDataSourceGSMExternalSettings cdsCtrlMdm = selectedCorrectionDataSource as ICorrectionDataSourceGSMExternalSettings;
                        if (cdsCtrlMdm != null)
                        {
                            cdsBase = cdsCtrlMdm;
                            cdsBase.DialInStatusChanged += OnDialInStatusChanged;
                            cdsCtrlMdm.DataFormat = CorrectionDataFormat.RTKEncapsulatedUnknownStructure;
                            cdsCtrlMdm.DialInNumber = CorrectionParams.GSM.Number;
                            cdsCtrlMdm.DialCommand = CorrectionParams.GSM.Dial;
                            if (CorrectionParams.GSM.Init1.Trim() == string.Empty)
                                cdsCtrlMdm.DialInitCommand = "AT";
                            else
                                cdsCtrlMdm.DialInitCommand = CorrectionParams.GSM.Init1;
                            cdsCtrlMdm.HangUpCommand = CorrectionParams.GSM.Hangup;
                        }
                    }

                    // The link, the chosen source and the possibly empty feature list are bundled
                    // into one settings object for StartSurvey.
                    SurveySettings surveySettings = new SurveySettings(selectedLinkParameter, selectedCorrectionDataSource, rtkFeaturesToActivate);

                    diagnostics.GNSSDiagnostics("****Sequence_RoverGSMSetup start");

                    rtkSurvey.StartSurvey(surveySettings);
                    diagnostics.GNSSDiagnostics("****Sequence_RoverGSMSetup start done");

                    // This is set only after StartSurvey returns without throwing; the finally
                    // block reads it to choose whether to show the success banner.
                    connectedcorr = true;
                    diagnostics.PerformanceDiagnostics("0;GSM start");
                    // These record the start time and the performance-log flag for this survey
                    // start.
                    rtkStartTime = DateTime.Now;
                    performanceLogInit = true;
                }
                catch (Exception exc)
                {
                    diagnostics.GNSSDiagnostics(exc, "RTK Survey start failed: ");
                    // A retry happens only on the first pass, since stepOk is cleared below. The
                    // message is upper-cased, so the token match ignores case.
                    if (stepOk && exc.Message.ToUpper().Contains("XFILL"))
                    {
                        // With exit false, the finally block skips the busy-flag reset, the
                        // waitEvent signal and the banner removal, so the retry pass takes them
                        // over.
                        exit = false;
                        stepOk = false;
                        retry = true;
                    }
                    else
                    {
                        // The failure text and exception message are shown before the banner is
                        // removed. The finally block then runs with exit true and repeats the
                        // busy-flag reset and banner removal.
                        UpdateBanner("", "", LanguageManager.GetTrText("_NTRIP_failed"), exc.Message, "#AS_GOOD");
                        connectedcorr = false;
                        IsBusy = false;
                        KillBanner();
                    }
                }
                finally
                {
                    // The dial-in status handler is detached after every start attempt, whether or
                    // not it succeeded.
                    if (cdsBase != null)
                    {
                        cdsBase.DialInStatusChanged -= OnDialInStatusChanged;
                    }
                    if (exit)
                    {
                        if (connectedcorr)
                        {
                            UpdateBanner("", "", LanguageManager.GetTrText("_NTRIP_ConnOK"), "", "#AS_GOOD");
                        }

                        IsBusy = false;

                        // Setting waitEvent releases any waiter. The three-second sleep keeps the
                        // final success or failure banner visible before KillBanner removes it.
                        waitEvent.Set();
                        Thread.Sleep(3000);
                        KillBanner();
                    }
                }
            }
            while (retry);

            // The method reaches 0 after a failed start as well, so connectedcorr, not the return
            // value, shows whether corrections were connected.
            return 0;
        }
    }
}
