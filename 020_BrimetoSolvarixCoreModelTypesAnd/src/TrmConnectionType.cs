namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum TrmConnectionType
    {
        /// <summary>
        /// Values are explicit from 0 to 13. The External variants (8 to 10, 12 and 13) mirror the
        /// internal connection types.
        /// </summary>
        Unknown = 0,
        Usb = 1,
        Serial = 2,
        Bluetooth = 3,
        BluetoothAdvanced = 4,
        Radio = 5,
        Wifi = 6,
        IP = 7,
        BluetoothExternal = 8,
        WiFiExternal = 9,
        IPExternal = 10,
        AndroidService = 11,
        SerialOnBordExternal = 12,
        IPExternalEMPower = 13,
        Ethernet,
        Simulator,
        SSI,
        BTComPort,
        MassStorage,
        ActiveSyncSocket,
        Toggle,
        All,
        allComPort,
        // Read by the receiver driver (018) under these names, which stand under no name here.
        COACT_DEVICE = 30,
        GARVIRO = 31,
        MONITORING = 32,
        BTLEMessageBase = 33,
        BTLEMessageRover = 34,
        BTPositionClassic = 35,
        BTPositionBLE = 36,
        BTSmartUSB = 37,
        IPDiffCorrections = 38,
        IPPosition = 39,
        WiFiCorrections = 40,
        // Offered by the receiver dialog (010) under these names, which stood under no name here.
        BrimetoSerial = 41,
        Infrared = 42,
    }
}
