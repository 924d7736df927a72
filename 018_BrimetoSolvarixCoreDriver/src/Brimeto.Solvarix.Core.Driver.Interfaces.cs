using System;
using Brimeto.Ssi.Connection;

namespace Brimeto.Solvarix.Core.Driver
{
    //
    // Summary:
    //     Providers to access the communicator defined by the driver
    public interface ICommunicatorProvider
    {
        // Summary:
        //     This events fires if communicator is ready
        EventHandler<CommunicatorArgs> CommunicatorReady { get; set; }
        //
        // Summary:
        //     Communicator object which will define communication pipeline
        ICommunicator Communicator { get; }

        //
        // Summary:
        //     Type of connection defined by the selected device
        ConnectionType ConnectionType { get; }
        //
        // Summary:
        //     This method will initiate the procedure to select the device
        void SelectDevice();
    }

    //
    // Summary:
    //     Providers to access the connection settings defined by the driver
    public interface IConnectionSettingsProvider
    {
        //
        // Summary:
        //     This events fires if connection settings are ready
        EventHandler<ConnectionSettingsArgs> ConnectionSettingsReady { get; set; }
        //
        // Summary:
        //      This method will initiate the procedure to get the connection parameters/settings
        void UpdateConnectionSettings();
    }
}
