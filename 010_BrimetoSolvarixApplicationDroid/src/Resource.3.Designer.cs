#pragma warning disable 1591

namespace Brimeto.Solvarix.Application.Droid {
	
	
	/// <summary>
	///  Auto-generated resource id references
	///
	///  DO NOT MODIFY! 
	/// </summary>
	public partial class Resource {

		public partial class Id {

			// aapt resource value: 0x7f08027b
			public const int aac = 2131231355;

			// aapt resource value: 0x7f08027c
			public const int aacEld = 2131231356;

			// aapt resource value: 0x7f08027d
			public const int ab_BearingLabel = 2131231357;

			// aapt resource value: 0x7f08027e
			public const int ab_BearingRow = 2131231358;

			// aapt resource value: 0x7f08027f
			public const int ab_BearingValue = 2131231359;

			// aapt resource value: 0x7f080280
			public const int ab_DistanceLabel = 2131231360;

			// aapt resource value: 0x7f080281
			public const int ab_DistanceValue = 2131231361;

			// aapt resource value: 0x7f080282
			public const int ab_InverseResultTable = 2131231362;

			// aapt resource value: 0x7f080283
			public const int ab_ProjectName = 2131231363;

			// aapt resource value: 0x7f080284
			public const int ab_Refresh = 2131231364;

			// aapt resource value: 0x7f080285
			public const int accelerate = 2131231365;

			// aapt resource value: 0x7f080286
			public const int accept = 2131231366;

			// aapt resource value: 0x7f080287
			public const int accessibility_action_clickable_span = 2131231367;

			// aapt resource value: 0x7f080288
			public const int accessibility_custom_action_0 = 2131231368;

			// aapt resource value: 0x7f080289
			public const int accessibility_custom_action_1 = 2131231369;

			// aapt resource value: 0x7f08028a
			public const int accessibility_custom_action_10 = 2131231370;

			// aapt resource value: 0x7f08028b
			public const int accessibility_custom_action_11 = 2131231371;

			// aapt resource value: 0x7f08028c
			public const int accessibility_custom_action_12 = 2131231372;

			// aapt resource value: 0x7f08028d
			public const int accessibility_custom_action_13 = 2131231373;

			// aapt resource value: 0x7f08028e
			public const int accessibility_custom_action_14 = 2131231374;

			// aapt resource value: 0x7f08028f
			public const int accessibility_custom_action_15 = 2131231375;

			// aapt resource value: 0x7f080290
			public const int accessibility_custom_action_16 = 2131231376;

			// aapt resource value: 0x7f080291
			public const int accessibility_custom_action_17 = 2131231377;

			// aapt resource value: 0x7f080292
			public const int accessibility_custom_action_18 = 2131231378;

			// aapt resource value: 0x7f080293
			public const int accessibility_custom_action_19 = 2131231379;

			// aapt resource value: 0x7f080294
			public const int accessibility_custom_action_2 = 2131231380;

			// aapt resource value: 0x7f080295
			public const int accessibility_custom_action_20 = 2131231381;

			// aapt resource value: 0x7f080296
			public const int accessibility_custom_action_21 = 2131231382;

			// aapt resource value: 0x7f080297
			public const int accessibility_custom_action_22 = 2131231383;

			// aapt resource value: 0x7f080298
			public const int accessibility_custom_action_23 = 2131231384;

			// aapt resource value: 0x7f080299
			public const int accessibility_custom_action_24 = 2131231385;

			// aapt resource value: 0x7f08029a
			public const int accessibility_custom_action_25 = 2131231386;

			// aapt resource value: 0x7f08029b
			public const int accessibility_custom_action_26 = 2131231387;

			// aapt resource value: 0x7f08029c
			public const int accessibility_custom_action_27 = 2131231388;

			// aapt resource value: 0x7f08029d
			public const int accessibility_custom_action_28 = 2131231389;

			// aapt resource value: 0x7f08029e
			public const int accessibility_custom_action_29 = 2131231390;

			// aapt resource value: 0x7f08029f
			public const int accessibility_custom_action_3 = 2131231391;

			// aapt resource value: 0x7f0802a0
			public const int accessibility_custom_action_30 = 2131231392;

			// aapt resource value: 0x7f0802a1
			public const int accessibility_custom_action_31 = 2131231393;

			// aapt resource value: 0x7f0802a2
			public const int accessibility_custom_action_4 = 2131231394;

			// aapt resource value: 0x7f0802a3
			public const int accessibility_custom_action_5 = 2131231395;

			// aapt resource value: 0x7f0802a4
			public const int accessibility_custom_action_6 = 2131231396;

			// aapt resource value: 0x7f0802a5
			public const int accessibility_custom_action_7 = 2131231397;

			// aapt resource value: 0x7f0802a6
			public const int accessibility_custom_action_8 = 2131231398;

			// aapt resource value: 0x7f0802a7
			public const int accessibility_custom_action_9 = 2131231399;

			// aapt resource value: 0x7f0802a8
			public const int accuracyTextView = 2131231400;

			// aapt resource value: 0x7f0802a9
			public const int action0 = 2131231401;

			// aapt resource value: 0x7f080001
			public const int ActionBarRefresh = 2131230721;

			// aapt resource value: 0x7f0802aa
			public const int actionDown = 2131231402;

			// aapt resource value: 0x7f0802ab
			public const int actionDownUp = 2131231403;

			// aapt resource value: 0x7f0802c0
			public const int actions = 2131231424;

			// aapt resource value: 0x7f0802ac
			public const int actionUp = 2131231404;

			// aapt resource value: 0x7f0802ad
			public const int action_bar = 2131231405;

			// aapt resource value: 0x7f0802ae
			public const int action_bar_activity_content = 2131231406;

			// aapt resource value: 0x7f0802af
			public const int action_bar_container = 2131231407;

			// aapt resource value: 0x7f0802b0
			public const int action_bar_root = 2131231408;

			// aapt resource value: 0x7f0802b1
			public const int action_bar_spinner = 2131231409;

			// aapt resource value: 0x7f0802b2
			public const int action_bar_subtitle = 2131231410;

			// aapt resource value: 0x7f0802b3
			public const int action_bar_title = 2131231411;

			// aapt resource value: 0x7f0802b4
			public const int action_container = 2131231412;

			// aapt resource value: 0x7f0802b5
			public const int action_context_bar = 2131231413;

			// aapt resource value: 0x7f0802b6
			public const int action_divider = 2131231414;

			// aapt resource value: 0x7f0802b7
			public const int action_freemium = 2131231415;

			// aapt resource value: 0x7f0802b8
			public const int action_image = 2131231416;

			// aapt resource value: 0x7f0802b9
			public const int action_menu_divider = 2131231417;

			// aapt resource value: 0x7f0802ba
			public const int action_menu_presenter = 2131231418;

			// aapt resource value: 0x7f0802bb
			public const int action_mode_bar = 2131231419;

			// aapt resource value: 0x7f0802bc
			public const int action_mode_bar_stub = 2131231420;

			// aapt resource value: 0x7f0802bd
			public const int action_mode_close_button = 2131231421;

			// aapt resource value: 0x7f0802be
			public const int action_search = 2131231422;

			// aapt resource value: 0x7f0802bf
			public const int action_text = 2131231423;

			// aapt resource value: 0x7f0802c1
			public const int activity_chooser_view_content = 2131231425;

			// aapt resource value: 0x7f0802c3
			public const int add = 2131231427;

			// aapt resource value: 0x7f080003
			public const int AddiFeature_Cancel = 2131230723;

			// aapt resource value: 0x7f080002
			public const int AddNTRIPCasterButton = 2131230722;

			// aapt resource value: 0x7f0802c4
			public const int adjust_height = 2131231428;

			// aapt resource value: 0x7f0802c5
			public const int adjust_width = 2131231429;

			// aapt resource value: 0x7f080004
			public const int AdministrationHeader = 2131230724;

			// aapt resource value: 0x7f0802c2
			public const int ad_textEntry = 2131231426;

			// aapt resource value: 0x7f0802c6
			public const int agentWebView = 2131231430;

			// aapt resource value: 0x7f0802c7
			public const int alertTitle = 2131231431;

			// aapt resource value: 0x7f0802c8
			public const int aligned = 2131231432;

			// aapt resource value: 0x7f0802c9
			public const int all = 2131231433;

			// aapt resource value: 0x7f080005
			public const int AllowExitWithoutSave = 2131230725;

			// aapt resource value: 0x7f080006
			public const int AllowExitWithoutSaveContainer = 2131230726;

			// aapt resource value: 0x7f0802ca
			public const int allStates = 2131231434;

			// aapt resource value: 0x7f080000
			public const int ALT = 2131230720;

			// aapt resource value: 0x7f0802cb
			public const int always = 2131231435;

			// aapt resource value: 0x7f0802cc
			public const int androidx_window_activity_scope = 2131231436;

			// aapt resource value: 0x7f080007
			public const int AngleHeader = 2131230727;

			// aapt resource value: 0x7f080008
			public const int AngleValue = 2131230728;

			// aapt resource value: 0x7f0802cd
			public const int animateToEnd = 2131231437;

			// aapt resource value: 0x7f0802ce
			public const int animateToStart = 2131231438;

			// aapt resource value: 0x7f080009
			public const int AntennaContainer = 2131230729;

			// aapt resource value: 0x7f08000a
			public const int AntennaStatusImage = 2131230730;

			// aapt resource value: 0x7f08000b
			public const int AntennaStatusText = 2131230731;

			// aapt resource value: 0x7f0802d0
			public const int anticipate = 2131231440;

			// aapt resource value: 0x7f0802cf
			public const int antiClockwise = 2131231439;

			// aapt resource value: 0x7f0802d1
			public const int appBarLayout = 2131231441;

			// aapt resource value: 0x7f0802d2
			public const int arc = 2131231442;

			// aapt resource value: 0x7f08000c
			public const int AreaReduction = 2131230732;

			// aapt resource value: 0x7f08000d
			public const int AreaReductionValue = 2131230733;

			// aapt resource value: 0x7f0802d3
			public const int asConfigured = 2131231443;

			// aapt resource value: 0x7f0802d4
			public const int assignedFilterCheckBox = 2131231444;

			// aapt resource value: 0x7f0802d5
			public const int async = 2131231445;

			// aapt resource value: 0x7f0802d6
			public const int auto = 2131231446;

			// aapt resource value: 0x7f0802d7
			public const int autoComplete = 2131231447;

			// aapt resource value: 0x7f0802d8
			public const int autoCompleteToEnd = 2131231448;

			// aapt resource value: 0x7f0802d9
			public const int autoCompleteToStart = 2131231449;

			// aapt resource value: 0x7f0802da
			public const int autoFocus = 2131231450;

			// aapt resource value: 0x7f08000e
			public const int AvgAreaHeight = 2131230734;

			// aapt resource value: 0x7f08000f
			public const int AvgAreaHeightValue = 2131230735;

			// aapt resource value: 0x7f0802db
			public const int back = 2131231451;

			// aapt resource value: 0x7f0802dc
			public const int barcode_BottomSpacing = 2131231452;

			// aapt resource value: 0x7f0802e1
			public const int barcode_icon = 2131231457;

			// aapt resource value: 0x7f0802dd
			public const int barcode_LabelField = 2131231453;

			// aapt resource value: 0x7f0802de
			public const int barcode_Underline = 2131231454;

			// aapt resource value: 0x7f0802df
			public const int barcode_ValueField = 2131231455;

			// aapt resource value: 0x7f0802e0
			public const int barcode_VerticalLine = 2131231456;

			// aapt resource value: 0x7f0802e2
			public const int barrier = 2131231458;

			// aapt resource value: 0x7f0802e3
			public const int baseline = 2131231459;

			// aapt resource value: 0x7f0802e5
			public const int beginning = 2131231461;

			// aapt resource value: 0x7f0802e4
			public const int beginOnFirstDraw = 2131231460;

			// aapt resource value: 0x7f0802e6
			public const int bestChoice = 2131231462;

			// aapt resource value: 0x7f080012
			public const int BetaVersionText = 2131230738;

			// aapt resource value: 0x7f0802e7
			public const int blank_imageView = 2131231463;

			// aapt resource value: 0x7f0802e8
			public const int blank_textView = 2131231464;

			// aapt resource value: 0x7f0802e9
			public const int blocking = 2131231465;

			// aapt resource value: 0x7f0802ea
			public const int bottom = 2131231466;

			// aapt resource value: 0x7f0802eb
			public const int bottomShadow = 2131231467;

			// aapt resource value: 0x7f0802ec
			public const int bottomtab_navarea = 2131231468;

			// aapt resource value: 0x7f0802ed
			public const int bottomtab_tabbar = 2131231469;

			// aapt resource value: 0x7f080010
			public const int BOTTOM_END = 2131230736;

			// aapt resource value: 0x7f080011
			public const int BOTTOM_START = 2131230737;

			// aapt resource value: 0x7f0802ee
			public const int bounce = 2131231470;

			// aapt resource value: 0x7f0802ef
			public const int bounceBoth = 2131231471;

			// aapt resource value: 0x7f0802f0
			public const int bounceEnd = 2131231472;

			// aapt resource value: 0x7f0802f1
			public const int bounceStart = 2131231473;

			// aapt resource value: 0x7f0802f2
			public const int browser_actions_header_text = 2131231474;

			// aapt resource value: 0x7f0802f5
			public const int browser_actions_menu_items = 2131231477;

			// aapt resource value: 0x7f0802f3
			public const int browser_actions_menu_item_icon = 2131231475;

			// aapt resource value: 0x7f0802f4
			public const int browser_actions_menu_item_text = 2131231476;

			// aapt resource value: 0x7f0802f6
			public const int browser_actions_menu_view = 2131231478;

			// aapt resource value: 0x7f0802f7
			public const int butLatLon_0 = 2131231479;

			// aapt resource value: 0x7f0802f8
			public const int butLatLon_1 = 2131231480;

			// aapt resource value: 0x7f0802f9
			public const int butLatLon_2 = 2131231481;

			// aapt resource value: 0x7f0802fa
			public const int butLatLon_3 = 2131231482;

			// aapt resource value: 0x7f0802fb
			public const int butLatLon_4 = 2131231483;

			// aapt resource value: 0x7f0802fc
			public const int butLatLon_5 = 2131231484;

			// aapt resource value: 0x7f0802fd
			public const int butLatLon_6 = 2131231485;

			// aapt resource value: 0x7f0802fe
			public const int butLatLon_7 = 2131231486;

			// aapt resource value: 0x7f0802ff
			public const int butLatLon_8 = 2131231487;

			// aapt resource value: 0x7f080300
			public const int butLatLon_9 = 2131231488;

			// aapt resource value: 0x7f080303
			public const int butLatLon_backspace = 2131231491;

			// aapt resource value: 0x7f080304
			public const int butLatLon_cancel = 2131231492;

			// aapt resource value: 0x7f080305
			public const int butLatLon_clear = 2131231493;

			// aapt resource value: 0x7f080301
			public const int butLatLon_DMS = 2131231489;

			// aapt resource value: 0x7f080302
			public const int butLatLon_NSEW = 2131231490;

			// aapt resource value: 0x7f080306
			public const int butLatLon_ok = 2131231494;

			// aapt resource value: 0x7f080307
			public const int butLatLon_point = 2131231495;

			// aapt resource value: 0x7f080319
			public const int buttonAddLinkRelationship = 2131231513;

			// aapt resource value: 0x7f08031a
			public const int buttonAddNewRelationship = 2131231514;

			// aapt resource value: 0x7f08032b
			public const int buttonbar = 2131231531;

			// aapt resource value: 0x7f08031b
			public const int buttonBar = 2131231515;

			// aapt resource value: 0x7f08031c
			public const int buttonBarConfigurationImageView = 2131231516;

			// aapt resource value: 0x7f080013
			public const int ButtonBarLayout = 2131230739;

			// aapt resource value: 0x7f08031d
			public const int buttonCancel = 2131231517;

			// aapt resource value: 0x7f08031e
			public const int buttonInstallRTXSubscriptionCode = 2131231518;

			// aapt resource value: 0x7f08031f
			public const int buttonInstallSubscriptionCode = 2131231519;

			// aapt resource value: 0x7f080014
			public const int ButtonLeft = 2131230740;

			// aapt resource value: 0x7f080320
			public const int buttonOK = 2131231520;

			// aapt resource value: 0x7f080321
			public const int buttonPanel = 2131231521;

			// aapt resource value: 0x7f080322
			public const int buttonPreset = 2131231522;

			// aapt resource value: 0x7f080015
			public const int ButtonRadio = 2131230741;

			// aapt resource value: 0x7f080016
			public const int ButtonRight = 2131230742;

			// aapt resource value: 0x7f080017
			public const int ButtonScanCancel = 2131230743;

			// aapt resource value: 0x7f080018
			public const int ButtonScanStart = 2131230744;

			// aapt resource value: 0x7f080019
			public const int ButtonShowNodes = 2131230745;

			// aapt resource value: 0x7f080323
			public const int buttonSignin = 2131231523;

			// aapt resource value: 0x7f080324
			public const int buttonStream = 2131231524;

			// aapt resource value: 0x7f080325
			public const int buttonString_cancel = 2131231525;

			// aapt resource value: 0x7f080326
			public const int buttonString_ok = 2131231526;

			// aapt resource value: 0x7f080327
			public const int buttonTMM = 2131231527;

			// aapt resource value: 0x7f080328
			public const int buttonTMMCalibrate = 2131231528;

			// aapt resource value: 0x7f080329
			public const int button_Cancel = 2131231529;

			// aapt resource value: 0x7f08032a
			public const int button_OK = 2131231530;

			// aapt resource value: 0x7f080308
			public const int but_0 = 2131231496;

			// aapt resource value: 0x7f080309
			public const int but_1 = 2131231497;

			// aapt resource value: 0x7f08030a
			public const int but_2 = 2131231498;

			// aapt resource value: 0x7f08030b
			public const int but_3 = 2131231499;

			// aapt resource value: 0x7f08030c
			public const int but_4 = 2131231500;

			// aapt resource value: 0x7f08030d
			public const int but_5 = 2131231501;

			// aapt resource value: 0x7f08030e
			public const int but_6 = 2131231502;

			// aapt resource value: 0x7f08030f
			public const int but_7 = 2131231503;

			// aapt resource value: 0x7f080310
			public const int but_8 = 2131231504;

			// aapt resource value: 0x7f080311
			public const int but_9 = 2131231505;

			// aapt resource value: 0x7f080312
			public const int but_backspace = 2131231506;

			// aapt resource value: 0x7f080313
			public const int but_cancel = 2131231507;

			// aapt resource value: 0x7f080314
			public const int but_clear = 2131231508;

			// aapt resource value: 0x7f080315
			public const int but_minus = 2131231509;

			// aapt resource value: 0x7f080316
			public const int but_mode = 2131231510;

			// aapt resource value: 0x7f080317
			public const int but_ok = 2131231511;

			// aapt resource value: 0x7f080318
			public const int but_point = 2131231512;

			// aapt resource value: 0x7f08032c
			public const int cache_measures = 2131231532;

			// aapt resource value: 0x7f080038
			public const int CalibHLimitVal = 2131230776;

			// aapt resource value: 0x7f080039
			public const int CalibLimits = 2131230777;

			// aapt resource value: 0x7f08003a
			public const int CalibVLimitVal = 2131230778;

			// aapt resource value: 0x7f08032d
			public const int callMeasure = 2131231533;

			// aapt resource value: 0x7f08032e
			public const int camera = 2131231534;

			// aapt resource value: 0x7f08032f
			public const int camera1 = 2131231535;

			// aapt resource value: 0x7f080330
			public const int camera2 = 2131231536;

			// aapt resource value: 0x7f080331
			public const int camerabuttonbar = 2131231537;

			// aapt resource value: 0x7f08003b
			public const int Cancel = 2131230779;

			// aapt resource value: 0x7f080332
			public const int cancel = 2131231538;

			// aapt resource value: 0x7f08003c
			public const int CancelButton = 2131230780;

			// aapt resource value: 0x7f080333
			public const int cancel_action = 2131231539;

			// aapt resource value: 0x7f080334
			public const int cancel_button = 2131231540;

			// aapt resource value: 0x7f080335
			public const int carryVelocity = 2131231541;

			// aapt resource value: 0x7f08003d
			public const int CasterName = 2131230781;

			// aapt resource value: 0x7f08003e
			public const int CatalystLicenseName = 2131230782;

			// aapt resource value: 0x7f08003f
			public const int CatalystStatus = 2131230783;

			// aapt resource value: 0x7f080040
			public const int CatalystStatusContainer = 2131230784;

			// aapt resource value: 0x7f080336
			public const int cd_Btn_1_0 = 2131231542;

			// aapt resource value: 0x7f080337
			public const int cd_Btn_2_0 = 2131231543;

			// aapt resource value: 0x7f080338
			public const int cd_Btn_2_1 = 2131231544;

			// aapt resource value: 0x7f080339
			public const int cd_Btn_3_0 = 2131231545;

			// aapt resource value: 0x7f08033a
			public const int cd_Btn_3_1 = 2131231546;

			// aapt resource value: 0x7f08033b
			public const int cd_Btn_3_2 = 2131231547;

			// aapt resource value: 0x7f08033c
			public const int cd_Btn_4_0 = 2131231548;

			// aapt resource value: 0x7f08033d
			public const int cd_Btn_4_1 = 2131231549;

			// aapt resource value: 0x7f08033e
			public const int cd_Btn_4_2 = 2131231550;

			// aapt resource value: 0x7f08033f
			public const int cd_Btn_4_3 = 2131231551;

			// aapt resource value: 0x7f080340
			public const int cd_Btn_5_0 = 2131231552;

			// aapt resource value: 0x7f080341
			public const int cd_Btn_5_1 = 2131231553;

			// aapt resource value: 0x7f080342
			public const int cd_Btn_5_2 = 2131231554;

			// aapt resource value: 0x7f080343
			public const int cd_Btn_5_3 = 2131231555;

			// aapt resource value: 0x7f080344
			public const int cd_Btn_5_4 = 2131231556;

			// aapt resource value: 0x7f080345
			public const int cd_Button1BarLayout = 2131231557;

			// aapt resource value: 0x7f080346
			public const int cd_Button2BarLayout = 2131231558;

			// aapt resource value: 0x7f080347
			public const int cd_Button3BarLayout = 2131231559;

			// aapt resource value: 0x7f080348
			public const int cd_Button4BarLayout = 2131231560;

			// aapt resource value: 0x7f080349
			public const int cd_Button5BarLayout = 2131231561;

			// aapt resource value: 0x7f08034a
			public const int cd_ButtonBarFrame = 2131231562;

			// aapt resource value: 0x7f08034b
			public const int cd_Message = 2131231563;

			// aapt resource value: 0x7f08034c
			public const int center = 2131231564;

			// aapt resource value: 0x7f08034d
			public const int centerCrop = 2131231565;

			// aapt resource value: 0x7f08034e
			public const int centerInside = 2131231566;

			// aapt resource value: 0x7f08034f
			public const int center_horizontal = 2131231567;

			// aapt resource value: 0x7f080350
			public const int center_vertical = 2131231568;

			// aapt resource value: 0x7f080351
			public const int chain = 2131231569;

			// aapt resource value: 0x7f080352
			public const int chain2 = 2131231570;

			// aapt resource value: 0x7f080353
			public const int chains = 2131231571;

			// aapt resource value: 0x7f080041
			public const int Channel_Spinner = 2131230785;

			// aapt resource value: 0x7f080042
			public const int CheckAllowChoiceViewGIS = 2131230786;

			// aapt resource value: 0x7f080043
			public const int CheckAllowExitWithoutSave = 2131230787;

			// aapt resource value: 0x7f080044
			public const int CheckAllowThumbsChoice = 2131230788;

			// aapt resource value: 0x7f080356
			public const int checkbox = 2131231574;

			// aapt resource value: 0x7f080357
			public const int checkboxDownload = 2131231575;

			// aapt resource value: 0x7f080354
			public const int checkBoxFixedScale = 2131231572;

			// aapt resource value: 0x7f080358
			public const int checkboxNewModified = 2131231576;

			// aapt resource value: 0x7f080359
			public const int checkboxRTCMTrafo = 2131231577;

			// aapt resource value: 0x7f08035a
			public const int checkboxShowAll = 2131231578;

			// aapt resource value: 0x7f080355
			public const int checkBox_virtualPole = 2131231573;

			// aapt resource value: 0x7f080045
			public const int CheckCustomShowComments = 2131230789;

			// aapt resource value: 0x7f080046
			public const int CheckDisableManualRotation = 2131230790;

			// aapt resource value: 0x7f08035b
			public const int @checked = 2131231579;

			// aapt resource value: 0x7f08035c
			public const int checkedTextView = 2131231580;

			// aapt resource value: 0x7f080047
			public const int CheckGNSSAutoScroll = 2131230791;

			// aapt resource value: 0x7f080048
			public const int CheckSolvarixLicensing = 2131230792;

			// aapt resource value: 0x7f080049
			public const int CheckProjectionReduction = 2131230793;

			// aapt resource value: 0x7f08004a
			public const int CheckShowStakeFineCircles = 2131230794;

			// aapt resource value: 0x7f08004b
			public const int CheckSmoothZoom = 2131230795;

			// aapt resource value: 0x7f08004c
			public const int CheckTIDLicensing = 2131230796;

			// aapt resource value: 0x7f08004d
			public const int CheckUseDynamicStakeCoarseVal = 2131230797;

			// aapt resource value: 0x7f08004e
			public const int CheckUseGNSSInteralModem = 2131230798;

			// aapt resource value: 0x7f08004f
			public const int CheckUseTouchThreshold = 2131230799;

			// aapt resource value: 0x7f080050
			public const int CheckUseTransparentColor = 2131230800;

			// aapt resource value: 0x7f080051
			public const int CheckZoomControl = 2131230801;

			// aapt resource value: 0x7f08035d
			public const int chip = 2131231581;

			// aapt resource value: 0x7f08035e
			public const int chip1 = 2131231582;

			// aapt resource value: 0x7f08035f
			public const int chip2 = 2131231583;

			// aapt resource value: 0x7f080360
			public const int chip3 = 2131231584;

			// aapt resource value: 0x7f080361
			public const int chip_group = 2131231585;

			// aapt resource value: 0x7f080052
			public const int ChooseCoord_InfoVerify = 2131230802;

			// aapt resource value: 0x7f080053
			public const int ChooseCurrentLayer = 2131230803;

			// aapt resource value: 0x7f080054
			public const int ChooseOpacity = 2131230804;

			// aapt resource value: 0x7f080055
			public const int ChooseRasterBackground = 2131230805;

			// aapt resource value: 0x7f080056
			public const int ChooseThresholdRotation = 2131230806;

			// aapt resource value: 0x7f080057
			public const int ChooseThresholdRotationContainer = 2131230807;

			// aapt resource value: 0x7f080058
			public const int ChooseThresholdTouch = 2131230808;

			// aapt resource value: 0x7f080059
			public const int ChooseThresholdTouchContainer = 2131230809;

			// aapt resource value: 0x7f08005a
			public const int ChooseThresholdZoom = 2131230810;

			// aapt resource value: 0x7f08005b
			public const int ChooseThresholdZoomContainer = 2131230811;

			// aapt resource value: 0x7f08005c
			public const int ChooseWMSCRS = 2131230812;

			// aapt resource value: 0x7f08005d
			public const int ChooseWMSLayer = 2131230813;

			// aapt resource value: 0x7f080362
			public const int chronometer = 2131231586;

			// aapt resource value: 0x7f080363
			public const int circle_center = 2131231587;

			// aapt resource value: 0x7f08005e
			public const int CleanCacheCheck = 2131230814;

			// aapt resource value: 0x7f08005f
			public const int CleanTileCache = 2131230815;

			// aapt resource value: 0x7f080364
			public const int clear = 2131231588;

			// aapt resource value: 0x7f080365
			public const int clear_text = 2131231589;

			// aapt resource value: 0x7f080366
			public const int clip_horizontal = 2131231590;

			// aapt resource value: 0x7f080367
			public const int clip_vertical = 2131231591;

			// aapt resource value: 0x7f080368
			public const int clockwise = 2131231592;

			// aapt resource value: 0x7f080369
			public const int closest = 2131231593;

			// aapt resource value: 0x7f080060
			public const int CloudContainer = 2131230816;

			// aapt resource value: 0x7f080061
			public const int CloudService = 2131230817;

			// aapt resource value: 0x7f08036a
			public const int cloudy = 2131231594;

			// aapt resource value: 0x7f08001a
			public const int CM_Distance = 2131230746;

			// aapt resource value: 0x7f08001b
			public const int CM_DistanceDropdown = 2131230747;

			// aapt resource value: 0x7f08001c
			public const int CM_DistanceHeader = 2131230748;

			// aapt resource value: 0x7f08001d
			public const int CM_Epochs = 2131230749;

			// aapt resource value: 0x7f08001e
			public const int CM_EpochsDropdown = 2131230750;

			// aapt resource value: 0x7f08001f
			public const int CM_EpochsHeader = 2131230751;

			// aapt resource value: 0x7f080020
			public const int CM_Time = 2131230752;

			// aapt resource value: 0x7f080021
			public const int CM_TimeDropdown = 2131230753;

			// aapt resource value: 0x7f080022
			public const int CM_TimeHeader = 2131230754;

			// aapt resource value: 0x7f080062
			public const int Code = 2131230818;

			// aapt resource value: 0x7f08036b
			public const int collapseActionView = 2131231595;

			// aapt resource value: 0x7f08036c
			public const int collapsing_toolbar = 2131231596;

			// aapt resource value: 0x7f08036d
			public const int colorDescription = 2131231597;

			// aapt resource value: 0x7f08036e
			public const int color_picker_view = 2131231598;

			// aapt resource value: 0x7f080063
			public const int CommentLabel = 2131230819;

			// aapt resource value: 0x7f080064
			public const int CommentValue = 2131230820;

			// aapt resource value: 0x7f080065
			public const int CommonLogging = 2131230821;

			// aapt resource value: 0x7f080066
			public const int CommonLoggingCheck = 2131230822;

			// aapt resource value: 0x7f080067
			public const int CommonLoggingContainer = 2131230823;

			// aapt resource value: 0x7f08036f
			public const int compassTextView = 2131231599;

			// aapt resource value: 0x7f080370
			public const int compress = 2131231600;

			// aapt resource value: 0x7f080371
			public const int compressionQualityButton = 2131231601;

			// aapt resource value: 0x7f080068
			public const int ConfirmDimensionSpinner = 2131230824;

			// aapt resource value: 0x7f080372
			public const int confirm_button = 2131231602;

			// aapt resource value: 0x7f080069
			public const int Confirm_Cancel = 2131230825;

			// aapt resource value: 0x7f08006a
			public const int Confirm_OK = 2131230826;

			// aapt resource value: 0x7f08006b
			public const int Connection_Button = 2131230827;

			// aapt resource value: 0x7f080373
			public const int constraint = 2131231603;

			// aapt resource value: 0x7f080374
			public const int container = 2131231604;

			// aapt resource value: 0x7f08006c
			public const int Container = 2131230828;

			// aapt resource value: 0x7f080375
			public const int containerMain = 2131231605;

			// aapt resource value: 0x7f080376
			public const int containerProject = 2131231606;

			// aapt resource value: 0x7f080377
			public const int content = 2131231607;

			// aapt resource value: 0x7f080378
			public const int contentFrame = 2131231608;

			// aapt resource value: 0x7f080379
			public const int contentPanel = 2131231609;

			// aapt resource value: 0x7f08037a
			public const int content_frame_project_selection = 2131231610;

			// aapt resource value: 0x7f08037b
			public const int contiguous = 2131231611;

			// aapt resource value: 0x7f08037c
			public const int continuousVelocity = 2131231612;

			// aapt resource value: 0x7f08006d
			public const int ControlContainer = 2131230829;

			// aapt resource value: 0x7f08037d
			public const int controls_layout = 2131231613;

			// aapt resource value: 0x7f08037e
			public const int coordinator = 2131231614;

			// aapt resource value: 0x7f08006e
			public const int CoordState_InfoVerify = 2131230830;

			// aapt resource value: 0x7f08037f
			public const int cos = 2131231615;

			// aapt resource value: 0x7f080380
			public const int counterclockwise = 2131231616;

			// aapt resource value: 0x7f08006f
			public const int CountryName = 2131230831;

			// aapt resource value: 0x7f080070
			public const int Create_Container = 2131230832;

			// aapt resource value: 0x7f080023
			public const int CRSUnitHzHeader = 2131230755;

			// aapt resource value: 0x7f080024
			public const int CRSUnitHzValue = 2131230756;

			// aapt resource value: 0x7f080025
			public const int CRSUnitVHeader = 2131230757;

			// aapt resource value: 0x7f080026
			public const int CRSUnitVValue = 2131230758;

			// aapt resource value: 0x7f080027
			public const int CRS_Cancel = 2131230759;

			// aapt resource value: 0x7f080028
			public const int CRS_ChangeWarning = 2131230760;

			// aapt resource value: 0x7f080029
			public const int CRS_ChangeWarningLayout = 2131230761;

			// aapt resource value: 0x7f08002a
			public const int CRS_Container = 2131230762;

			// aapt resource value: 0x7f08002b
			public const int CRS_DownloadGrid = 2131230763;

			// aapt resource value: 0x7f08002c
			public const int CRS_Info = 2131230764;

			// aapt resource value: 0x7f08002d
			public const int CRS_InfoWizard = 2131230765;

			// aapt resource value: 0x7f08002e
			public const int CRS_InfoWizardBack = 2131230766;

			// aapt resource value: 0x7f08002f
			public const int CRS_InfoWizardBackContainer = 2131230767;

			// aapt resource value: 0x7f080030
			public const int CRS_InfoWizardContainer = 2131230768;

			// aapt resource value: 0x7f080031
			public const int CRS_LayoutDefine = 2131230769;

			// aapt resource value: 0x7f080032
			public const int CRS_LayoutDefinition = 2131230770;

			// aapt resource value: 0x7f080033
			public const int CRS_OK = 2131230771;

			// aapt resource value: 0x7f080034
			public const int CRS_OnStartup = 2131230772;

			// aapt resource value: 0x7f080035
			public const int CRS_OnStartupContainer = 2131230773;

			// aapt resource value: 0x7f080036
			public const int CRS_OnStartupText = 2131230774;

			// aapt resource value: 0x7f080037
			public const int CTRL = 2131230775;

			// aapt resource value: 0x7f080071
			public const int CurrentGNSSCursor = 2131230833;

			// aapt resource value: 0x7f080072
			public const int CurrentPointSnap = 2131230834;

			// aapt resource value: 0x7f080381
			public const int currentState = 2131231617;

			// aapt resource value: 0x7f080382
			public const int cursorAmberImageView = 2131231618;

			// aapt resource value: 0x7f080383
			public const int cursorGreenImageView = 2131231619;

			// aapt resource value: 0x7f080384
			public const int cursorRedImageView = 2131231620;

			// aapt resource value: 0x7f080385
			public const int custom = 2131231621;

			// aapt resource value: 0x7f080386
			public const int customPanel = 2131231622;

			// aapt resource value: 0x7f080073
			public const int CustomShowComments = 2131230835;

			// aapt resource value: 0x7f080074
			public const int CustomShowNodes = 2131230836;

			// aapt resource value: 0x7f080387
			public const int cut = 2131231623;

			// aapt resource value: 0x7f080388
			public const int dark = 2131231624;

			// aapt resource value: 0x7f080389
			public const int date_picker_actions = 2131231625;

			// aapt resource value: 0x7f08038a
			public const int daylight = 2131231626;

			// aapt resource value: 0x7f080075
			public const int DebugChoiceViewGIS = 2131230837;

			// aapt resource value: 0x7f080076
			public const int DebugChoiceViewGISContainer = 2131230838;

			// aapt resource value: 0x7f08038b
			public const int decelerate = 2131231627;

			// aapt resource value: 0x7f08038c
			public const int decelerateAndComplete = 2131231628;

			// aapt resource value: 0x7f08038d
			public const int decor_content_parent = 2131231629;

			// aapt resource value: 0x7f08038e
			public const int default_activity_button = 2131231630;

			// aapt resource value: 0x7f08038f
			public const int deleteProject = 2131231631;

			// aapt resource value: 0x7f080390
			public const int deltaRelative = 2131231632;

			// aapt resource value: 0x7f080391
			public const int dependency_ordering = 2131231633;

			// aapt resource value: 0x7f080077
			public const int Description = 2131230839;

			// aapt resource value: 0x7f080392
			public const int design_bottom_sheet = 2131231634;

			// aapt resource value: 0x7f080393
			public const int design_menu_item_action_area = 2131231635;

			// aapt resource value: 0x7f080394
			public const int design_menu_item_action_area_stub = 2131231636;

			// aapt resource value: 0x7f080395
			public const int design_menu_item_text = 2131231637;

			// aapt resource value: 0x7f080396
			public const int design_navigation_view = 2131231638;

			// aapt resource value: 0x7f080397
			public const int detail_edit_content = 2131231639;

			// aapt resource value: 0x7f080398
			public const int detail_icon = 2131231640;

			// aapt resource value: 0x7f080399
			public const int detail_overline = 2131231641;

			// aapt resource value: 0x7f08039a
			public const int detail_static_content = 2131231642;

			// aapt resource value: 0x7f080078
			public const int DeviceContainer = 2131230840;

			// aapt resource value: 0x7f08039b
			public const int deviceDefault = 2131231643;

			// aapt resource value: 0x7f080079
			public const int DeviceStatusImage = 2131230841;

			// aapt resource value: 0x7f08007a
			public const int DeviceStatusText = 2131230842;

			// aapt resource value: 0x7f08007e
			public const int Diagnostics = 2131230846;

			// aapt resource value: 0x7f08007f
			public const int DiagnosticsCheck = 2131230847;

			// aapt resource value: 0x7f080080
			public const int DiagnosticsContainer = 2131230848;

			// aapt resource value: 0x7f080081
			public const int DiagnosticsTitle = 2131230849;

			// aapt resource value: 0x7f08007b
			public const int DiagnosticToAdress = 2131230843;

			// aapt resource value: 0x7f08007c
			public const int DiagnosticToAdressContainer = 2131230844;

			// aapt resource value: 0x7f08007d
			public const int DiagnosticToAdressValue = 2131230845;

			// aapt resource value: 0x7f08039c
			public const int dialog_BottomSpacing = 2131231644;

			// aapt resource value: 0x7f0803b0
			public const int dialog_button = 2131231664;

			// aapt resource value: 0x7f08039d
			public const int dialog_Button = 2131231645;

			// aapt resource value: 0x7f08039e
			public const int dialog_CheckedTextView = 2131231646;

			// aapt resource value: 0x7f08039f
			public const int dialog_ChoiceIndicator = 2131231647;

			// aapt resource value: 0x7f0803a0
			public const int dialog_Divider = 2131231648;

			// aapt resource value: 0x7f0803a1
			public const int dialog_GeometryType = 2131231649;

			// aapt resource value: 0x7f0803b1
			public const int dialog_icon = 2131231665;

			// aapt resource value: 0x7f0803a2
			public const int dialog_ImageDisclosure = 2131231650;

			// aapt resource value: 0x7f0803a3
			public const int dialog_ImageGridViewField = 2131231651;

			// aapt resource value: 0x7f0803a4
			public const int dialog_ImageView = 2131231652;

			// aapt resource value: 0x7f0803a5
			public const int dialog_LabelField = 2131231653;

			// aapt resource value: 0x7f0803a6
			public const int dialog_LeftHighlight = 2131231654;

			// aapt resource value: 0x7f0803a7
			public const int dialog_MainView = 2131231655;

			// aapt resource value: 0x7f0803a8
			public const int dialog_RadioButtonNo = 2131231656;

			// aapt resource value: 0x7f0803a9
			public const int dialog_RadioButtonYes = 2131231657;

			// aapt resource value: 0x7f0803aa
			public const int dialog_RadioGroup = 2131231658;

			// aapt resource value: 0x7f0803b2
			public const int dialog_recyclerView = 2131231666;

			// aapt resource value: 0x7f0803ab
			public const int dialog_RightHighlight = 2131231659;

			// aapt resource value: 0x7f0803ac
			public const int dialog_Underline = 2131231660;

			// aapt resource value: 0x7f0803ad
			public const int dialog_ValueField = 2131231661;

			// aapt resource value: 0x7f0803ae
			public const int dialog_VerticalDivider = 2131231662;

			// aapt resource value: 0x7f0803af
			public const int dialog_VerticalLine = 2131231663;

			// aapt resource value: 0x7f0803b3
			public const int dimensions = 2131231667;

			// aapt resource value: 0x7f0803b4
			public const int direct = 2131231668;

			// aapt resource value: 0x7f080082
			public const int DirectIpAddressLabel = 2131230850;

			// aapt resource value: 0x7f080083
			public const int DirectIpCorrFormatLabel = 2131230851;

			// aapt resource value: 0x7f080084
			public const int DirectIpPortLabel = 2131230852;

			// aapt resource value: 0x7f0803b5
			public const int disableHome = 2131231669;

			// aapt resource value: 0x7f0803b6
			public const int disableIntraAutoTransition = 2131231670;

			// aapt resource value: 0x7f0803b7
			public const int disablePostScroll = 2131231671;

			// aapt resource value: 0x7f0803b8
			public const int disableScroll = 2131231672;

			// aapt resource value: 0x7f0803b9
			public const int disjoint = 2131231673;

			// aapt resource value: 0x7f080085
			public const int DistanceHeader = 2131230853;

			// aapt resource value: 0x7f080086
			public const int DistanceValue = 2131230854;

			// aapt resource value: 0x7f0803ba
			public const int divider = 2131231674;

			// aapt resource value: 0x7f080087
			public const int Divider = 2131230855;

			// aapt resource value: 0x7f080088
			public const int DividerHelper = 2131230856;

			// aapt resource value: 0x7f080089
			public const int DividerHelper1 = 2131230857;

			// aapt resource value: 0x7f08008a
			public const int DividerHelper2 = 2131230858;

			// aapt resource value: 0x7f0803bb
			public const int dng = 2131231675;

			// aapt resource value: 0x7f0803bc
			public const int downloadProject = 2131231676;

			// aapt resource value: 0x7f0803bd
			public const int dragAnticlockwise = 2131231677;

			// aapt resource value: 0x7f0803be
			public const int dragClockwise = 2131231678;

			// aapt resource value: 0x7f0803bf
			public const int dragDown = 2131231679;

			// aapt resource value: 0x7f0803c0
			public const int dragEnd = 2131231680;

			// aapt resource value: 0x7f0803c1
			public const int dragLeft = 2131231681;

			// aapt resource value: 0x7f0803c2
			public const int dragRight = 2131231682;

			// aapt resource value: 0x7f0803c3
			public const int dragStart = 2131231683;

			// aapt resource value: 0x7f0803c4
			public const int dragUp = 2131231684;

			// aapt resource value: 0x7f0803c5
			public const int draw3x3 = 2131231685;

			// aapt resource value: 0x7f0803c6
			public const int draw4x4 = 2131231686;

			// aapt resource value: 0x7f08008b
			public const int DrawerIcon = 2131230859;

			// aapt resource value: 0x7f0803c9
			public const int drawerLayoutMain = 2131231689;

			// aapt resource value: 0x7f0803ca
			public const int drawerLayoutProject = 2131231690;

			// aapt resource value: 0x7f0803cb
			public const int drawer_layout_project_selection = 2131231691;

			// aapt resource value: 0x7f0803c7
			public const int drawPhi = 2131231687;

			// aapt resource value: 0x7f0803c8
			public const int drawView = 2131231688;

			// aapt resource value: 0x7f0803cc
			public const int dropdown_editable = 2131231692;

			// aapt resource value: 0x7f0803cd
			public const int dropdown_menu = 2131231693;

			// aapt resource value: 0x7f0803ce
			public const int dropdown_noneditable = 2131231694;

			// aapt resource value: 0x7f0803cf
			public const int easeIn = 2131231695;

			// aapt resource value: 0x7f0803d0
			public const int easeInOut = 2131231696;

			// aapt resource value: 0x7f0803d1
			public const int easeOut = 2131231697;

			// aapt resource value: 0x7f0803d2
			public const int east = 2131231698;

			// aapt resource value: 0x7f08008c
			public const int Easting_left = 2131230860;

			// aapt resource value: 0x7f08008d
			public const int Easting_right = 2131230861;

			// aapt resource value: 0x7f0803d3
			public const int editCasterName = 2131231699;

			// aapt resource value: 0x7f0803d4
			public const int editLatLonTextValue = 2131231700;

			// aapt resource value: 0x7f0803d5
			public const int editStringValue = 2131231701;

			// aapt resource value: 0x7f0803d6
			public const int editText = 2131231702;

			// aapt resource value: 0x7f0803d7
			public const int editTextDirectIpAddress = 2131231703;

			// aapt resource value: 0x7f0803d8
			public const int editTextDirectIpPort = 2131231704;

			// aapt resource value: 0x7f0803d9
			public const int editTextGPRSBearerAPN = 2131231705;

			// aapt resource value: 0x7f0803db
			public const int editTextGPRSPassword = 2131231707;

			// aapt resource value: 0x7f0803da
			public const int editTextGPRSPIN = 2131231706;

			// aapt resource value: 0x7f0803dc
			public const int editTextGPRSUsername = 2131231708;

			// aapt resource value: 0x7f0803dd
			public const int editTextIPAddress = 2131231709;

			// aapt resource value: 0x7f0803de
			public const int editTextIPPort = 2131231710;

			// aapt resource value: 0x7f0803df
			public const int editTextRtkServiceName = 2131231711;

			// aapt resource value: 0x7f0803e0
			public const int editTextValue = 2131231712;

			// aapt resource value: 0x7f0803e4
			public const int edittext_dropdown_editable = 2131231716;

			// aapt resource value: 0x7f0803e5
			public const int edittext_dropdown_noneditable = 2131231717;

			// aapt resource value: 0x7f0803e1
			public const int editText_IpAddress = 2131231713;

			// aapt resource value: 0x7f0803e2
			public const int editText_Port = 2131231714;

			// aapt resource value: 0x7f0803e3
			public const int edit_query = 2131231715;

			// aapt resource value: 0x7f0803e6
			public const int elastic = 2131231718;

			// aapt resource value: 0x7f08008e
			public const int ElevationMask = 2131230862;

			// aapt resource value: 0x7f08008f
			public const int ElevationMaskUnits = 2131230863;

			// aapt resource value: 0x7f080090
			public const int ElevationMaskValue = 2131230864;

			// aapt resource value: 0x7f0803e7
			public const int end = 2131231719;

			// aapt resource value: 0x7f0803e8
			public const int endToStart = 2131231720;

			// aapt resource value: 0x7f0803e9
			public const int end_padder = 2131231721;

			// aapt resource value: 0x7f0803ea
			public const int enterAlways = 2131231722;

			// aapt resource value: 0x7f0803eb
			public const int enterAlwaysCollapsed = 2131231723;

			// aapt resource value: 0x7f080091
			public const int ExitButton = 2131230865;

			// aapt resource value: 0x7f0803ec
			public const int exitUntilCollapsed = 2131231724;

			// aapt resource value: 0x7f0803ee
			public const int expanded_menu = 2131231726;

			// aapt resource value: 0x7f0803ed
			public const int expand_activities_button = 2131231725;

			// aapt resource value: 0x7f0803ef
			public const int exportContainer = 2131231727;

			// aapt resource value: 0x7f0803f0
			public const int exportProject = 2131231728;

			// aapt resource value: 0x7f080092
			public const int Export_OK = 2131230866;

			// aapt resource value: 0x7f0803f1
			public const int exposureCorrection = 2131231729;

			// aapt resource value: 0x7f0803f2
			public const int fabContainer = 2131231730;

			// aapt resource value: 0x7f0803f3
			public const int fab_project_selection_add = 2131231731;

			// aapt resource value: 0x7f0803f4
			public const int fade = 2131231732;

			// aapt resource value: 0x7f080095
			public const int Feat1 = 2131230869;

			// aapt resource value: 0x7f080096
			public const int Feat10 = 2131230870;

			// aapt resource value: 0x7f080097
			public const int Feat10Back = 2131230871;

			// aapt resource value: 0x7f080098
			public const int Feat11 = 2131230872;

			// aapt resource value: 0x7f080099
			public const int Feat11Back = 2131230873;

			// aapt resource value: 0x7f08009a
			public const int Feat12 = 2131230874;

			// aapt resource value: 0x7f08009b
			public const int Feat12Back = 2131230875;

			// aapt resource value: 0x7f08009c
			public const int Feat13 = 2131230876;

			// aapt resource value: 0x7f08009d
			public const int Feat13Back = 2131230877;

			// aapt resource value: 0x7f08009e
			public const int Feat14 = 2131230878;

			// aapt resource value: 0x7f08009f
			public const int Feat14Back = 2131230879;

			// aapt resource value: 0x7f0800a0
			public const int Feat15 = 2131230880;

			// aapt resource value: 0x7f0800a1
			public const int Feat15Back = 2131230881;

			// aapt resource value: 0x7f0800a2
			public const int Feat16 = 2131230882;

			// aapt resource value: 0x7f0800a3
			public const int Feat16Back = 2131230883;

			// aapt resource value: 0x7f0800a4
			public const int Feat17 = 2131230884;

			// aapt resource value: 0x7f0800a5
			public const int Feat17Back = 2131230885;

			// aapt resource value: 0x7f0800a6
			public const int Feat1Back = 2131230886;

			// aapt resource value: 0x7f0800a7
			public const int Feat2 = 2131230887;

			// aapt resource value: 0x7f0800a8
			public const int Feat2Back = 2131230888;

			// aapt resource value: 0x7f0800a9
			public const int Feat3 = 2131230889;

			// aapt resource value: 0x7f0800aa
			public const int Feat3Back = 2131230890;

			// aapt resource value: 0x7f0800ab
			public const int Feat4 = 2131230891;

			// aapt resource value: 0x7f0800ac
			public const int Feat4Back = 2131230892;

			// aapt resource value: 0x7f0800ad
			public const int Feat5 = 2131230893;

			// aapt resource value: 0x7f0800ae
			public const int Feat5Back = 2131230894;

			// aapt resource value: 0x7f0800af
			public const int Feat6 = 2131230895;

			// aapt resource value: 0x7f0800b0
			public const int Feat6Back = 2131230896;

			// aapt resource value: 0x7f0800b1
			public const int Feat7 = 2131230897;

			// aapt resource value: 0x7f0800b2
			public const int Feat7Back = 2131230898;

			// aapt resource value: 0x7f0800b3
			public const int Feat8 = 2131230899;

			// aapt resource value: 0x7f0800b4
			public const int Feat8Back = 2131230900;

			// aapt resource value: 0x7f0800b5
			public const int Feat9 = 2131230901;

			// aapt resource value: 0x7f0800b6
			public const int Feat9Back = 2131230902;

			// aapt resource value: 0x7f0800b7
			public const int FeatureButtonContainer = 2131230903;

			// aapt resource value: 0x7f0800b8
			public const int FeatureButtonLayout = 2131230904;

			// aapt resource value: 0x7f0800b9
			public const int FeatureScrollBar = 2131230905;

			// aapt resource value: 0x7f0803f5
			public const int fill = 2131231733;

			// aapt resource value: 0x7f0803f8
			public const int filled = 2131231736;

			// aapt resource value: 0x7f0803f6
			public const int fill_horizontal = 2131231734;

			// aapt resource value: 0x7f0803f7
			public const int fill_vertical = 2131231735;

			// aapt resource value: 0x7f0803f9
			public const int filterControl1 = 2131231737;

			// aapt resource value: 0x7f0803fa
			public const int filterControl2 = 2131231738;

			// aapt resource value: 0x7f080093
			public const int FINISH_BUTTON = 2131230867;

			// aapt resource value: 0x7f0803fb
			public const int fitCenter = 2131231739;

			// aapt resource value: 0x7f0803fc
			public const int fitEnd = 2131231740;

			// aapt resource value: 0x7f0803fd
			public const int fitStart = 2131231741;

			// aapt resource value: 0x7f0803fe
			public const int fitToContents = 2131231742;

			// aapt resource value: 0x7f0803ff
			public const int fitXY = 2131231743;

			// aapt resource value: 0x7f080400
			public const int @fixed = 2131231744;

			// aapt resource value: 0x7f0800ba
			public const int FixedScale = 2131230906;

			// aapt resource value: 0x7f080401
			public const int flash = 2131231745;

			// aapt resource value: 0x7f080402
			public const int flip = 2131231746;

			// aapt resource value: 0x7f080403
			public const int floating = 2131231747;

			// aapt resource value: 0x7f080404
			public const int fluorescent = 2131231748;

			// aapt resource value: 0x7f080405
			public const int flyoutcontent_appbar = 2131231749;

			// aapt resource value: 0x7f080406
			public const int focusMarkerContainer = 2131231750;

			// aapt resource value: 0x7f080407
			public const int focusMarkerFill = 2131231751;

			// aapt resource value: 0x7f080408
			public const int forever = 2131231752;

			// aapt resource value: 0x7f080409
			public const int fragmentContainer = 2131231753;

			// aapt resource value: 0x7f08040a
			public const int fragmentContainerView = 2131231754;

			// aapt resource value: 0x7f08040b
			public const int fragment_container_view_tag = 2131231755;

			// aapt resource value: 0x7f08040c
			public const int front = 2131231756;

			// aapt resource value: 0x7f08040d
			public const int frost = 2131231757;

			// aapt resource value: 0x7f08040e
			public const int fullscreen_header = 2131231758;

			// aapt resource value: 0x7f080094
			public const int FUNCTION = 2131230868;

			// aapt resource value: 0x7f08040f
			public const int generateReport = 2131231759;

			// aapt resource value: 0x7f080410
			public const int ghost_view = 2131231760;

			// aapt resource value: 0x7f080411
			public const int ghost_view_holder = 2131231761;

			// aapt resource value: 0x7f0800bb
			public const int GISdisplayViewFragment = 2131230907;

			// aapt resource value: 0x7f080412
			public const int glSurface = 2131231762;

			// aapt resource value: 0x7f080413
			public const int gl_surface_view = 2131231763;

			// aapt resource value: 0x7f0800bc
			public const int GNSS2DQuality = 2131230908;

			// aapt resource value: 0x7f080414
			public const int gnssAccuracyLabel = 2131231764;

			// aapt resource value: 0x7f0800bd
			public const int GNSSAutoScroll = 2131230909;

			// aapt resource value: 0x7f0800be
			public const int GNSSButtonLayout = 2131230910;

			// aapt resource value: 0x7f0800bf
			public const int GNSSCollectionMode = 2131230911;

			// aapt resource value: 0x7f0800c0
			public const int GNSSCounter = 2131230912;

			// aapt resource value: 0x7f08011b
			public const int GNSScrs = 2131231003;

			// aapt resource value: 0x7f0800c1
			public const int GNSSInfoList = 2131230913;

			// aapt resource value: 0x7f0800c2
			public const int GNSSInteralModem = 2131230914;

			// aapt resource value: 0x7f0800c3
			public const int GNSSInteralModemContainer = 2131230915;

			// aapt resource value: 0x7f0800c4
			public const int GNSSLogging = 2131230916;

			// aapt resource value: 0x7f0800c5
			public const int GNSSLoggingCheck = 2131230917;

			// aapt resource value: 0x7f0800c6
			public const int GNSSLoggingContainer = 2131230918;

			// aapt resource value: 0x7f0800c7
			public const int GNSSMeasureModeButton_0 = 2131230919;

			// aapt resource value: 0x7f0800c8
			public const int GNSSMeasureModeButton_1 = 2131230920;

			// aapt resource value: 0x7f0800c9
			public const int GNSSMeasureModeButton_2 = 2131230921;

			// aapt resource value: 0x7f0800ca
			public const int GNSSMeasureModeButton_3 = 2131230922;

			// aapt resource value: 0x7f0800cb
			public const int GNSSMeasureMode_1stRow = 2131230923;

			// aapt resource value: 0x7f0800cc
			public const int GNSSMeasureMode_2ndRow = 2131230924;

			// aapt resource value: 0x7f0800cd
			public const int GNSSMeasureMode_TableLayout = 2131230925;

			// aapt resource value: 0x7f0800ce
			public const int GNSSNoneQuality = 2131230926;

			// aapt resource value: 0x7f0800cf
			public const int GNSSPickerButton_0 = 2131230927;

			// aapt resource value: 0x7f0800d0
			public const int GNSSPickerButton_1 = 2131230928;

			// aapt resource value: 0x7f0800d1
			public const int GNSSPickerButton_2 = 2131230929;

			// aapt resource value: 0x7f0800d2
			public const int GNSSPickerButton_3 = 2131230930;

			// aapt resource value: 0x7f0800d3
			public const int GNSSPickerButton_4 = 2131230931;

			// aapt resource value: 0x7f0800d4
			public const int GNSSPickerButton_5 = 2131230932;

			// aapt resource value: 0x7f0800d5
			public const int GNSSPickerButton_6 = 2131230933;

			// aapt resource value: 0x7f0800d6
			public const int GNSSPickerButton_7 = 2131230934;

			// aapt resource value: 0x7f0800d7
			public const int GNSSPickerButton_8 = 2131230935;

			// aapt resource value: 0x7f0800d8
			public const int GNSSPicker_1stRow = 2131230936;

			// aapt resource value: 0x7f0800d9
			public const int GNSSPicker_2ndRow = 2131230937;

			// aapt resource value: 0x7f0800da
			public const int GNSSPicker_3ndRow = 2131230938;

			// aapt resource value: 0x7f0800db
			public const int GNSSPicker_TableLayout = 2131230939;

			// aapt resource value: 0x7f0800dc
			public const int GNSSPositionTitle = 2131230940;

			// aapt resource value: 0x7f0800dd
			public const int GNSSPosition_1stRow_left = 2131230941;

			// aapt resource value: 0x7f0800de
			public const int GNSSPosition_2ndRow_left = 2131230942;

			// aapt resource value: 0x7f0800df
			public const int GNSSPosition_3rdRow_left = 2131230943;

			// aapt resource value: 0x7f0800e0
			public const int GNSSPosition_elevation = 2131230944;

			// aapt resource value: 0x7f0800e1
			public const int GNSSPosition_latitude = 2131230945;

			// aapt resource value: 0x7f0800e2
			public const int GNSSPosition_longitude = 2131230946;

			// aapt resource value: 0x7f0800e3
			public const int GNSSProgressBar = 2131230947;

			// aapt resource value: 0x7f0800e4
			public const int GNSSProgressBar_Container = 2131230948;

			// aapt resource value: 0x7f0800e5
			public const int GNSSProgress_Cancel = 2131230949;

			// aapt resource value: 0x7f0800e6
			public const int GNSSProgress_OK = 2131230950;

			// aapt resource value: 0x7f0800e7
			public const int GNSSQuality = 2131230951;

			// aapt resource value: 0x7f0800e8
			public const int GNSSQuality1 = 2131230952;

			// aapt resource value: 0x7f0800e9
			public const int GNSSQuality2 = 2131230953;

			// aapt resource value: 0x7f0800ea
			public const int GNSSQuality2D = 2131230954;

			// aapt resource value: 0x7f0800eb
			public const int GNSSQualityAllow = 2131230955;

			// aapt resource value: 0x7f0800ec
			public const int GNSSQualityCancel = 2131230956;

			// aapt resource value: 0x7f0800ed
			public const int GNSSQualityConfirm = 2131230957;

			// aapt resource value: 0x7f0800ee
			public const int GNSSQualityOK = 2131230958;

			// aapt resource value: 0x7f0800ef
			public const int GNSSQualityReject = 2131230959;

			// aapt resource value: 0x7f0800f1
			public const int GNSSReceiver = 2131230961;

			// aapt resource value: 0x7f08011c
			public const int GNSSrtk = 2131231004;

			// aapt resource value: 0x7f0800f0
			public const int GNSSRTXModeLabel = 2131230960;

			// aapt resource value: 0x7f0800f2
			public const int GNSSService = 2131230962;

			// aapt resource value: 0x7f0800f3
			public const int GNSSServiceModemType = 2131230963;

			// aapt resource value: 0x7f0800f4
			public const int GNSSServiceName = 2131230964;

			// aapt resource value: 0x7f0800f5
			public const int GNSSServiceRTXSubscription = 2131230965;

			// aapt resource value: 0x7f0800f6
			public const int GNSSServiceRTXSubscriptionCode = 2131230966;

			// aapt resource value: 0x7f0800f7
			public const int GNSSServiceType = 2131230967;

			// aapt resource value: 0x7f0800f8
			public const int GNSSService_Copy = 2131230968;

			// aapt resource value: 0x7f0800f9
			public const int GNSSService_Delete = 2131230969;

			// aapt resource value: 0x7f0800fa
			public const int GNSSService_Edit = 2131230970;

			// aapt resource value: 0x7f0800fb
			public const int GNSSService_New = 2131230971;

			// aapt resource value: 0x7f0800fc
			public const int GNSSSolution = 2131230972;

			// aapt resource value: 0x7f080415
			public const int gnssStateButton = 2131231765;

			// aapt resource value: 0x7f0800fd
			public const int GNSSSubscriptionCode = 2131230973;

			// aapt resource value: 0x7f0800fe
			public const int GNSSSubscriptionCodeTitle = 2131230974;

			// aapt resource value: 0x7f0800ff
			public const int GNSSSubscriptionTitle = 2131230975;

			// aapt resource value: 0x7f080100
			public const int GNSSValAmber = 2131230976;

			// aapt resource value: 0x7f080101
			public const int GNSSValGreen = 2131230977;

			// aapt resource value: 0x7f080102
			public const int GNSSValueGreen = 2131230978;

			// aapt resource value: 0x7f080103
			public const int GNSSValueOrange = 2131230979;

			// aapt resource value: 0x7f080104
			public const int GNSSValueRed = 2131230980;

			// aapt resource value: 0x7f080416
			public const int gnss_item = 2131231766;

			// aapt resource value: 0x7f080117
			public const int GNSS_Results_Header1 = 2131230999;

			// aapt resource value: 0x7f080118
			public const int GNSS_Results_Header3 = 2131231000;

			// aapt resource value: 0x7f080105
			public const int GNSS_Result_Cancel = 2131230981;

			// aapt resource value: 0x7f080106
			public const int GNSS_Result_Preset = 2131230982;

			// aapt resource value: 0x7f080107
			public const int GNSS_Result_Report = 2131230983;

			// aapt resource value: 0x7f080108
			public const int GNSS_Result_Row1_1 = 2131230984;

			// aapt resource value: 0x7f080109
			public const int GNSS_Result_Row1_2 = 2131230985;

			// aapt resource value: 0x7f08010a
			public const int GNSS_Result_Row1_3 = 2131230986;

			// aapt resource value: 0x7f08010b
			public const int GNSS_Result_Row2_1 = 2131230987;

			// aapt resource value: 0x7f08010c
			public const int GNSS_Result_Row2_2 = 2131230988;

			// aapt resource value: 0x7f08010d
			public const int GNSS_Result_Row2_3 = 2131230989;

			// aapt resource value: 0x7f08010e
			public const int GNSS_Result_Row3_1 = 2131230990;

			// aapt resource value: 0x7f08010f
			public const int GNSS_Result_Row3_2 = 2131230991;

			// aapt resource value: 0x7f080110
			public const int GNSS_Result_Row3_3 = 2131230992;

			// aapt resource value: 0x7f080111
			public const int GNSS_Result_Row4_1 = 2131230993;

			// aapt resource value: 0x7f080112
			public const int GNSS_Result_Row4_2 = 2131230994;

			// aapt resource value: 0x7f080113
			public const int GNSS_Result_Row4_3 = 2131230995;

			// aapt resource value: 0x7f080114
			public const int GNSS_Result_Row5_1 = 2131230996;

			// aapt resource value: 0x7f080115
			public const int GNSS_Result_Row5_2 = 2131230997;

			// aapt resource value: 0x7f080116
			public const int GNSS_Result_Row5_3 = 2131230998;

			// aapt resource value: 0x7f080119
			public const int GNSS_Settings_Cancel = 2131231001;

			// aapt resource value: 0x7f08011a
			public const int GNSS_Settings_OK = 2131231002;

			// aapt resource value: 0x7f080417
			public const int gone = 2131231767;

			// aapt resource value: 0x7f08011d
			public const int GPRSBearerAPNLabel = 2131231005;

			// aapt resource value: 0x7f08011f
			public const int GPRSBearerPasswordLabel = 2131231007;

			// aapt resource value: 0x7f08011e
			public const int GPRSBearerPINLabel = 2131231006;

			// aapt resource value: 0x7f080418
			public const int gprsBearerSettings = 2131231768;

			// aapt resource value: 0x7f080120
			public const int GPRSBearerSettingsLabel = 2131231008;

			// aapt resource value: 0x7f080121
			public const int GPRSBearerUsernameLabel = 2131231009;

			// aapt resource value: 0x7f080419
			public const int graph = 2131231769;

			// aapt resource value: 0x7f08041a
			public const int graph_wrap = 2131231770;

			// aapt resource value: 0x7f08041d
			public const int grouping = 2131231773;

			// aapt resource value: 0x7f08041b
			public const int groupModemSelect = 2131231771;

			// aapt resource value: 0x7f08041e
			public const int groups = 2131231774;

			// aapt resource value: 0x7f080122
			public const int GroupText = 2131231010;

			// aapt resource value: 0x7f08041c
			public const int group_divider = 2131231772;

			// aapt resource value: 0x7f08041f
			public const int guideline = 2131231775;

			// aapt resource value: 0x7f080420
			public const int h263 = 2131231776;

			// aapt resource value: 0x7f080421
			public const int h264 = 2131231777;

			// aapt resource value: 0x7f080424
			public const int heAac = 2131231780;

			// aapt resource value: 0x7f080425
			public const int headerImageView = 2131231781;

			// aapt resource value: 0x7f080426
			public const int header_text_view = 2131231782;

			// aapt resource value: 0x7f080427
			public const int header_title = 2131231783;

			// aapt resource value: 0x7f080123
			public const int Height_left = 2131231011;

			// aapt resource value: 0x7f080124
			public const int Height_right = 2131231012;

			// aapt resource value: 0x7f080428
			public const int hideable = 2131231784;

			// aapt resource value: 0x7f080429
			public const int home = 2131231785;

			// aapt resource value: 0x7f08042a
			public const int homeAsUp = 2131231786;

			// aapt resource value: 0x7f08042b
			public const int honorRequest = 2131231787;

			// aapt resource value: 0x7f080125
			public const int HorizontalDividerBeforeWarning = 2131231013;

			// aapt resource value: 0x7f08042c
			public const int horizontal_only = 2131231788;

			// aapt resource value: 0x7f080422
			public const int hScrollLinearLayout = 2131231778;

			// aapt resource value: 0x7f080423
			public const int hScrollView = 2131231779;

			// aapt resource value: 0x7f080436
			public const int icon = 2131231798;

			// aapt resource value: 0x7f080437
			public const int icon_frame = 2131231799;

			// aapt resource value: 0x7f080438
			public const int icon_group = 2131231800;

			// aapt resource value: 0x7f080439
			public const int icon_only = 2131231801;

			// aapt resource value: 0x7f08043b
			public const int ifadll2 = 2131231803;

			// aapt resource value: 0x7f08043c
			public const int ifalist1 = 2131231804;

			// aapt resource value: 0x7f08043d
			public const int ifalist2 = 2131231805;

			// aapt resource value: 0x7f08043e
			public const int ife2AreaStyle = 2131231806;

			// aapt resource value: 0x7f080441
			public const int ife2butnAreaStyle = 2131231809;

			// aapt resource value: 0x7f080442
			public const int ife2butngfx = 2131231810;

			// aapt resource value: 0x7f080443
			public const int ife2butngis = 2131231811;

			// aapt resource value: 0x7f080444
			public const int ife2butnlay = 2131231812;

			// aapt resource value: 0x7f080445
			public const int ife2butnpage = 2131231813;

			// aapt resource value: 0x7f080446
			public const int ife2butntype = 2131231814;

			// aapt resource value: 0x7f080447
			public const int ife2butnwhich = 2131231815;

			// aapt resource value: 0x7f080448
			public const int ife2cancel = 2131231816;

			// aapt resource value: 0x7f080449
			public const int ife2editcode = 2131231817;

			// aapt resource value: 0x7f08044a
			public const int ife2editheight = 2131231818;

			// aapt resource value: 0x7f08044b
			public const int ife2editname = 2131231819;

			// aapt resource value: 0x7f08044c
			public const int ife2editrotrad = 2131231820;

			// aapt resource value: 0x7f08044d
			public const int ife2editwidth = 2131231821;

			// aapt resource value: 0x7f08044e
			public const int ife2layoutButnAreaStyle = 2131231822;

			// aapt resource value: 0x7f08044f
			public const int ife2layoutButnwhich = 2131231823;

			// aapt resource value: 0x7f080450
			public const int ife2llmain = 2131231824;

			// aapt resource value: 0x7f080451
			public const int ife2save = 2131231825;

			// aapt resource value: 0x7f08043f
			public const int ife2Symbol = 2131231807;

			// aapt resource value: 0x7f080440
			public const int ife2SymbolValue = 2131231808;

			// aapt resource value: 0x7f080452
			public const int ife2titcode = 2131231826;

			// aapt resource value: 0x7f080453
			public const int ife2titdim1 = 2131231827;

			// aapt resource value: 0x7f080454
			public const int ife2titdim2 = 2131231828;

			// aapt resource value: 0x7f080455
			public const int ife2titdim3 = 2131231829;

			// aapt resource value: 0x7f080456
			public const int ife2titgfx = 2131231830;

			// aapt resource value: 0x7f080457
			public const int ife2titgis = 2131231831;

			// aapt resource value: 0x7f080458
			public const int ife2titlay = 2131231832;

			// aapt resource value: 0x7f080459
			public const int ife2titname = 2131231833;

			// aapt resource value: 0x7f08045a
			public const int ife2titpage = 2131231834;

			// aapt resource value: 0x7f08045b
			public const int ife2tittype = 2131231835;

			// aapt resource value: 0x7f08045c
			public const int ife2titwhich = 2131231836;

			// aapt resource value: 0x7f08042d
			public const int iFeatButMain = 2131231789;

			// aapt resource value: 0x7f08042e
			public const int iFeatButMainContainer = 2131231790;

			// aapt resource value: 0x7f08042f
			public const int iFeatButPnr = 2131231791;

			// aapt resource value: 0x7f080430
			public const int iFeatImbutEnd = 2131231792;

			// aapt resource value: 0x7f080431
			public const int iFeatImbutGIS = 2131231793;

			// aapt resource value: 0x7f080432
			public const int iFeatImbutType = 2131231794;

			// aapt resource value: 0x7f080433
			public const int iFeature = 2131231795;

			// aapt resource value: 0x7f080434
			public const int iFeatureEdit_Add = 2131231796;

			// aapt resource value: 0x7f080435
			public const int iFeatureEdit_Close = 2131231797;

			// aapt resource value: 0x7f080460
			public const int ifeb_groupname = 2131231840;

			// aapt resource value: 0x7f080461
			public const int ifeb_name = 2131231841;

			// aapt resource value: 0x7f080462
			public const int ifedll1 = 2131231842;

			// aapt resource value: 0x7f080463
			public const int ifelist1 = 2131231843;

			// aapt resource value: 0x7f080464
			public const int ifellbar = 2131231844;

			// aapt resource value: 0x7f08045d
			public const int ife_groupname = 2131231837;

			// aapt resource value: 0x7f08045e
			public const int ife_linearText = 2131231838;

			// aapt resource value: 0x7f08045f
			public const int ife_name = 2131231839;

			// aapt resource value: 0x7f080465
			public const int ifi_icon = 2131231845;

			// aapt resource value: 0x7f080466
			public const int ifi_linearText = 2131231846;

			// aapt resource value: 0x7f080467
			public const int ifi_name = 2131231847;

			// aapt resource value: 0x7f08043a
			public const int ifRoom = 2131231802;

			// aapt resource value: 0x7f080468
			public const int ignore = 2131231848;

			// aapt resource value: 0x7f080469
			public const int ignoreRequest = 2131231849;

			// aapt resource value: 0x7f080129
			public const int Image = 2131231017;

			// aapt resource value: 0x7f08046a
			public const int image = 2131231850;

			// aapt resource value: 0x7f08046b
			public const int imageButton_zoom_in = 2131231851;

			// aapt resource value: 0x7f08046c
			public const int imageButton_zoom_out = 2131231852;

			// aapt resource value: 0x7f08046d
			public const int imageButton_zoom_position = 2131231853;

			// aapt resource value: 0x7f08046e
			public const int imageButton_zoom_position_active = 2131231854;

			// aapt resource value: 0x7f08046f
			public const int imageButton_zoom_position_no_gnss = 2131231855;

			// aapt resource value: 0x7f080470
			public const int imageReviewView = 2131231856;

			// aapt resource value: 0x7f080471
			public const int imageView = 2131231857;

			// aapt resource value: 0x7f080472
			public const int imageView1 = 2131231858;

			// aapt resource value: 0x7f080473
			public const int imageView2 = 2131231859;

			// aapt resource value: 0x7f080474
			public const int imageView3 = 2131231860;

			// aapt resource value: 0x7f080475
			public const int imageView4 = 2131231861;

			// aapt resource value: 0x7f080476
			public const int imageViewFinished = 2131231862;

			// aapt resource value: 0x7f080477
			public const int imageViewWaiting = 2131231863;

			// aapt resource value: 0x7f080478
			public const int imageView_InfoStakeout_CError = 2131231864;

			// aapt resource value: 0x7f080479
			public const int imageView_InfoStakeout_HError = 2131231865;

			// aapt resource value: 0x7f08047a
			public const int imageView_InfoStakeout_VError = 2131231866;

			// aapt resource value: 0x7f08047b
			public const int imageView_InfoVerify_HError = 2131231867;

			// aapt resource value: 0x7f08047c
			public const int imageView_InfoVerify_VError = 2131231868;

			// aapt resource value: 0x7f08047d
			public const int imageView_MapUser = 2131231869;

			// aapt resource value: 0x7f08047e
			public const int image_button_delete_relation = 2131231870;

			// aapt resource value: 0x7f08047f
			public const int image_view_new_status = 2131231871;

			// aapt resource value: 0x7f080480
			public const int image_view_project_selection_thumbnail = 2131231872;

			// aapt resource value: 0x7f080481
			public const int image_view_sync_status = 2131231873;

			// aapt resource value: 0x7f080482
			public const int image_view_youtube_icon = 2131231874;

			// aapt resource value: 0x7f080483
			public const int image_view_youtube_video_thumbnail = 2131231875;

			// aapt resource value: 0x7f080484
			public const int immediateStop = 2131231876;

			// aapt resource value: 0x7f080126
			public const int IMUSolutionHeader = 2131231014;

			// aapt resource value: 0x7f080127
			public const int IMU_solution = 2131231015;

			// aapt resource value: 0x7f080485
			public const int incandescent = 2131231877;

			// aapt resource value: 0x7f080486
			public const int inclinoMeterBar = 2131231878;

			// aapt resource value: 0x7f080487
			public const int inclinoPreview = 2131231879;

			// aapt resource value: 0x7f080488
			public const int inclinoTarget = 2131231880;

			// aapt resource value: 0x7f080489
			public const int included = 2131231881;

			// aapt resource value: 0x7f08048a
			public const int info = 2131231882;

			// aapt resource value: 0x7f08048b
			public const int info_image_view = 2131231883;

			// aapt resource value: 0x7f08012a
			public const int Info_Stakeout_Accept = 2131231018;

			// aapt resource value: 0x7f08012b
			public const int Info_Stakeout_CActual = 2131231019;

			// aapt resource value: 0x7f08012c
			public const int Info_Stakeout_CActualValue = 2131231020;

			// aapt resource value: 0x7f08012d
			public const int Info_Stakeout_CLimit = 2131231021;

			// aapt resource value: 0x7f08012e
			public const int Info_Stakeout_CLimitValue = 2131231022;

			// aapt resource value: 0x7f08012f
			public const int Info_Stakeout_Discard = 2131231023;

			// aapt resource value: 0x7f080130
			public const int Info_Stakeout_HActual = 2131231024;

			// aapt resource value: 0x7f080131
			public const int Info_Stakeout_HActualValue = 2131231025;

			// aapt resource value: 0x7f080132
			public const int Info_Stakeout_HLimit = 2131231026;

			// aapt resource value: 0x7f080133
			public const int Info_Stakeout_HLimitValue = 2131231027;

			// aapt resource value: 0x7f080134
			public const int Info_Stakeout_VActual = 2131231028;

			// aapt resource value: 0x7f080135
			public const int Info_Stakeout_VActualValue = 2131231029;

			// aapt resource value: 0x7f080136
			public const int Info_Stakeout_VLimit = 2131231030;

			// aapt resource value: 0x7f080137
			public const int Info_Stakeout_VLimitValue = 2131231031;

			// aapt resource value: 0x7f080138
			public const int Info_Verify_Accept = 2131231032;

			// aapt resource value: 0x7f080139
			public const int Info_Verify_Discard = 2131231033;

			// aapt resource value: 0x7f08013a
			public const int Info_Verify_HActual = 2131231034;

			// aapt resource value: 0x7f08013b
			public const int Info_Verify_HActualValue = 2131231035;

			// aapt resource value: 0x7f08013c
			public const int Info_Verify_HLimit = 2131231036;

			// aapt resource value: 0x7f08013d
			public const int Info_Verify_HLimitValue = 2131231037;

			// aapt resource value: 0x7f08013e
			public const int Info_Verify_VActual = 2131231038;

			// aapt resource value: 0x7f08013f
			public const int Info_Verify_VActualValue = 2131231039;

			// aapt resource value: 0x7f080140
			public const int Info_Verify_VLimit = 2131231040;

			// aapt resource value: 0x7f080141
			public const int Info_Verify_VLimitValue = 2131231041;

			// aapt resource value: 0x7f080142
			public const int InstallServiceButton = 2131231042;

			// aapt resource value: 0x7f080143
			public const int InstallServiceButtonContainer = 2131231043;

			// aapt resource value: 0x7f08048c
			public const int invisible = 2131231884;

			// aapt resource value: 0x7f08048d
			public const int inward = 2131231885;

			// aapt resource value: 0x7f080144
			public const int IpAddress = 2131231044;

			// aapt resource value: 0x7f080128
			public const int IPAddress = 2131231016;

			// aapt resource value: 0x7f080145
			public const int IpAddressLabel = 2131231045;

			// aapt resource value: 0x7f080146
			public const int IpPort = 2131231046;

			// aapt resource value: 0x7f08048e
			public const int ipPortContainer = 2131231886;

			// aapt resource value: 0x7f08048f
			public const int ipPortHeader = 2131231887;

			// aapt resource value: 0x7f080147
			public const int IpPortLabel = 2131231047;

			// aapt resource value: 0x7f080490
			public const int italic = 2131231888;

			// aapt resource value: 0x7f080491
			public const int item_touch_helper_previous_elevation = 2131231889;

			// aapt resource value: 0x7f080492
			public const int jpeg = 2131231890;

			// aapt resource value: 0x7f080493
			public const int jumpToEnd = 2131231891;

			// aapt resource value: 0x7f080494
			public const int jumpToStart = 2131231892;

			// aapt resource value: 0x7f080148
			public const int KeepOn = 2131231048;

			// aapt resource value: 0x7f080149
			public const int KeepOnCheck = 2131231049;

			// aapt resource value: 0x7f08014a
			public const int KeepOnTitle = 2131231050;

			// aapt resource value: 0x7f080495
			public const int labelConnection = 2131231893;

			// aapt resource value: 0x7f08049a
			public const int labeled = 2131231898;

			// aapt resource value: 0x7f080496
			public const int labelExternalGNSS = 2131231894;

			// aapt resource value: 0x7f080497
			public const int labelInfo = 2131231895;

			// aapt resource value: 0x7f080498
			public const int labelManufacturer = 2131231896;

			// aapt resource value: 0x7f080499
			public const int labelModel = 2131231897;

			// aapt resource value: 0x7f08014b
			public const int LanguageHeader = 2131231051;

			// aapt resource value: 0x7f08014c
			public const int LanguageValue = 2131231052;

			// aapt resource value: 0x7f08014d
			public const int LaunchpadLogging = 2131231053;

			// aapt resource value: 0x7f08014e
			public const int LaunchpadLoggingCheck = 2131231054;

			// aapt resource value: 0x7f08014f
			public const int LaunchpadLoggingContainer = 2131231055;

			// aapt resource value: 0x7f08049b
			public const int layout = 2131231899;

			// aapt resource value: 0x7f08049c
			public const int layoutButtons = 2131231900;

			// aapt resource value: 0x7f08049d
			public const int leave = 2131231901;

			// aapt resource value: 0x7f08049e
			public const int left = 2131231902;

			// aapt resource value: 0x7f08049f
			public const int leftToRight = 2131231903;

			// aapt resource value: 0x7f0804a0
			public const int left_drawerMain = 2131231904;

			// aapt resource value: 0x7f0804a1
			public const int left_drawerProject = 2131231905;

			// aapt resource value: 0x7f0804a2
			public const int left_drawer_project_selection = 2131231906;

			// aapt resource value: 0x7f0804a3
			public const int legacy = 2131231907;

			// aapt resource value: 0x7f080150
			public const int LibraryHeader = 2131231056;

			// aapt resource value: 0x7f080151
			public const int LibraryValue = 2131231057;

			// aapt resource value: 0x7f080152
			public const int LicenseContainer = 2131231058;

			// aapt resource value: 0x7f080153
			public const int LicenseStatusImage = 2131231059;

			// aapt resource value: 0x7f080154
			public const int LicenseStatusText = 2131231060;

			// aapt resource value: 0x7f080155
			public const int LicenseTypeContainer = 2131231061;

			// aapt resource value: 0x7f080156
			public const int LicenseTypeString = 2131231062;

			// aapt resource value: 0x7f0804a4
			public const int light = 2131231908;

			// aapt resource value: 0x7f080157
			public const int LimitsHorizontal = 2131231063;

			// aapt resource value: 0x7f080158
			public const int LimitsVertical = 2131231064;

			// aapt resource value: 0x7f0804a5
			public const int line1 = 2131231909;

			// aapt resource value: 0x7f0804a6
			public const int line3 = 2131231910;

			// aapt resource value: 0x7f0804a7
			public const int linear = 2131231911;

			// aapt resource value: 0x7f0804a8
			public const int linearLayout1 = 2131231912;

			// aapt resource value: 0x7f0804a9
			public const int linearLayout2 = 2131231913;

			// aapt resource value: 0x7f0804aa
			public const int linearLayout_container_zoom_control = 2131231914;

			// aapt resource value: 0x7f0804ab
			public const int listMode = 2131231915;

			// aapt resource value: 0x7f0804ac
			public const int listViewFiles = 2131231916;

			// aapt resource value: 0x7f0804ad
			public const int listViewParams = 2131231917;

			// aapt resource value: 0x7f080159
			public const int ListViewScanSelect = 2131231065;

			// aapt resource value: 0x7f0804ae
			public const int list_item = 2131231918;

			// aapt resource value: 0x7f0804af
			public const int locale = 2131231919;

			// aapt resource value: 0x7f0804b0
			public const int loginErrorContainer = 2131231920;

			// aapt resource value: 0x7f0804b1
			public const int loginErrorImageView = 2131231921;

			// aapt resource value: 0x7f0804b2
			public const int loginErrorTextView = 2131231922;

			// aapt resource value: 0x7f0804b9
			public const int loginmessage = 2131231929;

			// aapt resource value: 0x7f0804b3
			public const int loginProcessingContainer = 2131231923;

			// aapt resource value: 0x7f0804b4
			public const int loginProcessingSpinner = 2131231924;

			// aapt resource value: 0x7f0804b5
			public const int loginProcessingTextView = 2131231925;

			// aapt resource value: 0x7f0804b6
			public const int loginSuccessfulContainer = 2131231926;

			// aapt resource value: 0x7f0804b7
			public const int loginSuccessfulImageView = 2131231927;

			// aapt resource value: 0x7f0804b8
			public const int loginSuccessfulTextView = 2131231928;

			// aapt resource value: 0x7f0804ba
			public const int ltr = 2131231930;

			// aapt resource value: 0x7f080160
			public const int MainButton_0 = 2131231072;

			// aapt resource value: 0x7f080161
			public const int MainButton_1 = 2131231073;

			// aapt resource value: 0x7f080162
			public const int MainButton_10 = 2131231074;

			// aapt resource value: 0x7f080163
			public const int MainButton_11 = 2131231075;

			// aapt resource value: 0x7f080164
			public const int MainButton_2 = 2131231076;

			// aapt resource value: 0x7f080165
			public const int MainButton_3 = 2131231077;

			// aapt resource value: 0x7f080166
			public const int MainButton_4 = 2131231078;

			// aapt resource value: 0x7f080167
			public const int MainButton_5 = 2131231079;

			// aapt resource value: 0x7f080168
			public const int MainButton_6 = 2131231080;

			// aapt resource value: 0x7f080169
			public const int MainButton_7 = 2131231081;

			// aapt resource value: 0x7f08016a
			public const int MainButton_8 = 2131231082;

			// aapt resource value: 0x7f08016b
			public const int MainButton_9 = 2131231083;

			// aapt resource value: 0x7f08016c
			public const int MainScrollBar = 2131231084;

			// aapt resource value: 0x7f0804bb
			public const int main_appbar = 2131231931;

			// aapt resource value: 0x7f08016d
			public const int Main_Container = 2131231085;

			// aapt resource value: 0x7f0804bf
			public const int main_content = 2131231935;

			// aapt resource value: 0x7f0804bc
			public const int main_tablayout = 2131231932;

			// aapt resource value: 0x7f0804bd
			public const int main_toolbar = 2131231933;

			// aapt resource value: 0x7f0804be
			public const int main_viewpager = 2131231934;

			// aapt resource value: 0x7f08016e
			public const int Manufacturer_Spinner = 2131231086;

			// aapt resource value: 0x7f08016f
			public const int MapDisableManualRotation = 2131231087;

			// aapt resource value: 0x7f080170
			public const int MapDisableManualRotationContainer = 2131231088;

			// aapt resource value: 0x7f080171
			public const int MapLogging = 2131231089;

			// aapt resource value: 0x7f080172
			public const int MapLoggingCheck = 2131231090;

			// aapt resource value: 0x7f080173
			public const int MapLoggingContainer = 2131231091;

			// aapt resource value: 0x7f080174
			public const int MapTestingValues = 2131231092;

			// aapt resource value: 0x7f080175
			public const int Map_Container = 2131231093;

			// aapt resource value: 0x7f080176
			public const int Map_CurrentLayer = 2131231094;

			// aapt resource value: 0x7f080177
			public const int Map_PointSnap = 2131231095;

			// aapt resource value: 0x7f080178
			public const int Map_RasterBackground = 2131231096;

			// aapt resource value: 0x7f080179
			public const int Map_WMSCRS = 2131231097;

			// aapt resource value: 0x7f08017a
			public const int Map_WMSLayer = 2131231098;

			// aapt resource value: 0x7f0804c0
			public const int marker_progress = 2131231936;

			// aapt resource value: 0x7f0804c1
			public const int masked = 2131231937;

			// aapt resource value: 0x7f0804c2
			public const int match_constraint = 2131231938;

			// aapt resource value: 0x7f08017b
			public const int Match_Container_Project = 2131231099;

			// aapt resource value: 0x7f0804c3
			public const int match_parent = 2131231939;

			// aapt resource value: 0x7f0804c4
			public const int material_clock_display = 2131231940;

			// aapt resource value: 0x7f0804c5
			public const int material_clock_face = 2131231941;

			// aapt resource value: 0x7f0804c6
			public const int material_clock_hand = 2131231942;

			// aapt resource value: 0x7f0804c7
			public const int material_clock_period_am_button = 2131231943;

			// aapt resource value: 0x7f0804c8
			public const int material_clock_period_pm_button = 2131231944;

			// aapt resource value: 0x7f0804c9
			public const int material_clock_period_toggle = 2131231945;

			// aapt resource value: 0x7f0804ca
			public const int material_hour_text_input = 2131231946;

			// aapt resource value: 0x7f0804cb
			public const int material_hour_tv = 2131231947;

			// aapt resource value: 0x7f0804cc
			public const int material_label = 2131231948;

			// aapt resource value: 0x7f0804cd
			public const int material_minute_text_input = 2131231949;

			// aapt resource value: 0x7f0804ce
			public const int material_minute_tv = 2131231950;

			// aapt resource value: 0x7f0804cf
			public const int material_textinput_timepicker = 2131231951;

			// aapt resource value: 0x7f0804d0
			public const int material_timepicker_cancel_button = 2131231952;

			// aapt resource value: 0x7f0804d1
			public const int material_timepicker_container = 2131231953;

			// aapt resource value: 0x7f0804d2
			public const int material_timepicker_edit_text = 2131231954;

			// aapt resource value: 0x7f0804d3
			public const int material_timepicker_mode_button = 2131231955;

			// aapt resource value: 0x7f0804d4
			public const int material_timepicker_ok_button = 2131231956;

			// aapt resource value: 0x7f0804d5
			public const int material_timepicker_view = 2131231957;

			// aapt resource value: 0x7f0804d6
			public const int material_value_index = 2131231958;

			// aapt resource value: 0x7f0804d7
			public const int matrix = 2131231959;

			// aapt resource value: 0x7f0804d8
			public const int media_actions = 2131231960;

			// aapt resource value: 0x7f0804d9
			public const int media_controller_compat_view_tag = 2131231961;

			// aapt resource value: 0x7f08017c
			public const int MemoryLogging = 2131231100;

			// aapt resource value: 0x7f08017d
			public const int MemoryLoggingCheck = 2131231101;

			// aapt resource value: 0x7f08017e
			public const int MemoryLoggingContainer = 2131231102;

			// aapt resource value: 0x7f0804da
			public const int message = 2131231962;

			// aapt resource value: 0x7f08017f
			public const int Message = 2131231103;

			// aapt resource value: 0x7f080180
			public const int MessageLayout = 2131231104;

			// aapt resource value: 0x7f08015a
			public const int META = 2131231066;

			// aapt resource value: 0x7f0804db
			public const int middle = 2131231963;

			// aapt resource value: 0x7f0804dc
			public const int mini = 2131231964;

			// aapt resource value: 0x7f080181
			public const int ModelExternalGNSS = 2131231105;

			// aapt resource value: 0x7f080182
			public const int Model_Spinner = 2131231106;

			// aapt resource value: 0x7f0804dd
			public const int mono = 2131231965;

			// aapt resource value: 0x7f0804de
			public const int month_grid = 2131231966;

			// aapt resource value: 0x7f0804df
			public const int month_navigation_bar = 2131231967;

			// aapt resource value: 0x7f0804e0
			public const int month_navigation_fragment_toggle = 2131231968;

			// aapt resource value: 0x7f0804e1
			public const int month_navigation_next = 2131231969;

			// aapt resource value: 0x7f0804e2
			public const int month_navigation_previous = 2131231970;

			// aapt resource value: 0x7f0804e3
			public const int month_title = 2131231971;

			// aapt resource value: 0x7f0804e4
			public const int motion_base = 2131231972;

			// aapt resource value: 0x7f08015b
			public const int MPLoginPage = 2131231067;

			// aapt resource value: 0x7f08015c
			public const int MPParameterPage = 2131231068;

			// aapt resource value: 0x7f08015d
			public const int MPProcessingPage = 2131231069;

			// aapt resource value: 0x7f08015e
			public const int MPResultPage = 2131231070;

			// aapt resource value: 0x7f08015f
			public const int MPSigningInPage = 2131231071;

			// aapt resource value: 0x7f0804e5
			public const int mp_passwordLabel = 2131231973;

			// aapt resource value: 0x7f0804e6
			public const int mp_usernameLabel = 2131231974;

			// aapt resource value: 0x7f0804e7
			public const int mtrl_anchor_parent = 2131231975;

			// aapt resource value: 0x7f0804e9
			public const int mtrl_calendar_days_of_week = 2131231977;

			// aapt resource value: 0x7f0804e8
			public const int mtrl_calendar_day_selector_frame = 2131231976;

			// aapt resource value: 0x7f0804ea
			public const int mtrl_calendar_frame = 2131231978;

			// aapt resource value: 0x7f0804eb
			public const int mtrl_calendar_main_pane = 2131231979;

			// aapt resource value: 0x7f0804ec
			public const int mtrl_calendar_months = 2131231980;

			// aapt resource value: 0x7f0804ed
			public const int mtrl_calendar_selection_frame = 2131231981;

			// aapt resource value: 0x7f0804ee
			public const int mtrl_calendar_text_input_frame = 2131231982;

			// aapt resource value: 0x7f0804ef
			public const int mtrl_calendar_year_selector_frame = 2131231983;

			// aapt resource value: 0x7f0804f0
			public const int mtrl_card_checked_layer_id = 2131231984;

			// aapt resource value: 0x7f0804f1
			public const int mtrl_child_content_container = 2131231985;

			// aapt resource value: 0x7f0804f2
			public const int mtrl_internal_children_alpha_tag = 2131231986;

			// aapt resource value: 0x7f0804f3
			public const int mtrl_motion_snapshot_view = 2131231987;

			// aapt resource value: 0x7f0804f4
			public const int mtrl_picker_fullscreen = 2131231988;

			// aapt resource value: 0x7f0804f5
			public const int mtrl_picker_header = 2131231989;

			// aapt resource value: 0x7f0804f6
			public const int mtrl_picker_header_selection_text = 2131231990;

			// aapt resource value: 0x7f0804f7
			public const int mtrl_picker_header_title_and_selection = 2131231991;

			// aapt resource value: 0x7f0804f8
			public const int mtrl_picker_header_toggle = 2131231992;

			// aapt resource value: 0x7f0804f9
			public const int mtrl_picker_text_input_date = 2131231993;

			// aapt resource value: 0x7f0804fa
			public const int mtrl_picker_text_input_range_end = 2131231994;

			// aapt resource value: 0x7f0804fb
			public const int mtrl_picker_text_input_range_start = 2131231995;

			// aapt resource value: 0x7f0804fc
			public const int mtrl_picker_title_text = 2131231996;

			// aapt resource value: 0x7f0804fd
			public const int mtrl_view_tag_bottom_padding = 2131231997;

			// aapt resource value: 0x7f0804fe
			public const int multiply = 2131231998;

			// aapt resource value: 0x7f0804ff
			public const int name = 2131231999;

			// aapt resource value: 0x7f080501
			public const int navigation_bar_item_active_indicator_view = 2131232001;

			// aapt resource value: 0x7f080502
			public const int navigation_bar_item_icon_container = 2131232002;

			// aapt resource value: 0x7f080503
			public const int navigation_bar_item_icon_view = 2131232003;

			// aapt resource value: 0x7f080504
			public const int navigation_bar_item_labels_group = 2131232004;

			// aapt resource value: 0x7f080505
			public const int navigation_bar_item_large_label_view = 2131232005;

			// aapt resource value: 0x7f080506
			public const int navigation_bar_item_small_label_view = 2131232006;

			// aapt resource value: 0x7f080507
			public const int navigation_header_container = 2131232007;

			// aapt resource value: 0x7f080500
			public const int nav_controller_view_tag = 2131232000;

			// aapt resource value: 0x7f080508
			public const int never = 2131232008;

			// aapt resource value: 0x7f080509
			public const int neverCompleteToEnd = 2131232009;

			// aapt resource value: 0x7f08050a
			public const int neverCompleteToStart = 2131232010;

			// aapt resource value: 0x7f08050b
			public const int new_color_panel = 2131232011;

			// aapt resource value: 0x7f080187
			public const int Next = 2131231111;

			// aapt resource value: 0x7f080188
			public const int NextCardViewParent = 2131231112;

			// aapt resource value: 0x7f080183
			public const int NEXT_BUTTON = 2131231107;

			// aapt resource value: 0x7f080189
			public const int NodeValuesViewFragment = 2131231113;

			// aapt resource value: 0x7f08050e
			public const int none = 2131232014;

			// aapt resource value: 0x7f08050f
			public const int normal = 2131232015;

			// aapt resource value: 0x7f080510
			public const int north = 2131232016;

			// aapt resource value: 0x7f08018a
			public const int Northing_left = 2131231114;

			// aapt resource value: 0x7f08018b
			public const int Northing_right = 2131231115;

			// aapt resource value: 0x7f08050c
			public const int noScroll = 2131232012;

			// aapt resource value: 0x7f08050d
			public const int noState = 2131232013;

			// aapt resource value: 0x7f080511
			public const int notification_background = 2131232017;

			// aapt resource value: 0x7f080512
			public const int notification_main_column = 2131232018;

			// aapt resource value: 0x7f080513
			public const int notification_main_column_container = 2131232019;

			// aapt resource value: 0x7f080184
			public const int NO_DEBUG = 2131231108;

			// aapt resource value: 0x7f080514
			public const int np_CancelProject = 2131232020;

			// aapt resource value: 0x7f080515
			public const int np_Comment = 2131232021;

			// aapt resource value: 0x7f080516
			public const int np_CommentHeader = 2131232022;

			// aapt resource value: 0x7f080517
			public const int np_CreateProject = 2131232023;

			// aapt resource value: 0x7f080518
			public const int np_ProjectName = 2131232024;

			// aapt resource value: 0x7f080519
			public const int np_ProjectNameHeader = 2131232025;

			// aapt resource value: 0x7f08051a
			public const int np_Tag = 2131232026;

			// aapt resource value: 0x7f08051b
			public const int np_TagHeader = 2131232027;

			// aapt resource value: 0x7f08051c
			public const int np_TemplateHeader = 2131232028;

			// aapt resource value: 0x7f08051d
			public const int np_TemplateSpinner = 2131232029;

			// aapt resource value: 0x7f08051e
			public const int ntripPassword = 2131232030;

			// aapt resource value: 0x7f080185
			public const int NTRIPPasswordLabel = 2131231109;

			// aapt resource value: 0x7f08051f
			public const int ntripUsername = 2131232031;

			// aapt resource value: 0x7f080186
			public const int NTRIPUsernameLabel = 2131231110;

			// aapt resource value: 0x7f08018e
			public const int ObsDimensionSpinner = 2131231118;

			// aapt resource value: 0x7f08018f
			public const int Obs_Cancel = 2131231119;

			// aapt resource value: 0x7f080190
			public const int Obs_Easting_left = 2131231120;

			// aapt resource value: 0x7f080191
			public const int Obs_Easting_right = 2131231121;

			// aapt resource value: 0x7f080192
			public const int Obs_Height_left = 2131231122;

			// aapt resource value: 0x7f080193
			public const int Obs_Height_right = 2131231123;

			// aapt resource value: 0x7f080194
			public const int Obs_Next = 2131231124;

			// aapt resource value: 0x7f080195
			public const int Obs_Northing_left = 2131231125;

			// aapt resource value: 0x7f080196
			public const int Obs_Northing_right = 2131231126;

			// aapt resource value: 0x7f080197
			public const int Obs_OK = 2131231127;

			// aapt resource value: 0x7f080198
			public const int Obs_Previous = 2131231128;

			// aapt resource value: 0x7f080199
			public const int Obs_Residuals = 2131231129;

			// aapt resource value: 0x7f08019a
			public const int Obs_Title = 2131231130;

			// aapt resource value: 0x7f080520
			public const int off = 2131232032;

			// aapt resource value: 0x7f08018c
			public const int OK = 2131231116;

			// aapt resource value: 0x7f080521
			public const int ok = 2131232033;

			// aapt resource value: 0x7f08018d
			public const int OKButton = 2131231117;

			// aapt resource value: 0x7f080522
			public const int on = 2131232034;

			// aapt resource value: 0x7f08019b
			public const int OnDemandServiceButton = 2131231131;

			// aapt resource value: 0x7f080523
			public const int onInterceptTouchReturnSwipe = 2131232035;

			// aapt resource value: 0x7f08019c
			public const int OpacityValueContainer = 2131231132;

			// aapt resource value: 0x7f08019d
			public const int OpacySeekbar = 2131231133;

			// aapt resource value: 0x7f080524
			public const int outline = 2131232036;

			// aapt resource value: 0x7f080525
			public const int outputfile = 2131232037;

			// aapt resource value: 0x7f080526
			public const int outputfileLabel = 2131232038;

			// aapt resource value: 0x7f080527
			public const int outward = 2131232039;

			// aapt resource value: 0x7f080528
			public const int overshoot = 2131232040;

			// aapt resource value: 0x7f080529
			public const int packed = 2131232041;

			// aapt resource value: 0x7f08052a
			public const int parallax = 2131232042;

			// aapt resource value: 0x7f08052b
			public const int parent = 2131232043;

			// aapt resource value: 0x7f08052c
			public const int parentPanel = 2131232044;

			// aapt resource value: 0x7f08052d
			public const int parentRelative = 2131232045;

			// aapt resource value: 0x7f08052e
			public const int parent_matrix = 2131232046;

			// aapt resource value: 0x7f0801a4
			public const int Password = 2131231140;

			// aapt resource value: 0x7f08052f
			public const int password = 2131232047;

			// aapt resource value: 0x7f0801a5
			public const int PasswordHeader = 2131231141;

			// aapt resource value: 0x7f080530
			public const int password_toggle = 2131232048;

			// aapt resource value: 0x7f080531
			public const int path = 2131232049;

			// aapt resource value: 0x7f080532
			public const int pathRelative = 2131232050;

			// aapt resource value: 0x7f08019e
			public const int PBAlteriFeature_Cancel = 2131231134;

			// aapt resource value: 0x7f08019f
			public const int PBAlteriFeature_Disable = 2131231135;

			// aapt resource value: 0x7f0801a0
			public const int PBAlteriFeature_Remove = 2131231136;

			// aapt resource value: 0x7f0801a1
			public const int PBAlteriFeature_RemoveAll = 2131231137;

			// aapt resource value: 0x7f080533
			public const int pdtfile = 2131232051;

			// aapt resource value: 0x7f080534
			public const int pdtfileLabel = 2131232052;

			// aapt resource value: 0x7f080535
			public const int peekHeight = 2131232053;

			// aapt resource value: 0x7f0801a6
			public const int SolvarixLicenseExpired = 2131231142;

			// aapt resource value: 0x7f0801a7
			public const int SolvarixLicenseInfo = 2131231143;

			// aapt resource value: 0x7f0801a8
			public const int SolvarixLicenseName = 2131231144;

			// aapt resource value: 0x7f0801a9
			public const int SolvarixLicenseOffline = 2131231145;

			// aapt resource value: 0x7f0801aa
			public const int SolvarixLicensing = 2131231146;

			// aapt resource value: 0x7f0801ab
			public const int SolvarixLicensingContainer = 2131231147;

			// aapt resource value: 0x7f0801ac
			public const int SolvarixListView = 2131231148;

			// aapt resource value: 0x7f080536
			public const int solvarix_toast_layout = 2131232054;

			// aapt resource value: 0x7f080537
			public const int percent = 2131232055;

			// aapt resource value: 0x7f0801ad
			public const int PerformanceLogging = 2131231149;

			// aapt resource value: 0x7f0801ae
			public const int PerformanceLoggingCheck = 2131231150;

			// aapt resource value: 0x7f0801af
			public const int PerformanceLoggingContainer = 2131231151;

			// aapt resource value: 0x7f080538
			public const int picture = 2131232056;

			// aapt resource value: 0x7f080539
			public const int pin = 2131232057;

			// aapt resource value: 0x7f0801a2
			public const int PNR = 2131231138;

			// aapt resource value: 0x7f0801a3
			public const int PNR_Code = 2131231139;

			// aapt resource value: 0x7f0801b2
			public const int PointNumbering = 2131231154;

			// aapt resource value: 0x7f0801b3
			public const int PointNumberingCheck = 2131231155;

			// aapt resource value: 0x7f0801b4
			public const int PointNumberingTitle = 2131231156;

			// aapt resource value: 0x7f0801b0
			public const int PointNumber_left = 2131231152;

			// aapt resource value: 0x7f0801b1
			public const int PointNumber_right = 2131231153;

			// aapt resource value: 0x7f08053a
			public const int position = 2131232058;

			// aapt resource value: 0x7f08053b
			public const int postLayout = 2131232059;

			// aapt resource value: 0x7f0801b5
			public const int PrecisionTitle = 2131231157;

			// aapt resource value: 0x7f0801b6
			public const int Precision_1stRow_left = 2131231158;

			// aapt resource value: 0x7f0801b7
			public const int Precision_1stRow_right = 2131231159;

			// aapt resource value: 0x7f0801b8
			public const int Precision_2ndRow_left = 2131231160;

			// aapt resource value: 0x7f0801b9
			public const int Precision_2ndRow_right = 2131231161;

			// aapt resource value: 0x7f08053c
			public const int preferences_detail = 2131232060;

			// aapt resource value: 0x7f08053d
			public const int preferences_header = 2131232061;

			// aapt resource value: 0x7f08053e
			public const int preferences_sliding_pane_layout = 2131232062;

			// aapt resource value: 0x7f08053f
			public const int proceedButton = 2131232063;

			// aapt resource value: 0x7f0801ba
			public const int ProcessorStaging = 2131231162;

			// aapt resource value: 0x7f0801bb
			public const int ProcessorStagingContainer = 2131231163;

			// aapt resource value: 0x7f080540
			public const int progressBar = 2131232064;

			// aapt resource value: 0x7f080541
			public const int progressBar1 = 2131232065;

			// aapt resource value: 0x7f080542
			public const int progressBarExport = 2131232066;

			// aapt resource value: 0x7f080543
			public const int progressBarPercent = 2131232067;

			// aapt resource value: 0x7f080544
			public const int progressBarProcessing = 2131232068;

			// aapt resource value: 0x7f080545
			public const int progressBarSignin = 2131232069;

			// aapt resource value: 0x7f080546
			public const int progressTextView = 2131232070;

			// aapt resource value: 0x7f080547
			public const int progress_bar_progress_todo = 2131232071;

			// aapt resource value: 0x7f080548
			public const int progress_bar_sync_status = 2131232072;

			// aapt resource value: 0x7f080549
			public const int progress_circular = 2131232073;

			// aapt resource value: 0x7f08054a
			public const int progress_horizontal = 2131232074;

			// aapt resource value: 0x7f08054b
			public const int proj = 2131232075;

			// aapt resource value: 0x7f0801bc
			public const int ProjectApplicationName = 2131231164;

			// aapt resource value: 0x7f0801bd
			public const int ProjectImage = 2131231165;

			// aapt resource value: 0x7f0801c3
			public const int ProjectionHeader = 2131231171;

			// aapt resource value: 0x7f0801c4
			public const int ProjectionReduction = 2131231172;

			// aapt resource value: 0x7f0801c5
			public const int ProjectionTitle = 2131231173;

			// aapt resource value: 0x7f0801c6
			public const int Projection_1stRow_left = 2131231174;

			// aapt resource value: 0x7f0801c7
			public const int Projection_1stRow_right = 2131231175;

			// aapt resource value: 0x7f0801c8
			public const int Projection_2ndRow_left = 2131231176;

			// aapt resource value: 0x7f0801c9
			public const int Projection_2ndRow_right = 2131231177;

			// aapt resource value: 0x7f0801ca
			public const int Projection_3rdRow_left = 2131231178;

			// aapt resource value: 0x7f0801cb
			public const int Projection_3rdRow_right = 2131231179;

			// aapt resource value: 0x7f0801be
			public const int ProjectList = 2131231166;

			// aapt resource value: 0x7f0801bf
			public const int ProjectMainUI = 2131231167;

			// aapt resource value: 0x7f0801c0
			public const int ProjectNameLayout = 2131231168;

			// aapt resource value: 0x7f0801c1
			public const int ProjectPropertyContainer = 2131231169;

			// aapt resource value: 0x7f0801c2
			public const int ProjectVersionNumber = 2131231170;

			// aapt resource value: 0x7f08054c
			public const int project_selection_toolbar = 2131232076;

			// aapt resource value: 0x7f0801cc
			public const int Properties_Container = 2131231180;

			// aapt resource value: 0x7f08054d
			public const int qualityContainerLayout = 2131232077;

			// aapt resource value: 0x7f0801cd
			public const int Quality_Container = 2131231181;

			// aapt resource value: 0x7f08054e
			public const int radio = 2131232078;

			// aapt resource value: 0x7f08054f
			public const int radioButton = 2131232079;

			// aapt resource value: 0x7f080550
			public const int radioButtonCatalyst = 2131232080;

			// aapt resource value: 0x7f080551
			public const int radioButtonDirectIp = 2131232081;

			// aapt resource value: 0x7f080552
			public const int radioButtonGsm = 2131232082;

			// aapt resource value: 0x7f080553
			public const int radioButtonModemController = 2131232083;

			// aapt resource value: 0x7f080554
			public const int radioButtonModemInternal = 2131232084;

			// aapt resource value: 0x7f080555
			public const int radioButtonNtrip = 2131232085;

			// aapt resource value: 0x7f080559
			public const int radioButtonRadio = 2131232089;

			// aapt resource value: 0x7f080556
			public const int radioButtonRTX = 2131232086;

			// aapt resource value: 0x7f080557
			public const int radioButtonRTXInternet = 2131232087;

			// aapt resource value: 0x7f080558
			public const int radioButtonRTXSatellite = 2131232088;

			// aapt resource value: 0x7f08055a
			public const int radioButtonSBAS = 2131232090;

			// aapt resource value: 0x7f08055b
			public const int radioGroup = 2131232091;

			// aapt resource value: 0x7f08055c
			public const int radioGroupRtkService = 2131232092;

			// aapt resource value: 0x7f0801d9
			public const int Radio_Spinner = 2131231193;

			// aapt resource value: 0x7f08055d
			public const int ratio = 2131232093;

			// aapt resource value: 0x7f08055e
			public const int read_more_text_view = 2131232094;

			// aapt resource value: 0x7f0801da
			public const int Receiver_Cancel = 2131231194;

			// aapt resource value: 0x7f0801db
			public const int Receiver_Container = 2131231195;

			// aapt resource value: 0x7f0801dc
			public const int Receiver_Info = 2131231196;

			// aapt resource value: 0x7f0801dd
			public const int Receiver_OK = 2131231197;

			// aapt resource value: 0x7f08055f
			public const int rectangles = 2131232095;

			// aapt resource value: 0x7f080560
			public const int recyclerViewProjectDetails = 2131232096;

			// aapt resource value: 0x7f080561
			public const int recyclerViewStatus = 2131232097;

			// aapt resource value: 0x7f080562
			public const int recyclerView_dialog = 2131232098;

			// aapt resource value: 0x7f080563
			public const int recycler_view = 2131232099;

			// aapt resource value: 0x7f080564
			public const int recycler_view_relation_elements = 2131232100;

			// aapt resource value: 0x7f080565
			public const int recycler_view_todo_selection = 2131232101;

			// aapt resource value: 0x7f080566
			public const int recycler_view_youtube_video = 2131232102;

			// aapt resource value: 0x7f080567
			public const int relative_layout_thumbnail_container = 2131232103;

			// aapt resource value: 0x7f080568
			public const int removeButton = 2131232104;

			// aapt resource value: 0x7f080569
			public const int replaceButton = 2131232105;

			// aapt resource value: 0x7f0801de
			public const int Residuals_1stRow_left = 2131231198;

			// aapt resource value: 0x7f0801df
			public const int Residuals_1stRow_right = 2131231199;

			// aapt resource value: 0x7f0801e0
			public const int Residuals_2ndRow_left = 2131231200;

			// aapt resource value: 0x7f0801e1
			public const int Residuals_2ndRow_right = 2131231201;

			// aapt resource value: 0x7f0801e2
			public const int Residuals_3rdRow_left = 2131231202;

			// aapt resource value: 0x7f0801e3
			public const int Residuals_3rdRow_right = 2131231203;

			// aapt resource value: 0x7f08056a
			public const int resolutionQualityButton = 2131232106;

			// aapt resource value: 0x7f08056b
			public const int resultButtonDownload = 2131232107;

			// aapt resource value: 0x7f08056c
			public const int resultCheckboxShowFile = 2131232108;

			// aapt resource value: 0x7f08056d
			public const int resultFileSize = 2131232109;

			// aapt resource value: 0x7f08056e
			public const int resultFileSizeLabel = 2131232110;

			// aapt resource value: 0x7f08056f
			public const int resultOutputFilename = 2131232111;

			// aapt resource value: 0x7f080570
			public const int resultOutputFilenameLabel = 2131232112;

			// aapt resource value: 0x7f080571
			public const int resultProcessingStatus = 2131232113;

			// aapt resource value: 0x7f080572
			public const int resultProcessingStatusLabel = 2131232114;

			// aapt resource value: 0x7f080573
			public const int resultStatusDescription = 2131232115;

			// aapt resource value: 0x7f080574
			public const int retake = 2131232116;

			// aapt resource value: 0x7f080575
			public const int reverseSawtooth = 2131232117;

			// aapt resource value: 0x7f080576
			public const int right = 2131232118;

			// aapt resource value: 0x7f080577
			public const int rightToLeft = 2131232119;

			// aapt resource value: 0x7f080578
			public const int right_icon = 2131232120;

			// aapt resource value: 0x7f080579
			public const int right_side = 2131232121;

			// aapt resource value: 0x7f08057a
			public const int rounded = 2131232122;

			// aapt resource value: 0x7f08057b
			public const int row_index_key = 2131232123;

			// aapt resource value: 0x7f0801ce
			public const int RTKAgeHeader = 2131231182;

			// aapt resource value: 0x7f0801cf
			public const int RTKServiceIpDirectPage = 2131231183;

			// aapt resource value: 0x7f0801d0
			public const int RTKServiceModemSelectPage = 2131231184;

			// aapt resource value: 0x7f0801d1
			public const int RTKServiceNtripPage = 2131231185;

			// aapt resource value: 0x7f0801d2
			public const int RTKServiceRTXSubscriptionPage = 2131231186;

			// aapt resource value: 0x7f0801d3
			public const int RTKServiceSelectPage = 2131231187;

			// aapt resource value: 0x7f0801d4
			public const int RTKSolutionHeader = 2131231188;

			// aapt resource value: 0x7f0801d5
			public const int RTKTitle = 2131231189;

			// aapt resource value: 0x7f0801d7
			public const int RTK_age = 2131231191;

			// aapt resource value: 0x7f0801d6
			public const int RTK_Container = 2131231190;

			// aapt resource value: 0x7f0801d8
			public const int RTK_solution = 2131231192;

			// aapt resource value: 0x7f08057c
			public const int rtl = 2131232124;

			// aapt resource value: 0x7f0801ea
			public const int SaveButton = 2131231210;

			// aapt resource value: 0x7f08057d
			public const int saveProject = 2131232125;

			// aapt resource value: 0x7f08057e
			public const int save_non_transition_alpha = 2131232126;

			// aapt resource value: 0x7f08057f
			public const int save_overlay_view = 2131232127;

			// aapt resource value: 0x7f080580
			public const int sawtooth = 2131232128;

			// aapt resource value: 0x7f080582
			public const int scale = 2131232130;

			// aapt resource value: 0x7f0801eb
			public const int ScaleFactor = 2131231211;

			// aapt resource value: 0x7f0801ec
			public const int ScaleInput = 2131231212;

			// aapt resource value: 0x7f080583
			public const int screen = 2131232131;

			// aapt resource value: 0x7f080584
			public const int scroll = 2131232132;

			// aapt resource value: 0x7f080589
			public const int scrollable = 2131232137;

			// aapt resource value: 0x7f0801ed
			public const int ScrollBarLayout = 2131231213;

			// aapt resource value: 0x7f080585
			public const int scrollIndicatorDown = 2131232133;

			// aapt resource value: 0x7f080586
			public const int scrollIndicatorUp = 2131232134;

			// aapt resource value: 0x7f080587
			public const int scrollView = 2131232135;

			// aapt resource value: 0x7f080588
			public const int scrollViewDivider = 2131232136;

			// aapt resource value: 0x7f080581
			public const int sc_Scale = 2131232129;

			// aapt resource value: 0x7f08058a
			public const int sd_ButtonBar = 2131232138;

			// aapt resource value: 0x7f08058b
			public const int sd_Cancel = 2131232139;

			// aapt resource value: 0x7f08058c
			public const int sd_OK = 2131232140;

			// aapt resource value: 0x7f08058d
			public const int sd_SubTitle = 2131232141;

			// aapt resource value: 0x7f08058e
			public const int search_badge = 2131232142;

			// aapt resource value: 0x7f08058f
			public const int search_bar = 2131232143;

			// aapt resource value: 0x7f080590
			public const int search_button = 2131232144;

			// aapt resource value: 0x7f080591
			public const int search_close_btn = 2131232145;

			// aapt resource value: 0x7f080592
			public const int search_edit_frame = 2131232146;

			// aapt resource value: 0x7f080593
			public const int search_go_btn = 2131232147;

			// aapt resource value: 0x7f080594
			public const int search_mag_icon = 2131232148;

			// aapt resource value: 0x7f080595
			public const int search_plate = 2131232149;

			// aapt resource value: 0x7f080596
			public const int search_src_text = 2131232150;

			// aapt resource value: 0x7f080597
			public const int search_voice_btn = 2131232151;

			// aapt resource value: 0x7f080599
			public const int seekbar = 2131232153;

			// aapt resource value: 0x7f080598
			public const int seekBarGNSSValue = 2131232152;

			// aapt resource value: 0x7f0801ee
			public const int SeekBarShowNodes = 2131231214;

			// aapt resource value: 0x7f0801ef
			public const int SeekBarValue = 2131231215;

			// aapt resource value: 0x7f0801f0
			public const int SeekBarValueText = 2131231216;

			// aapt resource value: 0x7f08059a
			public const int seekbar_value = 2131232154;

			// aapt resource value: 0x7f08059c
			public const int selected = 2131232156;

			// aapt resource value: 0x7f08059d
			public const int selection_type = 2131232157;

			// aapt resource value: 0x7f08059b
			public const int select_dialog_listview = 2131232155;

			// aapt resource value: 0x7f0801f1
			public const int SendDiagnosticsButton = 2131231217;

			// aapt resource value: 0x7f0801f2
			public const int SendDiagnosticsLayout = 2131231218;

			// aapt resource value: 0x7f0801f3
			public const int ServiceContainer = 2131231219;

			// aapt resource value: 0x7f0801f4
			public const int ServiceNameHeader = 2131231220;

			// aapt resource value: 0x7f0801f5
			public const int ServiceNameSpinner = 2131231221;

			// aapt resource value: 0x7f0801f6
			public const int ServiceStatusImage = 2131231222;

			// aapt resource value: 0x7f0801f7
			public const int ServiceStatusText = 2131231223;

			// aapt resource value: 0x7f0801f8
			public const int Service_Cancel = 2131231224;

			// aapt resource value: 0x7f0801f9
			public const int Service_OK = 2131231225;

			// aapt resource value: 0x7f0801fa
			public const int Service_Spinner = 2131231226;

			// aapt resource value: 0x7f08059e
			public const int sharedValueSet = 2131232158;

			// aapt resource value: 0x7f08059f
			public const int sharedValueUnset = 2131232159;

			// aapt resource value: 0x7f0805a0
			public const int shellcontent_appbar = 2131232160;

			// aapt resource value: 0x7f0805a1
			public const int shellcontent_toolbar = 2131232161;

			// aapt resource value: 0x7f0801e4
			public const int SHIFT = 2131231204;

			// aapt resource value: 0x7f0805a2
			public const int shortcut = 2131232162;

			// aapt resource value: 0x7f0805a3
			public const int showCustom = 2131232163;

			// aapt resource value: 0x7f0805a4
			public const int showHome = 2131232164;

			// aapt resource value: 0x7f0805a5
			public const int showTitle = 2131232165;

			// aapt resource value: 0x7f0801e5
			public const int SHOW_ALL = 2131231205;

			// aapt resource value: 0x7f0801e6
			public const int SHOW_PATH = 2131231206;

			// aapt resource value: 0x7f0801e7
			public const int SHOW_PROGRESS = 2131231207;

			// aapt resource value: 0x7f0801fb
			public const int SignIn = 2131231227;

			// aapt resource value: 0x7f0805a6
			public const int sin = 2131232166;

			// aapt resource value: 0x7f0805a7
			public const int skipCollapsed = 2131232167;

			// aapt resource value: 0x7f0805a8
			public const int skipped = 2131232168;

			// aapt resource value: 0x7f0801e8
			public const int SKIP_BUTTON = 2131231208;

			// aapt resource value: 0x7f0801fc
			public const int Skyplot_BeiDou = 2131231228;

			// aapt resource value: 0x7f0801fd
			public const int Skyplot_BeiDouLabel = 2131231229;

			// aapt resource value: 0x7f0801fe
			public const int Skyplot_Container = 2131231230;

			// aapt resource value: 0x7f080203
			public const int Skyplot_Galileo = 2131231235;

			// aapt resource value: 0x7f080204
			public const int Skyplot_GalileoLabel = 2131231236;

			// aapt resource value: 0x7f0801ff
			public const int Skyplot_GLONASS = 2131231231;

			// aapt resource value: 0x7f080200
			public const int Skyplot_GLONASSLabel = 2131231232;

			// aapt resource value: 0x7f080201
			public const int Skyplot_GPS = 2131231233;

			// aapt resource value: 0x7f080202
			public const int Skyplot_GPSLabel = 2131231234;

			// aapt resource value: 0x7f080205
			public const int Skyplot_PDOP = 2131231237;

			// aapt resource value: 0x7f080206
			public const int Skyplot_PDOP_value = 2131231238;

			// aapt resource value: 0x7f080207
			public const int Skyplot_QZSS = 2131231239;

			// aapt resource value: 0x7f080208
			public const int Skyplot_QZSSLabel = 2131231240;

			// aapt resource value: 0x7f080209
			public const int Skyplot_RTX = 2131231241;

			// aapt resource value: 0x7f08020a
			public const int Skyplot_RTXLabel = 2131231242;

			// aapt resource value: 0x7f08020b
			public const int Skyplot_Ruler = 2131231243;

			// aapt resource value: 0x7f08020c
			public const int Skyplot_SBAS = 2131231244;

			// aapt resource value: 0x7f08020d
			public const int Skyplot_SBASLabel = 2131231245;

			// aapt resource value: 0x7f08020e
			public const int Skyplot_View = 2131231246;

			// aapt resource value: 0x7f0805a9
			public const int slide = 2131232169;

			// aapt resource value: 0x7f0805aa
			public const int sliding_tabs = 2131232170;

			// aapt resource value: 0x7f08020f
			public const int SmoothZoom = 2131231247;

			// aapt resource value: 0x7f0805ab
			public const int snackbar_action = 2131232171;

			// aapt resource value: 0x7f0805ac
			public const int snackbar_text = 2131232172;

			// aapt resource value: 0x7f0805ad
			public const int snap = 2131232173;

			// aapt resource value: 0x7f0805ae
			public const int snapMargins = 2131232174;

			// aapt resource value: 0x7f0805af
			public const int south = 2131232175;

			// aapt resource value: 0x7f0805b0
			public const int spacer = 2131232176;

			// aapt resource value: 0x7f0805b1
			public const int special_effects_controller_view_tag = 2131232177;

			// aapt resource value: 0x7f0805b2
			public const int spinner = 2131232178;

			// aapt resource value: 0x7f080210
			public const int SpinnerControl = 2131231248;

			// aapt resource value: 0x7f0805b3
			public const int spinnerDatum = 2131232179;

			// aapt resource value: 0x7f0805b4
			public const int spinnerDirectIpCasterLabel = 2131232180;

			// aapt resource value: 0x7f0805b5
			public const int spinnerDirectIpCorrFormat = 2131232181;

			// aapt resource value: 0x7f0805b6
			public const int spinnerFileType = 2131232182;

			// aapt resource value: 0x7f0805b7
			public const int spinnerFormat = 2131232183;

			// aapt resource value: 0x7f0805b8
			public const int spinnerFormatLabel = 2131232184;

			// aapt resource value: 0x7f0805b9
			public const int spinnerGeoid = 2131232185;

			// aapt resource value: 0x7f0805ba
			public const int spinnerHorizontalUnits = 2131232186;

			// aapt resource value: 0x7f080211
			public const int SpinnerLicenseType = 2131231249;

			// aapt resource value: 0x7f0805bb
			public const int spinnerNtripCaster = 2131232187;

			// aapt resource value: 0x7f0805bc
			public const int spinnerNtripCasterLabel = 2131232188;

			// aapt resource value: 0x7f0805bd
			public const int spinnerNtripCountry = 2131232189;

			// aapt resource value: 0x7f080212
			public const int SpinnerProcessorStaging = 2131231250;

			// aapt resource value: 0x7f0805be
			public const int spinnerStyle = 2131232190;

			// aapt resource value: 0x7f0805bf
			public const int spinnerStyleLabel = 2131232191;

			// aapt resource value: 0x7f0805c0
			public const int spinnerSystem = 2131232192;

			// aapt resource value: 0x7f0805c1
			public const int spinnerVerticalUnits = 2131232193;

			// aapt resource value: 0x7f0805c2
			public const int spinnerZone = 2131232194;

			// aapt resource value: 0x7f0805c3
			public const int splashProgressLinearLayout = 2131232195;

			// aapt resource value: 0x7f0805c4
			public const int spline = 2131232196;

			// aapt resource value: 0x7f0805c5
			public const int split_action_bar = 2131232197;

			// aapt resource value: 0x7f0805c6
			public const int spread = 2131232198;

			// aapt resource value: 0x7f0805c7
			public const int spread_inside = 2131232199;

			// aapt resource value: 0x7f0805c8
			public const int spring = 2131232200;

			// aapt resource value: 0x7f0805c9
			public const int square = 2131232201;

			// aapt resource value: 0x7f0805ca
			public const int src_atop = 2131232202;

			// aapt resource value: 0x7f0805cb
			public const int src_in = 2131232203;

			// aapt resource value: 0x7f0805cc
			public const int src_over = 2131232204;

			// aapt resource value: 0x7f080213
			public const int StakeCoarse = 2131231251;

			// aapt resource value: 0x7f080214
			public const int StakeCoarseLimitContainer = 2131231252;

			// aapt resource value: 0x7f080215
			public const int StakeCoarseVal = 2131231253;

			// aapt resource value: 0x7f080216
			public const int StakeFine = 2131231254;

			// aapt resource value: 0x7f080217
			public const int StakeFineCirclesContainer = 2131231255;

			// aapt resource value: 0x7f080218
			public const int StakeFineHLimitVal = 2131231256;

			// aapt resource value: 0x7f080219
			public const int StakeFineLimit = 2131231257;

			// aapt resource value: 0x7f08021a
			public const int StakeFineVLimitVal = 2131231258;

			// aapt resource value: 0x7f080222
			public const int StakeoutCoarse = 2131231266;

			// aapt resource value: 0x7f08021b
			public const int StakeOutProperties = 2131231259;

			// aapt resource value: 0x7f0805cd
			public const int stakeout_buttonBar = 2131232205;

			// aapt resource value: 0x7f08021c
			public const int StakeProgressBar_Container = 2131231260;

			// aapt resource value: 0x7f08021d
			public const int StakeProgress_Image = 2131231261;

			// aapt resource value: 0x7f08021e
			public const int StakeProgress_Text = 2131231262;

			// aapt resource value: 0x7f08021f
			public const int StakeStateValueBar = 2131231263;

			// aapt resource value: 0x7f080220
			public const int StakeUseDynamicCoarse = 2131231264;

			// aapt resource value: 0x7f080221
			public const int StakeUseDynamicContainer = 2131231265;

			// aapt resource value: 0x7f0805ce
			public const int standard = 2131232206;

			// aapt resource value: 0x7f0805cf
			public const int start = 2131232207;

			// aapt resource value: 0x7f0805d0
			public const int startHorizontal = 2131232208;

			// aapt resource value: 0x7f0805d1
			public const int startToEnd = 2131232209;

			// aapt resource value: 0x7f0805d2
			public const int startVertical = 2131232210;

			// aapt resource value: 0x7f0805d3
			public const int staticLayout = 2131232211;

			// aapt resource value: 0x7f0805d4
			public const int staticPostLayout = 2131232212;

			// aapt resource value: 0x7f0805d5
			public const int statusBarPlaceholder = 2131232213;

			// aapt resource value: 0x7f0805d6
			public const int statusTextView = 2131232214;

			// aapt resource value: 0x7f0805d7
			public const int status_bar_latest_event_content = 2131232215;

			// aapt resource value: 0x7f0805d8
			public const int status_layout = 2131232216;

			// aapt resource value: 0x7f0805d9
			public const int stereo = 2131232217;

			// aapt resource value: 0x7f0805da
			public const int stop = 2131232218;

			// aapt resource value: 0x7f080223
			public const int StreamLabel = 2131231267;

			// aapt resource value: 0x7f080224
			public const int Stream_Spinner = 2131231268;

			// aapt resource value: 0x7f0805db
			public const int stretch = 2131232219;

			// aapt resource value: 0x7f0805dc
			public const int submenuarrow = 2131232220;

			// aapt resource value: 0x7f0805dd
			public const int submit_area = 2131232221;

			// aapt resource value: 0x7f080226
			public const int SubscriptionBlock = 2131231270;

			// aapt resource value: 0x7f080225
			public const int SubTitle = 2131231269;

			// aapt resource value: 0x7f0805de
			public const int supportScrollUp = 2131232222;

			// aapt resource value: 0x7f0805df
			public const int surface = 2131232223;

			// aapt resource value: 0x7f0805e0
			public const int surface_view = 2131232224;

			// aapt resource value: 0x7f0805e1
			public const int surface_view_root = 2131232225;

			// aapt resource value: 0x7f080227
			public const int SwipeContainer = 2131231271;

			// aapt resource value: 0x7f0805e2
			public const int swipe_refresh_layout_todo_selection = 2131232226;

			// aapt resource value: 0x7f0805e3
			public const int swipe_refresh_layout_youtube_video = 2131232227;

			// aapt resource value: 0x7f0805e4
			public const int switchCameraButton = 2131232228;

			// aapt resource value: 0x7f0805e5
			public const int switchWidget = 2131232229;

			// aapt resource value: 0x7f0801e9
			public const int SYM = 2131231209;

			// aapt resource value: 0x7f080228
			public const int SyncState = 2131231272;

			// aapt resource value: 0x7f080232
			public const int Table_InfoStakeout_CError = 2131231282;

			// aapt resource value: 0x7f080233
			public const int Table_InfoStakeout_HError = 2131231283;

			// aapt resource value: 0x7f080234
			public const int Table_InfoStakeout_VError = 2131231284;

			// aapt resource value: 0x7f080235
			public const int Table_InfoVerify_HError = 2131231285;

			// aapt resource value: 0x7f080236
			public const int Table_InfoVerify_VError = 2131231286;

			// aapt resource value: 0x7f0805e6
			public const int tabMode = 2131232230;

			// aapt resource value: 0x7f0805e7
			public const int tabs = 2131232231;

			// aapt resource value: 0x7f0805e8
			public const int tag_accessibility_actions = 2131232232;

			// aapt resource value: 0x7f0805e9
			public const int tag_accessibility_clickable_spans = 2131232233;

			// aapt resource value: 0x7f0805ea
			public const int tag_accessibility_heading = 2131232234;

			// aapt resource value: 0x7f0805eb
			public const int tag_accessibility_pane_title = 2131232235;

			// aapt resource value: 0x7f0805ec
			public const int tag_on_apply_window_listener = 2131232236;

			// aapt resource value: 0x7f0805ed
			public const int tag_on_receive_content_listener = 2131232237;

			// aapt resource value: 0x7f0805ee
			public const int tag_on_receive_content_mime_types = 2131232238;

			// aapt resource value: 0x7f0805ef
			public const int tag_screen_reader_focusable = 2131232239;

			// aapt resource value: 0x7f0805f0
			public const int tag_state_description = 2131232240;

			// aapt resource value: 0x7f0805f1
			public const int tag_transition_group = 2131232241;

			// aapt resource value: 0x7f0805f2
			public const int tag_unhandled_key_event_manager = 2131232242;

			// aapt resource value: 0x7f0805f3
			public const int tag_unhandled_key_listeners = 2131232243;

			// aapt resource value: 0x7f0805f4
			public const int tag_window_insets_animation_callback = 2131232244;

			// aapt resource value: 0x7f0805f5
			public const int takePicture = 2131232245;

			// aapt resource value: 0x7f0805f6
			public const int takePictureSnapshot = 2131232246;

			// aapt resource value: 0x7f080237
			public const int TestFunctions = 2131231287;

			// aapt resource value: 0x7f0805f7
			public const int test_checkbox_android_button_tint = 2131232247;

			// aapt resource value: 0x7f0805f8
			public const int test_checkbox_app_button_tint = 2131232248;

			// aapt resource value: 0x7f0805f9
			public const int test_radiobutton_android_button_tint = 2131232249;

			// aapt resource value: 0x7f0805fa
			public const int test_radiobutton_app_button_tint = 2131232250;

			// aapt resource value: 0x7f0805fb
			public const int text = 2131232251;

			// aapt resource value: 0x7f0805fc
			public const int text1 = 2131232252;

			// aapt resource value: 0x7f0805fd
			public const int text2 = 2131232253;

			// aapt resource value: 0x7f080238
			public const int TextCustomShowComments = 2131231288;

			// aapt resource value: 0x7f0805fe
			public const int textEnd = 2131232254;

			// aapt resource value: 0x7f080623
			public const int textinput_counter = 2131232291;

			// aapt resource value: 0x7f080624
			public const int textinput_error = 2131232292;

			// aapt resource value: 0x7f080625
			public const int textinput_helper_text = 2131232293;

			// aapt resource value: 0x7f080626
			public const int textinput_placeholder = 2131232294;

			// aapt resource value: 0x7f080627
			public const int textinput_prefix_text = 2131232295;

			// aapt resource value: 0x7f080628
			public const int textinput_suffix_text = 2131232296;

			// aapt resource value: 0x7f0805ff
			public const int textSpacerNoButtons = 2131232255;

			// aapt resource value: 0x7f080600
			public const int textSpacerNoTitle = 2131232256;

			// aapt resource value: 0x7f080601
			public const int textStart = 2131232257;

			// aapt resource value: 0x7f080603
			public const int textTop = 2131232259;

			// aapt resource value: 0x7f080602
			public const int textToShow = 2131232258;

			// aapt resource value: 0x7f080629
			public const int texture = 2131232297;

			// aapt resource value: 0x7f08062a
			public const int texture_view = 2131232298;

			// aapt resource value: 0x7f080604
			public const int textView = 2131232260;

			// aapt resource value: 0x7f080605
			public const int textViewDatum = 2131232261;

			// aapt resource value: 0x7f080606
			public const int textViewDownloadGrid = 2131232262;

			// aapt resource value: 0x7f080607
			public const int textViewDownloadGridFile = 2131232263;

			// aapt resource value: 0x7f080608
			public const int textViewDownloadHint = 2131232264;

			// aapt resource value: 0x7f080609
			public const int textViewFileTypeTitle = 2131232265;

			// aapt resource value: 0x7f08060a
			public const int textViewGeoid = 2131232266;

			// aapt resource value: 0x7f08060b
			public const int textViewHorizontalUnitsTitle = 2131232267;

			// aapt resource value: 0x7f08060c
			public const int textViewProcessing = 2131232268;

			// aapt resource value: 0x7f08060d
			public const int textViewProjectContent = 2131232269;

			// aapt resource value: 0x7f08060e
			public const int textViewProjectTitle = 2131232270;

			// aapt resource value: 0x7f080239
			public const int TextViewShowNodes = 2131231289;

			// aapt resource value: 0x7f08060f
			public const int textViewSignin = 2131232271;

			// aapt resource value: 0x7f080610
			public const int textViewStatusUpdate = 2131232272;

			// aapt resource value: 0x7f080611
			public const int textViewSystem = 2131232273;

			// aapt resource value: 0x7f080612
			public const int textViewSystem1 = 2131232274;

			// aapt resource value: 0x7f080613
			public const int textViewTitle = 2131232275;

			// aapt resource value: 0x7f080614
			public const int textViewVerticalUnitsTitle = 2131232276;

			// aapt resource value: 0x7f080615
			public const int textViewZone = 2131232277;

			// aapt resource value: 0x7f080616
			public const int textViewZone1 = 2131232278;

			// aapt resource value: 0x7f08023a
			public const int TextView_InfoStakeout_CActual = 2131231290;

			// aapt resource value: 0x7f08023b
			public const int TextView_InfoStakeout_HActual = 2131231291;

			// aapt resource value: 0x7f08023c
			public const int TextView_InfoStakeout_VActual = 2131231292;

			// aapt resource value: 0x7f08023d
			public const int TextView_InfoVerify_HActual = 2131231293;

			// aapt resource value: 0x7f08023e
			public const int TextView_InfoVerify_VActual = 2131231294;

			// aapt resource value: 0x7f080617
			public const int textView_IpAddress = 2131232279;

			// aapt resource value: 0x7f080618
			public const int textView_Port = 2131232280;

			// aapt resource value: 0x7f080619
			public const int text_input_end_icon = 2131232281;

			// aapt resource value: 0x7f08061a
			public const int text_input_error_icon = 2131232282;

			// aapt resource value: 0x7f08061b
			public const int text_input_start_icon = 2131232283;

			// aapt resource value: 0x7f08061c
			public const int text_view_gis_relation = 2131232284;

			// aapt resource value: 0x7f08061d
			public const int text_view_last_changed = 2131232285;

			// aapt resource value: 0x7f08061e
			public const int text_view_prediction = 2131232286;

			// aapt resource value: 0x7f08061f
			public const int text_view_project_selection_project_name = 2131232287;

			// aapt resource value: 0x7f080620
			public const int text_view_project_selection_todo_name = 2131232288;

			// aapt resource value: 0x7f080621
			public const int text_view_publish_date = 2131232289;

			// aapt resource value: 0x7f080622
			public const int text_view_youtube_video_title = 2131232290;

			// aapt resource value: 0x7f08023f
			public const int ThresholdRotationValue = 2131231295;

			// aapt resource value: 0x7f080240
			public const int ThresholdTouchValue = 2131231296;

			// aapt resource value: 0x7f080241
			public const int ThresholdZoomValue = 2131231297;

			// aapt resource value: 0x7f080242
			public const int ThumbsChoice = 2131231298;

			// aapt resource value: 0x7f080243
			public const int ThumbsChoiceContainer = 2131231299;

			// aapt resource value: 0x7f080229
			public const int TIDLicensing = 2131231273;

			// aapt resource value: 0x7f08022a
			public const int TIDLicensingContainer = 2131231274;

			// aapt resource value: 0x7f08062b
			public const int time = 2131232299;

			// aapt resource value: 0x7f080244
			public const int Title = 2131231300;

			// aapt resource value: 0x7f08062c
			public const int title = 2131232300;

			// aapt resource value: 0x7f080245
			public const int TitleChannel = 2131231301;

			// aapt resource value: 0x7f080246
			public const int TitleContainer = 2131231302;

			// aapt resource value: 0x7f08062d
			public const int titleDividerNoCustom = 2131232301;

			// aapt resource value: 0x7f08062e
			public const int title_template = 2131232302;

			// aapt resource value: 0x7f08062f
			public const int toggle = 2131232303;

			// aapt resource value: 0x7f080630
			public const int toolbar = 2131232304;

			// aapt resource value: 0x7f080631
			public const int top = 2131232305;

			// aapt resource value: 0x7f080247
			public const int TopList = 2131231303;

			// aapt resource value: 0x7f080632
			public const int topPanel = 2131232306;

			// aapt resource value: 0x7f080633
			public const int topShadow = 2131232307;

			// aapt resource value: 0x7f08022b
			public const int TOP_END = 2131231275;

			// aapt resource value: 0x7f08022c
			public const int TOP_START = 2131231276;

			// aapt resource value: 0x7f080634
			public const int torch = 2131232308;

			// aapt resource value: 0x7f080635
			public const int touch_outside = 2131232309;

			// aapt resource value: 0x7f08022d
			public const int TPSDKVersionNumber = 2131231277;

			// aapt resource value: 0x7f08022e
			public const int TPSDKVersionNumberHeader = 2131231278;

			// aapt resource value: 0x7f080636
			public const int transitionToEnd = 2131232310;

			// aapt resource value: 0x7f080637
			public const int transitionToStart = 2131232311;

			// aapt resource value: 0x7f080638
			public const int transition_current_scene = 2131232312;

			// aapt resource value: 0x7f080639
			public const int transition_layout_save = 2131232313;

			// aapt resource value: 0x7f08063a
			public const int transition_position = 2131232314;

			// aapt resource value: 0x7f08063b
			public const int transition_scene_layoutid_cache = 2131232315;

			// aapt resource value: 0x7f08063c
			public const int transition_transform = 2131232316;

			// aapt resource value: 0x7f080248
			public const int TransparentColorContainer1 = 2131231304;

			// aapt resource value: 0x7f080249
			public const int TransparentColorContainer2 = 2131231305;

			// aapt resource value: 0x7f08024a
			public const int TransparentColorHeader = 2131231306;

			// aapt resource value: 0x7f08024b
			public const int TransparentColorPanel = 2131231307;

			// aapt resource value: 0x7f08024c
			public const int TransparentColorText = 2131231308;

			// aapt resource value: 0x7f08063d
			public const int triangle = 2131232317;

			// aapt resource value: 0x7f08024d
			public const int BrimetoLogoSplash = 2131231309;

			// aapt resource value: 0x7f08022f
			public const int TSLogging = 2131231279;

			// aapt resource value: 0x7f080230
			public const int TSLoggingCheck = 2131231280;

			// aapt resource value: 0x7f080231
			public const int TSLoggingContainer = 2131231281;

			// aapt resource value: 0x7f08063e
			public const int uiConfigurationTitle = 2131232318;

			// aapt resource value: 0x7f08024e
			public const int UI_Container = 2131231310;

			// aapt resource value: 0x7f08063f
			public const int @unchecked = 2131232319;

			// aapt resource value: 0x7f080640
			public const int uniform = 2131232320;

			// aapt resource value: 0x7f080641
			public const int unlabeled = 2131232321;

			// aapt resource value: 0x7f080642
			public const int up = 2131232322;

			// aapt resource value: 0x7f08024f
			public const int UpdateSystemFilesButton = 2131231311;

			// aapt resource value: 0x7f080250
			public const int UpdateSystemFilesLayout = 2131231312;

			// aapt resource value: 0x7f080643
			public const int uploadProject = 2131232323;

			// aapt resource value: 0x7f080644
			public const int useLogo = 2131232324;

			// aapt resource value: 0x7f080254
			public const int User = 2131231316;

			// aapt resource value: 0x7f080255
			public const int UserID = 2131231317;

			// aapt resource value: 0x7f080256
			public const int UserIDHeader = 2131231318;

			// aapt resource value: 0x7f080645
			public const int username = 2131232325;

			// aapt resource value: 0x7f080251
			public const int UseTouchThreshold = 2131231313;

			// aapt resource value: 0x7f080252
			public const int UseTouchThresholdContainer = 2131231314;

			// aapt resource value: 0x7f080253
			public const int UseTransparentColorText = 2131231315;

			// aapt resource value: 0x7f080257
			public const int V2LicenseContainer = 2131231319;

			// aapt resource value: 0x7f080258
			public const int V2LicenseTitle = 2131231320;

			// aapt resource value: 0x7f080648
			public const int value = 2131232328;

			// aapt resource value: 0x7f080259
			public const int VerifyHLimitVal = 2131231321;

			// aapt resource value: 0x7f08025a
			public const int VerifyLimit = 2131231322;

			// aapt resource value: 0x7f08025b
			public const int VerifyVLimitVal = 2131231323;

			// aapt resource value: 0x7f080649
			public const int vertical_only = 2131232329;

			// aapt resource value: 0x7f08064a
			public const int video = 2131232330;

			// aapt resource value: 0x7f080652
			public const int viewflipper = 2131232338;

			// aapt resource value: 0x7f08064b
			public const int viewPager = 2131232331;

			// aapt resource value: 0x7f080653
			public const int viewpager = 2131232339;

			// aapt resource value: 0x7f08064c
			public const int view_offset_helper = 2131232332;

			// aapt resource value: 0x7f08064d
			public const int view_transition = 2131232333;

			// aapt resource value: 0x7f08064e
			public const int view_tree_lifecycle_owner = 2131232334;

			// aapt resource value: 0x7f08064f
			public const int view_tree_on_back_pressed_dispatcher_owner = 2131232335;

			// aapt resource value: 0x7f080650
			public const int view_tree_saved_state_registry_owner = 2131232336;

			// aapt resource value: 0x7f080651
			public const int view_tree_view_model_store_owner = 2131232337;

			// aapt resource value: 0x7f080654
			public const int visible = 2131232340;

			// aapt resource value: 0x7f080655
			public const int visible_removing_fragment_view_tag = 2131232341;

			// aapt resource value: 0x7f080646
			public const int vScrollLinearLayout = 2131232326;

			// aapt resource value: 0x7f080647
			public const int vScrollView = 2131232327;

			// aapt resource value: 0x7f080656
			public const int west = 2131232342;

			// aapt resource value: 0x7f080657
			public const int wide = 2131232343;

			// aapt resource value: 0x7f080658
			public const int widget_ife = 2131232344;

			// aapt resource value: 0x7f080659
			public const int widget_ifi = 2131232345;

			// aapt resource value: 0x7f08065b
			public const int withinBounds = 2131232347;

			// aapt resource value: 0x7f08065a
			public const int withText = 2131232346;

			// aapt resource value: 0x7f080276
			public const int Wizard = 2131231350;

			// aapt resource value: 0x7f080277
			public const int WizardCheck = 2131231351;

			// aapt resource value: 0x7f080278
			public const int WizardTitle = 2131231352;

			// aapt resource value: 0x7f08025c
			public const int WMSProgressLabel = 2131231324;

			// aapt resource value: 0x7f08025d
			public const int WMSUserButtonAdd = 2131231325;

			// aapt resource value: 0x7f080273
			public const int WMSUserbuttonbar = 2131231347;

			// aapt resource value: 0x7f080274
			public const int WMSUserbuttonbar2 = 2131231348;

			// aapt resource value: 0x7f08025e
			public const int WMSUserButtonCancel = 2131231326;

			// aapt resource value: 0x7f08025f
			public const int WMSUserButtonDelete = 2131231327;

			// aapt resource value: 0x7f080260
			public const int WMSUserButtonEdit = 2131231328;

			// aapt resource value: 0x7f080261
			public const int WMSUserButtonOK = 2131231329;

			// aapt resource value: 0x7f080262
			public const int WMSUserEditButtonCancel = 2131231330;

			// aapt resource value: 0x7f080263
			public const int WMSUserEditButtonOK = 2131231331;

			// aapt resource value: 0x7f080264
			public const int WMSUserEditClientKey = 2131231332;

			// aapt resource value: 0x7f080265
			public const int WMSUserEditMapType = 2131231333;

			// aapt resource value: 0x7f080266
			public const int WMSUserEditMapTypeSpinner = 2131231334;

			// aapt resource value: 0x7f080267
			public const int WMSUserEditPassword = 2131231335;

			// aapt resource value: 0x7f080268
			public const int WMSUserEditProvider = 2131231336;

			// aapt resource value: 0x7f080269
			public const int WMSUserEditTextBoxClientKey = 2131231337;

			// aapt resource value: 0x7f08026a
			public const int WMSUserEditTextBoxPassword = 2131231338;

			// aapt resource value: 0x7f08026b
			public const int WMSUserEditTextBoxProvider = 2131231339;

			// aapt resource value: 0x7f08026c
			public const int WMSUserEditTextBoxURL = 2131231340;

			// aapt resource value: 0x7f08026d
			public const int WMSUserEditTextBoxUser = 2131231341;

			// aapt resource value: 0x7f08026e
			public const int WMSUserEditTextBoxUserName = 2131231342;

			// aapt resource value: 0x7f08026f
			public const int WMSUserEditURL = 2131231343;

			// aapt resource value: 0x7f080270
			public const int WMSUserEditUSerName = 2131231344;

			// aapt resource value: 0x7f080271
			public const int WMSUserProvider = 2131231345;

			// aapt resource value: 0x7f080272
			public const int WMSUser_CurrentLayer = 2131231346;

			// aapt resource value: 0x7f080275
			public const int WMS_progress = 2131231349;

			// aapt resource value: 0x7f08065c
			public const int wrap = 2131232348;

			// aapt resource value: 0x7f08065d
			public const int wrap_content = 2131232349;

			// aapt resource value: 0x7f08065e
			public const int wrap_content_constrained = 2131232350;

			// aapt resource value: 0x7f08065f
			public const int x_left = 2131232351;

			// aapt resource value: 0x7f080660
			public const int x_right = 2131232352;

			// aapt resource value: 0x7f080661
			public const int zero_corner_chip = 2131232353;

			// aapt resource value: 0x7f080662
			public const int zoom = 2131232354;

			// aapt resource value: 0x7f080279
			public const int ZoomControl = 2131231353;

			// aapt resource value: 0x7f08027a
			public const int ZoomingHeader = 2131231354;

			// The Bluetooth device-select dialog's views.
			public const int BluetoothDeviceSelect_Scan = 2131232875;

			public const int BluetoothDeviceSelect_Cancel = 2131232876;

			public const int DeviceListView = 2131232877;
		}
	}
}
#pragma warning restore 1591
