// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespace Brimeto.Ssi.Connection
// (connection settings, parameters and communicators handed to ISensor.BeginConnect).
using System;
using System.Collections.Generic;

namespace Brimeto.Ssi.Connection
{
    public enum ConnectionState
    {
        Disconnected = 0,
        Connecting = 1,
        Ready = 2,
        Disconnecting = 3,
        Connected = 4,
        Error = 5
    }

    public enum ConnectionType
    {
        Bluetooth,
        BlueTooth = Bluetooth,
        EmpowerTCP,
        ExternalCommunicator,
        ExternalCommunicatorClient,
        IPClient,
        InternetServerSocket,
        LocalSerialPort,
        OnboardSerialR10,
        TCP,
        WiFi,
        AndroidService
    }

    public enum ConnectionParameterType
    {
        AndroidService,
        BluetoothSocket,
        IP,
        Serial
    }

    public enum DisconnectMode
    {
        Default,
        Disconnect,
        ReturnToHost
    }

    public interface IConnectionParameter
    {
        ConnectionParameterType Type { get; }
    }

    public interface IConnectionParameterIPSettings : IConnectionParameter
    {
        string Host { get; set; }
        int Port { get; set; }
    }

    public interface IConnectionParameterSerialSettings : IConnectionParameter
    {
        int Port { get; set; }
    }

    public interface IConnectionParameterBluetoothSocketSettings : IConnectionParameter
    {
        string BluetoothAddress { get; }
        void CreateBluetoothParameter(string address);
    }

    public interface IConnectionParameterExternalSettings : IConnectionParameter
    {
        ICommunicator Communicator { get; set; }
    }

    /// <summary>The Android service connection; Context is an Android.Content.Context, held as object here.</summary>
    public interface IConnectionParameterAndroidServiceSettings : IConnectionParameter
    {
        string PackageName { get; set; }
        object Context { get; set; }
    }

    public interface IConnectionParameterDiagnosticSettings : IConnectionParameter
    {
        void Set(string name, bool value);
    }

    public class ConnectionSettings
    {
        public ConnectionSettings(ConnectionType connectionType)
            : this(connectionType, new IConnectionParameter[0])
        {
        }

        public ConnectionSettings(ConnectionType connectionType, IEnumerable<IConnectionParameter> parameters)
        {
            ConnectionType = connectionType;
            Parameters = new List<IConnectionParameter>(parameters ?? new IConnectionParameter[0]);
        }

        public ConnectionType ConnectionType { get; private set; }

        public IList<IConnectionParameter> Parameters { get; private set; }
    }

    public class ConnectionSettingsArgs : EventArgs
    {
        public ConnectionSettingsArgs(ConnectionSettings settings)
        {
            Settings = settings;
        }

        public ConnectionSettings Settings { get; private set; }
    }

    public class ConnectionStateChangedEventArgs : EventArgs
    {
        public ConnectionStateChangedEventArgs(ISensor sensor, ConnectionState connectionState)
        {
            Sensor = sensor;
            ConnectionState = connectionState;
        }

        public ISensor Sensor { get; private set; }

        public ConnectionState ConnectionState { get; private set; }
    }

    public class MessageReceivedArgs : EventArgs
    {
        public MessageReceivedArgs(byte[] message, int length)
        {
            Message = message;
            Length = length;
        }

        public byte[] Message { get; private set; }

        public int Length { get; private set; }
    }

    /// <summary>A byte pipe to a receiver that the application opens itself (Bluetooth, TCP, WiFi ...).</summary>
    public interface ICommunicator : IDisposable
    {
        bool Connect();
        bool CancelConnect();
        bool Disconnect();
        void PushMessage(byte[] message);
        EventHandler<MessageReceivedArgs> MessageReceived { get; set; }
        event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;
        ConnectionState ConnectionState { get; }
    }

    public interface IWiFiCommunicator : ICommunicator
    {
        string IpAddress { get; }
        int Port { get; set; }
    }
}
