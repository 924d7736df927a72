/*
 * Turns a user's choice of connection type into a BrimetoPrecisionSDKparams object and hands it to
 * whoever subscribes to CommunicationRequested. QueryCommunication creates a provider for the
 * chosen type through CommunicatorContainer and wires a type-specific handler to its
 * CommunicatorReady. It then asks the provider to select a device. When the provider reports a
 * ready communicator, the matching handler casts it to its concrete class, copies its connection
 * details into the parameters and raises the event. Every handler returns without building
 * anything when there is no subscriber.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Ssi.Connection;
using BluetoothCommunicatorProvider = Brimeto.Ssi.DriverManagement.Android.BluetoothCommunicatorProvider;
using TCPCommunicatorProvider = Brimeto.Ssi.DriverManagement.Android.TCPCommunicatorProvider;
using BrimetoPL2303CommunicatorProvider = Brimeto.Ssi.DriverManagement.Android.BrimetoPL2303CommunicatorProvider;
using WiFiCommunicatorProvider = Brimeto.Ssi.DriverManagement.Android.WiFiCommunicatorProvider;
using OnboardSerialCommunicatorProvider = Brimeto.Ssi.DriverManagement.Android.OnboardSerialCommunicatorProvider;
using EMPowerTCPCommunicatorProvider = Brimeto.Ssi.DriverManagement.Android.EMPowerTCPCommunicatorProvider;

namespace Brimeto.Solvarix.Core.Driver
{
    /*Class for helping select a communication method*/
    public class SelectCommunicationHelper 
    {
        /*Event that occurs when communication requirements are gathered.*/
        public event CommunicationRequestedDelegate CommunicationRequested;

        /*Method for parsing selection between type of communication methods*/
        public void QueryCommunication(TrmConnectionType which )
        {
            // Connection types not listed here create no provider and raise no event.
            switch (which)
            {
                /*Case when user selects WiFi*/
                case TrmConnectionType.Wifi:
                {
                    var communicatorProvider = CommunicatorContainer.CreateCommunicatorProvider(ConnectionType.WiFi);
                    // CommunicatorReady is assigned, not added to, so this handler replaces any
                    // existing one. It is set before SelectDevice so it is already in place
                    // whenever the provider reports a communicator.
                    communicatorProvider.CommunicatorReady = CommunicatorProvider_CommunicatorWiFiReady;
                    communicatorProvider.SelectDevice();
                    break;
                }
                /*Case when user selects Bluetooth*/
                case TrmConnectionType.Bluetooth:
                {
                    var communicatorProviderBluetooth = CommunicatorContainer.CreateCommunicatorProvider(ConnectionType.Bluetooth);
                    communicatorProviderBluetooth.CommunicatorReady = CommunicatorProvider_CommunicatorBluetoothReady;
                    communicatorProviderBluetooth.SelectDevice();
                    break;
                }
                /*Case when user selects EMPowerTCP*/
                case TrmConnectionType.IPExternalEMPower:
                {
                    // EMPower and plain TCP use separate providers and handlers but fill the
                    // parameters the same way.
                    var communicatorProvider = CommunicatorContainer.CreateCommunicatorProvider(ConnectionType.EmpowerTCP);
                    communicatorProvider.CommunicatorReady = CommunicatorProvider_CommunicatorEMPowerTCPReady;
                    communicatorProvider.SelectDevice();
                    break;
                }
                /*Case when user selects TCP*/
                case TrmConnectionType.IP:
                {
                    var communicatorProviderTCP = CommunicatorContainer.CreateCommunicatorProvider(ConnectionType.TCP);
                    communicatorProviderTCP.CommunicatorReady = CommunicatorProvider_CommunicatorTCPReady;
                    communicatorProviderTCP.SelectDevice();
                    break;
                }
                /*Case when user selects Serial Onboard R10*/
                case TrmConnectionType.SerialOnBordExternal:
                {
                    // The SerialOnBordExternal choice is served by the onboard serial R10
                    // provider.
                    var communicatorProviderTCP = CommunicatorContainer.CreateCommunicatorProvider(ConnectionType.OnboardSerialR10);
                    communicatorProviderTCP.CommunicatorReady = CommunicatorProvider_CommunicatorSerialOnboardR10Ready;
                    communicatorProviderTCP.SelectDevice();
                    break;
                }
            }
        }
       
        /*Method that handles communication  for WiFi*/
        private void CommunicatorProvider_CommunicatorWiFiReady(object sender, CommunicatorArgs args)
        {
            // This check happens before any cast. Without a subscriber the communicator is not
            // inspected at all.
            if (CommunicationRequested == null)
            { return; }

            // A direct cast throws InvalidCastException if the provider delivers a different
            // communicator class. WiFi passes only the scan result's string form to the
            // parameters.
            var result = (WiFiCommunicatorProvider.WiFiCommunicator)args.Communicator;
            BrimetoPrecisionSDKparams wifiParams = new BrimetoPrecisionSDKparams(TrmConnectionType.Wifi, result.ScanResult.ToString());
            
           CommunicationRequested(this, TrmConnectionType.Wifi, wifiParams);
        }
        
        /*Method that handles communication for Bluetooth*/
        private void CommunicatorProvider_CommunicatorBluetoothReady(object sender, CommunicatorArgs args)
        {
            if (CommunicationRequested == null)
            { return; }

            var result = (BluetoothCommunicatorProvider.BluetoothCommunicator)args.Communicator;
            // Bluetooth fills only the last two positional arguments, the device name and address.
            // The zeros and empty strings occupy the other slots.
            BrimetoPrecisionSDKparams brimetoPrecisionSdkParams = new BrimetoPrecisionSDKparams(TrmConnectionType.Bluetooth, 0, 0, 0, "", "", "", 0, 
                                   result.BluetoothDevice.Name, result.BluetoothDevice.Address);
            CommunicationRequested(this, TrmConnectionType.Bluetooth, brimetoPrecisionSdkParams);
        }
        
        /*Method that handles communication for EMPowerTCP*/
        private void CommunicatorProvider_CommunicatorEMPowerTCPReady(object sender, CommunicatorArgs args)
        {
            if (CommunicationRequested == null)
            { return; }

            var result = (EMPowerTCPCommunicatorProvider.EMPowerTCPCommunicator)args.Communicator;

            // The address and port go into the seventh and eighth positional arguments, with the
            // trailing name and address left empty.
            BrimetoPrecisionSDKparams brimetoPrecisionSdkParams = new BrimetoPrecisionSDKparams(TrmConnectionType.IPExternalEMPower, 0, 0, 0, "", "",  result.IpAddress, result.Port,
                                  "", "");
            CommunicationRequested(this, TrmConnectionType.IPExternalEMPower, brimetoPrecisionSdkParams);
        }
        private void CommunicatorProvider_CommunicatorTCPReady(object sender, CommunicatorArgs args)
        {
            if (CommunicationRequested == null)
            { return; }

            var result = (TCPCommunicatorProvider.TCPCommunicator)args.Communicator;
            // This has the same layout as the EMPower case; only the connection type passed in
            // differs.
            BrimetoPrecisionSDKparams brimetoPrecisionSdkParams = new BrimetoPrecisionSDKparams(TrmConnectionType.IP, 0, 0, 0, "", "", result.IpAddress, result.Port,
                                        "", "");
            CommunicationRequested(this, TrmConnectionType.IP, brimetoPrecisionSdkParams);
        }
        private void CommunicatorProvider_CommunicatorSerialOnboardR10Ready(object sender, CommunicatorArgs args)
        {
            if (CommunicationRequested == null)
            { return; }

            // Default setting.
            var brimetoPrecisionSdkParams = new BrimetoPrecisionSDKparams();
            var result = (OnboardSerialCommunicatorProvider.OnboardSerialCommunicator)args.Communicator;
            // The event carries default-constructed parameters; nothing from the serial
            // communicator is copied into them.
            CommunicationRequested(this, TrmConnectionType.SerialOnBordExternal, brimetoPrecisionSdkParams);
        }



        /// <summary>
        /// Each handler discards the bool a subscriber returns. With several subscribers, only the
        /// last one's return value would come back from the invocation.
        /// </summary>
        public delegate bool CommunicationRequestedDelegate(object sender, TrmConnectionType which,
                                    BrimetoPrecisionSDKparams result);

    }
}
