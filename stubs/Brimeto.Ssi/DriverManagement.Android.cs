// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespace
// Brimeto.Ssi.DriverManagement.Android, the communicator providers of the SDK's Android driver management. Each
// holds its communicator type; the TCP-based ones open a real socket, the Android-only transports (Bluetooth,
// USB PL2303, onboard serial) have no device here and fail to connect.
using System;
using System.Net.Sockets;
using System.Threading;
using Brimeto.Ssi.Connection;

namespace Brimeto.Ssi.DriverManagement.Android
{
    /// <summary>Common part of the communicators: state, events and the byte pipe.</summary>
    public abstract class CommunicatorBase : ICommunicator
    {
        private ConnectionState connectionState = ConnectionState.Disconnected;

        public EventHandler<MessageReceivedArgs> MessageReceived { get; set; }

        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        public ConnectionState ConnectionState
        {
            get { return connectionState; }
            protected set
            {
                connectionState = value;
                ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(null, value));
            }
        }

        public abstract bool Connect();

        public virtual bool CancelConnect()
        {
            return Disconnect();
        }

        public abstract bool Disconnect();

        public abstract void PushMessage(byte[] message);

        public virtual void Dispose()
        {
            Disconnect();
        }

        protected void OnMessage(byte[] buffer, int count)
        {
            MessageReceived?.Invoke(this, new MessageReceivedArgs(buffer, count));
        }
    }

    /// <summary>A communicator for a transport this machine does not have: connecting always fails.</summary>
    public abstract class UnavailableCommunicator : CommunicatorBase
    {
        public override bool Connect()
        {
            ConnectionState = ConnectionState.Error;
            return false;
        }

        public override bool Disconnect()
        {
            if (ConnectionState != ConnectionState.Disconnected)
                ConnectionState = ConnectionState.Disconnected;
            return true;
        }

        public override void PushMessage(byte[] message)
        {
            throw new InvalidOperationException("Communicator is not connected");
        }
    }

    /// <summary>A TCP client pipe: bytes read from the socket are raised as MessageReceived.</summary>
    public class TcpClientCommunicator : CommunicatorBase
    {
        private TcpClient client;
        private Thread reader;

        public TcpClientCommunicator(string host, int port)
        {
            IpAddress = host;
            Port = port;
        }

        public string IpAddress { get; set; }

        public int Port { get; set; }

        public override bool Connect()
        {
            ConnectionState = ConnectionState.Connecting;
            try
            {
                client = new TcpClient();
                client.Connect(IpAddress, Port);
            }
            catch (Exception)
            {
                client?.Dispose();
                client = null;
                ConnectionState = ConnectionState.Error;
                return false;
            }
            ConnectionState = ConnectionState.Connected;
            NetworkStream stream = client.GetStream();
            reader = new Thread(() => ReadLoop(stream)) { IsBackground = true };
            reader.Start();
            return true;
        }

        private void ReadLoop(NetworkStream stream)
        {
            byte[] buffer = new byte[4096];
            try
            {
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    byte[] copy = new byte[count];
                    Array.Copy(buffer, copy, count);
                    OnMessage(copy, count);
                }
            }
            catch (Exception)
            {
            }
            if (client != null)
                ConnectionState = ConnectionState.Disconnected;
        }

        public override bool Disconnect()
        {
            TcpClient c = client;
            client = null;
            if (c != null)
            {
                c.Dispose();
                ConnectionState = ConnectionState.Disconnected;
            }
            return true;
        }

        public override void PushMessage(byte[] message)
        {
            if (client == null)
                throw new InvalidOperationException("Communicator is not connected");
            client.GetStream().Write(message, 0, message.Length);
        }
    }

    public class TCPCommunicatorProvider
    {
        public class TCPCommunicator : TcpClientCommunicator
        {
            public TCPCommunicator(string host, int port) : base(host, port)
            {
            }
        }
    }

    public class EMPowerTCPCommunicatorProvider
    {
        public class EMPowerTCPCommunicator : TcpClientCommunicator
        {
            public EMPowerTCPCommunicator(string host, int port) : base(host, port)
            {
            }
        }
    }

    public class WiFiCommunicatorProvider
    {
        public class WiFiCommunicator : TcpClientCommunicator, IWiFiCommunicator
        {
            public WiFiCommunicator(string host, int port) : base(host, port)
            {
            }
        }
    }

    public class BluetoothCommunicatorProvider
    {
        /// <summary>
        /// Bluetooth link to a receiver. The Android BluetoothDevice and Context members are left out (the context is
        /// taken as object); there is no Bluetooth radio here, so connecting fails.
        /// </summary>
        public class BluetoothCommunicator : UnavailableCommunicator
        {
            public BluetoothCommunicator(string address, object context)
            {
                Address = address;
                Context = context;
            }

            public string Address { get; private set; }

            public object Context { get; private set; }
        }
    }

    public class OnboardSerialCommunicatorProvider
    {
        /// <summary>The onboard serial port of an R10 controller; there is none here, so connecting fails.</summary>
        public class OnboardSerialCommunicator : UnavailableCommunicator
        {
        }
    }

    public class BrimetoPL2303CommunicatorProvider
    {
        /// <summary>A USB PL2303 serial adapter; there is none here, so connecting fails.</summary>
        public class BrimetoPL2303Communicator : UnavailableCommunicator
        {
        }
    }
}
