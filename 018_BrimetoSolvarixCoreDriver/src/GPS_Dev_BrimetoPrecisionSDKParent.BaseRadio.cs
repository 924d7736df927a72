/*
 * Configures the receiver as an RTK base that sends corrections over an internal or external
 * radio, asks for rover or static streaming, and reads identity, service, subscription and
 * calibration details from a connected sensor into deviceInfo. The base sequence first checks for
 * rtkSurvey and for internal-radio support. It then builds link parameters and a radio correction
 * source from BaseStream, BaseWGS84 and the call arguments. Next it ends or cancels any earlier
 * survey and starts the new one, while showing progress banners and keeping IsBusy cleared.
 * RequestDeviceInfo reads each sensor property through GetValue, which turns a missing or failing
 * property into a default value that the caller checks before using.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Gnss.SensorProperties;
using Brimeto.Ssi.Interfaces.ServiceInfo;
using Brimeto.Ssi.Interfaces.SensorProperties;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools.Language;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        /// <summary>
        /// Starts the receiver as an RTK base broadcasting corrections over the internal radio
        /// (channel) or an external radio (port, baud rate, parity). Returns 1 when there is no
        /// receiver interface or starting the survey throws, 2 when the receiver lists no internal
        /// radio link type, and 0 otherwise.
        /// </summary>
        private int SequenceBaseStartupRadio(bool useInternalRadio, baudratemodes baudrate, paritymodes parity, byte port, int channel)
        {
            diagnostics.GNSSDiagnostics("***Sequence_BaseStartupRadio " + useInternalRadio.ToString() + "***");
            // Without a survey interface nothing can be configured. This returns 1 before any
            // banner appears, the same code a failed start gives.
            if (rtkSurvey == null)
            {
                return 1;
            }
            // The internal-radio check runs whatever useInternalRadio is, so a receiver that lists
            // no internal radio returns 2 for an external-radio request too.
            if (rtkSurvey.ListSupportedLinkParameterTypes().ToArray().Contains(LinkParameterType.InternalRadio) != true)
            {
                diagnostics.GNSSDiagnostics("    Sequence_BaseStartupRadio: InternalRadio not available");
                KillBanner();
                return 2;
            }
            // IsBusy is cleared here and again on every exit path below.
            IsBusy = false;
            PresentBanner(LanguageManager.GetTrText("_PleaseWait"), LanguageManager.GetTrText("_S9_Init"), -1);
            diagnostics.GNSSDiagnostics("    RTK Base start");
            // UpdatePosition gets the configured base position BaseWGS84, a four-element float
            // array left at zero, and tilt turned off.
            float[] array = new float[4];
            UpdatePosition(BaseWGS84, "", useTilt: false, array, "");
            UpdateFixType(GpsQuality.SurveyModeInit, 3);
            // Stream types are logged only while diagnostics are running. cmrx has no case of its
            // own, so it is logged as "streamtype.none".
            if (diagnostics.GNSSdiagstarted)
            {
                switch (BaseStream)
                {
                case streamtype.cmr:
                    diagnostics.GNSSDiagnostics("streamtype.cmr");
                    break;
                case streamtype.cmrplus:
                    diagnostics.GNSSDiagnostics("streamtype.cmrplus");
                    break;
                case streamtype.rtcm1:
                    diagnostics.GNSSDiagnostics("streamtype.rtcm1");
                    break;
                case streamtype.rtcm2:
                    diagnostics.GNSSDiagnostics("streamtype.rtcm2");
                    break;
                case streamtype.rtcm3:
                    diagnostics.GNSSDiagnostics("streamtype.rtcm3");
                    break;
                case streamtype.rtcmauto:
                    diagnostics.GNSSDiagnostics("streamtype.rtcmauto");
                    break;
                case streamtype.rtcmgeneral:
                    diagnostics.GNSSDiagnostics("streamtype.rtcmgeneral");
                    break;
                default:
                    diagnostics.GNSSDiagnostics("streamtype.none");
                    break;
                }
            }
            ICorrectionDataSource correctionDataSource = null;
            SurveySettings startParameters = null;
            // The feature list stays empty and goes into SurveySettings in both branches, so the
            // survey starts with no RTK features.
            List<IRtkFeature> list = new List<IRtkFeature>();
            UpdateBanner(LanguageManager.GetTrText("_S9_SetRadio"), LanguageManager.GetTrText("_S9_Init"), "", "", "");
            if (useInternalRadio)
            {
                // The result is cast directly, so a link parameter of another type raises
                // InvalidCastException, which no catch in this method handles.
                ILinkParameterInternalRadioSettings linkParameterInternalRadioSettings = (ILinkParameterInternalRadioSettings)rtkSurvey.CreateLinkParameter(LinkParameterType.InternalRadio);
                correctionDataSource = rtkSurvey.CreateCorrectionDataSource(CorrectionDataSourceType.Radio);
                // If the radio source does not have the base-settings interface, no format,
                // channel, coordinates or name is set. The survey is still started with the link
                // and source as created.
                if (correctionDataSource is ICorrectionDataSourceRadioBaseSettings iCorrectionDataSourceRadioBaseSettings)
                {
                    // Format mapping: cmr gives Cmr, cmrplus gives CmrPlus, cmrx gives CmrX and
                    // rtcm2 gives Rtcm2. Every other stream, including rtcm1, rtcmauto,
                    // rtcmgeneral and none, gets Rtcm3.
                    if (BaseStream == streamtype.cmr)
                    {
                        iCorrectionDataSourceRadioBaseSettings.DataFormat = CorrectionDataFormat.Cmr;
                    }
                    else if (BaseStream == streamtype.cmrplus)
                    {
                        iCorrectionDataSourceRadioBaseSettings.DataFormat = CorrectionDataFormat.CmrPlus;
                    }
                    else if (BaseStream == streamtype.cmrx)
                    {
                        iCorrectionDataSourceRadioBaseSettings.DataFormat = CorrectionDataFormat.CmrX;
                    }
                    else if (BaseStream == streamtype.rtcm2)
                    {
                        iCorrectionDataSourceRadioBaseSettings.DataFormat = CorrectionDataFormat.Rtcm2;
                    }
                    else
                    {
                        iCorrectionDataSourceRadioBaseSettings.DataFormat = CorrectionDataFormat.Rtcm3;
                    }
                    // ChannelId is set before the scan, and the scan only finds the frequency for
                    // BaseFrequency and the banner. If no scanned channel has this Id,
                    // BaseFrequency keeps its earlier value and the channel banner is not shown.
                    linkParameterInternalRadioSettings.ChannelId = channel;
                    foreach (IRadioChannel item in linkParameterInternalRadioSettings.ScanForChannels())
                    {
                        if (channel == item.Id)
                        {
                            BaseFrequency = item.Frequency;
                            // F3 formats the frequency with three decimals, so a frequency of
                            // 438.125 shows as "438.125".
                            UpdateBanner(LanguageManager.GetTrText("_S9_SetRadio"), LanguageManager.GetTrText("_S9_Channel") + " " + channel + "," + LanguageManager.GetTrText("_S9_Frequency") + " " + item.Frequency.ToString("F3"), -1);
                            break;
                        }
                    }
                    // Coordinates take longitude first, then latitude, then altitude.
                    iCorrectionDataSourceRadioBaseSettings.Coordinates = new Coordinates(BaseWGS84.lon, BaseWGS84.lat, BaseWGS84.alt);
                    // Every RTCM stream, including rtcm1, rtcmauto and rtcmgeneral, names the
                    // station "RTCM0001". The CMR formats and none get "0001".
                    if (BaseStream == streamtype.rtcm1 || BaseStream == streamtype.rtcm2 || BaseStream == streamtype.rtcm3 || BaseStream == streamtype.rtcmgeneral || BaseStream == streamtype.rtcmauto)
                    {
                        iCorrectionDataSourceRadioBaseSettings.Name = "RTCM0001";
                    }
                    else
                    {
                        iCorrectionDataSourceRadioBaseSettings.Name = "0001";
                    }
                    // Code carries the base index after a "PM:" prefix, so BaseIndex 5 gives
                    // "PM:5".
                    iCorrectionDataSourceRadioBaseSettings.Code = "PM:" + BaseIndex;
                }
                startParameters = new SurveySettings(linkParameterInternalRadioSettings, correctionDataSource, list);
            }
            else
            {
                // Same direct cast as the internal branch: a link parameter of another type throws
                // outside the try blocks.
                ILinkParameterExternalRadioSettings linkParameterExternalRadioSettings = (ILinkParameterExternalRadioSettings)rtkSurvey.CreateLinkParameter(LinkParameterType.ExternalRadio);
                correctionDataSource = rtkSurvey.CreateCorrectionDataSource(CorrectionDataSourceType.Radio);
                if (correctionDataSource is ICorrectionDataSourceRadioBaseSettings iCorrectionDataSourceRadioBaseSettings2)
                {
                    if (BaseStream == streamtype.cmr)
                    {
                        iCorrectionDataSourceRadioBaseSettings2.DataFormat = CorrectionDataFormat.Cmr;
                    }
                    else if (BaseStream == streamtype.cmrplus)
                    {
                        iCorrectionDataSourceRadioBaseSettings2.DataFormat = CorrectionDataFormat.CmrPlus;
                    }
                    else if (BaseStream == streamtype.cmrx)
                    {
                        iCorrectionDataSourceRadioBaseSettings2.DataFormat = CorrectionDataFormat.CmrX;
                    }
                    else if (BaseStream == streamtype.rtcm2)
                    {
                        iCorrectionDataSourceRadioBaseSettings2.DataFormat = CorrectionDataFormat.Rtcm2;
                    }
                    else
                    {
                        iCorrectionDataSourceRadioBaseSettings2.DataFormat = CorrectionDataFormat.Rtcm3;
                    }
                    // Only the port, baud rate and parity change. The serial frame is always 8
                    // data bits and 1 stop bit.
                    linkParameterExternalRadioSettings.Port = port;
                    linkParameterExternalRadioSettings.BaudRate = BaudrateToInt(baudrate);
                    linkParameterExternalRadioSettings.DataBits = 8;
                    linkParameterExternalRadioSettings.StopBits = 1;
                    // Every parity mode other than odd or even maps to Parity.None.
                    if (parity == paritymodes.parity_odd)
                    {
                        linkParameterExternalRadioSettings.Parity = Parity.Odd;
                    }
                    else if (parity == paritymodes.parity_even)
                    {
                        linkParameterExternalRadioSettings.Parity = Parity.Even;
                    }
                    else
                    {
                        linkParameterExternalRadioSettings.Parity = Parity.None;
                    }
                    iCorrectionDataSourceRadioBaseSettings2.Coordinates = new Coordinates(BaseWGS84.lon, BaseWGS84.lat, BaseWGS84.alt);
                    if (BaseStream == streamtype.rtcm1 || BaseStream == streamtype.rtcm2 || BaseStream == streamtype.rtcm3 || BaseStream == streamtype.rtcmgeneral || BaseStream == streamtype.rtcmauto)
                    {
                        iCorrectionDataSourceRadioBaseSettings2.Name = "RTCM0001";
                    }
                    else
                    {
                        iCorrectionDataSourceRadioBaseSettings2.Name = "0001";
                    }
                    // Unlike the internal-radio branch, the external-radio source always gets the
                    // fixed code "code" rather than the base index.
                    iCorrectionDataSourceRadioBaseSettings2.Code = "code";
                }
                startParameters = new SurveySettings(linkParameterExternalRadioSettings, correctionDataSource, list);
            }
            // Before starting, a survey that is stopped or running is ended, and one still
            // starting is cancelled. A failure here is only logged, so the new start is still
            // tried.
            try
            {
                diagnostics.GNSSDiagnostics("****Sequence_BaseStartupRadio end survey");
                // A survey in any other state is left as it is.
                if (rtkSurvey.SurveyState == SurveyState.Stopped || rtkSurvey.SurveyState == SurveyState.Running)
                {
                    rtkSurvey.EndSurvey();
                }
                else if (rtkSurvey.SurveyState == SurveyState.Starting)
                {
                    rtkSurvey.CancelStartSurvey();
                }
                diagnostics.GNSSDiagnostics("****Sequence_BaseStartupRadio end survey done");
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "RTK Base end survey failed");
            }
            try
            {
                diagnostics.GNSSDiagnostics("****Sequence_BaseStartupRadio start");
                // A failed start is logged and returns 1, without the "base started" banner.
                rtkSurvey.StartSurvey(startParameters);
                diagnostics.GNSSDiagnostics("****Sequence_BaseStartupRadio start done");
                // On success this first "base started" banner stays up until the 3-second wait in
                // the finally block ends.
                UpdateBanner(LanguageManager.GetTrText("_S9_BSdone"), LanguageManager.GetTrText("_modalName6"), "", "", "");
            }
            catch (Exception ex2)
            {
                diagnostics.GNSSDiagnostics(ex2, "RTK Base start failed");
                // The return happens only after the finally block runs, so even a failed start
                // signals waitEvent and blocks for 3 seconds.
                IsBusy = false;
                KillBanner();
                return 1;
            }
            finally
            {
                // The finally block runs on success and on failure. It signals waitEvent, sleeps 3
                // seconds on the calling thread, and removes the banner.
                IsBusy = false;
                waitEvent.Set();
                Thread.Sleep(3000);
                KillBanner();
            }
            // After the finally block of a started survey the "base started" banner is shown again
            // for another 3 seconds.
            UpdateBanner(LanguageManager.GetTrText("_S9_BSdone"), LanguageManager.GetTrText("_modalName6"), "", "", "");
            // With the 3-second wait in the finally block, a successful call blocks its thread for
            // at least 6 seconds.
            Thread.Sleep(3000);
            KillBanner();
            IsBusy = false;
            diagnostics.GNSSDiagnostics(" ---END SeqBasestartupRadio---");
            return 0;
        }

        /// <summary>
        /// Returns false when there is no positioning interface. Returns true, calling nothing,
        /// when mode equals currentWorkingMode. Rover and Static call SetStreamingPositioning with
        /// 1 and the mode, then return true. Any other mode returns false.
        /// </summary>
        protected bool SetWorkingMode(workingmode mode)
        {
            diagnostics.GNSSDiagnostics(" SetWorkingMode: " + mode.ToString());
            if (positioning == null)
            {
                return false;
            }
            if (currentWorkingMode == mode)
            {
                return true;
            }
            if (mode == workingmode.Rover)
            {
                SetStreamingPositioning(1, workingmode.Rover);
            }
            else
            {
                // Modes other than Rover and Static are turned down here without touching the
                // receiver.
                if (mode != workingmode.Static)
                {
                    return false;
                }
                SetStreamingPositioning(1, workingmode.Static);
            }
            return true;
        }

        /// <summary>
        /// Fills deviceInfo from the sensor. Returns false when the driver is not Running, when the
        /// sensor is not connected, or when an exception reaches the catch below. Because GetValue
        /// catches its own errors, single property failures do not turn the result false.
        /// </summary>
        protected bool RequestDeviceInfo()
        {
            diagnostics.GNSSDiagnostics("RequestDeviceInfo start");
            bool result = true;
            string text = "";
            if (!Running)
            {
                return false;
            }
            // A null Sensor passes this check. The GetInterface call then throws, the catch logs
            // it, and false is returned.
            if (Sensor != null && Sensor.ConnectionState != ConnectionState.Connected)
            {
                return false;
            }
            try
            {
                sensorProperties = Sensor.GetInterface<ISsiSensorProperties>();
                diagnostics.GNSSDiagnostics("RequestDeviceInfo _ssiSensorProperties" + (sensorProperties != null));
                // With no properties interface nothing is read, yet result stays true and
                // deviceInfo.Diagnostics still runs.
                if (sensorProperties != null)
                {
                    diagnostics.GNSSDiagnostics("RequestDeviceInfo before ISensorNameProperty");
                    deviceInfo.DeviceName = GetValue<ISensorNameProperty, string>(SensorPropertyType.Name);
                    diagnostics.GNSSDiagnostics("RequestDeviceInfo DeviceName: " + deviceInfo.DeviceName);
                    diagnostics.GNSSDiagnostics("RequestDeviceInfo before ISensorModelProperty");
                    text = GetValue<ISensorModelProperty, string>(SensorPropertyType.Model);
                    diagnostics.GNSSDiagnostics("RequestDeviceInfo Model: " + text);
                    // If the name does not already contain both words of a two-word model, any
                    // earlier suffix after ';' is cut off and the model is appended. For example,
                    // "R12i;old" with model "R12 X" becomes "R12i; R12 X". A name with ';' at
                    // index 0 is not cut. A model that could not be read (null) leaves the name as it is.
                    if (deviceInfo.DeviceName != null && deviceInfo.DeviceName.Trim().Length > 0 && text != null)
                    {
                        string[] array = text.Split(' ');
                        if (array.Length != 2 || !deviceInfo.DeviceName.Contains(array[0]) || !deviceInfo.DeviceName.Contains(array[1]))
                        {
                            int separatorIndex = deviceInfo.DeviceName.IndexOf(';');
                            if (separatorIndex > 0)
                            {
                                deviceInfo.DeviceName = deviceInfo.DeviceName.Substring(0, separatorIndex);
                            }
                            deviceInfo.DeviceName = deviceInfo.DeviceName + "; " + text;
                        }
                    }
                    else if (text != null)
                    {
                        // A missing or blank name is replaced by the model string alone.
                        deviceInfo.DeviceName = text;
                    }
                    diagnostics.GNSSDiagnostics("RequestDeviceInfo before receiverType");
                    receiverType = GetValue<ISensorReceiverIdProperty, int>(SensorPropertyTypeGnss.ReceiverId);
                    diagnostics.GNSSDiagnostics("RequestDeviceInfo receiverType" + receiverType);
                    // When to is true, the value just read is replaced by 167. Otherwise the
                    // receiver id property is read a second time, and a failed read gives 0.
                    if (to)
                    {
                        receiverType = 167;
                    }
                    else
                    {
                        receiverType = GetValue<ISensorReceiverIdProperty, int>(SensorPropertyTypeGnss.ReceiverId);
                    }
                    // A positive id forces the receiver type. Because _deviceInfo is passed by
                    // ref, ForceReceiverType may assign it. An id of 0, which is what a failed
                    // read returns, falls back to parsing the model text, and only when a model
                    // was read.
                    if (receiverType > 0)
                    {
                        diagnostics.GNSSDiagnostics("RequestDeviceInfo receiverType" + receiverType);
                        PortableReceiverInfo.ForceReceiverType(ref _deviceInfo, receiverType, _gnssDriverModel);
                    }
                    else
                    {
                        diagnostics.GNSSDiagnostics("RequestDeviceInfo receiverType ?");
                        if (text != null)
                        {
                            readDeviceDetails(text);
                        }
                    }
                    // Serial and Firmware become null when the property is missing or the read
                    // fails.
                    deviceInfo.Serial = GetValue<ISensorSerialNumberProperty, string>(SensorPropertyType.SerialNumber);
                    diagnostics.GNSSDiagnostics("RequestDeviceInfo Serial" + deviceInfo.Serial);
                    deviceInfo.Firmware = GetValue<ISensorFirmwareProperty, string>(SensorPropertyType.Firmware);
                    diagnostics.GNSSDiagnostics("RequestDeviceInfo Firmware" + deviceInfo.Firmware);
                    ISsiServiceInfo serviceInfo = Sensor.GetInterface<ISsiServiceInfo>();
                    if (serviceInfo != null)
                    {
                        INextServiceDateInfo info = serviceInfo.GetInfo<INextServiceDateInfo>();
                        if (info != null)
                        {
                            // ToShortDateString uses the current culture, and this replaces any
                            // earlier Service text.
                            text = ((IServiceInfo<DateTime>)info).Value.ToShortDateString();
                            deviceInfo.Service = text;
                        }
                        IServiceRequiredInfo requiredInfo = serviceInfo.GetInfo<IServiceRequiredInfo>();
                        if (requiredInfo != null)
                        {
                            // The flag is appended to whatever Service holds, giving for example a
                            // date followed by " Service required: No". Without a date it is
                            // appended to the earlier value, or to an empty string when Service is
                            // null.
                            string serviceRequired = (((IServiceInfo<bool>)requiredInfo).Value ? "Yes" : "No");
                            deviceInfo.Service = deviceInfo.Service + " Service required: " + serviceRequired;
                        }
                    }
                    // Subscriptions are cleared before LoadSubscriptions() runs, so stale entries from an earlier
                    // device do not remain.
                    deviceInfo.Subscriptions.Clear();
                    LoadSubscriptions();
                    // The value is reset to empty, so a receiver without an IMU shows nothing. An
                    // IMU receiver gets its calibration status, or "unknown" when that status is
                    // null or empty.
                    deviceInfo.CalibrationPoleBiasExpired = string.Empty;
                    if (supportsIMU)
                    {
                        string text3 = GetCalibrationStatus();
                        deviceInfo.CalibrationPoleBiasExpired = ((!string.IsNullOrEmpty(text3)) ? text3 : "unknown");
                    }
                }
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "RequestDeviceInfo exception");
                result = false;
            }
            // Diagnostics are written even after an exception, showing what was filled in before
            // it.
            deviceInfo.Diagnostics();
            return result;
        }

        /// <summary>
        /// Reads one sensor property through sensorProperties. Returns default(TValue) (null for strings, 0 for
        /// ints) when the property is absent or the read throws, so callers must treat those values
        /// as "not available".
        /// </summary>
        private TValue GetValue<TProperty, TValue>(SensorPropertyType<TProperty> propertyType) where TProperty : class, ISensorProperty<TValue>
        {
            try
            {
                // A property that is absent and a read that throws both end at the default return
                // below.
                TProperty val = sensorProperties.GetProperty(propertyType);
                if (val != null)
                {
                    return val.Value;
                }
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
            }
            return default(TValue);
        }

        /// <summary>
        /// Returns null when inertialNavigation is not set or the query throws; callers need to handle null.
        /// </summary>
        private CalibrationAgeInformation GetCalibrationAgeInformation()
        {
            // Without an inertial navigation interface, null is returned before anything is
            // queried.
            if (inertialNavigation == null)
            {
                return null;
            }
            try
            {
                return inertialNavigation.GetCalibrationAgeInformation();
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
                return null;
            }
        }
    }
}
