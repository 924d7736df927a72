/*
 * Retrieves device information, scans for Bluetooth modems, fetches an NTRIP source table,
 * installs option codes and switches working modes for the receiver. The info and source-table
 * paths can start the receiver just for the request, block on the shared waitEvent until other
 * code signals it or a timeout ends the wait, then stop the receiver again if it was not running
 * before. The Bluetooth scan is asynchronous: ScanBluetoothDevices keeps a link-parameter object
 * in bluetoothModemSettings and starts the load. The callback hands the result to the main thread,
 * where ScanBluetoothDevicesCompleted fills the name and address lists and signals the interface.
 * State is shared through fields such as deviceInfo, SrcTbl, getInfo and waitEvent.
 */
using System;
using System.Linq;
using System.Threading;

using Xamarin.Essentials;

using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools.Language;

using Brimeto.Ssi;
using Brimeto.Ssi.Interfaces.Gnss;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        #region GNSS DEVICE

        // GET INFO
        // ============================================================================================
        public override Model.DeviceInfo GetInfo(bool handleStopOutside)
        {
            // Stored in a field so doWeNeedPeripheralInfo can leave the receiver running for the
            // caller. It is cleared afterwards so later calls stop the receiver again by default.
            _handleStopOutside = handleStopOutside; // Handle stop outside

            // The return value is ignored; the caller gets the deviceInfo field, which the helper
            // fills in.
            doWeNeedPeripheralInfo();

            _handleStopOutside = false;
            return deviceInfo;
        }
        private Model.DeviceInfo doWeNeedPeripheralInfo()
        {
            // While the receiver is already running, the current deviceInfo is returned without
            // starting anything or waiting.
            if (Running)
                return deviceInfo;

            // True only when a sensor object exists and its state is Disconnected; a null sensor
            // gives false.
            wasSensorBeforeInfoConnected = sensor != null && sensor.ConnectionState == Brimeto.Ssi.Connection.ConnectionState.Disconnected;

            deviceInfo.DeviceName = "unknown";
            getInfo = true;
            // The event is reset before StartGPS so that an earlier Set cannot end the wait below
            // at once.
            waitEvent.Reset();

            // If the start fails, nothing is waited for and the info holds only the fixed
            // manufacturer and an "unknown" name.
            if (!StartGPS())
            {
                deviceInfo.Manufacturer = "Brimeto";
                deviceInfo.DeviceName = "unknown";
                return deviceInfo;
            }

            // Wait for connection to occur
            waitEvent.WaitOne(5000);
            // The result of the 5000 ms wait is not checked, so a timeout and a signal continue
            // the same way. The receiver is stopped here unless the caller asked to handle
            // stopping itself.
            if (!_handleStopOutside)
            {
                StopGPS(false);
            }

            return deviceInfo;
        }


        // FUNCTIONS
        // ====================================================================================
        public override void ShowConfig(object sender)
        {
            ClearLastMode();

            //Move Show BEARER Config to separate Activity
            var BEARERparams = new GPRS_BEARER_params(BEARER_params);
            // The dialog edits a copy, so BEARER_params changes and is saved only when
            // ShowBearerConfig returns true.
            if (ShowBearerConfig(_intaface, BEARERparams))
            {
                BEARER_params.CopyFrom(BEARERparams);

                SaveBEARERconfig(BEARER_params);
            }
        }

        // BLUETOOTH DEVICE SCAN
        // ====================================================================================
        public override void ScanBluetoothDevices()
        {
            getInfo = true;

            // Make sure that GPS is running and ISsiRtkSurvey has been initialized
            if (!Running)
                return;

            getInfo = true;

            // Without a running receiver or an rtkSurvey the method returns quietly, and the
            // interface gets no scan signal.
            if (rtkSurvey == null)
                return;

            // Make sure we support the bluetooth interface
            if (!rtkSurvey.ListSupportedLinkParameterTypes().ToArray().Contains(LinkParameterType.BluetoothModem))
            {
                // Exits
                KillBanner();
                // When the rover has no Bluetooth modem link type, the banner is removed, the case
                // is logged and a message box is shown; no scan starts.
                diagnostics.GNSSDiagnostics("    Sequence_RoverGSMSetup: BluetoothModem not supported");

                ShowMessageBox("RTK", "BluetoothModem not supported");
                return;
            }
            // Kept in a field because ScanBluetoothDevicesCompleted needs the same object to call
            // EndLoadBluetoothDevices.
            bluetoothModemSettings = (ILinkParameterBluetoothModemSettings)rtkSurvey.CreateLinkParameter(LinkParameterType.BluetoothModem);

            // Starts and performs asynchronous bluetooth scan
            bluetoothModemSettings?.BeginLoadBluetoothDevices(ScanBluetoothDevicesCallback, null);
        }

        private void ScanBluetoothDevicesCallback(IAsyncResult result)
        {
            // If the receiver stopped while the scan ran, the result is dropped:
            // EndLoadBluetoothDevices is not called and no signal is sent.
            if (!Running)
                return;

            // Need to run in UI thread since ILinkParameterBluetoothModemSettings is not thread safe and must be in UI thread.
            MainThread.BeginInvokeOnMainThread(() => ScanBluetoothDevicesCompleted(result));
        }

        private void ScanBluetoothDevicesCompleted(IAsyncResult result)
        {
            try
            {
                // A null settings object ends the method without signalling the interface.
                if (bluetoothModemSettings == null)
                    return;

                // Get results
                var BluetoothDevices = bluetoothModemSettings.EndLoadBluetoothDevices(result).BluetoothDevices.ToList();

                // Both lists are cleared so each scan replaces the last one. Names and addresses
                // are added in pairs, so the same index in both lists refers to the same device.
                BTInquiryName.Clear();
                BTInquiryAddress.Clear();

                foreach (var BluetoothDevice in BluetoothDevices)
                {
                    // Display BT device
                    BTInquiryName.Add(BluetoothDevice.Name);
                    BTInquiryAddress.Add(BluetoothDevice.Address);
                }
                // Send completion signal
                _intaface.SendReceivedBluetoothInfoSignal(this, BTInquiryName, BTInquiryAddress);

                diagnostics.GNSSDiagnostics("BT Device Scan Completed");
            }
            catch (Exception e)
            {
                diagnostics.GNSSDiagnostics(e, "BT Device Scan Error");
                // On any error listeners receive null for both lists instead of empty ones.
                _intaface.SendReceivedBluetoothInfoSignal(this, null, null);
            }
        }

        public override SourceTable GetSourceTable(string IPadd, string prt)
        {
            #region        SET NEW IP and PORT and check for current values

                if (SrcTbl != null)
                {
                    bool IsDataEmpty = SrcTbl.DataStreams.Count == 0;
                    // The cached table is reused only if it has at least one data stream and the
                    // same IP and port. For example, the same host and port with zero streams is
                    // fetched again. Otherwise the table is cleared and pointed at the new host.
                    if (!IsDataEmpty && SrcTbl.DnsIP == IPadd && SrcTbl.DnsPort == prt) // Check for current values
                    {
                        // Keep existing source table!!!
                        return SrcTbl;
                    }
                    SrcTbl.Casters.Clear();
                    SrcTbl.DataStreams.Clear();
                    SrcTbl.DnsIP = IPadd;
                    SrcTbl.DnsPort = prt;
                }
            #endregion

            // Remembered so a receiver started only for this fetch is stopped again and its button
            // turned off on every return after the start.
            bool wasRunning = Running;
            // If the start fails, null is returned with nothing to stop.
            if (!Running)
            {
                if (!StartGPS())
                    return null;
            }

            if(rtkSurvey == null)
            {
                if (!wasRunning) { StopGPS(false); _intaface.SendGNSSButtonOff(); }
                return null;
            }

            // Only the internal-internet NTRIP path fetches a source table here; the other paths
            // return null.
            if (!CorrectionParams.NTRIP.UseInternal)
            {
                if (!wasRunning) { StopGPS(false); _intaface.SendGNSSButtonOff(); }
                return null;
            }

            // Make sure we support the internal internet interface
            if (!rtkSurvey.ListSupportedLinkParameterTypes().ToArray().Contains(LinkParameterType.InternalInternet))
            {
                // Exits
                diagnostics.GNSSDiagnostics("GetSourceTable: InternalInternet not supported");

                if (!wasRunning) { StopGPS(false); _intaface.SendGNSSButtonOff(); }
                KillBanner();
                return null;
            }

            // Any active correction stream is stopped before the NTRIP setup sequence reconfigures
            // the link.
            if (ConnectedCorr)
                StopCorrections();

            PresentBanner(LanguageManager.GetTrText("_S9_SetParam"), LanguageManager.GetTrText("_S9_Init"), -1);

            // The reset comes before Sequence_RoverNtripSetup so that only a signal raised after
            // this point ends the wait.
            waitEvent.Reset();
            Sequence_RoverNtripSetup(true);

            int waitTime = 0;
            // Polls in 1 s steps, up to 60 of them. On a timeout SrcTbl is returned as it stands,
            // which may be the table cleared above.
            while (waitTime < 60)     // 1 minutes
            {
                if (waitEvent.WaitOne(1000, false))
                {
                    break;
                }
                waitTime++;
            }

            if (!wasRunning)
            {
                StopGPS(false);

                _intaface.SendGNSSButtonOff();
            }
            KillBanner();
            return SrcTbl;
        }

        // SUBSCRIPTIONS
        // ===================================================================================
        #region subscriptions 

        /// <summary>
        /// Used mostly with Unlock feature
        /// </summary>
        /// <param name="code">Option</param>
        /// <param name="result">Expiry Date</param>
        /// <returns></returns>
        public override bool SendSubscriptionUnlockCode(string code, out DateTime result)
        {
            // Stays at DateTime.MinValue on failure or when no REFSTATION subscription is found.
            result = DateTime.MinValue;
            var so = Sensor.GetInterface<ISsiOptionCode>(); // Note: on "regular" R10 GNSS cases (not embedded), the company number is ignored
            // Without the option-code interface the method reports false and installs nothing.
            if (so == null)
                return false;

            try
            {
                so.InstallOptionCode(code);
            }
            catch (Exception e)
            {
                diagnostics.GNSSDiagnostics(e,"");
                return false;
            }

            // Pauses 2 s and then refreshes deviceInfo, so the subscriptions read below come from
            // the refreshed data.
            Thread.Sleep(2000);
            RequestDeviceInfo();

            // If several REFSTATION entries exist, the last one's DateEnd wins. True is returned
            // even when none matches.
            foreach (var item in deviceInfo.Subscriptions)
            {
                if (item.GNSSSubscription == TrmGNSSSubscriptionType.REFSTATION)
                {
                    result = item.DateEnd;
                }
            }

            return true;
        }

        #endregion

        // ANTENNA HEIGHT
        // ================================================================================
        public override void SetAntenntaHeightToReceiver()
        {
            // Does nothing while the receiver is stopped.
            if (!Running)
                return;
            SetAntennaType();
        }

        // VERIFY SURVEY TYPE
        // =================================================================================
        protected override void averagingStateChanged(bool startAveraging)
        {
            if (!Running)
                return;

            // The mode is sent to the receiver first and then recorded in currentWorkingMode: true
            // gives Static and false gives Rover.
            if (startAveraging)
            {
                SetWorkingMode(workingmode.Static);
                currentWorkingMode = workingmode.Static;               // keep track of the current mode
            }
            else
            {
                SetWorkingMode(workingmode.Rover);  // Keeps ROVER mode activated during averaging
                currentWorkingMode = workingmode.Rover;                 // keep track of the current mode
            }
        }

        // POSITIONING
        // ================================================================================================================
        private bool ComparePositions(CoordinateModel prevPos, CoordinateModel currentPos)
        {
            bool res = false;
            double distance = SolvarixCogo.Distancexy(prevPos, currentPos);


            // Returns true only when the horizontal distance exceeds the threshold, which is 1600
            // for FEET or USFEET and 500 otherwise. For example, 1000 gives true in other units
            // but false in feet, and exactly 500 gives false.
            if (_unitsModel.distanceunit == DistUnitType.FEET
                    || _unitsModel.distanceunit == DistUnitType.USFEET)
            {
                res = distance > 1600;
            }
            else
            {
                res = distance > 500;
            }

            return res;
        }

        #endregion
    }
}
