namespace Brimeto.Solvarix.TypesAndEnums
{
    /// <summary>
    /// The SKUS for the licensing safe storage.  Do not change the enum strings.
    /// </summary>
    public enum SKU
    {
        /// <summary>
        /// Some error case, should not be the case in production code.
        /// </summary>
        Unknown,

        /// <summary>
        /// lower priority disposable license
        /// </summary>
        CAT_AUTO_FREE,

        /// <summary>
        /// lower priority mobile-only license
        /// </summary>
        CAT_SM_MO,

        /// <summary>
        /// lower priority mobile-only license
        /// </summary>
        CAT_1M_MO,

        /// <summary>
        /// lower priority mobile-only license
        /// </summary>
        CAT_DM_MO,

        /// <summary>
        /// higher priority mobile-only license
        /// </summary>
        CAT_PRECISION_MO,

        /// <summary>
        /// new subscription model which does not include EWLS or Spectra
        /// </summary>
        CAT_PRECISION_OD_NR_PREPAID,

        /// <summary>
        /// new subscription model which includes EWLS and which does not include Spectra
        /// </summary>
        PMA_AND_MO_NR,

        /// <summary>
        /// new subscription model which includes EWLS and Spectra
        /// </summary>
        PMA_AND_MO,

        /// <summary>
        /// new subscription model which includes Spectra
        /// </summary>
        PMA_AND,

        /// <summary>
        /// new subscription model which includes EWLS
        /// </summary>
        EWLS_PMA,

        // Read by the receiver driver (018) under these names, which stand under no name here.
        Base,
        Product,
        SubscriptionBased,
        SmartPhoneConsumerNTRIP,
        // Read by the app (010) under these names, which stood under no name here.
        DATAAQUISITIONLIC = 16,
        RTKBaseV2 = 17,
        RTKGo = 18,
    }
}
