namespace Brimeto.Solvarix.TypesAndEnums
{
    /// <summary>
    /// This is the state of the Subscription.  Subcsription and limited differences are transient and should not exist in the field for very long if properly operating.
    /// </summary>
    public enum SubscriptionStates
    {
        /// <summary>
        /// Valid is the zero value, so an uninitialised SubscriptionStates reads as Valid.
        /// LicenseInfo sets Unknown explicitly for that reason.
        /// </summary>
        Valid,

        /// <summary>
        /// Not checked or not available.
        /// </summary>
        Unknown,

        /// <summary>
        /// such as invalid username and/or password. 
        /// </summary>
        NotValid,

        /// <summary>
        /// V2: time to purchase.  Only can occur in LicensingFlavor.subscription=onDemand models
        /// </summary>
        Expired,

        /// <summary>
        /// TRANSIENT: update is recommended but not required to continue operation.
        /// </summary>
        UpdateRecommended,

        /// <summary>
        /// The enum is distinct from NotValid, so callers can tell it apart from bad credentials.
        /// </summary>
        MultipleUse,

        Active,

        TrialActive,
        // Read by the app (010) under these names, which stand under no name here.
        ExpiredIn90Days = 8,
        ExpiredIn60Days = 9,
    }
}
