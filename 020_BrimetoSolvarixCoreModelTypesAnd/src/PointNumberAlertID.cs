namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// increment this if any existing wording is changed so that it pops up again
    /// no increment needed just for new messages
    /// </summary>
    public enum PointNumberAlertID
    {
        /// <summary>
        /// New IDs are appended here. A changed wording gets a fresh ID so that the alert shows
        /// again.
        /// </summary>
        None = 0,
        UpdateDisplay = 1,
        FreeNode = 2,
        GNSS = 3,
        EnterData = 4,
        Bilateration = 5,
        Extend = 6,
        IFeatureBar = 7,
        Construction = 8,
        ChainAndOffset = 9,
        // Read by the app (010) under these names, which stood under no name here.
        SinglePointNumberEdit = 24,
        PointNumberWarning_OnFinishEnterData = 27,
        PointNumberWarning_OnFinishSettings = 32,
        GNSS_EPOCH = 34,
        StoreBlank = 40,
        Questionable = 41,
    }
}
