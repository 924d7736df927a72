// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): the sensor a driver creates.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverProxy.Gnss;

namespace Brimeto.Ssi
{
    internal partial class ReceiverSensor : ISensor
    {
        private readonly ProxyGnssDriver driver;
        private readonly IDriverInformation information;
        private ConnectionState connectionState = ConnectionState.Disconnected;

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

        public IConnectionParameter CreateConnectionParameter(ConnectionParameterType type)
        {
            throw new NotImplementedException();
        }

        public IAsyncResult BeginConnect(ConnectionSettings settings, AsyncCallback callback)
        {
            throw new NotImplementedException();
        }

        public void EndConnect(IAsyncResult result)
        {
        }

        public IAsyncResult BeginDisconnect(DisconnectMode mode, AsyncCallback callback)
        {
            throw new NotImplementedException();
        }

        public void EndDisconnect(IAsyncResult result)
        {
        }

        public IEnumerable<DisconnectMode> ListSupportedDisconnectModes()
        {
            return new[] { DisconnectMode.Default, DisconnectMode.ReturnToHost };
        }

        public T GetInterface<T>() where T : class
        {
            return this as T;
        }
    }
}
