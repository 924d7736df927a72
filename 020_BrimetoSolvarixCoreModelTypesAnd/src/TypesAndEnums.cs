using System;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Members take implicit values 0 to 11 in declaration order, so the stored number is an index
    /// and not the rate itself. For example, br_9600 is 3 and br_115200 is 8. Adding a rate
    /// anywhere but the end shifts every later index.
    /// </summary>
    public enum baudratemodes
    {
        br_1200,
        br_2400,
        br_4800,
        br_9600,
        br_14400,
        br_19200,
        br_38400,
        br_57600,
        br_115200,
        br_128000,
        br_230400,
        br_256000,       
        br_460800,
    }

    /// <summary>
    /// The first fifteen members are implicit, from none = 0 to GISadd = 14. Values 15 to 24 belong
    /// to no member. Everything from G_line onward is pinned explicitly, so new implicit members
    /// after GISadd would take 15 and up without clashing.
    /// </summary>
    public enum buttonbarfunc
    {
        none,
        saveas,
        edit,
        M_freenode,
        G_polyline,
        G_text,
        resection,
        setout,
        construction,
        layers,
        G_curves,
        G_symbols,
        ID_node,
        TOC,
        GISadd,
        /// <summary>
        /// Explicit values from here on stay fixed even if members above are reordered. Only the
        /// implicit block before this line would renumber.
        /// </summary>
        G_line = 25,
        G_circlerad = 26,
        G_arc = 27,
        G_permstn = 28,
        ID_measure = 29,
        ID_gfx = 30,
        M_bilat = 31,
        M_chain = 32,
        M_bear = 33,
        M_GPScontrol = 34,
        M_TotalStation = 35,
        M_snapnode = 36,
        M_enterdatanode = 37,
        G_conline = 38,
        DEL_node = 39,
        DEL_noderect = 40,
        DEL_nodepoly = 41,
        DEL_gfx = 42,
        DEL_gfxrect = 43,
        DEL_gfxpoly = 44,
        DEL_shape = 45,
        DEL_shaperect = 46,
        DEL_shapepoly = 47,
        G_planframe = 48,
        G_freehand = 49,
        layersquick = 50,
        
        
        /// <summary>
        /// The general dialog buttons sit in their own range, 900 to 906. This keeps them apart
        /// from the tool values below 100 and from the view values at 996 to 999.
        /// </summary>
        GEN_OK = 900,
        GEN_CANCEL = 901, 
        GEN_GO = 902,
        GEN_STOP = 903,
        GEN_INFO = 904,
        GEN_20_OK = 905,
        GEN_20_CANCEL = 906,



        /// <summary>
        /// The view and persistence actions are pinned at 996 to 999, just under 1000.
        /// </summary>
        GISrestore = 996,
        zoompersist = 997,   
        customise = 998,
        zoom = 999,
    }

    public enum choice
    {
        DXDYDZ,
        DXDYDR,
        DLDADQ,
    }

    /// <summary>
    /// The member names match the System type names except Float, which corresponds to no type
    /// called Float in System.
    /// </summary>
    public enum columntype
    {
        Boolean,
        Byte,
        Char,
        DateTime,
        Decimal,
        Double,
        Int16,
        Int32,
        Int64,
        String,
        Float,
    }

    public enum controltype
    {
        unknown,
        keyboard,
        keypad,
        listbox,
        checkbox,
        numericupdown,
        datetime,
        charcontrol,
        bytecontrol,
    }

    /// <summary>
    /// Only the two modes shown exist: sevenbits = 0 and eightbits = 1.
    /// </summary>
    public enum databitmodes
    {
        sevenbits,
        eightbits,
    }

    /// <summary>
    /// The value none is 0, and undelete is last at 17. Deletion kinds are grouped in node,
    /// graphic, gis and shape blocks.
    /// </summary>
    public enum deletetype
    {
        none,
        nodelast,
        node,
        noderect,
        nodepolygon,
        graphiclast,
        graphic,
        graphicrect,
        graphicpolygon,
        graphiclayer,
        gislast,
        gis,
        gisrect,
        gispolygon,
        shape,
        shaperect,
        shapepolygon,
        undelete,
    }

    /// <summary>
    /// interpolate (the default, 0) interpolates the geoid grid, biquadratic with a bilinear
    /// fall-back; nearest takes the nearest grid node.
    /// </summary>
    public enum geoidcalctype
    {
        bilinear,
        biquadratic,
        interpolate = bilinear,
        nearest = 2,
    }

    public enum geoidstoragetype
    {
        constantlongitude,
        constantlatitude,
    }

    /// <summary>
    /// Numbering starts at 1, so default(getnumbermode), which is 0, matches no named member. A
    /// zero-initialised field or an unset value therefore does not equal none.
    /// </summary>
    public enum getnumbermode
    {
        none = 1,
        safe = 2,
        quiet = 3,
        safeandquiet = 4,
    }

    public enum gisDiamMethod
    {
        fromlaser,
        averagereticule,
        fromcircum,
    }

    public enum gissensortype
    {
        invalid,
        height,
        hordist,
        widthtree,
        sep_distance,
    }
    /// <summary>
    /// The underlying type is byte, so each value fits in one byte. Numbering starts at 1, which
    /// leaves default(gpsdoptype) = 0 without a name.
    /// </summary>
    public enum gpsdoptype : byte
    {
        pdop = 1,
        hdop = 2,
        vdop = 3,
        gdop = 4,
        rdop = 5
    };

    /// <summary>
    /// All values are implicit: none = 0 through garviRo = 18, for example javad = 7 and
    /// ublox = 13. The blank lines group entries but do not affect numbering. A member inserted
    /// inside a group shifts every later manufacturer.
    /// </summary>
    public enum gpsmanufacturer
    {
        none = 0,
        demo,
        nmea,
        brimeto,
        topcon,
        leica,
        sokkia,
        javad,
        
        windowsmobile,
        simulate,
        stonex,
        sirf,
        mtk,
        
        ublox,
        novatel,
        f4devices,
        panasonic,
        
        android,
        garviRo,
        BRIMETONET900,
        // Read by the engine (015) under these names, which stood under no name here.
        Generic_NT = 20,
        Getac = 21,
        KolidaExtNetrixMc03 = 22,
        Totalstation = 23,
        Winmate = 24,
        // Read by the receiver driver (018) under this name, which stands under no name here.
        nGS = 25,
        // Read by the app (010) under these names, which stood under no name here.
        CHC = 52,
    }

    /// <summary>
    /// Values run 0 to 4 in declaration order: INVALID = 0, GPS = 1, DGPS = 2, FLOAT = 3 and FIXED
    /// = 4.
    /// </summary>
    public enum gpsrelativequality
    {
        INVALID,
        GPS,
        DGPS,
        FLOAT,
        FIXED,
        // Read by the receiver driver (018) under these names, which stand under no name here.
        unknown,
        Bad_2D,
        Bad_3D,
    }

    /// <summary>
    /// The fix mode step the user sets in the GNSS quality dialog (stored as gpscursor_fixmode,
    /// 0 to 4): which solutions the receiver driver accepts. Step 3 has no name; the driver
    /// treats it, like any other value, as DGPS.
    /// </summary>
    public enum fixmode
    {
        FIXMODE_Scroll = 0,
        FIXMODE_2D = 1,
        FIXMODE_3D = 2,
        FIXMODE_RTKonly = 4,
    }

    public enum graphicreplystatus
    {
        noreply,
        invalid,
        redrawneeded,
        completed,
        ancildataerror,
    }

    /// <summary>
    /// The values are handshake_none = 0 through handshake_xonxoff = 4.
    /// </summary>
    public enum handshakemodes
    {
        handshake_none,
        handshake_ctsrts,
        handshake_dtrdsr,
        handshake_full,
        handshake_xonxoff
    }

    public enum imagetype
    {
        none,
        fingerprint,
        photo,
        sketch,
    }

    /// <summary>
    /// The codes are explicit and not in ascending order. For example, keypad = 67 is listed last
    /// but falls between ZeissEltaE = 66 and Disto = 68. The value none = -1 is distinct from
    /// default(inst_type), which is 0 and has no name here.
    /// </summary>
    public enum inst_type
    {
        none = -1,
        LeicaGSI = 17,
        LeicaTPS = 26,
        Leica_Vector = 29,
        SokkiaSRX = 41,
        SokkiaSET = 42,
        ZeissR50 = 58,
        LaserAce = 32,
        ZeissEltaE = 66,
        Disto = 68,
        top8200 = 69,
        topgts230n = 70,
        pentax_w800 = 71,
        Brimeto_Geo7_Rangefinder = 80,
        keypad = 67
    }


    public enum labelnames
    {
        none,
        cursordefault,
        cursorwait,
        clearreceiverdetails,
        receiver_model,
        receiver_firmwarename,
        receiver_serialnumber,
        receiver_infolabel,
        advanced_setcontrol,
        start_hide,
        start_show,
        link_setcontrol,
        error_immediate,
        connect_page,
        receiver_extra,
    }

    /// <summary>
    /// The value none is 0, so default(licensingStep) reads as none. The steps follow start = 1 in
    /// declaration order.
    /// </summary>
    public enum licensingStep
    {
        none,
        start,
        loadLicense,
        validateTID,
        downloadLicense,
        Login,
        Logout,
    }

    /// <summary>
    /// All request ids are implicit, counted from request_null = 0. Any stored or compared number
    /// shifts if a member is inserted before the end.
    /// </summary>
    public enum messageid
    {
        request_null,
        request_coord, // screen coord
        request_coord_auto, // screen coord automatically
        request_nearest_coords,
        request_coords_on_screen,
        request_coords_in_rect,
        request_coords_in_circle,
        request_nodes_in_circle,
        request_nodes_in_circle_auto,
        request_mouse_coord, // mouse coord
        request_mouse_coord_auto, // mouse coord automatically sent if idlemove timer set off
        request_nearest_graphics, // nearest point on a graphic
        request_nearest_backgraphics,
        request_mouse_move_coord, // just set position if we are in move mode
        request_nearest_shape, // get contours of shapes for making buildings
        request_nearest_shape_symbols, //do nothing but set pixel sizes and flags when dragging the mouse over symbols
        request_nearest_graphics_plus_hidden, // nearest graphic on object list including stuff hidden on the task list
        request_nearest_symbol_plus_hidden, // nearest symbol with conline text in GIS mode
        request_nearest_text,
        request_foreground_nodes_in_circle,
        request_foreground_nodes_in_circle_auto,
        request_nodes_in_circle_includeverify,
        request_nodes_in_circle_auto_includeverify,
        request_filterednodes_in_circle,
        request_filterednodes_in_circle_auto,
        request_resectionnodes_in_circle,
        request_knownstationnodes_in_circle,
        request_filter_traverseend,
        request_backsight_in_circle,
        request_pointgraphic, // gnss start stage 1 but points only
        request_linegraphic, // gnss start stage 1 lines and polygons as well as curved splines
        request_areagraphic, // gnss start stage 1 areas lines and polygons as well as curved splines
        request_filterednodes_in_circle_include_resec,
        request_current_gnss,
        request_nearest_graphics_on_currentlayer,
        request_nearest_graphics_for_GIS,
        request_background_nodes_in_circle,
        request_filterednodes_in_circle_0,
        request_linegraphic_no_gis,
        request_nodes_in_circle_movenode,
        // Read by the engine (015) under these names, which stood under no name here.
        BACKSPACE = 40,
        BILAT = 41,
        BREAK = 42,
        DODGE = 43,
        NoCircle = 44,
        NodeWasFound = 45,
        OK_CANCEL_SNAP_UTILITY = 47,
        RESET_SNAP_MODE = 48,
        SET_SNAP_MODE = 49,
        SendBackSightCoords = 50,
        Unknown = 51,
        UpdateFokusAdd = 52,
        UpdateFokusCross = 53,
        UpdateFokusCrossReplace = 54,
        UpdateFokusNode = 55,
        UpdateFokusReplace = 56,
        _SNAP = 57,
        construct = 58,
        constructline = 59,
        constructnode = 60,
        cursor = 61,
        deleteconstruct = 62,
        deleteconstructline = 63,
        graphic_snap = 64,
        invalid = 65,
        move_event = 66,
        new_position = 67,
        none = 68,
        nullmessid = 69,
        picker_frame = 70,
        request_node = 71,
        select_graphic = 72,
        // Read by the store (015 Storage) under these names, which stood under no name here.
        addlineedge = 73,
        addlinemid = 74,
        backsight_stack = 75,
        changelinearstring = 76,
        changelinearstring_legacy = 77,
        copy_forward = 78,
        copy_reverse = 79,
        copysingle = 80,
        copysingle_legacy = 81,
        cut_fill = 82,
        cut_read = 83,
        cut_remove = 84,
        cut_window = 85,
        cyc_external_issnap = 86,
        cyc_external_preview_update_legacy = 87,
        displace_arecloud_or_polygon = 88,
        displace_arecloud_or_polygon_xy = 89,
        drawcircle_origin = 90,
        drawcircle_second = 91,
        exporting_nodename = 92,
        FILE_MAP = 93,
        messageEditFromSelection = 94,
        MSG_SAVED_STATE = 95,
        msginfo = 96,
        msginfo_area = 97,
        msgmeasure2dist = 98,
        msgselectgraph_dsp = 99,
        msgselectgraph_gis = 100,
        msgselectgraph_only = 101,
        msgselectgraph_txt = 102,
        msgsiteplanlists_delete_dsp = 103,
        msgsiteplanlists_delete_gfx = 104,
        msgsiteplanlists_delete_txt = 105,
        msgsiteplanlists_select_gfxIndex = 106,
        msgsiteplanlists_select_gfxLocation = 107,
        msgsiteplanlists_select_gfxProperty = 108,
        screen_cut_point = 109,
        screen_displace_new_origin = 110,
        screen_displace_second_point = 111,
        screen_edit_point = 112,
        searchline = 113,
        snap_edit_polygon1 = 114,
        snap_edit_polygon2 = 115,
        snap_stretch_polygon = 116,
        windowcorner = 117,
        windowedge = 118,
        windowmid = 119,
    }

    /// <summary>
    /// The values are explicit and consecutive, from 0 to 5.
    /// </summary>
    public enum minibut
    {
        none = 0,
        OK = 1,
        node1 = 2,
        node2 = 3,
        chain = 4,
        clear = 5
    }
    
    /// <summary>
    /// Only nokey takes 0. After demo = 34, full, demo_office and full_office follow implicitly as
    /// 35, 36 and 37. Values 38 to 42 have no name, and elements and demo365 are pinned at 43 and
    /// 44. Inserting a member after demo would move full and the office editions.
    /// </summary>
    public enum model
    {
        nokey,
        demo = 34,
        full,
        demo_office,
        full_office,
        elements = 43,
        demo365 = 44
    }

    /// <summary>
    /// Declaration order gives staked = 1, verified = 2 and stakedandverified = 3. Numerically, 3
    /// equals 1 | 2, but the enum is not marked [Flags].
    /// </summary>
    public enum nodestate
    {
        none,
        staked,
        verified,
        stakedandverified,
        NS_FREE,
        NS_FIXED,
        NS_FIXEDFREE,
        // Read by the engine (015) under these names, which stood under no name here. calc is the
        // state the stake-out report lists: a node no included or fixed check adjusts, as a target
        // whose checks are its accepted stakes (passive, not included).
        calc = none,
        PASS = 7,
        FAIL,
    }


    /// <summary>
    /// The feature codes are implicit, running surveySave = 0 through DTM = 30. Reordering or
    /// inserting a code changes the number of every code after it.
    /// </summary>
    public enum optcodes
    {
        surveySave,
        GPSNMEA,
        GPSRTK,
        TotalStation1,
        TotalStation2,
        Robotic,
        FMElink,
        Rastermap,
        Vectormap,
        Mosaicmap,
        SetoutPointline,
        SetoutCurve,
        Traverse,
        SplitDist,
        Walk,
        Sensor,
        Construction,
        Planframe,
        Offsetpath,
        GPScalibBasic,
        GPScalibAdv,
        ResectionBasic,
        ResectionAdv,
        LeastSquares,
        Coding,
        DataSync,
        Transformation,
        Dimensions,
        Print,
        view3D,
        DTM
    };

    /// <summary>
    /// The values are ORIENTCHECK_NONE = 0, ORIENTCHECK_OK = 1 and ORIENTCHECK_FAIL = 2. A
    /// zero-initialised value reads as ORIENTCHECK_NONE.
    /// </summary>
    public enum orientationcheckstatus
    {
        ORIENTCHECK_NONE,
        ORIENTCHECK_OK,
        ORIENTCHECK_FAIL,
    }

    public enum ovalsattype
    {
        normal,
        blue,
        red,
        // Read by the app (010) under these names, which stood under no name here.
        notsignif = 4,
        ORIENTTRIANG = 5,
        ARCCIRCLE = 6,
        oGPS = 7,
    }

    /// <summary>
    /// The values are parity_none = 0 through parity_space = 4.
    /// </summary>
    public enum paritymodes
    {
        parity_none,
        parity_odd,
        parity_even,
        parity_mark,
        parity_space,
    }

    public enum pathtype
    {
        none,
        startonly,
        startandend,
        // Read by the engine (015) under these names, which stood under no name here.
        PATH = 3,
    }

    /// <summary>
    /// POLAR_DISTANCE = 1, POLAR_ANGLES = 2 and POLAR_ALL = 3. Numerically, 3 equals 1 | 2, but the
    /// enum is not marked [Flags].
    /// </summary>
    public enum polartype
    {
        POLAR_NONE,
        POLAR_DISTANCE,
        POLAR_ANGLES,
        POLAR_ALL,
    }

    public enum projectionadjustment
    {
        NONE,
        OSNI,
        OSI,
    }

    public enum radiotype
    {
        none,
        internal_radio,
        tdl_450,
        // Read by the engine (015) under these names, which stood under no name here.
        Internal = 3,
        // Read by the receiver driver (018) under these names, which stand under no name here.
        pacificcrestUSA = 4,
        T900_solvarix = 5,
        T900_linkup = 6,
    }

    public enum rangefindermode
    {
        MANUAL,
        SNAPFIRE,
        GPSFIRE,
        LASTFIRE,
        // Read by the engine (015) under these names, which stood under no name here.
        Floating = 4,
        Laser = 5,
        Stakeout = 7,
        StakeoutVerify = 8,
    }

    public enum rboxrecstart
    {
        zeroed,             // standard
        nominal2k,          // start from nominal numbers
        nominal20,          // nominal50 etc just for node inc for traversing because dies with SET_COUNT
        invalidhuge,        // tidy up when 2147483647 problem starts,
        // Read by the engine (015) under these names, which stood under no name here.
        initial = 4,
    }

    /// <summary>
    /// Every value is explicit and the run is unbroken from 0 to 64. Each "type" heading groups a
    /// consecutive block; for example, the IO block covers import_dxf = 5 through export_fme = 17.
    /// A new function needs a value that no existing member uses.
    /// </summary>
    public enum rootfunc // switchable functions for main root buttonbar user_buttonbar
    {
        // type 1 always
        always_allowed = 0,

        // type 2 viewer
        viewer_allowed = 1,

        // type 3 edit_basic
        edit_basic = 2,   // if you rip out full then put range in here 

        // type 4
        file_save = 3,

        // type 5
        TOC = 4,

        // type 6 IO
        import_dxf = 5,
        import_shp = 6,
        import_unv = 7,
        import_spx = 8,
        import_virtearth = 9,
        import_ascii = 10,
        import_fme = 11,
        import_pointcloud = 12,
        export_dxf = 13,
        export_shp = 14,
        export_unv = 15,
        export_ascii = 16,
        export_fme = 17,
        
        // type 7 Maps
        maps_vector = 18,
        maps_raster = 19,
        maps_mosaic = 20,

        // type 8 method
        method_snap = 21,
        method_free = 22,
        method_enterdata = 23,
        method_bilat = 24,
        method_extend = 25,
        method_normal = 26,
        method_chain = 27,
        method_distbear = 28,
        method_splitdist = 29,

        // type 9 GPS
        gps_calib_basic = 30,
        gps_calib_advanced = 31,

        // type 10 total
        method_walk = 32,
        method_traverse = 33,

        // type 11 graphic
        gfx_basic = 34,
        gfx_freehand = 35,
        gfx_constructline = 36,
        gfx_planframe = 37,

        // type 12 dim
        id_measure = 38,
        id_orthogonal = 39,
        id_node = 40,
        id_gfx = 41,
        id_setout_pointline = 42,
        id_setout_curve = 43,

        // type 13 - just highlight buttons
        gps_nmea = 44,
        gps_gnss = 45,
        totstn1 = 46,
        totstn2 = 47,
        totstn_robotic = 48,


        // type 14 single officers
        traverse = 49,
        gis_addedit = 50,
        construction = 51,
        transformations = 52,
        dimensioning = 53,
        printing = 54,
        view3D = 55,
        dtm = 56,
        coding = 57,
        sensor = 58,
        leastsquares = 59,
        datasync = 60,
        offsetpath = 61,
        resection_basic = 62,
        resection_advanced = 63,
        dbedit = 64,   // if you rip out full then put range in here 

    }

    /// <summary>
    /// The value mixed is 9, after rtx = 8. New constellations added before it would change that
    /// number.
    /// </summary>
    public enum sattype
    {
        unknown,
        gps,
        glonass,
        galileo,
        sbas,
        omnistar,
        beidou,
        qzss,
        rtx,
        /// <summary>
        /// Combination of standard RTCM MSM GNSS constellations GPS/GLONASS/Galileo/BeiDou
        /// </summary>
        mixed,
        SBAS_WAAS,
        SBAS_EGNOS,
        SBAS_SDCM,
        NO_EGNOS_NO_WAAS,
        /// <summary>
        /// Every satellite type (skyplot selection)
        /// </summary>
        ALL,
        // Satellite selections the receiver driver passes to its displays.
        NonSat,
        OnlyActiveUsed,
        INUSE_SV,
        ALMOST_USED_FOR_POS,
        EMPTY,
        // Counted by the app's skyplot (010) under these names, which stand under no name here.
        ndicorrection,
        wsm,
    }

    public enum selectatype
    {
        node,
        graphic,
        gis,
    }
    public enum setouttheme
    {
        totstnpoint,
        totstnline,
        gpspoint,
        gpsline,
    }

    public enum setouttype
    {
        pointbyinst,
        pointbygps,
    }

    public enum setoutview
    {
        truenorth,
        fromtheo,
        totheo,
    }

    public enum snapPointMode
    {
        snap_stop,
        snap_start,
        snap_clear,
        // Read by the engine (015) under these names, which stood under no name here.
        ALL = 3,
        AddBilateration = 4,
        ClearCorrectNode = 5,
        DrawNow = 6,
        FROM_CIRCLE = 7,
        NODE = 8,
        NODES = 9,
        NODE_and_LINE = 10,
        NODE_only = 11,
        None = 13,
        Off = 14,
        ShowActionSearch = 15,
        Simple = 16,
        Snap = 17,
        SnapToGrid = 18,
        SnapToNode = 19,
        StartActionSearch = 20,
        Use_Nothing = 21,
        Use_Only_When_Available = 22,
        cursor = 23,
        graphics = 24,
        graphicsAndPosition = 25,
        line = 26,
        nosnap = 27,
        startmoving = 28,
    }

    public enum stakeoutoptype
    {
        none,
        toline,
        stakepoint,
        verifypoint,
        surfnav,
        // Read by the engine (015) under these names, which stood under no name here.
        PT = 5,
        PT9 = 6,
        // The engine's point stake and point verify are the receiver driver's (018) point and verify.
        PTLV = stakepoint,
        PTLV9 = verifypoint,
        submit = 9,
        // A stored stake (StoreGPS) is the point stake's and the verify's operation.
        verify = PTLV,
        verifysubmit = PTLV9,
        // Read by the receiver driver (018) under this name, which stands under no name here.
        Stakeout = 12,
    }

    /// <summary>
    /// Values are onebit = 0, onehalfbit = 1 and twobit = 2. These are indexes and do not match the
    /// stop-bit count.
    /// </summary>
    public enum stopbitmodes
    {
        onebit,
        onehalfbit,
        twobit,
    }

    /// <summary>
    /// The value none is 0, so a zero-initialised streamtype reads as none.
    /// </summary>
    public enum streamtype
    {
        none,
        rtcm1,
        rtcm2,
        rtcm3,
        cmr,
        cmrplus,
        rtcmauto,
        rtcmgeneral,
        leicaproprietary,
        javadproprietary,
        cmrx,
        eInternalRTK_UHF,
        // Correction formats and links the receiver driver offers besides the ones above.
        BINR_RTCM23,
        SiteVision,
        SiteVision_Europe,
        SiteVision_Custom,
        LEICAMOUNTPOINT,
        SSID5TCP,
        SSID5USB,
        SSID5SERIAL,
        SSID10TCP,
        SSID10SERIAL,
        RTCAv3TCP,
        RTCAv3SERIAL,
        UBXSERIAL,
        // Read by the engine (015) under these names, which stood under no name here.
        Csd,
        NA,
    }

    /// <summary>
    /// The value idle is 0, so a zero-initialised timeoutstate starts idle.
    /// </summary>
    public enum timeoutstate
    {
        idle,
        ticking,
        actionok,
        actioninvalid,
    }
    
    //3 element adjustments only
    public enum tolstatus
    {
        STATUS_NONE,
        STATUS_OK,
        STATUS_BAD,
    }

    public enum tolstyle
    {
        dr_type, // use for toleranceing
        dl_type, // use for move adjusting
        da_type, // same as dl_type only for navigation not survey point calculations
        dq_type, // used to display residual angles
    }


    /// <summary>
    /// The values are implicit, counted from none = 0. The blank line after methodTS does not start
    /// a new range.
    /// </summary>
    public enum toolboxcategory  // toolboxlist for buildtoollist() in toollist.cs
    {
        none,
        
        any, 
        graphic, 
        method, 
        edittool, 
        methodGPS, 
        methodTS,

        idsetoutstart,
        idsetoutmain,
        comverttool,
        buildingtool,
        stakeoutlinePick,
        gnssBaseSetup,
        TSsetup,
        TStraverse,
        stakeoutchoose,
        idcontrol,
        sectionview,  
        measuretool,
        startendtool,      // startend select
        routeseltool,      // route select
        movenodetool,
        picklinetool,      // select a line
        // Read by the engine (015) under these names, which stood under no name here.
        EDIT_STARTEND = 23,
        GraphicsAndProces = 24,
        LINE = 25,
        Picksearch = 26,
        Toolbox = 27,
        Workflows = 28,
        construct = 29,
        createnode = 30,
        enter = 31,
        measure = 32,
        node = 33,
        stakeoutline = 34,
        tb_cat_unknown = 35,
    }

    /// <summary>
    /// The list is implicit from none = 0. The layout and comments suggest grouping, but they carry
    /// no numeric meaning. Values change for every member after an insertion point.
    /// </summary>
    public enum toolboxtypes
    {
        none,
        any,                   // if want to avoid reselecting e.g. double class like bilateration and polar, walk and chain
                               // or when carry over from method when want to apply id or G curve

        parent,                // navigationid and navigationgraphic root

        deletecontrol,         // parent

        undocontrol,           // parent

        startendpick,          // parent

        routeselpick,           // parent

        movenodepick,            // parent

        snapnode,              // child methodbuttonbarfunc M_snap

        freenode,              // child method M_free

        enterdatanode,         // child method M_enterdata
        bilat,                 // child method M_bilat

        chainandoffset, // Normal and Chain both have same toolbox child method M_chain

        bearingdistance,       // child method M_distbear
        resectionnode,         // child method M_resect

        constructnode,         // child method  M_construct

        gpscalibrate,          // child method M_polarsnap M_polargps M_polarlast

        polarsnap,             // child method M_polarsnap
        polargps,              // child method M_polargps
        polarlast,             // child method M_polarlast

        bilaterationsnap,      // child method M_bilatsnap
        bilaterationgps,       // child method M_bilatgps
        bilaterationlast,      // child method M_bilatlast

        graphpoint,            // child method G_point
        graphline,             // child method G_line
        graphpoly,             // child method G_polygon
        
        graphcirclerad,        // child method G_circlerad
        graphcircle2pt,        // unimplemeted, delete child methodG_circle2pt
        graphcircle3pt,        // unimplemeted, delete child method G_circle3pt
        grapharc3pt,           // child method G_arc
        graphsplinecurve,      // child method G_splinecurve
        
        graphtext,             // child method G_text
        graphsymbol,           // child method G_symbol
        graphpermstn,          // child methodG_permstn
        graphconline,          // child method G_conline
        planframe,             // child method G_plancavas - makes a ID table of 24 equally space rectangles around item
        
        freehand,              // child G_freehand
        extend,                // child method G_extend

        idmeasure,             // child methodID_measure
        idangle,               // child methodID_angle
        idnode,                // child methodID_node
        idgraphic,             // child methodID_gfx
        setoutstart,            
        setoutmain,

        measure,
        splitdist,
        zoomtool,

        buildingwizard,        // building wizard for shapes

        gpsnew,               // like extend and orientation, used to scan id control points
        TSknown,
        TStraverse,

        featureextend,
        sectionview,          // section view in id mode
        textadjust,
        symboladjust,
        
        offsets,               // plus or minus offsets to node recording
        followpath,
        paralleloffset,
        
        gfxselector,            // general purpose font selector
        nodeselector,           // general purpose node selector type 
        totalstnnode,           // new robotic total station node recorder
        roboticcontrol,         // select tracking, laser sensor modes etc - not the same as total station node
        GISeditshow,
        ShapeSelector,          // chne GIS above to customcontrol to allow embedded this and basic presciption uipicklist
        GISedit,
        GISheight,              // height measurement and selectors embedding wizards
        GISwidth,
        GISSepDist,
        Picture,               // picture codings
        stakeoutlinePick,      // choose stakeout option - usuacaly line
        gnssBaseSetup,        // control panel like GPScontrol
        stakeoutchoose,        // picklist to do stakeout
        areasplit,

        GNSScalibration,       // for calibrating the gnns number before the id node
        walk, // child method M_walk
        Transformation,
        stakeoutMode,
        navigateLinePick,
        lineElementPick,
        // Read by the engine (015) under these names, which stood under no name here.
        Base = 79,
        Construct = 80,
        EDIT = 81,
        Earth_Bilat = 82,
        EnterData = 83,
        GraphicSelect = 84,
        LINE_EXTEND = 85,
        chainoffset = 87,
        intersection = 88,
        movenode = 89,
        navigateline = 90,
        seltool = 91,
        squaresqform = 92,
        tb_unknown = 93,
        // Read by the app (010) under these names, which stood under no name here.
        STAKEOUT = 188,
        Stakeout = 189,
        ToolBoxMapDisplay = 190,
        Alignments = 191,
        DrawToolbar = 192,
        Filter = 193,
        EditFeatures = 194,
        EditPath = 195,
        EditPoints = 196,
        List = 197,
        Snap = 198,
        PntInfo = 199,
        Move = 200,
        SplitLine = 201,
        Tree = 202,
        Irrigation = 203,
    }

    /// <summary>
    /// The only named value is 1. A zero-initialised utilflags therefore holds no named member.
    /// </summary>
    public enum utilflags
    {
        marker=1,
    }


}
