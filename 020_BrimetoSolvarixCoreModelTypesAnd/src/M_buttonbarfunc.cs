/*
 * Gives every button-bar function an int code, grouped into numbered bands: total-station modes
 * 50-99, methods 100-149, method-dump modes 150-165, AutoCAD tools from 200, pen-graphics tools
 * from 220, top-level modes 500-599, modal buttons 600-849, graphic selection 850-853, stakeout
 * 869-899 and control 900-999. Codes from 1000 up to 4339 lie outside every band. The MIN and MAX
 * members mark band edges, and most MIN members share their value with the band's first button.
 * Every member is given its value explicitly, so list order changes nothing, and several later
 * names alias earlier members instead of taking a number of their own.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum M_buttonbarfunc
    {
        /// <summary>
        /// Zero is also the value of any field of this type that was never assigned.
        /// </summary>
        none = 0,

        /// <summary>
        /// GPS = 1 lies below TOTSTNMIN (50) and so falls in no band.
        /// </summary>
        GPS = 1, // Moved to Collect 31/7/5

        // start of totalstation modes
        // // the next 2 TotStnModes are area-overlaps
        TOTSTNMIN = 50,
        /// <summary>
        /// TOTOFF shares 50 with TOTSTNMIN. When two names share one value, ToString may print
        /// either name, and a switch cannot list both as case labels. The same holds for every
        /// alias pair below, such as M_SNAP with METHODMIN and START_SNAP.
        /// </summary>
        TOTOFF = 50, // old OFF,
        TOTCONNECTED = 51, // old CONNECTED

        /// <summary>
        /// The measuring modes come in rows of ten, one row per prefix (DR 60, PR 70, LK 80). The
        /// last digit picks the action: 0 measure all, 1 distance, 2 angles, 3 wait. For example,
        /// TOTPR_MEASUREANGLES is 70 + 2 = 72.
        /// </summary>
        TOTDR_MEASUREALL = 60, //old DR_MEASUREALL,
        TOTDR_MEASUREDISTANCE = 61, // old DR_MEASUREDIST
        TOTDR_MEASUREANGLES = 62, // old DR_MEASUREANGLES
        TOTDR_WAIT = 63, // old DR_WAIT

        TOTPR_MEASUREALL = 70, // old PR_MEASUREALL
        TOTPR_MEASUREDISTANCE = 71, // old PR_MEASUREDIST
        TOTPR_MEASUREANGLES = 72, // old PR_MEASUREANGLES
        TOTPR_WAIT = 73, //old PR_WAIT

        TOTLK_MEASUREALL = 80, // old LK_MEASUREALL
        TOTLK_MEASUREDISTANCE = 81, // old LK_MEASUREDIST
        TOTLK_MEASUREANGLES = 82, // old LK_MEASUREANGLES
        TOTLK_WAIT = 83, // old LK_WAIT

        /// <summary>
        /// The two hidden-point codes take 84 and 85, straight after the LK row and not inside the
        /// PR row at 70-73. Values 86-98 stay unnamed up to TOTSTNMAX.
        /// </summary>
        TOTPR_HIDDENPOINT2 = 84,
        TOTPR_HIDDENPOINT3 = 85,

        TOTSTNMAX = 99,

        // end of total stn specific modes..

        // start of methodmodes
        // these next 3 are area-overlaps
        METHODMIN = 100,

        /// <summary>
        /// M_SNAP shares 100 with METHODMIN and with START_SNAP near the end of the enum, so all
        /// three names compare equal.
        /// </summary>
        M_SNAP = 100,

        M_FREE = 101,

        M_POLAR = 102,

        M_BILAT = 103,

        M_ENTERDATA = 104, //old ENTERDATA,

        M_CHAINOFF = 105, //old CHAINOFF,

        M_CONSTRUCTION = 106, // old CONSTRUCTION,

        M_FREEHAND = 107, // old FREEHAND,

        /// <summary>
        /// The polar variants (108-110) and bilateration variants (124-126) sit apart from their
        /// base methods, M_POLAR (102) and M_BILAT (103), so no single offset turns a base into a
        /// variant.
        /// </summary>
        M_POLAR_SNAP = 108,
        M_POLAR_GPS = 109,
        M_POLAR_LAST = 110,
        M_WALK = 111, // not in method collection but in frame7
        M_EXTENDHZ = 112,
        M_NORMAL = 113,
        M_GPSAVERAGE = 114, // old  GPSAVERAGE,
        M_GPSCONTINUOUS = 115, // old  GPSCONTINUOUS,

        /// <summary>
        /// Values 116 to 121 carry no name; they lie between M_GPSCONTINUOUS (115) and
        /// M_EXTENDSLOPE (122).
        /// </summary>
        M_EXTENDSLOPE = 122, // not used any more.

        M_DELETE = 123,

        M_BILAT_GPS = 124,

        M_BILAT_LAST = 125,

        M_BILAT_SNAP = 126,

        M_ECOMPASS = 127,
        M_EDIT_REPLACE = 128,

        M_MOVE_NODE = 129, // M_EDIT_MOVE

        M_SPLIT_ATNODE = 130, // Added June 2010.

        /// <summary>
        /// M_BaseConfiguration at 131 is the highest named method, and 132-148 are unnamed up to
        /// METHODMAX.
        /// </summary>
        M_BaseConfiguration = 131,

        METHODMAX = 149, // was 129

        // start of method-dump-modes
        // these next 3 are area-overlaps
        MDE_MIN = 150,
        /// <summary>
        /// The dump codes match the method codes by name but not by one offset. MDE_SNAP to
        /// MDE_CHAINOFF are their M_ counterparts plus 52 (100 + 52 = 152). MDE_FREEHAND and
        /// MDE_CONSTRUCTION come in the reverse order of M_CONSTRUCTION and M_FREEHAND. MDE_WALK to
        /// MDE_GPSCONTINUOUS are plus 49, and MDE_DELETE is plus 42. Converting between the two
        /// sets must therefore go name by name.
        /// </summary>
        MDE_GPS = 150,
        MDE_TS = 151,
        MDE_SNAP = 152,
        MDE_FREE = 153,
        MDE_POLAR = 154,
        MDE_BILAT = 155,
        MDE_ENTERDATA = 156,
        MDE_CHAINOFF = 157,
        MDE_FREEHAND = 158,
        MDE_CONSTRUCTION = 159,
        MDE_WALK = 160,
        MDE_EXTENDHZ = 161,
        MDE_NORMAL = 162,
        MDE_GPSAVERAGE = 163,
        MDE_GPSCONTINUOUS = 164,
        MDE_DELETE = 165, // new delete node /warning flag
        /// <summary>
        /// MDE_MAX shares 165 with MDE_DELETE, so the band ends on the delete code, and 166-199
        /// stay unnamed.
        /// </summary>
        MDE_MAX = 165, // was 165..

        //************************* prime maps ********************************

        // start of AutoCAD
        // c tools

        ACADMIN = 200,
        /// <summary>
        /// ACADMIN shares 200 with ACAD_ADDFRAME. This band and the pen-graphics one have no MAX
        /// member, and nothing is named from 206 to 219 or from 228 to 499.
        /// </summary>
        ACAD_ADDFRAME = 200,
        ACAD_DELFRAME = 201,
        ACAD_IMPORT = 202,
        ACAD_BACKMAP = 203,
        ACAD_RESOURCES = 204,
        ACAD_EXIT = 205,
        // end of C tools
        // start of PenGraphics (was GEditMin)
        // c tools


        GEDITMIN = 220,

        /// <summary>
        /// Unlike most MIN members, GEDITMIN (220) names no button of its own value; the tools
        /// start at 221.
        /// </summary>
        GEDIT_CAMERA_PREVIEW = 221,
        GEDIT_CAMERA_SAVE = 222,
        GEDIT_DRAW = 223,
        GEDIT_BARCODE = 224,
        GEDIT_IMPORT = 225,
        GEDIT_OK = 226,
        GEDIT_CANCEL = 227,
        // end of C tools
        // Start of Other SundryModes

        // really top-level
        SUNDRYMIN = 500,

        /// <summary>
        /// S_WORKSPACE shares 500 with SUNDRYMIN, and 500-509 are the top-level screens. S_COLLECT
        /// (502), S_QUERYID (505), S_COLLECT123 (526) and S_CONTROL (527) reappear further down
        /// under mbf_ and home-bar names.
        /// </summary>
        S_WORKSPACE = 500,
        S_SETUP = 501,
        S_COLLECT = 502,
        S_STAKEOUT = 503,
        S_EDIT = 504,
        S_QUERYID = 505,
        S_SETTINGS = 506,
        S_EXPORT = 507,
        S_MAPS = 508,
        S_CALCULATOR = 509,

        /// <summary>
        /// The share progress codes are 510-525: idle, saving and exporting first, then eleven
        /// upload steps of 10 percent, then good and bad. An upload step is S_ACADSHARE_UPLOAD_0
        /// plus percent / 10, so 40 percent gives 513 + 4 = 517, which is S_ACADSHARE_UPLOAD_40.
        /// </summary>
        S_ACADSHARE_IDLE = 510,
        S_ACADSHARE_SAVING = 511,
        S_ACADSHARE_EXPORTING = 512,
        S_ACADSHARE_UPLOAD_0 = 513,
        S_ACADSHARE_UPLOAD_10 = 514,
        S_ACADSHARE_UPLOAD_20 = 515,
        S_ACADSHARE_UPLOAD_30 = 516,
        S_ACADSHARE_UPLOAD_40 = 517,
        S_ACADSHARE_UPLOAD_50 = 518,
        S_ACADSHARE_UPLOAD_60 = 519,
        S_ACADSHARE_UPLOAD_70 = 520,
        S_ACADSHARE_UPLOAD_80 = 521,
        S_ACADSHARE_UPLOAD_90 = 522,
        S_ACADSHARE_UPLOAD_100 = 523,
        S_ACADSHARE_GOOD = 524,
        S_ACADSHARE_BAD = 525,
        S_COLLECT123 = 526,
        S_CONTROL = 527,

        /// <summary>
        /// S_UpdateSystemFiles takes 528. mbf_Listen further down takes the next value, 529, which
        /// is still below SUNDRYMAX.
        /// </summary>
        S_UpdateSystemFiles = 528,

        SUNDRYMAX = 599,

        // ************** modesets are up to 49 wide *********************

        MODALMIN = 600,

        /// <summary>
        /// TA_MOVE shares 600 with MODALMIN. The TA buttons are 600-603 plus TA_EDIT, which sits at
        /// 812 between TRA_SELFORESIGHT (811) and NAVIGATE_LINE_SELECT_GRAPHIC (813) and is still
        /// inside the modal band.
        /// </summary>
        TA_MOVE = 600,
        TA_ROTATE = 601,
        TA_RESIZE = 602,
        TA_ACCEPT = 603,
        TA_EDIT = 812, // introduced 2011/5/10 for S8mini -note that TA_MENU doesn't exist.

        /// <summary>
        /// The BI (604-609), CH (610-615) and BD (616-621) groups each take six consecutive codes
        /// ending in an EXIT button.
        /// </summary>
        BI_NODE1 = 604,
        BI_NODE2 = 605,
        BI_DIST1 = 606,
        BI_DIST2 = 607,
        BI_CREATE = 608,
        BI_EXIT = 609,

        CH_NODE1 = 610,
        CH_NODE2 = 611,
        CH_CHAIN = 612,
        CH_OFFSET = 613,
        CH_CREATE = 614,
        CH_EXIT = 615,

        BD_NODE = 616,
        BD_HZ = 617,
        BD_VT = 618,
        BD_DIST = 619,
        BD_CREATE = 620,
        BD_EXIT = 621,

        /// <summary>
        /// The ED codes run 622-630. The local DMS and decimal forms come after the WGS84 and local
        /// switches, not beside ED_DMS and ED_DEC.
        /// </summary>
        ED_ENL = 622,
        ED_DMS = 623,
        ED_DEC = 624,
        ED_CREATE = 625,
        ED_EXIT = 626,
        ED_TO_WGS84 = 627,
        ED_TO_LOCAL = 628,
        ED_LOCAL_DMS = 629,
        ED_LOCAL_DEC = 630,

        /// <summary>
        /// The construction codes 631-656 list each kind followed by its options: parallel 631-633,
        /// perpendicular 634-637, angled 638-642, bearing 643-644 and circle 645-649. OK, cancel
        /// and exit (650-652), the node picks (653-655) and erase (656) follow as one shared run.
        /// </summary>
        CN_PARALLEL = 631,
        CN_PL_OFFSET = 632,
        CN_PL_THRO = 633,

        CN_PARPERP = 634,
        CN_PP_OFFSET = 635,
        CN_PP_THRO = 636,
        CN_PP_MID = 637,

        CN_ANGLED = 638,
        CN_AN_OFFSET = 639,
        CN_AN_ANGLED = 640,
        CN_AN_THRO = 641,
        CN_AN_MID = 642,

        CN_BEARING = 643,
        CN_BR_ANGLE = 644,

        CN_CIRCLE = 645,
        CN_CL_1 = 646,
        CN_CL_2 = 647,
        CN_CL_3 = 648,
        CN_CL_RAD = 649,

        CN_OK = 650,
        CN_CANCEL = 651,
        CN_EXIT = 652,

        CN_NODE1 = 653,
        CN_NODE2 = 654,
        CN_NODE3 = 655,

        CN_ERASE = 656,

        EX_DIST = 657,

        SEL_LINES = 658,
        SEL_ACCEPT = 659,

        /// <summary>
        /// The BS codes run 660-667. The stream formats are 662-664 plus BS_STR_LEICA at 667, after
        /// BS_CANCEL, so they do not form one contiguous run.
        /// </summary>
        BS_SNAP = 660,
        BS_ENL = 661,
        BS_STR_RTCM = 662,
        BS_STR_CMR = 663,
        BS_STR_CMRPLUS = 664,
        BS_ACCEPT = 665,
        BS_CANCEL = 666,
        BS_STR_LEICA = 667,
        // The following were S9-only

        PLO_STARTNODE = 670,

        /// <summary>
        /// The PLO codes run 670-676, 677 is unnamed and PL_NODE takes 678. The values 668, 669 and
        /// 679 are filled further down by ADDNODE_latch, BackSpace and CHANGE_STATION.
        /// </summary>
        PLO_CONTINUE = 671,

        PLO_ENDNODE = 672,

        PLO_DEFOFFSET_H = 673,
        PLO_DEFOFFSET_V = 674,

        PLO_ACCEPT = 675,

        PLO_EXIT = 676,

        PL_NODE = 678,
        // the three SNAP modes need to be the first three and continue so the other three modes need to not be changed
        // because there are clashes with the snap modes. If these values need to be updated then the SNAP modes need to be
        // incremented

        SC_POINTSO = 680,
        SC_POINTVERIFY = 681,
        SC_LINE = 682,
        SC_DTM = 683,

        SC_CANCEL = 684,
        /// <summary>
        /// STAKELINE_MIN (685) and STAKELINE_MAX (699) bound a sub-band inside the modal band. A
        /// test between those two takes in the line buttons 690-698. It also takes in
        /// NAVIGATE_OFFSET and NAVIGATE_DISTANCE (686, 687), and Clear_All_Selections and
        /// Clear_Other_Selections (688, 689) defined further down.
        /// </summary>
        STAKELINE_MIN = 685,

        NAVIGATE_OFFSET = 686,
        NAVIGATE_DISTANCE = 687,

        STAKEOUT_LINE_OK = 690,
        STAKEOUT_LINE_NODE1 = 691,
        STAKEOUT_LINE_NODE2 = 692,
        STAKEOUT_LINE_PARALLEL_OFFSET = 693,
        STAKEOUT_LINE_NODEOFFSET = 694,
        STAKEOUT_LINE_PARALLEL_THROUGHNODE = 695,
        STAKEOUT_LINE_ANGLED_OFFSET = 696,
        STAKEOUT_LINE_ANGLED_ANGLE = 697,

        STAKEOUT_LINE_EXIT = 698, // the following is not a real button
        STAKELINE_MAX = 699,

        /// <summary>
        /// The DL codes run 700-707, and DL_FHANDNODE and DL_FHANDGFX come after DL_EXIT. The
        /// values 708 and 709 are taken further down by the EXTEND_cutNode codes.
        /// </summary>
        DL_NODE = 700,
        DL_RECTNODE = 701, // Perhaps not used.
        DL_GFX = 702,
        DL_RECTGFX = 703, // Perhaps not used.
        DL_GIS = 704,
        DL_EXIT = 705,
        DL_FHANDNODE = 706,
        DL_FHANDGFX = 707,

        /// <summary>
        /// The SV (710-715), TSS (720-727) and TST (730-737) groups each start on a multiple of
        /// ten. The last two carry a NONE, BAD, GOOD result triple, at 723-725 and 733-735.
        /// </summary>
        SV_NODE1 = 710,
        SV_NODE2 = 711,
        SV_EYE = 712,
        SV_SETTINGS = 713,
        SV_ACCEPT = 714,
        SV_CANCEL = 715,
        TSS_SELBACKSIGHT = 720,
        TSS_HVD = 721,
        TSS_HV = 722,
        TSS_RES_NONE = 723,
        TSS_RES_BAD = 724,
        TSS_RES_GOOD = 725,

        TSS_OK = 726,
        TSS_CANCEL = 727,
        TST_TRAVSTART = 730,
        TST_TRAVEND = 731,
        TST_TRAVSET = 732,
        TST_RES_NONE = 733,
        TST_RES_BAD = 734,
        TST_RES_GOOD = 735,
        TST_OK = 736,
        TST_CANCEL = 737,
        /// <summary>
        /// The AS codes are labels and split entry at 740-743, stage one at 744-749 and stage two
        /// at 750-753. The value 754 is filled further down by GL_Latch_parallel_ok.
        /// </summary>
        AS_LABELAREA = 740,
        AS_LABELLINE = 741,
        AS_AREASPLIT = 742,
        AS_CANCEL = 743,
        AS_SPLIT_STAGE1NODE1 = 744,
        AS_SPLIT_STAGE1NODE2 = 745,
        AS_SPLIT_STAGE1REFANGLE = 746,
        AS_SPLIT_STAGE1REFPERCENT = 747,
        AS_SPLIT_STAGE1CALCULATE = 748,
        AS_SPLIT_STAGE1CANCEL = 749,
        AS_SPLIT_STAGE2REPEAT = 750,
        AS_SPLIT_STAGE2REPORT = 751,
        AS_SPLIT_STAGE2ACCEPT = 752,
        AS_SPLIT_STAGE2CANCEL = 753,
        /// <summary>
        /// The ID codes run 755-780: picks 755-756, node 760-763, graphic 765-768, angle 769-774
        /// and measure 775-780. The values 757-759 and 764 are unnamed.
        /// </summary>
        ID_PICK_GFX = 755,
        ID_MEASURE_LABEL = 756,
        ID_NODE_PICK = 760,
        ID_NODE_EDIT = 761,
        ID_NODE_REPORT = 762,
        ID_NODE_EXIT = 763,
        ID_GFX_PICK = 765,
        ID_GFX_EDIT = 766,
        ID_GFX_REPORT = 767,
        ID_GFX_EXIT = 768,
        ID_ANG_N1 = 769,
        ID_ANG_N2 = 770,
        ID_ANG_N3 = 771,
        ID_ANG_DIM = 772,
        ID_ANG_REPORT = 773,
        ID_ANG_EXIT = 774,
        ID_MEAS_REF = 775,
        ID_MEAS_ANG1 = 776,
        ID_MEAS_ANG2 = 777,
        ID_MEAS_DISTNODE = 778,
        ID_MEAS_DISTGFX = 779,
        ID_MEAS_EXIT = 780,
        /// <summary>
        /// GPS_SELBACKSIGHT and GPS_XYZ take 781-782; 783 is unnamed.
        /// </summary>
        GPS_SELBACKSIGHT = 781,
        GPS_XYZ = 782,

        /// <summary>
        /// The SA group (784-789) repeats TA's move, rotate, resize and accept with width and
        /// height inserted, but at different values, so a TA code never compares equal to an SA
        /// code.
        /// </summary>
        SA_MOVE = 784,
        SA_ROTATE = 785,
        SA_WIDTH = 786,
        SA_HEIGHT = 787,
        SA_RESIZE = 788,
        SA_ACCEPT = 789,

        /// <summary>
        /// The walk buttons are 790-793. GetPosition and the first MB_ buttons fill 794-799 further
        /// down.
        /// </summary>
        WALK_ADD_DIST = 790,
        WALK_END = 791,
        WALK_CLOSE = 792,
        WALK_EXIT = 793,

        /// <summary>
        /// The NORM codes skip 802 between NORM_BASE2 and NORM_REFR. MB_LampsOn takes 802 further
        /// down, and more MB_ names and MOVENODE_latch fill 806-809 after NORM_EXIT.
        /// </summary>
        NORM_BASE1 = 800,
        NORM_BASE2 = 801,

        NORM_REFR = 803,
        NORM_CREATE = 804,
        NORM_EXIT = 805,

        TRA_SELBACKSIGHT = 810,
        TRA_SELFORESIGHT = 811,
        NAVIGATE_LINE_SELECT_GRAPHIC = 813, // Add a button to review and modify a previously defined graphic for navigation
        NAVIGATE_LINE_OFFSET = 814, // Enable navigation to a defined horizontal and vertical offset for a line or graphic
        NAVIGATE_LINE_OK = 815,
        /// <summary>
        /// The SR codes are 816-818. The run from 819 to 848 is filled further down, which leaves
        /// MODALMAX at 849 as the band's last value.
        /// </summary>
        SR_TOGGLE = 816, // Sun Runner
        SR_TOGGLEGREY = 817, // Moon Runner
        SR_ACCEPT = 818,
        MODALMAX = 849,

        /// <summary>
        /// The GSEL codes (850-853) lie between MODALMAX and STAKEOUT_MIN, so they belong to
        /// neither band; 854-868 are unnamed.
        /// </summary>
        GSEL_PREV = 850,
        GSEL_NEXT = 851,
        GSEL_ACCEPT = 852,
        GSEL_CANCEL = 853,
        /// <summary>
        /// STAKEOUT_MIN (869) names no button; the band's first button is NAVIGATE_LINE at 870.
        /// </summary>
        STAKEOUT_MIN = 869,

        NAVIGATE_LINE = 870,

        SO_POINT_SOFSTART = 871, // Stakeout Start of Features
        SO_POINT_SOFNEXT = 872, // Stakeout Start of Features next button
        SO_SOF_END = 873, // Stakeout Start of Features next button

        /// <summary>
        /// The direction and measure codes are 880-887. SO_POINT to SO_BADUD follow at 888-898,
        /// which ends one below STAKEOUT_MAX.
        /// </summary>
        SO_NORTH = 880,
        SO_SOUTH = 881,
        SO_EAST = 882,
        SO_WEST = 883,
        SO_UP = 884,
        SO_DOWN = 885,
        SO_DIST = 886,
        SO_AZ = 887,

        SO_POINT = 888,
        SO_LINE = 889,

        SO_CHAIN = 890,
        SO_OFFSET = 891,
        SO_VNODE = 892,

        SO_LEFT = 893,
        SO_RIGHT = 894,

        SO_IN = 895,
        SO_OUT = 896,

        SO_DTM = 897,
        SO_BADUD = 898,

        STAKEOUT_MAX = 899,

        /// <summary>
        /// CONTROLMIN shares 900 with C_MORE, and only 900 and 901 are named up to CONTROLMAX.
        /// T_buttonbarfunc numbers its own control buttons in the same 900-999 band. Values of the
        /// two enum types compare only after a cast.
        /// </summary>
        CONTROLMIN = 900,

        C_MORE = 900,
        C_BACK = 901,

        CONTROLMAX = 999,
        // special;
        MAINBLANK = 1000,
        // special mode for Control
        SPECIALMODALHOMEUNLATCH = 2000,

        /// <summary>
        /// The GNSS picker buttons run 2001-2009, directly after SPECIALMODALHOMEUNLATCH at 2000.
        /// </summary>
        GNSSPICKER_POSITION = 2001,
        GNSSPICKER_SKYPLOT = 2002,
        GNSSPICKER_AVERAGED = 2003,
        GNSSPICKER_SINGLE = 2004,
        GNSSPICKER_DISCONNECT = 2005,
        GNSSPICKER_STOPGNSS = 2006,
        GNSSPICKER_SETTINGS = 2007,
        GNSSPICKER_CALIBRATION = 2008,
        GNSSPICKER_ANTENNA = 2009,

        STAKEPICKER_REPORT = 2010,

        /// <summary>
        /// OK, Cancel, Previous and Next are 2011-2014. They differ from okay (4021), CANCEL
        /// (3512), cancel (3563) and MB_Cancel (795), so a test for one of these never matches
        /// another.
        /// </summary>
        OK = 2011,
        Cancel = 2012,
        Previous = 2013,
        Next = 2014,

        New = 2015,
        Edit = 2016,
        Copy = 2017,
        Delete = 2018,

        SignIn = 2019,
        SignUp = 2020,
        TryIt = 2021,
        EnterCode = 2022,

        GNSSProgress_OK = 2023,
        GNSSProgress_Cancel = 2024,
        CALIB_RESULT_REPORT = 2025,
        CALIB_RESULT_PRESET = 2026,

        /// <summary>
        /// The graphic shape codes run 2027-2034: one polyline, one curve and one arc code, two
        /// rectangle forms and three circle forms.
        /// </summary>
        GFX_POLY = 2027,
        GFX_CURVE = 2028,
        GFX_ARC = 2029,
        GFX_RECT2 = 2030,
        GFX_RECT3 = 2031,
        GFX_CIRCLE1 = 2032,
        GFX_CIRCLE2 = 2033,
        GFX_CIRCLE3 = 2034,

        NONEX_KNOWNSTATIONPOS = 2035,

        Receiver_Info = 2036,
        SL_RESET = 2037,
        NAVIGATE_LINE_RESET = 2038,
        NAVIGATE_LINE_EXIT = 2039,

        /// <summary>
        /// BaseConfigurationStart (2040) and M_BaseConfiguration (131) are different values and
        /// never compare equal.
        /// </summary>
        BaseConfigurationStart = 2040,
        // Names the engine and its workflows use that stood under no name above. Modal buttons take
        // free values of the modal band (600-849, broadcast to the open modal), collect-bar methods free values of the
        // method band (100-149), the stakeout starters free values of the stakeout band (869-899);
        // the rest (bar entries, markers, modal buttons beyond the band) count on from 3000.
        ADDNODE_latch = 668,
        /// <summary>
        /// These modal-band names fill gaps among the groups above: 668-669 before the PLO codes,
        /// 679 after PL_NODE, 688-689 inside the stake-line sub-band, 708-709 after the DL codes,
        /// 716 after SV_CANCEL and 754 after the area-split codes.
        /// </summary>
        BackSpace = 669,
        CHANGE_STATION = 679,
        Clear_All_Selections = 688,
        Clear_Other_Selections = 689,
        EXTEND_cutNodeActive = 708,
        EXTEND_cutNodeLineActive = 709,
        EXTEND_cutNodeLine_latch_on_off = 716,
        GL_Latch_parallel_ok = 754,
        /// <summary>
        /// GetPosition and the MB_ buttons take 794-799, 802 and 806-808, and MOVENODE_latch takes
        /// 809. All of them sit between the walk, NORM and TRA codes.
        /// </summary>
        GetPosition = 794,
        MB_Cancel = 795,
        MB_Compass = 796,
        MB_Elevation = 797,
        MB_FootSteps = 798,
        MB_LamposOff = 799,
        MB_LampsOn = 802,
        MB_Latitude = 806,
        MB_More = 807,
        MB_Northing = 808,
        MOVENODE_latch = 809,
        M_selectelement_linesplit = 819,
        M_splitline_execute = 820,
        Next_Selection = 821,
        Previous_Selection = 822,
        StakeoutAverage = 823,
        StakeoutMeasure = 824,
        /// <summary>
        /// The TBAR buttons run 825-831 in one block. The names from back (832) to nextstep (848)
        /// continue up to one below MODALMAX.
        /// </summary>
        TBAR_BACK = 825,
        TBAR_BACK_SEL_ON = 826,
        TBAR_DO = 827,
        TBAR_DO_SEL_ON = 828,
        TBAR_END = 829,
        TBAR_START = 830,
        TBAR_UNDO_POINT = 831,
        back = 832,
        calibratesettings = 833,
        calibrationresults = 834,
        calibrationresultsbad = 835,
        calibrationresultsgood = 836,
        done = 837,
        drapeontopo = 838,
        finishandsave = 839,
        focuslock = 840,
        gnss_calibration_clear = 841,
        gnss_calibration_save = 842,
        gs_functions_ok = 843,
        gs_functions_settolerance = 844,
        navigate_line_tolerance = 845,
        navigateline_corridorline_selected = 846,
        navigation_line_corridor = 847,
        nextstep = 848,
        /// <summary>
        /// stakeout to navigateline take 874-878 in the stakeout band, after SO_SOF_END (873); 879
        /// is unnamed.
        /// </summary>
        stakeout = 874,
        navigate = 875,
        stakepoint = 876,
        locatepoint = 877,
        navigateline = 878,
        /// <summary>
        /// From here the codes count up from 3001. The values 3000, 3040, 3091, 3125, 3134, 3176,
        /// 3224 and 3227-3229 carry no number of their own in this run.
        /// </summary>
        AssetEvent = 3001,
        Base = 3002,
        Descriptions = 3003,
        /// <summary>
        /// The empty-looking names are all different values: none 0, MAINBLANK 1000, Empty 3004,
        /// Invalid 3006, NULL 3010, blank 3012, mbf_Blank 3082, mbf_Undefined 3249 and zero 3277.
        /// Code that tests for no function has to name the exact member it expects.
        /// </summary>
        Empty = 3004,
        GNSS = 3005,
        Invalid = 3006,
        Latch = 3007,
        MENU_DD = 3008,
        NO = 3009,
        NULL = 3010,
        Prompt = 3011,
        blank = 3012,
        functionnotdefined = 3013,
        m_Advanced_Setup = 3014,
        m_BiLat_Cancel = 3015,
        m_BiLat_Dist1 = 3016,
        m_BiLat_Dist2 = 3017,
        m_BiLat_LastPt = 3018,
        m_BiLat_Node1 = 3019,
        m_BiLat_Node2 = 3020,
        m_BiLat_Ok = 3021,
        m_Code_Circle1_Polar = 3022,
        m_Combine_Erase = 3023,
        m_Coordinates_Ang_Angle = 3024,
        m_Coordinates_Ang_Mid = 3025,
        m_Coordinates_Ang_Offset = 3026,
        m_Coordinates_Ang_Thro = 3027,
        m_Coordinates_Area_Cancel = 3028,
        m_Coordinates_Area_New = 3029,
        m_Coordinates_Area_Split = 3030,
        m_Coordinates_Circle2_Polar = 3031,
        m_Coordinates_Circle3_Polar = 3032,
        m_Coordinates_LineLabel = 3033,
        m_Coordinates_Parallel_Offset = 3034,
        m_Coordinates_Parallel_Thro = 3035,
        m_Coordinates_Perp_Mid = 3036,
        m_Coordinates_Perp_Offset = 3037,
        m_Coordinates_Perp_Thro = 3038,
        m_Edit_Ok = 3039,
        m_Edit_ToggleGray = 3041,
        m_Ext_Hidden_Pt2 = 3042,
        m_Ext_Hidden_Pt3 = 3043,
        m_Locate_GPS = 3044,
        m_Locate_GPSBlock = 3045,
        m_Locate_ModeNormal = 3046,
        m_Locate_ModeV = 3047,
        m_Locate_ModeWalk = 3048,
        m_Monitor_Dist_Meas = 3049,
        m_Monitor_Dist_Wait = 3050,
        m_Monitor_Link_Meas = 3051,
        m_Monitor_Link_Wait = 3052,
        m_PolOffset = 3053,
        m_PolOffset_Cancel = 3054,
        m_PolOffset_Dist = 3055,
        m_PolOffset_GPS = 3056,
        m_PolOffset_LastPt = 3057,
        m_PolOffset_Node = 3058,
        m_PolOffset_Ok = 3059,
        m_PolOffset_Snap = 3060,
        m_Polygon_LinePt = 3061,
        m_Polygon_MidPt = 3062,
        m_Polygon_Node = 3063,
        m_Store_OK = 3064,
        m_Tablet_Point_Meas = 3065,
        m_Tablet_Point_Record = 3066,
        m_Tablet_Point_Wait = 3067,
        m_Tablet_Story_Meas = 3068,
        m_TankGridView_Bad = 3069,
        m_TankGridView_Cancel = 3070,
        m_TankGridView_Good = 3071,
        m_TankGridView_Hv = 3072,
        m_TankGridView_Hvd = 3073,
        m_TankGridView_Ok = 3074,
        m_TankGridView_Snap = 3075,
        m_TankGridView_Unused = 3076,
        mbf_Back = 3077,
        mbf_BackgroundGpxExportCancel = 3078,
        mbf_BackgroundGpxExportOk = 3079,
        mbf_BackgroundGpxExportReset = 3080,
        mbf_BackgroundGpxExportStatus = 3081,
        mbf_Blank = 3082,
        mbf_BssCMR = 3083,
        mbf_BssCMRp = 3084,
        mbf_BssCancel = 3085,
        mbf_BssEnlarge = 3086,
        mbf_BssLeica = 3087,
        mbf_BssOk = 3088,
        mbf_BssRTCM = 3089,
        mbf_BssSnap = 3090,
        mbf_Cancel3 = 3092,
        mbf_Cancel4 = 3093,
        mbf_Cancel5 = 3094,
        mbf_Connect = 3095,
        mbf_CoordsBearingsAngle = 3096,
        mbf_CoordsCircleRadiusEntry = 3097,
        mbf_CorridorOffset = 3098,
        mbf_CorridorOffsetCancel = 3099,
        mbf_CorridorOffsetChain = 3100,
        mbf_CorridorOffsetNode1 = 3101,
        mbf_CorridorOffsetNode2 = 3102,
        mbf_CorridorOffsetOk = 3103,
        mbf_DataLoggerCancel = 3104,
        mbf_DataLoggerFGfx = 3105,
        mbf_DataLoggerFNode = 3106,
        mbf_DataLoggerGfx = 3107,
        mbf_DataLoggerGis = 3108,
        mbf_DataLoggerNode = 3109,
        mbf_DataLoggerRGfx = 3110,
        mbf_DataLoggerRNode = 3111,
        mbf_DatumEllipsoidCancel = 3112,
        mbf_DatumEllipsoidDMS = 3113,
        mbf_DatumEllipsoidDecimal = 3114,
        mbf_DatumEllipsoidEnlarge = 3115,
        mbf_DatumEllipsoidOk = 3116,
        mbf_Done = 3117,
        mbf_EdgeOffsetAreaGridSettings = 3118,
        mbf_EdgeOffsetPolarHorz = 3119,
        mbf_EdgeOffsetPolarVert = 3120,
        mbf_EditPoint = 3121,
        mbf_FreeHandLine = 3122,
        mbf_FreeHandLine2 = 3123,
        mbf_FreeHandLine3 = 3124,
        // The home bar's buttons are the top-level (sundry) modes under their bar names: control,
        // collect and numbered collect (icons M_Control, M_COLLECT, M_COLLECT123, as S_STAKEOUT's is M_STAKEOUT).
        mbf_GNSSController = S_CONTROL,
        /// <summary>
        /// mbf_GNSSControllerCalculator is 3126. The home-bar aliases nearby (mbf_GNSSController,
        /// mbf_Listen, mbf_QueryFeatures) carry top-level values instead of 3125, 3134 and 3176.
        /// </summary>
        mbf_GNSSControllerCalculator = 3126,
        mbf_GPKGExport = 3127,
        mbf_HeightCalculator = 3128,
        mbf_HeightCancel = 3129,
        mbf_HeightNode1 = 3130,
        mbf_HeightNode2 = 3131,
        mbf_HeightQuery = 3132,
        mbf_HeightVertical = 3133,
        /// <summary>
        /// 529 lies between SUNDRYMIN and SUNDRYMAX, unlike the mbf_ codes around it, so a test for
        /// the 500-599 band takes it in.
        /// </summary>
        mbf_Listen = 529, // home band (ReactMainHome)
        mbf_LocalToWGS84 = 3135,
        mbf_Manual = 3136,
        mbf_MapCancel = 3137,
        mbf_MapEdit = 3138,
        mbf_MapEditLong = 3139,
        mbf_MapInfo = 3140,
        mbf_MapInfoLong = 3141,
        mbf_MapOk = 3142,
        mbf_MapPick = 3143,
        mbf_MapSnap = 3144,
        mbf_MeasureCancel = 3145,
        mbf_MeasureNode1 = 3146,
        mbf_MeasureNode2 = 3147,
        mbf_MeasureOk = 3148,
        mbf_MeasureSnap = 3149,
        mbf_Monitor = 3150,
        mbf_More = 3151,
        mbf_NavigateTo = 3152,
        mbf_NavigateToSOF = 3153,
        mbf_Node1 = 3154,
        mbf_Node2 = 3155,
        mbf_Node3 = 3156,
        mbf_Northack = 3157,
        mbf_Ok4 = 3158,
        mbf_Ok5 = 3159,
        mbf_OpenFileExplorer = 3160,
        mbf_OpenGridAreasCancel = 3161,
        mbf_OpenGridAreasOk = 3162,
        mbf_OpenGridAreasPlants = 3163,
        mbf_OpenGridAreasSoil = 3164,
        mbf_OpenSettingsView = 3165,
        mbf_PolylineAreaCancel = 3166,
        mbf_PolylineAreaContinue = 3167,
        mbf_PolylineAreaEnd = 3168,
        mbf_PolylineAreaHorizontal = 3169,
        mbf_PolylineAreaOk = 3170,
        mbf_PolylineAreaStart = 3171,
        mbf_PolylineAreaVertical = 3172,
        mbf_PositioningNode1 = 3173,
        mbf_PositioningNode2 = 3174,
        mbf_PositioningSettings = 3175,
        /// <summary>
        /// mbf_QueryFeatures, IDSETTER and S_QUERYID are three names for 505, and ToString on that
        /// value may return any of them.
        /// </summary>
        mbf_QueryFeatures = S_QUERYID, // the factory's name of the query-ID button (icon M_QUERYID)
        mbf_RevolveCancel = 3177,
        mbf_RevolveOk = 3178,
        mbf_RevolveSettings = 3179,
        mbf_SetDepthOffset = 3180,
        mbf_SetDepthOffsetAngled = 3181,
        mbf_SetDepthOffsetOk = 3182,
        mbf_SetDepthOffsetSoft = 3183,
        mbf_StakeOutAntennaEndPoint = 3184,
        mbf_StakeOutAntennaStartPoint = 3185,
        mbf_StakeOutAreaWorkCenterHeight = 3186,
        mbf_StakeOutAreaWorkCenterMove = 3187,
        mbf_StakeOutAreaWorkCenterOk = 3188,
        mbf_StakeOutAreaWorkCenterResize = 3189,
        mbf_StakeOutAreaWorkCenterRotate = 3190,
        mbf_StakeOutAreaWorkCenterWidth = 3191,
        mbf_StakeOutConnectPointOnVerticalMonitor = 3192,
        mbf_StakeOutCorridorOffset = 3193,
        mbf_StakeOutCorridorOffsetChain = 3194,
        mbf_StakeOutLines = 3195,
        mbf_StakeOutLinesAngledAngle = 3196,
        mbf_StakeOutLinesAngledOffset = 3197,
        mbf_StakeOutLinesNode1 = 3198,
        mbf_StakeOutLinesNode2 = 3199,
        mbf_StakeOutLinesOffsetAz = 3200,
        mbf_StakeOutLinesOffsetDist = 3201,
        mbf_StakeOutLinesOffsetDown = 3202,
        mbf_StakeOutLinesOffsetEast = 3203,
        mbf_StakeOutLinesOffsetIn = 3204,
        mbf_StakeOutLinesOffsetLeft = 3205,
        mbf_StakeOutLinesOffsetNode = 3206,
        mbf_StakeOutLinesOffsetNorth = 3207,
        mbf_StakeOutLinesOffsetOut = 3208,
        mbf_StakeOutLinesOffsetRight = 3209,
        mbf_StakeOutLinesOffsetSOF = 3210,
        mbf_StakeOutLinesOffsetSOFWithoutSend = 3211,
        mbf_StakeOutLinesOffsetSouth = 3212,
        mbf_StakeOutLinesOffsetUp = 3213,
        mbf_StakeOutLinesOffsetWest = 3214,
        mbf_StakeOutLinesOffsetX = 3215,
        mbf_StakeOutLinesParallelOffset = 3216,
        mbf_StakeOutLinesParallelThro = 3217,
        mbf_StakeOutOffsetAreaDesignSelection = 3218,
        mbf_StakeOutOffsetAreaDrone = 3219,
        mbf_StakeOutPointsConnectPointOnVerticalMonitor = 3220,
        mbf_StakeOutPointsDesignSelection = 3221,
        mbf_StakeOutPointsFreeHandLine = 3222,
        mbf_StakeOutPointsNode = 3223,
        mbf_StakoutLinesOffsetChain = 3225,
        mbf_StakoutLinesOffsetReport = 3226,
        /// <summary>
        /// mbf_SurveyNewPoint is S_COLLECT (502) and mbf_SurveyNewPointNumbered is S_COLLECT123
        /// (526), so each home-bar name and its top-level mode are one value.
        /// </summary>
        mbf_SurveyNewPoint = S_COLLECT,
        mbf_SurveyNewPointNumbered = S_COLLECT123,
        mbf_TankCalibration = 3230,
        mbf_TankGridBadWC = 3231,
        mbf_TankGridInfo = 3232,
        mbf_TankGridOK = 3233,
        mbf_TankGridOkWC = 3234,
        mbf_TankGridResetWC = 3235,
        mbf_TankGridSnap = 3236,
        mbf_TankGridView = 3237,
        mbf_TankMapCreation = 3238,
        mbf_TotalStation = 3239,
        mbf_TotalStationConnect = 3240,
        mbf_TransformAreaEditOk = 3241,
        mbf_TransformAreaFreeHand = 3242,
        mbf_TransformAreaOk = 3243,
        mbf_TransformAreaParallelOffset = 3244,
        mbf_TransformAreaShowAll = 3245,
        mbf_TransformAreaShowEdit = 3246,
        mbf_TransformAreaShowResize = 3247,
        mbf_TransformAreaShowRotate = 3248,
        mbf_Undefined = 3249,
        mbf_Undraw = 3250,
        mbf_WGS84ToLocal = 3251,
        mbf_WGS84ToLocalDMS = 3252,
        mbf_WGS84ToLocalDecimal = 3253,
        mbf_WalkStickSlopedDist = 3254,
        mbf_WorkCenterCancel = 3255,
        mbf_WorkCenterClose = 3256,
        mbf_WorkCenterSave = 3257,
        mbf_WorkCenterSlopedDist = 3258,
        /// <summary>
        /// The share buttons are numbered in name order, not by percentage:
        /// mbf_acadShareUpload100Btn (3270) sits between the 0 and 20 buttons, and the error
        /// buttons 3260-3265 follow the same order. Unlike the S_ACADSHARE_UPLOAD codes, no
        /// percentage can be worked out from these values.
        /// </summary>
        mbf_acadShareBtn = 3259,
        mbf_acadShareError0Btn = 3260,
        mbf_acadShareError100Btn = 3261,
        mbf_acadShareError20Btn = 3262,
        mbf_acadShareError40Btn = 3263,
        mbf_acadShareError60Btn = 3264,
        mbf_acadShareError80Btn = 3265,
        mbf_acadShareErrorQuotaBtn = 3266,
        mbf_acadSharePreparingForExport = 3267,
        mbf_acadSharePreparingUpload = 3268,
        mbf_acadShareUpload0Btn = 3269,
        mbf_acadShareUpload100Btn = 3270,
        mbf_acadShareUpload20Btn = 3271,
        mbf_acadShareUpload40Btn = 3272,
        mbf_acadShareUpload60Btn = 3273,
        mbf_acadShareUpload80Btn = 3274,
        mbf_positioningDebugCockpitBtn = 3275,
        /// <summary>
        /// separator (3276) and zero (3277) close the 3001 run.
        /// </summary>
        separator = 3276,
        zero = 3277,
        // Read by the app (010) under these names, which stood under no name here.
        change = 4000,
        save = 4001,
        CATALYST = 4002,
        RESTARTCONNECTION = 4003,
        closecrsdialog = 4007,
        CoordChooserOk = 4008,
        CoordChooserCancel = 4009,
        TAH = 4011,
        DXF = 4012,
        DWG = 4013,
        /// <summary>
        /// The file-format codes run 4012-4018 after TAH (4011), one value each for DXF, DWG,
        /// CSV_load, GML, GPX_File, KML and LandXML.
        /// </summary>
        CSV_load = 4014,
        GML = 4015,
        GPX_File = 4016,
        KML = 4017,
        LandXML = 4018,
        CalibrationResultExport3pt = 4019,
        CalibrationResultUseForTransformation3pt = 4020,
        okay = 4021,
        bf_GNSS_send_service_config = 4022,
        bf_close_dialog = 4023,
        bf_GNSS_create_service_confg = 4024,
        bf_GNSS_edit_correction = 4025,
        bf_GNSS_test_correction = 4026,
        bf_GNSS_remove_service_confg = 4027,
        ButtonContinuousModeId = 4030,
        ButtonCorrectionsId = 4033,
        ButtonRedoLastPointId = 4035,
        bebok = 4036,
        bebcancel = 4037,
        IDD_GPS_CONFIG_UNIT = 4038,
        IDD_REFRACTION_PRM = 4039,
        IDC_GPS_INFO = 4040,
        M_buttonbarfunc_GNSSPosDialog = 4041,
        M_buttonbarfunc_GnssSkyplot = 4042,
        M_buttonbarfunc_TurnOffGnss = 4043,
        M_buttonbarfunc_GnssSettings = 4044,
        M_buttonbarfunc_GnssOffsetMessure = 4045,
        overpop_restart = 4046,
        overpop_accept = 4047,
        button_continue = 4048,
        button_cancel = 4049,
        B2011_ButtonCustom = 4050,
        B2012_ButtonCustom = 4051,
        ap_ok = 4052,
        kSetGlobalSetting = 4053,
        kNewProjectCreate = 4054,
        ALERT_CANCEL = 4055,
        ALERT_OK = 4056,
        DYNAMIC_1 = 4057,
        DYNAMIC_2 = 4058,
        mnuScanRTKResult = 4059,
        MapSelectionOptions_AddWMS = 4060,
        MapSelectionOptions_EditWMS = 4061,
        DeleteWMSUserbtn = 4062,
        MapSelectionOptions_OK = 4063,
        MapSelectionOptions_Cancel = 4064,
        dlgcmd_next = 4065,
        dlgcmd_ok = 4066,
        dlgcmd_previous = 4067,
        dlgcmd_create = 4068,
        ApplyWMS = 4069,
        CancelChanges = 4070,
        M_About = 4071,
        app_title = 4072,
        reset_cache = 4073,
        settings = 4074,
        updateData = 4075,
        Mb_Ret = 4076,
        Mb_SaveSettingsFragment = 4077,
        Mb_SettingExtBack = 4078,
        Mb_SettingDiagnostics = 4079,
        M_foot = 4080,
        M_us_foot = 4081,
        M_add = 4082,
        M_page_back = 4087,
        M_finish = 4088,
        M_opacity = 4089,
        /// <summary>
        /// The opacity steps are M_opacity_0 plus percent / 10, so 70 percent gives 4090 + 7 =
        /// 4097, which is M_opacity_70. M_opacity (4089) sits just below the steps.
        /// </summary>
        M_opacity_0 = 4090,
        M_opacity_10 = 4091,
        M_opacity_20 = 4092,
        M_opacity_30 = 4093,
        M_opacity_40 = 4094,
        M_opacity_50 = 4095,
        M_opacity_60 = 4096,
        M_opacity_70 = 4097,
        M_opacity_80 = 4098,
        M_opacity_90 = 4099,
        M_opacity_100 = 4100,
        M_test = 4101,
        /// <summary>
        /// Azimuth-north codes are 4102-4103 and bearing-north codes 4104-4114. The _n (4115-4122)
        /// and _e (4123-4130) lists use the same prefix order, so each _e code is its _n code plus
        /// 8: M_pam_e is 4117 + 8 = 4125.
        /// </summary>
        M_tsa_az_north = 4102,
        M_tsb_az_north = 4103,
        M_tsa_bearing_north = 4104,
        M_tsb_bearing_north = 4105,
        M_uac_bearing_north = 4106,
        M_osc_bearing_north = 4107,
        M_pam_bearing_north = 4108,
        M_sxa_desktop_bearing_north = 4109,
        M_mpta_desktop_bearing_north = 4110,
        M_surveylines_bearing_north = 4111,
        M_sc_continue_bearing_north = 4112,
        M_fieldGuidance_bearing_north = 4113,
        M_mapview_map_azimuth_north = 4114,
        M_tsa_n = 4115,
        M_tsb_n = 4116,
        M_pam_n = 4117,
        M_sxa_n = 4118,
        M_oca_n = 4119,
        M_mpta_n = 4120,
        M_sc_n = 4121,
        M_split_n = 4122,
        M_tsa_e = 4123,
        M_tsb_e = 4124,
        M_pam_e = 4125,
        M_sxa_e = 4126,
        M_oca_e = 4127,
        M_mpta_e = 4128,
        M_sc_e = 4129,
        M_split_e = 4130,
        M_pam_height = 4131,
        M_tsb_az = 4132,
        M_tsa_bearing = 4133,
        M_tsb_bearing = 4134,
        M_uac_bearing = 4135,
        M_pam_bearing = 4136,
        M_mpta_bearing = 4137,
        M_sc_continue_bearing = 4138,
        Cogo_intersectionAngle_Direction = 4139,
        CG_AC_Intersection_Direction = 4140,
        CG_DistCut_Direction = 4141,
        Cogo_intAngles_Angle3 = 4142,
        M_surveylines_bearing = 4143,
        M_angle = 4144,
        M_distance = 4145,
        M_tape_up = 4146,
        M_surveyview_tape_up = 4147,
        M_tape_down = 4148,
        M_nail = 4149,
        M_pen = 4150,
        M_azimuth = 4151,
        M_offset_right = 4152,
        M_osc_right = 4153,
        M_offset_left = 4154,
        M_road_left = 4155,
        M_offset_center = 4156,
        M_road_center = 4157,
        M_road_axis = 4158,
        M_road_fixture = 4159,
        M_road_manhole = 4160,
        M_road_fixture_station = 4161,
        M_road_manhole_station = 4162,
        M_finish_beam_station = 4163,
        M_oca_station = 4164,
        M_oca_station_end = 4165,
        M_oca_station_start = 4166,
        M_surveyview_station = 4167,
        M_road_fixture_offset = 4168,
        M_road_manhole_offset = 4169,
        M_finish_beam_offset = 4170,
        M_oca_offset = 4171,
        M_road_manhole_depth = 4172,
        M_finish_beam_depth = 4173,
        M_finish_beam_job = 4174,
        M_beam_job = 4175,
        M_oca_beam_job = 4176,
        M_finish_beam_point = 4177,
        M_beam_point = 4178,
        M_finish_beam_width = 4179,
        M_finish_beam_thickness = 4180,
        M_finish_beam_length = 4181,
        M_finish_beam_spacing = 4182,
        M_finish_beam_overhang = 4183,
        M_pam_store = 4184,
        M_oca_store = 4185,
        M_circle_store = 4186,
        M_line_store = 4187,
        M_offsetmedian_store = 4188,
        M_pam_measure = 4189,
        M_osc_measure = 4190,
        M_sxa_measure = 4191,
        M_mpta_measure = 4192,
        M_circle_measure = 4193,
        M_line_measure = 4194,
        M_split_measure = 4195,
        M_mapview_measure = 4196,
        M_surge = 4197,
        M_surveyview_surge = 4198,
        M_swell = 4199,
        M_surveyview_swell = 4200,
        M_tide = 4201,
        M_surveyview_tide = 4202,
        M_sea_level = 4203,
        M_surveyview_sea_level = 4204,
        M_elevation_with_surge = 4205,
        M_mpta_point = 4206,
        M_circle_point1 = 4207,
        M_circle_point2 = 4208,
        M_line_point = 4209,
        M_sc_point = 4210,
        M_circle = 4211,
        M_circle_radius = 4212,
        M_arc_radius = 4213,
        M_curve_radius = 4214,
        M_line_start = 4215,
        M_line_end = 4216,
        M_line = 4217,
        M_line_parallel = 4218,
        M_line_perpendicular = 4219,
        M_split_ref_angle = 4220,
        M_split_ratio = 4221,
        M_split_calculate = 4222,
        M_split_go_back = 4223,
        M_split_results = 4224,
        Cogo_intersectionAngle = 4225,
        CG_AC_Intersection_Angle = 4226,
        M_angle_right = 4227,
        Cogo_intersectionAngle_Distance = 4228,
        CG_AC_Intersection_Distance = 4229,
        CG_DistCut_Distance = 4230,
        CG_Angles_Angle1 = 4231,
        CG_Angles_Angle2 = 4232,
        CG_Angles_Angle3 = 4233,
        CG_Angles_Dimensions = 4234,
        CG_DistCut_Reference = 4235,
        Cogo_intAngles_Angle1 = 4236,
        Cogo_intAngles_Angle2 = 4237,
        Cogo_intDistCut_D1 = 4238,
        Cogo_intDistCut_D2 = 4239,
        M_difference = 4241,
        M_source_sxa = 4242,
        M_pam_select_target = 4243,
        M_target = 4244,
        M_help = 4245,
        Offsetmedian_Overview_Tolerances = 4246,
        M_full_join = 4247,
        M_full_join_close = 4248,
        M_sign_out = 4250,
        M_confirm_delete = 4251,
        M_sound = 4252,
        M_observation = 4253,
        M_beep = 4254,
        M_gnss_map_statusbar = 4256,
        M_settings = 4257,
        M_osc_settings = 4258,
        M_sc_settings = 4259,
        M_storage = 4260,
        M_export = 4261,
        M_error = 4262,
        M_alert = 4263,
        M_success = 4264,
        M_geid = 4265,
        M_confirm = 4267,
        M_trafficview = 4268,
        M_vibration = 4269,
        M_module = 4270,
        M_light_background = 4271,
        M_dark_background = 4272,
        M_satellite_background = 4273,
        M_no_background = 4274,
        M_action = 4275,
        M_edit_job = 4276,
        M_radio = 4277,
        M_meter = 4278,
        /// <summary>
        /// START_SNAP is M_SNAP, 100, so it lies in the method band and not with the 4000 codes
        /// around it.
        /// </summary>
        START_SNAP = M_SNAP,
        GOTO_REPLAY = 4280,
        GOTO_GLOBUS = 4281,
        MANUALINPUT = 4282,
        CONFIGUREMENU = 4283,
        IDSETTER = S_QUERYID, // the home band's query-ID button (ReactMainHome opens the measure tool)
        /// <summary>
        /// The ADAPT codes run 4285-4300 and follow IDSETTER, which takes 505 instead of 4284.
        /// </summary>
        ADAPTMAIN = 4285,
        ADAPTMFUNC = 4286,
        ADAPTMFOOT = 4287,
        ADAPTMHOME = 4288,
        ADAPTMLLEFT = 4289,
        ADAPTMLRIGHT = 4290,
        ADAPTMHFUSET = 4291,
        ADAPTMFOOTSTYLESET = 4292,
        ADAPTMKONSET = 4293,
        ADAPTMSNSSET = 4294,
        ADAPTMSTSSET = 4295,
        ADAPTMGFXSET = 4296,
        ADAPTMINPUTSET = 4297,
        ADAPTMWVSET = 4298,
        ADAPTMASOSET = 4299,
        ADAPTMASISET = 4300,
        /// <summary>
        /// The STORE codes (4301-4304) and the COGO and compute codes (4307-4311) leave 4305-4306
        /// unnamed.
        /// </summary>
        STORELANDREGISTER = 4301,
        STORESTAKELINES = 4302,
        STORECENTERLINE = 4303,
        STOREROADPOINTS = 4304,
        COGO = 4307,
        COMPUTE_LINE = 4308,
        COMPUTE_POINT = 4309,
        COMPUTE_AREA = 4310,
        AZIMUT_DIST = 4311,
        TGFLAG = 4312,
        TGLABEL = 4313,
        TGDOPROCESS = 4314,
        TGPNRLINK = 4315,
        DP_IN_KANTENLIST = 4316,
        GPS_CalibrateCoordSys = 4317,
        GPS_RedoCalibration = 4318,
        MainHome = 4319,
        editMove = 4320,
        FP_Collect = 4323,
        /// <summary>
        /// The B_ codes run 4324-4338 and skip 4333 and 4335. B_TOTALMEAS to B_STAKEOUT_PLAN
        /// (4325-4330) share names with MainButtonCollectSubMode's TOTALMEAS to STAKEOUT_PLAN
        /// (70-75). Each pair differs by 4255, but they belong to separate enum types.
        /// </summary>
        B_NOFUNCTION = 4324,
        B_TOTALMEAS = 4325,
        B_TRACKER = 4326,
        B_INCLINO = 4327,
        B_RTS = 4328,
        B_STAKEOUT_POINT = 4329,
        B_STAKEOUT_PLAN = 4330,
        B_EPOCH_START = 4331,
        B_EPOCH_CANCEL = 4332,
        B_PHOTOPACKTAKE = 4334,
        B_MANUAL = 4336,
        B_FEATURE_WIZARD_MAINTAIN = 4337,
        B_FEATURE_WIZARD_EDIT = 4338,
        /// <summary>
        /// StakeoutExit, 4339, is the highest value in the enum.
        /// </summary>
        StakeoutExit = 4339,
        // Buttons of the app's dialogs, fragments and views (010) that stood under no name above; they
        // only tag buttons and are compared among themselves, so they count on from 3500.
        CANCEL = 3512,
        cancel = 3563,
    }
}
