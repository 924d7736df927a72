namespace Brimeto.Solvarix.TypesAndEnums
{
    public enum LicensingFlavor
    {
        /// <summary>
        /// No licensing is being used.  DO NOT USE 
        /// </summary>
        none,

        /// <summary>
        /// Monthly, non cancelable, affiliates.  Functions with free limits and no subscription.  Mayn times free limits are just simple upsells to Paid-to-Play to reduce support occurrences since the app works now.
        /// </summary>
        freemium,

        /// <summary>
        /// Modernism style, subscription (may or may not recur), or one-time, or renewing but locked to device, etc.   FULL does not have limits, this could be a day to day subscription based on UTCExpired date.  hard date.
        /// </summary>
        subscription,

        // Read by the receiver driver's licensing (018) and the cloud sync (017) under these names, which stand under no name here.
        Android,
        Universal,
        KoMitSat,
        Team,
        // Read by the app (010) under these names, which stood under no name here.
        NotSubscribed = 8,
        MachineControl,
        Dual,
    }
}
