namespace Brimeto.Solvarix.TypesAndEnums
{
    /// <summary>
    /// Unknown is the first value, so a default-initialised field reads as Unknown.
    /// </summary>
    public enum LicenseTypes
    {
        Unknown,
        HeartBeat,
        RSeries,
        Catalyst,
        Solvarix,
        // Read by the receiver driver's licensing (018) under this name, which stands under no name here.
        Product
    }
}
