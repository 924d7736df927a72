using System;
using Brimeto.Ssi.Connection;

namespace Brimeto.Solvarix.Core.Driver
{
    /// <summary>
    /// Creates the communicator provider through which a device of the given connection type is
    /// selected. Each call returns a fresh provider.
    /// </summary>
    public static class CommunicatorContainer
    {
        public static ICommunicatorProvider CreateCommunicatorProvider(ConnectionType connectionType)
        {
            switch (connectionType)
            {
                case ConnectionType.WiFi:
                    return new WiFiCommunicatorProvider();
                case ConnectionType.Bluetooth:
                    return new BluetoothCommunicatorProvider();
                case ConnectionType.TCP:
                    return new TCPCommunicatorProvider();
                default:
                    throw new NotSupportedException("No communicator provider for connection type " + connectionType);
            }
        }
    }
}
