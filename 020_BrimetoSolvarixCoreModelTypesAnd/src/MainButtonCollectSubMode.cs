/*
 * Numbers the collect button's sub-modes from 0 to 34 and then 70 to 75; every member except
 * DeleteCurrent is assigned explicitly.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum MainButtonCollectSubMode
    {
        none = 0,
        ignore = 1,
        constr_start = 2,
        constr_parallel = 3,
        constr_ortho = 4,
        constr_angle = 5,
        constr_bearing = 6,
        constr_circlestart = 7,
        constr_circle1 = 8,
        constr_circle2 = 9,
        constr_circle3 = 10,
        extend_Hz = 11,
        bilateration = 12,
        chainandoffset = 13,
        gnss_calibration = 14,
        stakeout_line_collect = 15,
        stakeout_line_navigation = 16,
        navigate_line_define = 17,
        navigate_line_navigation = 18,
        select_line = 19,
        replace_graphic = 20,
        /// <summary>
        /// DeleteCurrent takes its value implicitly, one past replace_graphic: 20 + 1 = 21. Adding
        /// a member above it would push it to 22, onto Calibrate.
        /// </summary>
        DeleteCurrent,
        // Read by the engine (015) under these names, which stood under no name here.
        Calibrate = 22,
        ConstructBearing = 23,
        ConstructCircle1 = 24,
        ConstructCircle2 = 25,
        ConstructCircleSelect = 26,
        ConstructNormParral = 27,
        ConstructNormal = 28,
        ConstructOblique = 29,
        LastReceivedRaw = 30,
        StakeoutLineMeasure = 31,
        StakeoutLineSetup = 32,
        navigateline = 33,
        navigateline_navigate = 34,
        // Read by the app (010) under these names, which stood under no name here.
        TOTALMEAS = 70,
        TRACKER = 71,
        INCLINO = 72,
        RTS = 73,
        STAKEOUT_POINT = 74,
        STAKEOUT_PLAN = 75,
    }
}
