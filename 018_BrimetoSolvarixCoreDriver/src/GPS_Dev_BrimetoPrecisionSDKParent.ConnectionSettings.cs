/*
 * Builds the connection settings used to reach a GNSS receiver, checks which satellite mask
 * parameters it supports, and holds small helpers for restarting and reporting correction streams.
 * GetConnectionSettings switches on brimetoParams.Connection and hands off to one builder per
 * transport. Most builders ask a sensor for a typed connection parameter, fill it, store it in the
 * shared connectionParameters field and wrap it in a ConnectionSettings with the matching
 * ConnectionType. The external-communicator builders also create a communicator, keep it in
 * _communicator and attach it to the parameter. Unknown or unlisted connection types show a
 * message box and yield null.
 */
using Android.App;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Driver.Droid;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Tools;
using Language = Brimeto.Solvarix.Tools.Language;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;

namespace Brimeto.Solvarix.Core.Driver
{
    public partial class GPS_Dev_BrimetoPrecisionSDKParent : GPS_DeviceParent
    {
        /// <summary>
        /// Reads which satellite mask parameters the receiver supports and creates one object for
        /// each of elevation mask, GLONASS, Galileo and SBAS. A field stays null when its type is
        /// unsupported or cannot be created. If satellites is missing, or the list cannot be read, the
        /// method returns early and leaves all four fields as they were.
        /// </summary>
        private void CheckTrackingCapabilities()
        {
            this.diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS CheckTrackingCapabilities start");
            if (this.satellites == null)
            {
                return;
            }
            this.diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS CheckTrackingCapabilities 1");
            IList<SatelliteMaskParameterType> supportedTypes;
            try
            {
                // ToList takes a snapshot, so the four Contains checks below all test the same
                // list. If reading the list throws, the error is logged and the method returns
                // before any mask field is touched.
                supportedTypes = this.satellites.ListSupportedSatelliteMaskParameterTypes().ToList<SatelliteMaskParameterType>();
            }
            catch (Exception ex)
            {
                this.diagnostics.GNSSDiagnostics(ex, " Sequence_ConfigGNSS CheckTrackingCapabilities exception");
                return;
            }
            if (supportedTypes == null)
            {
                return;
            }
            this.diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS CheckTrackingCapabilities 1a");
            // Each mask has its own try block, so a failure on one type does not stop the others
            // from being tried. A failed create or cast sets that field to null, so an object from
            // an earlier call does not stay behind.
            try
            {
                if (supportedTypes.Contains(SatelliteMaskParameterType.MinElevation))
                {
                    // The cast throws InvalidCastException if the created object does not
                    // implement the elevation interface. The catch below handles it, leaving
                    // minElevationMask null.
                    this.minElevationMask = (ISatelliteMaskParameterMinElevation)this.satellites.CreateSatelliteMaskParameter(SatelliteMaskParameterType.MinElevation);
                    this.diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS CheckTrackingCapabilities MinElevation");
                }
                else
                {
                    this.minElevationMask = null;
                }
            }
            catch (Exception ex)
            {
                this.diagnostics.GNSSDiagnostics(ex, "");
                this.minElevationMask = null;
            }
            this.diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS CheckTrackingCapabilities 2");
            try
            {
                if (supportedTypes.Contains(SatelliteMaskParameterType.TrackGlonass))
                {
                    this.trackGlonassMask = (ISatelliteMaskParameterTrackGlonass)this.satellites.CreateSatelliteMaskParameter(SatelliteMaskParameterType.TrackGlonass);
                    this.diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS CheckTrackingCapabilities TrackGlonass");
                }
                else
                {
                    this.trackGlonassMask = null;
                }
            }
            catch (Exception ex)
            {
                this.diagnostics.GNSSDiagnostics(ex, "");
                this.trackGlonassMask = null;
            }
            this.diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS CheckTrackingCapabilities 3");
            try
            {
                if (supportedTypes.Contains(SatelliteMaskParameterType.TrackGalileo))
                {
                    this.trackGalileoMask = (ISatelliteMaskParameterTrackGalileo)this.satellites.CreateSatelliteMaskParameter(SatelliteMaskParameterType.TrackGalileo);
                    this.diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS CheckTrackingCapabilities TrackGalileo");
                }
                else
                {
                    this.trackGalileoMask = null;
                }
            }
            catch (Exception ex)
            {
                this.diagnostics.GNSSDiagnostics(ex, "");
                this.trackGalileoMask = null;
            }
            this.diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS CheckTrackingCapabilities 4");
            try
            {
                if (supportedTypes.Contains(SatelliteMaskParameterType.TrackSBAS))
                {
                    this.trackSbasMask = (ISatelliteMaskParameterTrackSBAS)this.satellites.CreateSatelliteMaskParameter(SatelliteMaskParameterType.TrackSBAS);
                    this.diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS CheckTrackingCapabilities TrackSBAS");
                }
                else
                {
                    this.trackSbasMask = null;
                }
            }
            catch (Exception ex)
            {
                this.diagnostics.GNSSDiagnostics(ex, "");
                this.trackSbasMask = null;
            }
            this.diagnostics.GNSSDiagnostics(" Sequence_ConfigGNSS CheckTrackingCapabilities done");
        }

        private ConnectionSettings GetConnectionSettings(ISensor sensor)
        {
            // Each case reads only the brimetoParams fields its builder needs. For example, Radio
            // uses Port, Channel and NetworkID, and the IP variants use Host and PortIP.
            switch (this.brimetoParams.Connection)
            {
            case TrmConnectionType.Simulator:
                return GetDemoModeConnectionSettings(Sensor);
            case TrmConnectionType.Usb:
                return GetUsbConnectionSettings(Sensor, this.brimetoParams.Port);
            case TrmConnectionType.Bluetooth:
                return GetBluetoothConnectionSettings(Sensor, this.brimetoParams.BTAdress);
            case TrmConnectionType.Radio:
                return GetRadioConnectionSettings(Sensor, this.brimetoParams.Port, this.brimetoParams.Channel, this.brimetoParams.NetworkID);
            case TrmConnectionType.BTLEMessageBase:
                return GetSerialConnectionSettings(Sensor, this.brimetoParams.Port);
            case TrmConnectionType.IPDiffCorrections:
                return GetIPCorrectionsConnectionSettings(Sensor, this.brimetoParams.Host, this.brimetoParams.PortIP);
            case TrmConnectionType.IPPosition:
                return GetIPPositionConnectionSettings(Sensor, this.brimetoParams.Host, this.brimetoParams.PortIP);
            case TrmConnectionType.BTLEMessageRover:
                return GetBluetoothCommunicatorConnectionSettings(Sensor, this.brimetoParams.BTAdress);
            case TrmConnectionType.Wifi:
                return GetWiFiConnectionSettings(Sensor, this.brimetoParams.WiFiParameter);
            // BTPositionClassic, BTPositionBLE and BTSmartUSB all resolve to the same Android
            // service settings, so these three types differ only in the enum value.
            case TrmConnectionType.BTPositionClassic:
                return GetAndroidServiceConnectionSettings(Sensor);
            case TrmConnectionType.WiFiCorrections:
                return GetWiFiCorrectionsConnectionSettings(Sensor, this.brimetoParams.Host, this.brimetoParams.PortIP);
            case TrmConnectionType.BTPositionBLE:
                return GetAndroidServiceConnectionSettings(Sensor);
            case TrmConnectionType.BTSmartUSB:
                return GetAndroidServiceConnectionSettings(Sensor);
            // Unknown means no receiver was chosen, so the user sees the "noReceiverDefined" text,
            // and the connection value is passed as an extra argument.
            case TrmConnectionType.Unknown:
                ShowMessageBox(Language.LanguageManager.GetTrText("brimetoConnection"), Language.LanguageManager.GetTrText("noReceiverDefined"), this.brimetoParams.Connection);
                return null;
            }
            // Reached by any enum value that has no case above. The message is built from
            // localized text around the enum name from ToString, and the caller gets null.
            ShowMessageBox(Language.LanguageManager.GetTrText("brimetoConnection"), Language.LanguageManager.GetTrText("connectionType") + this.brimetoParams.Connection.ToString() + Language.LanguageManager.GetTrText("currentlyNotSupported") + ".");
            return null;
        }

        /// <summary>
        /// Returns the connection settings for demo mode.
        /// </summary>
        /// <param name="sensor">
        /// The sensor to get the connection settings for.
        /// </param>
        /// <returns>
        /// Returns the ConnectionSettings for the demo mode.
        /// </returns>
        /// <seealso cref="ISensor" />
        private ConnectionSettings GetDemoModeConnectionSettings(ISensor sensor)
        {
            return null;
        }

        private ConnectionSettings GetIPCorrectionsConnectionSettings(ISensor sensor, string host, int port)
        {
            try
            {
                // This is the only builder that catches its own exceptions. A failing
                // CreateConnectionParameter, a failed cast or a rejected Host or Port is logged
                // and turns into a null result rather than an exception.
                IConnectionParameterIPSettings parameter = (IConnectionParameterIPSettings)sensor.CreateConnectionParameter(ConnectionParameterType.IP);
                parameter.Host = host;
                parameter.Port = port;
                // This replaces the shared connectionParameters list, so it reflects the most
                // recent builder that assigns it.
                this.connectionParameters = new List<IConnectionParameter>
                {
                    parameter
                };
                ConnectionSettings settings = new ConnectionSettings(ConnectionType.InternetServerSocket, this.connectionParameters);
                return settings;
            }
            catch (Exception ex)
            {
                this.diagnostics.GNSSDiagnostics(ex, "");
            }
            return null;
        }

        private ConnectionSettings GetIPPositionConnectionSettings(ISensor sensor, string host, int port)
        {
            IConnectionParameterIPSettings parameter = (IConnectionParameterIPSettings)sensor.CreateConnectionParameter(ConnectionParameterType.IP);
            parameter.Host = host;
            parameter.Port = port;
            // The parameter goes into a fresh array, not the connectionParameters field. The field
            // therefore keeps whatever an earlier builder stored.
            return new ConnectionSettings(ConnectionType.IPClient, new IConnectionParameterIPSettings[]
            {
                parameter
            });
        }

        private ConnectionSettings GetBluetoothCommunicatorConnectionSettings(ISensor sensor, string address)
        {
            // A BluetoothSocket parameter is requested, but it is used through the
            // external-settings interface. The target address goes to the communicator instead of
            // the parameter.
            IConnectionParameterExternalSettings parameter = (IConnectionParameterExternalSettings)sensor.CreateConnectionParameter(ConnectionParameterType.BluetoothSocket);
            this.connectionParameters = new List<IConnectionParameter>
            {
                parameter
            };
            // The communicator is built with the application context and stored in _communicator,
            // so it stays reachable from the instance after this method returns.
            this._communicator = new Brimeto.Ssi.DriverManagement.Android.BluetoothCommunicatorProvider.BluetoothCommunicator(address, Android.App.Application.Context);
            parameter.Communicator = this._communicator;
            return new ConnectionSettings(ConnectionType.ExternalCommunicator, this.connectionParameters);
        }

        private ConnectionSettings GetWiFiCorrectionsConnectionSettings(ISensor sensor, string host, int port)
        {
            // An IP-type parameter is used through the external-settings interface. Host and port
            // go to the TCP communicator, and the settings use the client variant of the
            // external-communicator connection type.
            IConnectionParameterExternalSettings parameter = (IConnectionParameterExternalSettings)sensor.CreateConnectionParameter(ConnectionParameterType.IP);
            this.connectionParameters = new List<IConnectionParameter>
            {
                parameter
            };
            this._communicator = new TCPCommunicatorProvider.TCPCommunicator(host, port);
            parameter.Communicator = this._communicator;
            return new ConnectionSettings(ConnectionType.ExternalCommunicatorClient, this.connectionParameters);
        }

        private ConnectionSettings GetUsbConnectionSettings(ISensor sensor, int port)
        {
            return null;
        }

        private ConnectionSettings GetBluetoothConnectionSettings(ISensor sensor, string address)
        {
            IConnectionParameterBluetoothSocketSettings parameter = (IConnectionParameterBluetoothSocketSettings)sensor.CreateConnectionParameter(ConnectionParameterType.BluetoothSocket);
            this.connectionParameters = new List<IConnectionParameter>
            {
                parameter
            };
            // The address is set after the parameter is put in the list. The list holds the same
            // object, so the stored settings see the address.
            parameter.CreateBluetoothParameter(address);
            return new ConnectionSettings(ConnectionType.Bluetooth, this.connectionParameters);
        }

        private ConnectionSettings GetSerialConnectionSettings(ISensor sensor, int port)
        {
            IConnectionParameterSerialSettings parameter = (IConnectionParameterSerialSettings)sensor.CreateConnectionParameter(ConnectionParameterType.Serial);
            this.connectionParameters = new List<IConnectionParameter>
            {
                parameter
            };
            // As with the Bluetooth builder, the port is set on the object already in the list, so
            // the order of the two steps does not matter.
            parameter.Port = port;
            return new ConnectionSettings(ConnectionType.LocalSerialPort, this.connectionParameters);
        }

        private ConnectionSettings GetRadioConnectionSettings(ISensor sensor, int port, int channel, int networkId)
        {
            return null;
        }

        /// <summary>
        /// Static, so every instance of this class shares one event. It starts unsignaled, so the
        /// first WaitOne blocks until Set is called, and each Set releases one waiter and resets
        /// automatically.
        /// </summary>
        protected static AutoResetEvent waitEvent = new AutoResetEvent(false);

        private void CheckFirmwareStatus()
        {
            // Only forwards to CheckFirmware and adds no checks of its own.
            CheckFirmware();
        }

        private void PrepareCorrectionsRestart()
        {
            // Corrections are stopped first. The two flags are set after that, so a later pass
            // that reads them can start corrections again and know a restart was requested.
            StopCorrections();
            Task.Delay(3000);
            this.doAutoStartCorrections = true;
            this.correctionsRestartRequested = true;
        }

        private void ShowCorrectionsConnecting()
        {
            // The banner shows the localized connecting text together with the correction source's
            // CommonName before the rover NTRIP setup sequence runs with false.
            PresentBanner(Language.LanguageManager.GetTrText("_NTRIP_ConnTo"), CorrectionParams.CommonName, -1);
            Sequence_RoverNtripSetup(false);
        }

        private void ReportCorrectionsConnected()
        {
            // forcedDisconnect is cleared before the event is sent, so the flag already reads
            // false by the time the change is reported.
            this.forcedDisconnect = false;
            // The event passes connectedcorr and the current CorrectionParams.mode, together with
            // fixed numeric values and an empty string.
            SendCorrChangeEvent(connectedcorr, 99.9f, 0u, CorrectionParams.mode, "");
        }

        /// <summary>
        /// Creates parameters from this.sensor, not from a sensor argument like the builders above.
        /// </summary>
        private IConnectionParameter CreateConnectionParameter(ConnectionParameterType parameterType)
        {
            return this.sensor.CreateConnectionParameter(parameterType);
        }
    }
}
