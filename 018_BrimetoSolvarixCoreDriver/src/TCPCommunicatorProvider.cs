namespace Brimeto.Solvarix.Core.Driver
{
    using System;
    using Brimeto.Solvarix.Core.Driver.Interfaces;
    using Brimeto.Solvarix.DependencyInjection;
    using Brimeto.Ssi.Connection;

    /// <summary>
    /// Provider for a receiver reached over TCP: address and port are asked through the external
    /// device selector, which hands them back through IntializeCommunicator.
    /// </summary>
    public class TCPCommunicatorProvider : ICommunicatorProvider
    {
        private readonly IExternalDeviceSelector _externalDeviceSelector;
        private TCPCommunicator _communicator;
        private EventHandler<CommunicatorArgs> _communicatorReady;

        public TCPCommunicatorProvider()
        {
            this._externalDeviceSelector = DependencyManager.Get<IExternalDeviceSelector>();
        }

        public void SelectDevice()
        {
            this._externalDeviceSelector.OnTCPDeviceRequest(this);
        }

        public EventHandler<CommunicatorArgs> CommunicatorReady { get { return _communicatorReady; } set { _communicatorReady = value; } }

        public ICommunicator Communicator { get { return _communicator; } }

        public ConnectionType ConnectionType { get { return ConnectionType.TCP; } }

        /// <summary>
        /// Takes the address and port the user entered and hands the communicator to
        /// CommunicatorReady.
        /// </summary>
        public void IntializeCommunicator(string ipAddress, int port)
        {
            _communicator = new TCPCommunicator(ipAddress, port);

            this.CommunicatorReady(this, new CommunicatorArgs(this._communicator));
        }

        /// <summary>
        /// The driver SDK's TCP link to the device.
        /// </summary>
        public class TCPCommunicator : Brimeto.Ssi.DriverManagement.Android.TCPCommunicatorProvider.TCPCommunicator
        {
            public TCPCommunicator(string ipAddress, int port) : base(ipAddress, port)
            {
            }
        }
    }
}
