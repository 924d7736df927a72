// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): the sensor a driver creates. It
// connects (through the application's communicator when the settings give one), reports its connection state and,
// once connected, offers positioning, satellites, the RTK survey, its properties and its power source; what it
// reports comes from the ReceiverSetting.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverProxy.Gnss;

namespace Brimeto.Ssi
{
    internal partial class ReceiverSensor : ISensor
    {
        private readonly ProxyGnssDriver driver;
        private readonly IDriverInformation information;
        private readonly object stateLock = new object();
        private ConnectionState connectionState = ConnectionState.Disconnected;
        private ReceiverSetting setting;
        private ICommunicator communicator;

        public ReceiverSensor(ProxyGnssDriver driver, IDriverInformation information)
        {
            this.driver = driver;
            this.information = information;
        }

        public ConnectionState ConnectionState
        {
            get { return connectionState; }
        }

        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        private void SetState(ConnectionState state)
        {
            lock (stateLock)
                connectionState = state;
            ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(this, state));
        }

        public IConnectionParameter CreateConnectionParameter(ConnectionParameterType type)
        {
            return new ConnectionParameter(type);
        }

        public IAsyncResult BeginConnect(ConnectionSettings settings, AsyncCallback callback)
        {
            if (settings == null)
                throw new ArgumentNullException("settings");
            lock (stateLock)
            {
                if (connectionState != ConnectionState.Disconnected && connectionState != ConnectionState.Error)
                    throw new InvalidOperationException("Sensor must be disconnected to connect");
                connectionState = ConnectionState.Connecting;
            }
            ConnectionStateChanged?.Invoke(this, new ConnectionStateChangedEventArgs(this, ConnectionState.Connecting));
            Task task = Task.Run(() => Connect(settings));
            if (callback != null)
                task.ContinueWith(t => callback(t));
            return task;
        }

        private void Connect(ConnectionSettings settings)
        {
            try
            {
                ICommunicator link = settings.Parameters.OfType<IConnectionParameterExternalSettings>()
                    .Select(p => p.Communicator).FirstOrDefault(c => c != null);
                if (link != null && link.ConnectionState != ConnectionState.Connected && !link.Connect())
                    throw new InvalidOperationException("The " + settings.ConnectionType + " link to the receiver could not be opened");
                ReceiverSetting found = ReceiverSetting.Find();
                if (found == null)
                {
                    if (link != null)
                        link.Disconnect();
                    throw new InvalidOperationException("No receiver answered on " + settings.ConnectionType);
                }
                communicator = link;
                setting = found;
            }
            catch (Exception)
            {
                SetState(ConnectionState.Error);
                throw;
            }
            SetState(ConnectionState.Connected);
        }

        public void EndConnect(IAsyncResult result)
        {
            ((Task)result).GetAwaiter().GetResult();
        }

        public IAsyncResult BeginDisconnect(DisconnectMode mode, AsyncCallback callback)
        {
            Task task = Task.Run(() => Disconnect(mode));
            if (callback != null)
                task.ContinueWith(t => callback(t));
            return task;
        }

        private void Disconnect(DisconnectMode mode)
        {
            if (connectionState == ConnectionState.Disconnected)
                return;
            SetState(ConnectionState.Disconnecting);
            StopPositioning();
            StopSatelliteStreaming();
            StopSurvey();
            if (communicator != null)
            {
                communicator.Disconnect();
                communicator = null;
            }
            setting = null;
            SetState(ConnectionState.Disconnected);
        }

        public void EndDisconnect(IAsyncResult result)
        {
            ((Task)result).GetAwaiter().GetResult();
        }

        public IEnumerable<DisconnectMode> ListSupportedDisconnectModes()
        {
            return new[] { DisconnectMode.Default, DisconnectMode.Disconnect, DisconnectMode.ReturnToHost };
        }

        /// <summary>The features of a connected receiver; null for a feature it lacks or while it is not connected.</summary>
        public T GetInterface<T>() where T : class
        {
            if (connectionState != ConnectionState.Connected)
                return null;
            if (typeof(T) == typeof(Brimeto.Ssi.Interfaces.Power.ISsiPower) && setting.BatteryLevel == null)
                return null;
            return this as T;
        }

        private ReceiverSetting RequireSetting()
        {
            ReceiverSetting current = setting;
            if (current == null || connectionState != ConnectionState.Connected)
                throw new InvalidOperationException("Sensor is not connected");
            return current;
        }
    }

    /// <summary>A connection parameter; it carries the settings of every parameter kind the sensor creates.</summary>
    internal class ConnectionParameter : IConnectionParameterIPSettings, IConnectionParameterSerialSettings,
        IConnectionParameterBluetoothSocketSettings, IConnectionParameterExternalSettings,
        IConnectionParameterAndroidServiceSettings, IConnectionParameterDiagnosticSettings
    {
        private readonly Dictionary<string, bool> diagnostics = new Dictionary<string, bool>();

        public ConnectionParameter(ConnectionParameterType type)
        {
            Type = type;
        }

        public ConnectionParameterType Type { get; private set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public string BluetoothAddress { get; private set; }
        public ICommunicator Communicator { get; set; }
        public string PackageName { get; set; }
        public object Context { get; set; }

        public void CreateBluetoothParameter(string address)
        {
            BluetoothAddress = address;
        }

        public void Set(string name, bool value)
        {
            diagnostics[name] = value;
        }
    }
}
