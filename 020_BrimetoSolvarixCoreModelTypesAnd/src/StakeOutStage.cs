namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum StakeOutStage
    {
        /// <summary>
        /// Coarse and fine stages come in pairs: the coarse stage is even and the matching fine
        /// stage is one higher.
        /// </summary>
        none = 0,
        pick = 1,
        point_coarse = 2,
        point_fine = 3,
        line_coarse = 4,
        line_fine = 5,
        verify_coarse = 6,
        verify_fine = 7,
        surfacenav = 8,
        preselected = 9,
        // Read by the engine (015) under these names, which stood under no name here.
        InRANGE = 10,
        OFFSET = 11,
        OUTOFRANGE = 12,
        OUTRANGE = 13,
        PICKTWONODES = 14,
        STAKE_MEASURE = 15,
        WITHINRANGE = 16,
        // Read by the app (010) under these names: a point stake's and a verify's stage within and out of range.
        STAKEOUT = WITHINRANGE,
        STAKEOUTREVERSE = OUTOFRANGE,
        STAKELINE = 36,
        STAKELINEREVERSE = 37,
        VERIFY = InRANGE,
        VERIFYREVERSE = OUTRANGE,
        err_normalize_last_stake_wrong = 40,
        err_camera_not_pointing_down = 41,
        err_camera_error = 42,
        err_must_orientate = 43,
        hztl_nav = 44,
        hztl_nav_no_camera = 45,
        hztl_nav_offset = 46,
        hztl_nav_offset_no_camera = 47,
        select_stake = 48,
        StakeOutStage_NoSelection = 49,
        StakeOutStage_DealingWithStaffPointsInitialMisaligned = 50,
        Done = 51,
        Idle = 52,
        ReadyForStake = 53,
        StakeActive = 54,
        VerifyNextPoint = 55,
        VerifyAdjustStakeout = 56,
        Sideoffset = 57,
        SideoffsetMoving = 58,
        DistanceOffset = 59,
        CenterOfHub = 60,
        BySteeringWheel = 61,
    }
}
