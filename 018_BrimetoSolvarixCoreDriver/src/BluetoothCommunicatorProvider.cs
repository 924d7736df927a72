namespace Brimeto.Solvarix.Core.Driver
{
    using System;
    using Android.Bluetooth;
    using Android.Content;
    using Brimeto.Solvarix.Core.Driver.Interfaces;
    using Brimeto.Solvarix.DependencyInjection;
    using Brimeto.Ssi.Connection;

    /// <summary>
    /// Provider for a receiver on Bluetooth: the device is picked through the external device
    /// selector, which hands it back through IntializeCommunicator.
    /// </summary>
    public class BluetoothCommunicatorProvider : ICommunicatorProvider
    {
        private readonly IExternalDeviceSelector _externalDeviceSelector;
        private BluetoothCommunicator _communicator;
        private EventHandler<CommunicatorArgs> _communicatorReady;

        public BluetoothCommunicatorProvider()
        {
            this._externalDeviceSelector = DependencyManager.Get<IExternalDeviceSelector>();
        }

        public void SelectDevice()
        {
            this._externalDeviceSelector.OnBluetoothDeviceRequest(this);
        }

        public EventHandler<CommunicatorArgs> CommunicatorReady { get { return _communicatorReady; } set { _communicatorReady = value; } }

        public ICommunicator Communicator { get { return _communicator; } }

        public ConnectionType ConnectionType { get { return ConnectionType.Bluetooth; } }

        /// <summary>
        /// Takes the device the user picked and hands its communicator to CommunicatorReady.
        /// </summary>
        public void IntializeCommunicator(BluetoothDevice device, Context context)
        {
            _communicator = new BluetoothCommunicator(device, context);

            this.CommunicatorReady(this, new CommunicatorArgs(this._communicator));
        }

        /// <summary>
        /// The driver SDK's Bluetooth link to the device, keeping the device that was picked.
        /// </summary>
        public class BluetoothCommunicator : Brimeto.Ssi.DriverManagement.Android.BluetoothCommunicatorProvider.BluetoothCommunicator
        {
            public BluetoothCommunicator(BluetoothDevice device, Context context) : base(device.Address, context)
            {
                BluetoothDevice = device;
            }

            public BluetoothDevice BluetoothDevice { get; private set; }
        }
    }
}
