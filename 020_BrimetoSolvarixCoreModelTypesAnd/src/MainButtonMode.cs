namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum MainButtonMode
    {
        /// <summary>
        /// Main button-bar layouts. Each modal_ value is the modal counterpart of a plain mode.
        /// </summary>
        none = 0,

        home = 1,
        featurecollect = 2,

        modal_none = 3,
        modal_home = 4,
        modal_collect = 5,

        stakeoutGPS = 6,
        stakeoutTS = 7,

        basestart = 8,
        nodecollect = 9,

        home123 = 10,
        modal_stakeGPSPoint = 11,
        modal_stakeGPSLine = 12,

        constr_start = 13,
        constr_start123 = 14,

        control = 15,

        modal_navigateLine = 16,
        modal_selectlines = 17,
        modal_baseConfiguration = 18,
        ControlMode,
        MeasureMode,
        MeasurePullStringMode,
        MeasureSurfaceMode,
        MeasureTopoMode,
        StakeoutMode,
        EntryMenu,
        FeatureMode,
        SurveyMode,
        // Read by the engine (015) under these names, which stood under no name here.
        BaseMode = 28,
        CollectMode = 29,
        Existing_point_radial = 30,
        collect = nodecollect,
        MEASURE = 32,
        Navigate = 34,
        Photo = 35,
        ReturnFromDownload = 36,
        // The stake-out modes run from STAKE_OUT to GUIDE_VALUE (the GNSS button's range test).
        STAKE_OUT = 37,
        STAKE_OUT_LINE = 38,
        NAVIGATE_LINE = 39,
        VERIFY = 40,
        GUIDE_VALUE = 41,
        // Read by the receiver driver (018) under these names, which stand under no name here.
        addlevel = 42,
        foresight = 43,
        moveAPoint = 44,
        // Read by the app (010) under these names, which stood under no name here.
        // The iFeature strip's modes: the survey mode the map opens in and the collect bar's.
        Iapp = SurveyMode,
        Measuring = collect,
        Spot = SurveyMode,
        Work = collect,
        Edit = SurveyMode,
        Draw = collect,
        GeneralGraphic = 95,
        AddMarker = 96,
        FreestationForTerraFlexAddCameraPair = 97,
        oStakeout = 98,
        AppGuide = 99,
        AppProperties = 100,
        AppDistance = 101,
        ButtonMode_MainMenu = 104,
        ButtonMode_ColMode = 105,
        Info = 106,
        EditGeometricObject = 107,
        CustomPoint = 108,
    }
}
