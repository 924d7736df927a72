// Stand-in for the Brimeto GNSS receiver / total-station driver SDK (Brimeto.Ssi): namespace Brimeto.Ssi, the driver
// and sensor entry points.
using System;
using System.Collections.Generic;
using Brimeto.Ssi.Connection;

namespace Brimeto.Ssi
{
    /// <summary>What a driver tells about itself; LicenseName names the licence the driver needs (empty: none).</summary>
    public interface IDriverInformation
    {
        Guid UniqueId { get; }
        string DisplayName { get; }
        string Version { get; }
        string Copyright { get; }
        string LicenseName { get; }
    }

    public interface IDriver
    {
        IDriverInformation Information { get; }

        ISensor CreateSensor();
    }

    /// <summary>A receiver reached through a driver: connect, report the connection state, hand out its features.</summary>
    public interface ISensor
    {
        ConnectionState ConnectionState { get; }

        event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        IConnectionParameter CreateConnectionParameter(ConnectionParameterType type);

        IAsyncResult BeginConnect(ConnectionSettings settings, AsyncCallback callback);

        void EndConnect(IAsyncResult result);

        IAsyncResult BeginDisconnect(DisconnectMode mode, AsyncCallback callback);

        void EndDisconnect(IAsyncResult result);

        IEnumerable<DisconnectMode> ListSupportedDisconnectModes();

        /// <summary>The feature interface T of the sensor, or null when the sensor does not support it.</summary>
        T GetInterface<T>() where T : class;
    }

    public class InvalidDriverException : Exception
    {
        public InvalidDriverException(string message) : base(message)
        {
        }
    }
}
