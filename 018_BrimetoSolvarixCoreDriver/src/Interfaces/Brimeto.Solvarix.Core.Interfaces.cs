/*
 * Declares one callback for each of three connection kinds (TCP, Bluetooth and Wi-Fi), each
 * receiving that kind's communicator provider.
 */
namespace Brimeto.Solvarix.Core.Driver.Interfaces
{
    public interface IExternalDeviceSelector
    {
        void OnTCPDeviceRequest(TCPCommunicatorProvider tcpCommunicatorProvider);
        void OnBluetoothDeviceRequest(BluetoothCommunicatorProvider bluetoothCommunicatorProvider);
        void OnWIFIDeviceRequest(WiFiCommunicatorProvider wiFiCommunicatorProvider);
    }
}
