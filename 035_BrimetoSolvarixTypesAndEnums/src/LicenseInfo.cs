using System;
namespace Brimeto.Solvarix.TypesAndEnums
{
    /// <summary>
    /// Provides full details on the license which is being used. 
    /// </summary>
    public class LicenseInfo
    {
        public LicenseInfo()
        {
            // These defaults mark the licence as not yet resolved. A DaysUntilExpired of -1 means
            // it is unknown, not that the licence has expired.
            Type = LicenseTypes.Unknown;
            SubscriptionType = SKU.Unknown;
            SubscriptionState = SubscriptionStates.Unknown;
            DaysUntilExpired = -1;
            LicenseName = string.Empty;
            Source = string.Empty;
            SourceType = string.Empty;
        }

        /// <summary>
        /// Gets the type of the licensing.
        /// </summary>
        /// <value>The type of the licensing.</value>
        public LicenseTypes Type { get; set; }
        /// <summary>
        /// Provides the specific SKU, to be used in conjunction with Type, DaasyUnitsSku is useful for understanding what Subscription or licnese type is being used.
        /// </summary>
        /// <value>The subscription SKU or LicensingSKU.</value>
        public SKU SubscriptionType { get; set; }

        /// <summary>
        /// Gets or sets the state of the subscription.
        /// </summary>
        /// <value>The state of the subscription.</value>
        public SubscriptionStates SubscriptionState { get; set; }

        /// <summary>
        /// Gets or sets the days until expired.
        /// </summary>
        /// <value>The days until expired.</value>
        public int DaysUntilExpired { get; set; }

        /// <summary>
        /// If the subscription is set to expire, this contains the specific UTC date-time that it will expire at.
        /// </summary>
        /// <value>The UTC expired date time.</value>
        public DateTime UTCExpiredDateTime { get; set; }

        /// <summary>
        /// Gets the name of the license.
        /// </summary>
        /// <value>The name of the license.</value>
        public String LicenseName { get; set; }

        /// <summary>
        /// Gets the source.
        /// </summary>
        /// <value>The source.</value>
        public String Source { get; set; }

        /// <summary>
        /// Gets the type of the source.
        /// </summary>
        /// <value>The type of the source.</value>
        public String SourceType { get; set; }

        /// <summary>
        /// Provides the specific SKU enum, to be used in conjunction with Type, DaasyUnitsSku is useful for understanding what Subscription or licnese type is being used.
        /// </summary>
        /// <value>The subscription SKU or LicensingSKU.</value>
        public SKU SkuEnum(String sku)
        {

            // Prefixes are tested in order and the first match wins, so a longer code must be
            // checked before any shorter code it starts with. A null sku throws here, and an empty
            // one falls through to Unknown.
            if (sku.StartsWith("CAT-PRECISION-MO"))
            {
                return SKU.CAT_PRECISION_MO;
            }
            else if (sku.StartsWith("CAT-SM-MO"))
            {
                return SKU.CAT_SM_MO;
            }
            else if (sku.StartsWith("CAT-DM-MO"))
            {
                return SKU.CAT_DM_MO;
            }
            else if (sku.StartsWith("CAT-1M-MO"))
            {
                return SKU.CAT_1M_MO;
            }
            else if (sku.StartsWith("CAT-AUTO-FREE"))
            {
                return SKU.CAT_AUTO_FREE;
            }
            else if (sku.StartsWith("Catalyst", StringComparison.InvariantCultureIgnoreCase))
            {
                // Older licensing, convert to new SKU
                // Catalyst1 - Solvarix only
                // Catalyst10 - Precision-Machine
                // Catalyst30 - SiteModel
                // Catalyst60 - NextGen AP

                if (sku.EndsWith("1"))
                {
                    return SKU.CAT_PRECISION_MO;
                }
                else if (sku.EndsWith("10"))
                {
                    return SKU.CAT_DM_MO;
                }
                else if (sku.EndsWith("30"))
                {
                    return SKU.CAT_SM_MO;
                }
                else  // Must be 60
                {
                    return SKU.CAT_1M_MO;
                }
            }
            else if (sku.StartsWith("CAT-PRECISION-OD"))
            {
                return SKU.CAT_PRECISION_OD_NR_PREPAID;
            }
            else if (sku.StartsWith("PMA-AND-MO-NR"))
            {
                return SKU.PMA_AND_MO_NR;
            }
            else if (sku.StartsWith("PMA-AND-MO"))
            {
                return SKU.PMA_AND_MO;
            }
            else if (sku.StartsWith("PMA-AND"))
            {
                return SKU.PMA_AND;
            }
            else if (sku.StartsWith("EWLS-PMA"))
            {
                return SKU.EWLS_PMA;
            }

            // Unrecognised codes, including the empty string, come back as Unknown.
            return SKU.Unknown;
        }

        /// <summary>
        /// Only the PMA-AND and EWLS-PMA prefixes count as subscription, and everything else,
        /// Catalyst codes included, is none. All three PMA branches return the same value, so their
        /// order does not matter here.
        /// </summary>
        public LicensingFlavor FlavorEnum(String sku)
        {
            if (sku.StartsWith("PMA-AND-MO-NR"))
            {
                return LicensingFlavor.subscription;
            }
            else if (sku.StartsWith("PMA-AND-MO"))
            {
                return LicensingFlavor.subscription;
            }
            else if (sku.StartsWith("PMA-AND"))
            {
                return LicensingFlavor.subscription;
            }
            else if (sku.StartsWith("EWLS-PMA"))
            {
                return LicensingFlavor.subscription;
            }

            return LicensingFlavor.none;
        }
    }
}
