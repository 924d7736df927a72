namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{

	public enum EditdataValues
	{
		None = 0,
		Fail,
		Short,
		Long,
		NotIncrease,
		OK,
		Next,
		// Read by the app (010) under these names, which stood under no name here; editPoint5 and
		// editPoint6 name the values 5 and 6 (OK, Next).
		editPoint5 = OK,
		editPoint6 = Next,
		svdPNaddlcode = 10,
		svdAddlcode = 11,
		svnumblank = 12,
	}

	public enum CalibrationValues
	{
		None = 0,
		Start,
		New,
		Load,
		Edit,
		Disable,
		Cancel,
		// The app (010) reads the engine's calibration choices under these names: a new
		// calibration (Start, New), edit the current one, load a file, disable the calibration.
		EnterCoordinates = Start,
		ReuseCalReference = New,
		CalibrateAgain = Disable,
		UseCalFile = Load,
		UseFlatEarthRef = Edit,
	}

	public enum DriverErrorCodes
	{
		BlueBottle_notinstalled = 1037,
		Wifi_connectfailed = 1038,
		BrimetoGNSSDevice_notsupported = 5007,//Hot fix in NTRIP mapping GPS_ERR_GPIO_INVALID_EXCEPTION (=5007)
	}

	public enum CallingDialog
	{
		LauncherProperties = 0
	}

	public enum FeatureButtonId
	{
		Button1 = 0,
		Button2,
		Button3,
		Button4,
		Button5,
		Button6,
		Button7,
		Button8,
		Button9,
		Button10,
		Button11,
		Button12,
		Button13,
		Button14,
		Button15,
		Button16,
		Button17,
		Button18
	}

	public enum ChoiceAlertID
	{
		None = 0,
		FeatureEnd,
		FeatureAbort,
		FeatureRemove,
		FeatureRemoveAll,
		FeatureRemoveThis,
		FeatureEditor1Back,
		FeatureEditor2Back,
		Bilateration,
		ChainAndOffset,
		EnterData,
		Extend,
		SiteCalibration,
		ScreenModeMenu,
		IFeatureEdit,
		Stakeout,
		StakeoutEnd,
		StakeoutVerify,
		GisEditAdd,
		ProjectLongClick,
		ShowMapOptions,
		Edit,
		IFeatureEditItem,
		AddLicense,
		ConstructionExit,
		ConstructionExitSub,
		ViewGISoption,
		TestOptions,
		ThumbsMenu,
		InValidDataCorretion,
		SolvarixLicenseExpired,
		SolvarixLicenseSomeDays,
		DeleteCorrectionDataService,
		CrashReport,
		StakeoutLineEnd,
		NavigateLineEnd,
		StartIMUCalibration,
		BarcodeValueChange,
		CancelReplaceGFX,
		StartMoveNodes,
		// Read by the engine (015) under these names, which stood under no name here.
		CHOURGENTSIMPLEMOVENODE = 40,
		Integratedgpscalibration = 41,
		STAKEOUT_INCOMPLETE = 42,
		STAKEOUT_VERIFY_NODE = 43,
		// Read by the receiver driver (018) under these names, which stand under no name here.
		Generic_Notification = 44,
		TiltCalibrationDue = 45,
		// The send-diagnostics dialog answers under this id (010), which stood under no name here (a dialog id, not stored; set apart from the numbered members).
		M_KeyInDiag = 100,
		// The choice dialog's default caller id for a plain message with one OK button (010), which stood under no name here.
		OkOnly = 101,
		// Read by the app (010) under these names, which stood under no name here.
		UploadFailed = 150,
		ExitCurrentProject = 151,
		CloudSaveSuccessful = 152,
		DeleteConfiguration = 153,
		NameNotAvailable_PromptForNew = 154,
		ChoiceAlertID_Do_Nothing = 155,
		ESPIARC = 156,
		IFeature = 157,
		Default = 158,
		UNSPECIFIED = 159,
		ICodingStop = 160,
		DketFinder = 161,
		iFeatureClose = 162,
		ExitCreateLayer = 163,
		iFeatureChangeCode = 164,
		iFeatureExitCode = 165,
		iFeatureResetMode = 166,
		LeaveSnapMode = 167,
		CloseStakeOutFunctionality = 168,
		CoordSYS_SaveInitSol = 169,
		ReplaceGFX = 170,
		// The engine's calibration choice and file list (Integratedgpscalibration) as the app's
		// choice and spinner handlers read them.
		ChooseCalibration = Integratedgpscalibration,
		StakeOutSurvey = 172,
		MoveGFXNode = CHOURGENTSIMPLEMOVENODE,
		LoadCalibrationFileToUse = Integratedgpscalibration,
		iFeatureIncompleteChoice = 175,
    }

	public enum IFeatureEndCallback
	{
		none = 0,
		leaveProject,
		startReplace,
		// Read by the app (010) under these names, which stood under no name here.
		finish = 4,
		replace = 5,
	}

	public enum Calctypebitsettingoptions
	{
		CALCTYPE_CALCHEIGHT = 1
	}

	public enum Freehandstrokedataconstants
	{
		TYPE_POLY = 1,
		TYPE_CIRCLE = 2,
		TYPE_CURVE = 3
	}

	/// <summary>
	/// Bit values meant to be combined, e.g. a closed 3D polyline is 1 | 8 = 9.
	/// </summary>
	public enum DXFpolybits
	{
		closed = 1,
		curvefit = 2,
		splinefit = 4,
		polyline3d = 8
	}

	public enum DXFvertexbits
	{
		Curvefitextravertex = 1,
		Curvefittanget = 2,
		Splinefitextravertex = 8,
		Splinefitcontrolvertex = 16,
		vertex3d = 32
	}

	/// <summary>
	/// Bit values that can be combined; the marker flag sits in the low bit and the other two in
	/// the high bits of a 16-bit word.
	/// </summary>
	public enum Graphics_flags
	{
		GRAPHICS_MARKERFLAG = 1,
		GRAPHICS_ADJUSTFLAG = 0x8000,
		GRAPHICS_PATREMFLAG = 0x4000
	}

	public enum FeatureEditMode
	{
		DeleteAndInsert = 0,
		Replace,
		EditExistingOnly
	}

	public enum FOCUS
	{
		NONE = 0,
		LINK2 = 1,
		POLY = 2,
		POINTTHENPOLY = 3,
		POINTARROW = 4,
		LINEPAIR = 5,
		FIRSTARROW = 6,
		RESECTION = 7,
		NOGRAPHICS = 8,
		ARROWPAIR = 9,
		SPOKES = 10,
		ARROWPOLY = 11,
		ROADWHEEL = 12,
		ARROWSPOKES = 13,
		DIMS = 14,
		POLYWITHLABELS = 15,
		POLYNODES = 16,
		LINECOL = 17,
		ARROWLINECOL = 18,
		POLYWITHDistLABELS = 19,
		XORPOLY = 20,
		LINECOLONLY = 21,
		CIRCLE = 22,
		FIRSTARROWBROKENLINE = 23,
		ARROWPOLYPLUSPROKENLINE = 24,
		LINEARDIMENSION = 25,
		ANGULARDIMENSION = 26,
		BEARINGDIMENSION = 27,
		CHAINOFFSETDIMENSION = 28,
		FILLEDCIRCLE = 29,
		FP_ARROW = 30,
		TRAVERSE = 31,
		PLAINLINES = 32,
		NORMAL = 33,
		BILATERATION = 34,
		EXTEND = 35,
		STAKEOUT = 36,
		POLY_WAYPOINT = 37,
		CONSTRUCTLINE = 38, //showing points moving, but should be no arrows
		HIGHLIGHTPOINTS = 39,
		CONSTR_CIRCLE1 = 40,
		CONSTR_CIRCLE2 = 41,
		CONSTR_CIRCLE3 = 42,
		CONSTR_BEARING = 43,
		CHAINANDOFFSET = 44,
		STAKEOUT_LINE = 45,
		NAVIGATE_LINE = 46,
		GRAPHIC_SELECTION = 47,
		STARTENDPICK = 48,
		SELECTROUTE = 49,
		MOVENODE = 50,
		SELECT_LINES = 51,
		// Read by the app (010) under these names, which stood under no name here.
		DESIGNCIRCLE_ALIGNMENT = 104,
		DESIGNCIRCLE_INTERSECTIONCIRCLE = 105,
		DESIGNCIRCLE_VIA3POINTS = 106,
		POLYLINE = 107,
		BSPLINE_CUSTOM_STATION = 108,
		FLOODLINE = 109,
		POINT_PAIR = 110,
		CONSTRUCTION_LINE = 111,
		CONSTRUCTION_POINT = 112,
		PLANESLOPE = 113,
		TWO_POINTS = 114,
		THREE_POINTS = 115,
		RADIAL = 116,
		BRIDGE = 117,
		TUNNEL_CENTERLINE = 118,
		GRAPHIC_LINEAR = 119,
		STATION_OFFSET = 120,
		SINGLELINE_STATION = 121,
	}

	public enum DimValue
	{
		DV_DISABLED = 0,
		DV_1D = 1,
		DV_2D = 2,
		DV_3D = 3,
    }

	/// <summary>
	/// XYZ is XY | Z, so 3 means both are shown.
	/// </summary>
	public enum Annotatemode
	{
		ANNOTATE_NONE = 0,
		ANNOTATE_Z = 1, //display relative height above/below survey plane under ht marker.
		ANNOTATE_XY = 2,
		ANNOTATE_XYZ = 3
	}

	public enum GIScallType
	{
		callType_height = 0,
		callType_distance,
		callType_diameter,
		callType_diam_dist,
		callType_sep_dist,
		callType_none,
		callType_slope,
		callType_volume
	}

	public enum GIScontroltype
	{
		gis_none = 0,
		gis_char,
		gis_string,
		gis_byte,
		gis_int16,
		gis_int32,
		gis_int64,
		gis_bool,
		gis_datetime,
		gis_double,
		gis_decimal,
		gis_photo,
		gis_sketch,
		gis_fingerprint,
		gis_radioButton,
		gis_notes,
		gis_float,
		gis_rectangle_area,
		gis_volume_a_b_c,
		gis_area_circle,
		gis_board_feet,
		gis_cubic_ft,
		gis_diameter_from_circumferance,

		gis_lat,
		gis_long,
		gis_alt,
		gis_level,
		gis_eastings,
		gis_northings,
		gis_auto_area,
		gis_auto_perimeter,
		gis_solvarix_generated,
		gis_calculated,
		gis_advanced,
		gis_distance,
		gis_seperate_distance,
		gis_diameter,
		gis_height,
		gis_sum,
		gis_average,
		gis_multiply,
		gis_divide,
		gis_subtract,
		gis_tree,
		gis_accumulative_total,
		gis_type_diam_dist,
		gis_gnss_meanrms,
		gis_gnss_minsats,
		gis_gnss_maxsats,
		gis_gnss_percent_ntrip,
		gis_gnss_percent_sbas,
		gis_gnss_percent_rtx,
		gis_gnss_percent_uncorrected,
		gis_gnss_model,
		gis_gnss_serial,
		gis_xfile,//new to GIS 1.0.10 (DrawingHandler 1.2.45.4 )
		gis_Identifier,	//10 Aug 2017 New to GIS 1.0.11 (DrawingHandler 1.2.46.3 )
		gis_gnss_hdop,//new to GIS 1.0.18 (DrawingHandler 1.2.49.9)
		gis_gnss_pdop,//new to GIS 1.0.18 (DrawingHandler 1.2.49.9)
		gis_gnss_correction,
		gis_gnss_satellite_count,
		gis_gnss_quality,
		gis_gnss_meanrms_3d,
		gis_collectedBy,
		gis_updateDateTime,
		gis_dateTimeUtc,
		gis_updateDateTimeUtc,
		gis_Relationship,//new 27-01-2022 at V6.20.0019
		gis_PointNumber,
		gis_PointCollectionMode,
		gis_IFeatureCode,
		gis_ProjectName,
		// Read by the engine (015) under these names, which stood under no name here.
		CentroidLatitudeElevationValue = 72,
		CentroidLatitudeValue = 73,
		CentroidLongitudeValue = 74,
		CentroidXValue = 75,
		CentroidYValue = 76,
		CentroidZValue = 77,
		DataAreaMeasurementMethodValue = 78,
		DataAreaMethodValue = 79,
		DataAreaValue = 80,
		DataCheckSumValue = 81,
		DataDocumentDataDate = 82,
		DataDocumentDate = 83,
		DataFirstObservationMethodName = 84,
		DataFirstObservationName = 85,
		DataIdent = 86,
		DataLastObservationName = 87,
		DataMaxSatellites = 88,
		DataMinSatellites = 89,
		DataNtripValue = 90,
		DataPerimeterMeasurementMethodValue = 91,
		DataPerimeterMethodValue = 92,
		DataPerimeterValue = 93,
		DataProject = 94,
		DataRms3DValue = 95,
		DataRmsValue = 96,
		DataRtxValue = 97,
		DataSbasValue = 98,
		DataSouceSystemValue = 99,
		DataStorageDataDate = 100,
		DataStorageDate = 101,
		DataUncorrectedValue = 102,
		DataUserName = 103,
		DeviceCorrectionsValue = 104,
		DeviceHdopValue = 105,
		DeviceModelValue = 106,
		DeviceNumberOfSatelitesValue = 107,
		DevicePdopValue = 108,
		DeviceQuallityValue = 109,
		DeviceSerialNumberValue = 110,
    }

	public enum GISdatabaseType
	{
		gdbtype_none = 0,
		gdbtype_char,
		gdbtype_string,
		gdbtype_byte,
		gdbtype_int16,
		gdbtype_int32,
		gdbtype_int64,
		gdbtype_bool,
		gdbtype_datetime,
		gdbtype_double,
		gdbtype_decimal,
		gdbtype_float,
		gdtype_complex,
	}

	public enum GIScolumnupdatetype
	{
		blank = 0,
		defaultitem,
		lastitem,
		increment
	}

	public enum DimensionTypes
	{
		DIM_BASE = 0,
		DIM_DIST = 1,
		DIM_ANG = 2,
		DIM_BEAR = 3,
		DIM_ATTRIBS = 4,
		DIM_CHAIN = 5, //chainage measurement
		DIM_CHAINOFS = 6//chainage and offset measurement
	}

	public enum LineStatus
	{
		Unknown = 0,
		Line1,
		Line2,
		LineCutExtend
	}

	public enum AutomaticChangeValueType
	{
		none = 0,
		automatic,
		all,
		delete
	}

	public enum GisEntryStatus
	{
		AddGis = 0,
		AddGisToGraphic,
		AddGisToUnfinishedGraphic,
		EditGis,
		// Read by the app (010) for a form opened with no entry kind; below every kind the form loads.
		NotDefined = -1,
	}

	/// <summary>
	/// START and END bound the attach kinds, so GISATTACH_GRAPHIC to GISATTACH_GRAPHICSITEM is 0 to
	/// 3; GISTextField follows at 4, outside that range.
	/// </summary>
	public enum AttachobjectstoGIS
	{
		GISATTACH_START = 0,
		GISATTACH_GRAPHIC = GISATTACH_START,
		GISATTACH_NONGRAPHIC,
		GISATTACH_GRAPHICANDNONGRAPHIC,
		GISATTACH_GRAPHICSITEM,
		GISATTACH_END = GISATTACH_GRAPHICSITEM,
		GISTextField
	}

	public enum GNSS_Display_config
	{
		titlebarmode_fixtype = 0,
		titlebarmode_hdop,
		titlebarmode_pdop,
		titlebarmode_2dRMS,
		titlebarmode_RTKage,
		titlebarmode_Sensor,
		// Line counts of the status bar, read by the receiver driver (018) under these names,
		// which stand under no name here; kept consecutive for its range check.
		GDC_1Line,
		GDC_2Line,
		GDC_3Line,
		GDC_4Line,
	}

	public enum GNSS_Display_ID
	{
		none = 0,
		cursor,
		statusbar,
		skyplot,
		satcount,
		gpscontrol,
		posdetails,
		P7statusbar,
		rtkplot,
		statrov,
		battery,
		// Read by the receiver driver (018) under this name, which stands under no name here.
		GNSS_ANTENNA_TILT_GRAPHIC
	}

	/// <summary>
	/// Flags: a display can use several data kinds, e.g. Position | DOP is 0x5.
	/// </summary>
	[System.Flags]
	public enum GNSS_Display_usage
	{
		None = 0x0,
		Position = 0x1,
		CombinedRMS = 0x2,
		DOP = 0x4,
		Fixtype = 0x8,
		PosDetail = 0x10,
		CorrConnect = 0x20,
		RTKage = 0x40,
		RTKsundry = 0x80,
		SatCount = 0x100,
		SatGPS = 0x200,
		SatGLON = 0x400,
		SatGAL = 0x800,
		SatSBAS = 0x1000,
		StatRov = 0x2000,
		Battery = 0x4000,
		// Read by the receiver driver (018) under these names, which stand under no name here;
		// each display's set is what that display draws.
		DUS_DO_TILT = 0x8000,
		DUS_DONT_SHOW = 0x10000,
		STATUS_ONLY = Fixtype | CorrConnect,
		GDU_GPSB = SatCount,
		GDU_Map = Position | DUS_DO_TILT | Fixtype | CombinedRMS,
		GDU_StatusBox = DOP | CombinedRMS | Fixtype,
		GDU_Sky = SatGPS | SatGLON | SatGAL | SatSBAS,
	}

	public enum ConnectStatus
	{
		unknown = 0,
		IN_FIELD,
		FIELD_COMPLETED,
		READY_FOR_FIELD_DOWNLOAD,
		TASK_QA
	}

	public enum Keypadtype
	{
		int_type = 0,
		uint_type,
		dec_type,
		udec_type,
		angdec_type,
		ptno_form1,
		latdms_type,
		londms_type,
		latdec_type,
		londec_type,
		angle_signeddecimal,
		angle_signeddms,
		angle_signedgons,
		angle_unsigneddecimal,
		angle_unsigneddms,
		angle_unsignedgons,
		distance_signedmetres,
		distance_signedfeet,
		distance_signedusfeet,
		distance_unsignedmetres,
		distance_unsignedfeet,
		distance_unsignedusfeet,
		// Read by the engine (015) under these names, which stood under no name here.
		Distance = 22,
		Latitude = 23,
		LatitudeDMS = 24,
		Longitude = 25,
		LongitudeDMS = 26,
		// The lat/lon keypad's azimuth entry (010), which stood under no name here.
		Azimuth = 27,
    }

	public enum ButtonEvent
	{
		None = 0,
		Click,
		LongClick,
		Click_LongClick,
		// Read by the app (010) under these names, which stood under no name here.
		UpperButtonReleased = 5,
		LowerButtonReleased = 6,
		ClickEvent = 7,
		LongClickEvent = 8,
		BothClickEvent = 9,
	}

	public enum ButtonLayout
	{
		Righthand = 0,
		CentreR,
		CentreL,
		Lefthand
	}

	public enum LEDcolour
	{
		off = 0,
		red = 1,
		yellow = 2,
		green = 3,
		blue = 4
	}

	public enum InputFieldTypes
	{
		Pointnumber = 0,
		Code,
		AntennaHeight,
		Easting,
		Northing,
		Altitude,
		Type,
		DateTime
	}

	public enum CursorMode
	{
		NONE = 0,
		GREEN = 1,
		RED = 2,
		AMBER = 3,
		BLUE = 4,
		// Read by the app (010) under these names, which stood under no name here.
		Error = 10,
		Active = 11,
		Acceptable = 12,
	}

	public enum DialogResult
	{
		None = 0,
		OK,
		Cancel,
		Abort,
		Retry,
		Ignore,
		Yes,
		No,
		// Read by the engine (015) under these names, which stood under no name here: the keypads' OK
		// answer (chain and offset reads the distance keypad's OK as Accepted).
		Accepted = OK,
		// The backsight-confirm dialog's save answer (010), which stood under no name here.
		Saved = 10,
    }

	public enum Dbasefieldtypes
	{
		Integerfield = 0,
		LongIntfield = 1,
		PositiveRealfield = 2,
		Realfield = 3,
		stringfield = 4,
		Wordfield = 5,
		OptionField = 6,
		Booleanfield = 7,
		Datefield = 8,
		Timefield = 9,
		SketchPadField = 10,
		Photofield = 11,
		Photosketchfield = 12,
		AttachField = 13,
		DataListField = 14,
		ConnectField = 15,
	}

	/// <summary>
	/// USEORIGINAL is fixed at 99 so it stays apart from the listed modes.
	/// </summary>
	public enum GPS_CorrectionMode
	{
		none = 0,
		GSM,
		GPRS,
		RADIO,
		BEACON,
		OMNISTAR,
		SBAS,
		RTX,
		BrimetoHub,
		DirectIp,
		// Read by the receiver driver (018) under this name (take the mode from the stored config), which stands under no name here.
		MODE_S_SWITCH = 10,
		USEORIGINAL = 99
	}

	public enum CloudMode
	{
		UnSet = 0,
		WebDAV,
		FTP,
		MapPublisher,
		Connect,
		BrimetoMaps
	}

	public enum CloudEvents
	{
		Unknown = 0,
		ResetLocalFiles,
		ResetCloudFiles,
		ReplaceProjectList,
		AddToProjectList,
		EditProjectList,
		AddAllToProjectList,
		AbortSync,
		SyncSuccessfull,
		DownloadSuccessful,
		KillBanner,
		RefreshList,
		DeleteFromList,
		SyncTemplates,
		DownloadTemplate,
		UpdateLoadingText,
		SelectTCProject,
		UpdateSystemFiles,
		DownloadUserCoordSystems,
		SyncUserCoordSystems,
		SyncTCProjectSuccessful
	}

	public enum HtDisplayMode
	{
		unset = 0,
		ts,
		gps,
		// Read by the app (010) under these names, which stood under no name here.
		Inclined = 4,
		GNSS = 5,
	}

	public enum ContinuousMode
	{
		none = 0,
		byTime,
		byDistance,
		byTilt,
		// Read by the engine (015) under these names: its three continuous modes (GNSS button modes 2-4) and off.
		CONT1HZ = byTime,
		CONT4HZ = byDistance,
		CONT8HZ = byTilt,
		OFF = none,
		// Read by the receiver driver (018) under this name, which stands under no name here.
		ContinuousSurvey = 8,
    }

	public enum LicensingType
	{
		none = 0,
		solvarix,
		v1,
		v2,
		// Read by 010, 017 and 018 under these names, which stood under no name here.
		OAuth,
		Flavour,
		LicenseServer,
		OnDevice
	}

	/// <summary>
	/// Stored in one byte, so values must stay within 0 to 255.
	/// </summary>
	public enum DeviceClass : byte
	{
		none = 0,
		gnss = 1,
		totalstation = 2,
		etc = 3,
		// Read by the receiver driver (018) under this name, which stands under no name here.
		Provider = 4,
	}

	public enum LocationType
	{
		unknown = 0,
		/// <summary>
		/// Mapping plane coordinate or local site.
		/// </summary>
		plane,
		/// <summary>
		/// WGS84 longitude, latitude coordinate.
		/// </summary>
		geographic,
		/// <summary>
		/// Topocentric easting, northing, up coordiante.
		/// </summary>
		topocentric,
		/// <summary>
		/// Topocentric azimuth, elevation, range coordiante.
		/// </summary>
		polar,
	}

	public enum LocationQuality
	{
		unknown = 0,
		/// <summary>
		/// Gnss has no position or invalid.
		/// </summary>
		gnss_no_position = 1,
		/// <summary>
		/// Gnss autonomous fix.
		/// </summary>
		gnss_autonomous = 2,
		/// <summary>
		/// Gnss with Differetial correction.
		/// </summary>
		gnss_differential = 3,
		/// <summary>
		/// Gnss with Differential fixed correction.
		/// </summary>
		gnss_differential_fixed = 4,
		/// <summary>
		/// Position is fixed and not calculated from GNSS.
		/// </summary>
		position_fixed = 5,
	}
}
