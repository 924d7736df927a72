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
        // Read by the engine (015) under these names, which stood under no name here.
        BilatN = 10,
        eEnterCoordinates = 11,
        // Read by the app (010) under these names, which stood under no name here.
        SinglePointNumberEdit = 24,
        PointNumberWarning = 25,
        PointNumberWarning_GNSSSave = 26,
        PointNumberWarning_OnFinishEnterData = 27,
        PointNumberWarning_OnFinishEnterData2 = 28,
        PointNumberWarning_OnFinishBilateration = 29,
        PointNumberWarning_OnFinishExtend = 30,
        PointNumberWarning_OnFinishIOCnew = 31,
        PointNumberWarning_OnFinishSettings = 32,
        PointNumberWarning_OnFinishXYOffset = 33,
        GNSS_EPOCH = 34,
        StoreEntryData = 35,
        StoreBilatData = 36,
        StoreExtendData = 37,
        StoreChaOffData = 38,
        StoreCoStData = 39,
        StoreBlank = 40,
        Questionable = 41,
        AddPoint = 42,
    }
}
