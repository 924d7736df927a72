namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum TrmGNSSSubscriptionType
    {
        /// <summary>
        /// Unknown is 0 and is the default. New values go after 6.
        /// </summary>
        Unknown = 0,
        xFill = 1,
        RTX = 2,
        RTXFast = 3,
        RangePointRTX = 4,
        ViewPointRTX = 5,
        BrimetoHub = 6, // Note BrimetoHub license is required for QGPS and ColossusRTX
        // Read by the receiver driver (018) under these names, which stand under no name here.
        VRS = 7,
        REFSTATION = 8,
        Racal = 9,
        LandXPandXRTXLicense = 10,
    }
}
