#pragma warning disable 1591

namespace Brimeto.Solvarix.Application.Droid {

	// Names the code reads that the designer pieces lack: the same resource where the designer holds it under
	// another spelling, else a fresh id in the range of its kind.
	public partial class Resource {

		public partial class Animation {

			// aapt resource value: 0x7f010000
			public const int left_in = 2130771968;

			// aapt resource value: 0x7f010001
			public const int left_out = 2130771969;

			// aapt resource value: 0x7f010002
			public const int push_down_in = 2130771970;

			// aapt resource value: 0x7f010003
			public const int push_down_out = 2130771971;

			// aapt resource value: 0x7f010004
			public const int push_up_in = 2130771972;

			// aapt resource value: 0x7f010005
			public const int push_up_out = 2130771973;

			// aapt resource value: 0x7f010006
			public const int right_in = 2130771974;

			// aapt resource value: 0x7f010007
			public const int right_out = 2130771975;

		}

		public partial class Color {

			// aapt resource value: 0x7f050020
			public const int receiver_button_text = 2131034144;

			// aapt resource value: 0x7f050031
			public const int extend_point = 2131034161;

			// aapt resource value: 0x7f050032
			public const int outline = 2131034162;

			// aapt resource value: 0x7f050039
			public const int gnss_measured_point = 2131034169;

			// aapt resource value: 0x7f05003a
			public const int free_point = 2131034170;

			// aapt resource value: 0x7f05003c
			public const int line = 2131034172;

			// aapt resource value: 0x7f050100
			public const int backgroundAppContrast = 2131034368;

			// aapt resource value: 0x7f050101
			public const int beidouinvalid = 2131034369;

			// aapt resource value: 0x7f050102
			public const int blue = 2131034370;

			// aapt resource value: 0x7f050103
			public const int brimeto_black = 2131034371;

			// aapt resource value: 0x7f050104
			public const int brimeto_rtk = 2131034372;

			// aapt resource value: 0x7f050105
			public const int custom_pdRed = 2131034373;

			// aapt resource value: 0x7f050106
			public const int galileocav = 2131034374;

			// aapt resource value: 0x7f050107
			public const int GeneralButton_Active_Text = 2131034375;

			// aapt resource value: 0x7f050108
			public const int GeneralButton_Inactive_Text = 2131034376;

			// aapt resource value: 0x7f050109
			public const int glonasscav = 2131034377;

			// aapt resource value: 0x7f05010a
			public const int gpscav = 2131034378;

			// aapt resource value: 0x7f05010b
			public const int Gray = 2131034379;

			// aapt resource value: 0x7f05010c
			public const int item_color_lightgray = 2131034380;

			// aapt resource value: 0x7f05010d
			public const int kollector_fg = 2131034381;

			// aapt resource value: 0x7f05010e
			public const int kollector_su = 2131034382;

			// aapt resource value: 0x7f05010f
			public const int light_gray = 2131034383;

			// aapt resource value: 0x7f050110
			public const int lightblue = 2131034384;

			// aapt resource value: 0x7f050111
			public const int MessageInfoColor = 2131034385;

			// aapt resource value: 0x7f050112
			public const int pointTextColor = 2131034386;

			// aapt resource value: 0x7f050113
			public const int separator_darkgray = 2131034387;

			// aapt resource value: 0x7f050114
			public const int skyplot_axis_color = 2131034388;

			// aapt resource value: 0x7f050115
			public const int skyplot_bg_color = 2131034389;

			// aapt resource value: 0x7f050116
			public const int skyplot_gps_color = 2131034390;

			// aapt resource value: 0x7f050117
			public const int solvarix___60_neutral___n_6 = 2131034391;

			// aapt resource value: 0x7f050118
			public const int solvarix_actionbar_background_color3 = 2131034392;

			// aapt resource value: 0x7f050119
			public const int white_ = 2131034393;

		}

		public partial class Drawable {

			// The collection-mode icons GNSSMeasurementMode reads by number (buttons 1, 3, 0, 2).
			// aapt resource value: 0x7f070101
			public const int colmode_1 = 2131165441;

			// aapt resource value: 0x7f070102
			public const int colmode_3 = 2131165442;

			// aapt resource value: 0x7f070103
			public const int colmode_0 = 2131165443;

			// aapt resource value: 0x7f070104
			public const int colmode_2 = 2131165444;

			// aapt resource value: 0x7f070200
			public const int brimeto_background = 2131165696;

			// aapt resource value: 0x7f070201
			public const int ButtonSelectorMain = 2131165697;

			// aapt resource value: 0x7f070202
			public const int custom_progress_drawable = 2131165698;

			// aapt resource value: 0x7f070203
			public const int drawablecode_arc = 2131165699;

			// aapt resource value: 0x7f070204
			public const int drawablecode_area = 2131165700;

			// aapt resource value: 0x7f070205
			public const int drawablecode_crdr = 2131165701;

			// aapt resource value: 0x7f070206
			public const int drawablecode_line = 2131165702;

			// aapt resource value: 0x7f070207
			public const int drawablecode_point = 2131165703;

			// aapt resource value: 0x7f070208
			public const int drawablecode_rail = 2131165704;

			// aapt resource value: 0x7f070209
			public const int drawablecode_ring = 2131165705;

			// aapt resource value: 0x7f07020a
			public const int drawablecode_text = 2131165706;

			// aapt resource value: 0x7f07020b
			public const int drawer_shadow = 2131165707;

			// aapt resource value: 0x7f07020c
			public const int ExportButton = 2131165708;

			// aapt resource value: 0x7f07020d
			public const int Full_Icon = 2131165709;

			// aapt resource value: 0x7f07020e
			public const int game_corrections_disconnect = 2131165710;

			// aapt resource value: 0x7f07020f
			public const int game_gnss_antpath = 2131165711;

			// aapt resource value: 0x7f070210
			public const int game_gnss_continuous = 2131165712;

			// aapt resource value: 0x7f070211
			public const int game_gnss_reject = 2131165713;

			// aapt resource value: 0x7f070212
			public const int game_gnss_timer = 2131165714;

			// aapt resource value: 0x7f070213
			public const int game_icon_antenna = 2131165715;

			// aapt resource value: 0x7f070214
			public const int game_icon_connect = 2131165716;

			// aapt resource value: 0x7f070215
			public const int game_icon_location = 2131165717;

			// aapt resource value: 0x7f070216
			public const int game_icon_satellite = 2131165718;

			// aapt resource value: 0x7f070217
			public const int game_icon_shortrange = 2131165719;

			// aapt resource value: 0x7f070218
			public const int game_radar = 2131165720;

			// aapt resource value: 0x7f070219
			public const int game_shutdown = 2131165721;

			// aapt resource value: 0x7f07021a
			public const int hostrecipe_ic_save_csv = 2131165722;

			// aapt resource value: 0x7f07021b
			public const int hostrecipe_ic_save_dwg = 2131165723;

			// aapt resource value: 0x7f07021c
			public const int hostrecipe_ic_save_dxf = 2131165724;

			// aapt resource value: 0x7f07021d
			public const int hostrecipe_ic_save_gml = 2131165725;

			// aapt resource value: 0x7f07021e
			public const int hostrecipe_ic_save_gpx = 2131165726;

			// aapt resource value: 0x7f07021f
			public const int hostrecipe_ic_save_kml = 2131165727;

			// aapt resource value: 0x7f070220
			public const int hostrecipe_ic_save_landxml = 2131165728;

			// aapt resource value: 0x7f070221
			public const int hostrecipe_ic_save_tah = 2131165729;

			// aapt resource value: 0x7f070222
			public const int ic_aspect_ratio_black_24dp = 2131165730;

			// aapt resource value: 0x7f070223
			public const int ic_calendar_plus = 2131165731;

			// aapt resource value: 0x7f070224
			public const int ic_cloud = 2131165732;

			// aapt resource value: 0x7f070225
			public const int ic_comment = 2131165733;

			// aapt resource value: 0x7f070226
			public const int ic_copyright_black_24dp = 2131165734;

			// aapt resource value: 0x7f070227
			public const int ic_drawer = 2131165735;

			// aapt resource value: 0x7f070228
			public const int ic_edit = 2131165736;

			// aapt resource value: 0x7f070229
			public const int ic_gps_fixed_black_24dp = 2131165737;

			// aapt resource value: 0x7f07022a
			public const int ic_hard_drive_3 = 2131165738;

			// aapt resource value: 0x7f07022b
			public const int ic_help_outline_black_24dp = 2131165739;

			// aapt resource value: 0x7f07022c
			public const int ic_highlight_alt_black_24dp = 2131165740;

			// aapt resource value: 0x7f07022d
			public const int ic_local = 2131165741;

			// aapt resource value: 0x7f07022e
			public const int ic_menu = 2131165742;

			// aapt resource value: 0x7f07022f
			public const int ic_new_releases_black_24dp = 2131165743;

			// aapt resource value: 0x7f070230
			public const int ic_notification_batterylow = 2131165744;

			// aapt resource value: 0x7f070231
			public const int ic_notification_batteryok = 2131165745;

			// aapt resource value: 0x7f070232
			public const int ic_notification_default = 2131165746;

			// aapt resource value: 0x7f070233
			public const int ic_notification_rtk = 2131165747;

			// aapt resource value: 0x7f070234
			public const int ic_pending = 2131165748;

			// aapt resource value: 0x7f070235
			public const int ic_tag = 2131165749;

			// aapt resource value: 0x7f070236
			public const int icon_gpsconnect = 2131165750;

			// aapt resource value: 0x7f070237
			public const int image_1 = 2131165751;

			// aapt resource value: 0x7f070238
			public const int image_2 = 2131165752;

			// aapt resource value: 0x7f070239
			public const int image_3 = 2131165753;

			// aapt resource value: 0x7f07023a
			public const int image_4 = 2131165754;

			// aapt resource value: 0x7f07023b
			public const int image_5 = 2131165755;

			// aapt resource value: 0x7f07023c
			public const int image_6 = 2131165756;

			// aapt resource value: 0x7f07023d
			public const int nav_point_dig = 2131165757;

			// aapt resource value: 0x7f07023e
			public const int progress_circular_color = 2131165758;

			// aapt resource value: 0x7f07023f
			public const int SaveIcon = 2131165759;

			// aapt resource value: 0x7f070240
			public const int shape_linear_progress = 2131165760;

			// aapt resource value: 0x7f070241
			public const int solvarix_feature_area = 2131165761;

			// aapt resource value: 0x7f070242
			public const int solvarix_feature_cline = 2131165762;

			// aapt resource value: 0x7f070243
			public const int solvarix_feature_csline = 2131165763;

			// aapt resource value: 0x7f070244
			public const int solvarix_feature_curve = 2131165764;

			// aapt resource value: 0x7f070245
			public const int solvarix_feature_ellipse = 2131165765;

			// aapt resource value: 0x7f070246
			public const int solvarix_feature_line = 2131165766;

			// aapt resource value: 0x7f070247
			public const int solvarix_feature_note = 2131165767;

			// aapt resource value: 0x7f070248
			public const int solvarix_feature_photo = 2131165768;

			// aapt resource value: 0x7f070249
			public const int solvarix_feature_point = 2131165769;

			// aapt resource value: 0x7f07024a
			public const int solvarix_feature_rect = 2131165770;

			// aapt resource value: 0x7f07024b
			public const int solvarix_feature_voice = 2131165771;

			// aapt resource value: 0x7f07024c
			public const int solvarix_feature_volume = 2131165772;

			// aapt resource value: 0x7f07024d
			public const int solvarix_measurement_direction = 2131165773;

			// aapt resource value: 0x7f07024e
			public const int status_successful = 2131165774;

			// aapt resource value: 0x7f07024f
			public const int svg_export_rtk_outline = 2131165775;

			// aapt resource value: 0x7f070250
			public const int tab_selector = 2131165776;

			// aapt resource value: 0x7f070251
			public const int tachometerGreen = 2131165777;

			// aapt resource value: 0x7f070252
			public const int tachometerOrange = 2131165778;

			// aapt resource value: 0x7f070253
			public const int tachometerRed = 2131165779;

		}

		public partial class Id {

			// aapt resource value: 0x7f080663
			public const int ABOUT_licensestack = 2131232355;

			// aapt resource value: 0x7f080664
			public const int action_ifeaturepnr = 2131232356;

			// aapt resource value: 0x7f080665
			public const int action_pointcode = 2131232357;

			// aapt resource value: 0x7f080666
			public const int action_pointnumber = 2131232358;

			// aapt resource value: 0x7f080667
			public const int action_text_input = 2131232359;

			// aapt resource value: 0x7f0808c0 (the main menu's inverse result item, ActionBarInverseResult)
			public const int action_inverseresult = 2131232960;

			// aapt resource value: 0x7f080668
			public const int action_text_searchbar_toggle = 2131232360;

			// aapt resource value: 0x7f080669
			public const int AdButton = 2131232361;

			// aapt resource value: 0x7f08066a
			public const int ageTextView = 2131232362;

			public const int AlertTitle = alertTitle;

			// aapt resource value: 0x7f08066b
			public const int allStatusChecksPassed = 2131232363;

			// aapt resource value: 0x7f08066c
			public const int allStatusChecksPassedLayout = 2131232364;

			// aapt resource value: 0x7f08066d
			public const int app_bar = 2131232365;

			// aapt resource value: 0x7f08066e
			public const int ApplyCAT_Code = 2131232366;

			// aapt resource value: 0x7f08066f
			public const int apptitlelabel = 2131232367;

			// aapt resource value: 0x7f080670
			public const int b_applyWMS = 2131232368;

			// aapt resource value: 0x7f080671
			public const int b_CancelSaveWMSLayer = 2131232369;

			// aapt resource value: 0x7f080672
			public const int b_currentZoomLevel = 2131232370;

			// aapt resource value: 0x7f080673
			public const int b_UserWMSLayer = 2131232371;

			// aapt resource value: 0x7f080674
			public const int BackFromSettingsButton = 2131232372;

			// aapt resource value: 0x7f080675
			public const int BackFromSystemFragment = 2131232373;

			// aapt resource value: 0x7f080676
			public const int BackgroundImageView = 2131232374;

			// aapt resource value: 0x7f080677
			public const int btn_cancel = 2131232375;

			// aapt resource value: 0x7f080678
			public const int btn_cancel_os_c = 2131232376;

			// aapt resource value: 0x7f080679
			public const int btn_cancel_oss_dsd = 2131232377;

			// aapt resource value: 0x7f08067a
			public const int btn_cancel_yn = 2131232378;

			// aapt resource value: 0x7f08067b
			public const int btn_CreateJob = 2131232379;

			// aapt resource value: 0x7f08067c
			public const int btn_dontSave_oss_dsd = 2131232380;

			// aapt resource value: 0x7f08067d
			public const int btn_dontSave_yn = 2131232381;

			// The iFeature strip's point-number button and its menu item, read under these names too.
			public const int btn_ifeaturepnr = iFeatButPnr;

			public const int btn_ifeaturepnr_item = action_ifeaturepnr;

			// aapt resource value: 0x7f080680
			public const int btn_neg = 2131232384;

			// aapt resource value: 0x7f080681
			public const int btn_new_oss_dsd = 2131232385;

			// aapt resource value: 0x7f080682
			public const int btn_OK = 2131232386;

			// aapt resource value: 0x7f080683
			public const int btn_ok = 2131232387;

			// aapt resource value: 0x7f080684
			public const int btn_ok_only = 2131232388;

			// aapt resource value: 0x7f080685
			public const int btn_ok_os_c = 2131232389;

			// aapt resource value: 0x7f080686
			public const int btn_ok_oss_dsd = 2131232390;

			// aapt resource value: 0x7f080687
			public const int btn_ok_yn = 2131232391;

			// aapt resource value: 0x7f080688
			public const int btn_pos = 2131232392;

			// aapt resource value: 0x7f080689
			public const int btn_Projection = 2131232393;

			// aapt resource value: 0x7f08068a
			public const int btn_save_os_c = 2131232394;

			// aapt resource value: 0x7f08068b
			public const int btn_save_oss_dsd = 2131232395;

			// aapt resource value: 0x7f08068c
			public const int btn_save_yn = 2131232396;

			// aapt resource value: 0x7f08068d
			public const int btn_site = 2131232397;

			// aapt resource value: 0x7f08068e
			public const int btn_SolvarixPickerChoice0 = 2131232398;

			// aapt resource value: 0x7f08068f
			public const int btn_SolvarixPickerChoice1 = 2131232399;

			// aapt resource value: 0x7f080690
			public const int btn_SolvarixPickerChoice2 = 2131232400;

			// aapt resource value: 0x7f080691
			public const int btn_SolvarixPickerChoice3 = 2131232401;

			// aapt resource value: 0x7f080692
			public const int btn_SolvarixPickerChoice4 = 2131232402;

			// aapt resource value: 0x7f080693
			public const int btn_SolvarixPickerChoice5 = 2131232403;

			// aapt resource value: 0x7f080694
			public const int btn_SolvarixPickerChoice6 = 2131232404;

			// aapt resource value: 0x7f080695
			public const int btn_SolvarixPickerChoice7 = 2131232405;

			// aapt resource value: 0x7f080696
			public const int btn_SolvarixPickerChoice8 = 2131232406;

			// aapt resource value: 0x7f080697
			public const int btnAccState_cancel = 2131232407;

			// aapt resource value: 0x7f080698
			public const int btnAccState_OK = 2131232408;

			// aapt resource value: 0x7f080699
			public const int BtnBack = 2131232409;

			// aapt resource value: 0x7f08069a
			public const int btnCancelLog = 2131232410;

			// aapt resource value: 0x7f08069b
			public const int btnconfigcancelmenue = 2131232411;

			// aapt resource value: 0x7f08069c
			public const int btnconfigeditmenue = 2131232412;

			// aapt resource value: 0x7f08069d
			public const int btnLeft = 2131232413;

			// aapt resource value: 0x7f08069e
			public const int btnRemoveFeatureCode = 2131232414;

			// aapt resource value: 0x7f08069f
			public const int btnRight = 2131232415;

			// aapt resource value: 0x7f0806a0
			public const int btnSelect2DCode = 2131232416;

			// aapt resource value: 0x7f0806a1
			public const int btnSelect3DCode = 2131232417;

			// aapt resource value: 0x7f0806a2
			public const int btnSendLog = 2131232418;

			// aapt resource value: 0x7f0806a3
			public const int button1 = 2131232419;

			// aapt resource value: 0x7f0806a4
			public const int button2 = 2131232420;

			// aapt resource value: 0x7f0806a5
			public const int button3 = 2131232421;

			// aapt resource value: 0x7f0806a6
			public const int button4 = 2131232422;

			// aapt resource value: 0x7f0806a7
			public const int button5 = 2131232423;

			// aapt resource value: 0x7f0806a8
			public const int button6 = 2131232424;

			// aapt resource value: 0x7f0806a9
			public const int button7 = 2131232425;

			// aapt resource value: 0x7f0806aa
			public const int button8 = 2131232426;

			// aapt resource value: 0x7f0806ab
			public const int button9 = 2131232427;

			// aapt resource value: 0x7f0806ac
			public const int Button_Cancel = 2131232428;

			// aapt resource value: 0x7f0806ad
			public const int button_change = 2131232429;

			// aapt resource value: 0x7f0806ae
			public const int button_close_codelist = 2131232430;

			// aapt resource value: 0x7f0806af
			public const int button_gprs_presets = 2131232431;

			// aapt resource value: 0x7f0806b0
			public const int Button_Ok = 2131232432;

			// aapt resource value: 0x7f0806b1
			public const int button_save = 2131232433;

			// aapt resource value: 0x7f0806b2
			public const int button_start_catalyst = 2131232434;

			// aapt resource value: 0x7f0806b3
			public const int buttonAddUserWMS = 2131232435;

			// aapt resource value: 0x7f0806b4
			public const int ButtonCancel = 2131232436;

			// aapt resource value: 0x7f0806b5
			public const int buttoncancel = 2131232437;

			// aapt resource value: 0x7f0806b6
			public const int buttonCancelUserWMS = 2131232438;

			// aapt resource value: 0x7f0806b7
			public const int buttonclear = 2131232439;

			// aapt resource value: 0x7f0806b8
			public const int buttonconform = 2131232440;

			// aapt resource value: 0x7f0806b9
			public const int buttoncontinue = 2131232441;

			// aapt resource value: 0x7f0806ba
			public const int buttondelete = 2131232442;

			// aapt resource value: 0x7f0806bb
			public const int buttondot = 2131232443;

			// aapt resource value: 0x7f0806bc
			public const int buttonEditUserWMS = 2131232444;

			// aapt resource value: 0x7f0806bd
			public const int buttonexport = 2131232445;

			// aapt resource value: 0x7f0806be
			public const int buttonnegative = 2131232446;

			// aapt resource value: 0x7f0806bf
			public const int ButtonOk = 2131232447;

			// aapt resource value: 0x7f0806c0
			public const int buttonok = 2131232448;

			// aapt resource value: 0x7f0806c1
			public const int buttonOkUserWMS = 2131232449;

			// aapt resource value: 0x7f0806c2
			public const int buttonReturnDeleteUserWMS = 2131232450;

			// aapt resource value: 0x7f0806c3
			public const int buttonwhat = 2131232451;

			// aapt resource value: 0x7f0806c4
			public const int buttonx = 2131232452;

			// aapt resource value: 0x7f0806c5
			public const int camera_body = 2131232453;

			// aapt resource value: 0x7f0806c6
			public const int camTargetView = 2131232454;

			// aapt resource value: 0x7f0806c7
			public const int cancelInfoDialog = 2131232455;

			// aapt resource value: 0x7f0806c8
			public const int caption_config_name = 2131232456;

			// aapt resource value: 0x7f0806c9
			public const int caption_ext_format = 2131232457;

			// aapt resource value: 0x7f0806ca
			public const int caption_ext_host = 2131232458;

			// aapt resource value: 0x7f0806cb
			public const int caption_ext_mountpoint = 2131232459;

			// aapt resource value: 0x7f0806cc
			public const int caption_ext_port = 2131232460;

			// aapt resource value: 0x7f0806cd
			public const int caption_ext_stream = 2131232461;

			// aapt resource value: 0x7f0806ce
			public const int caption_external = 2131232462;

			// aapt resource value: 0x7f0806cf
			public const int caption_external_details = 2131232463;

			// aapt resource value: 0x7f0806d0
			public const int caption_ntrip_caster = 2131232464;

			// aapt resource value: 0x7f0806d1
			public const int caption_ntrip_credentials = 2131232465;

			// aapt resource value: 0x7f0806d2
			public const int caption_ntrip_format = 2131232466;

			// aapt resource value: 0x7f0806d3
			public const int caption_ntrip_host = 2131232467;

			// aapt resource value: 0x7f0806d4
			public const int caption_ntrip_mountpoint = 2131232468;

			// aapt resource value: 0x7f0806d5
			public const int caption_ntrip_port = 2131232469;

			// aapt resource value: 0x7f0806d6
			public const int caption_rtk_service = 2131232470;

			// aapt resource value: 0x7f0806d7
			public const int caption_rtx = 2131232471;

			// aapt resource value: 0x7f0806d8
			public const int caption_rtx_key = 2131232472;

			// aapt resource value: 0x7f0806d9
			public const int caption_rtx_status = 2131232473;

			// aapt resource value: 0x7f0806da
			public const int caption_service_select = 2131232474;

			// aapt resource value: 0x7f0806db
			public const int CAT_keyCode = 2131232475;

			// aapt resource value: 0x7f0806dc
			public const int CAT_KeyStatus = 2131232476;

			// aapt resource value: 0x7f0806dd
			public const int cat_ondemand = 2131232477;

			// aapt resource value: 0x7f0806de
			public const int catalystCompatibility = 2131232478;

			// aapt resource value: 0x7f0806df
			public const int catalystLicenseStatus = 2131232479;

			// aapt resource value: 0x7f0806e0
			public const int cb_gnssAutoscroll = 2131232480;

			// aapt resource value: 0x7f0806e1
			public const int cb_rtcm_online = 2131232481;

			// aapt resource value: 0x7f0806e2
			public const int cb_showallcaster = 2131232482;

			// aapt resource value: 0x7f0806e3
			public const int cb_showCommentsInMap = 2131232483;

			// aapt resource value: 0x7f0806e4
			public const int cb_smoothZoom = 2131232484;

			// aapt resource value: 0x7f0806e5
			public const int cb_zoomcontrol = 2131232485;

			// aapt resource value: 0x7f0806e6
			public const int check_iv = 2131232486;

			// aapt resource value: 0x7f0806e7
			public const int checkBoxAllowAutoRotation = 2131232487;

			// aapt resource value: 0x7f0806e8
			public const int checkBoxAllowExitWithoutSave = 2131232488;

			// aapt resource value: 0x7f0806e9
			public const int checkBoxCommonLogging = 2131232489;

			// aapt resource value: 0x7f0806ea
			public const int checkBoxDiagnostics = 2131232490;

			// aapt resource value: 0x7f0806eb
			public const int checkBoxDisableManualMapRotation = 2131232491;

			// aapt resource value: 0x7f0806ec
			public const int checkBoxEnableThumbnails = 2131232492;

			// aapt resource value: 0x7f0806ed
			public const int checkBoxEnableViewGIS = 2131232493;

			// aapt resource value: 0x7f0806ee
			public const int checkBoxGNSSLogging = 2131232494;

			// aapt resource value: 0x7f0806ef
			public const int checkBoxKeepMapStable = 2131232495;

			// aapt resource value: 0x7f0806f0
			public const int checkBoxLaunchpadLogging = 2131232496;

			// aapt resource value: 0x7f0806f1
			public const int checkBoxLicenseTypeCommercial = 2131232497;

			// aapt resource value: 0x7f0806f2
			public const int checkBoxLicenseTypeEnterpriseCloud = 2131232498;

			// aapt resource value: 0x7f0806f3
			public const int checkBoxMapLogging = 2131232499;

			// aapt resource value: 0x7f0806f4
			public const int checkBoxMemoryLogging = 2131232500;

			// aapt resource value: 0x7f0806f5
			public const int checkBoxRTKLogging = 2131232501;

			// aapt resource value: 0x7f0806f6
			public const int checkBoxTSLogging = 2131232502;

			// aapt resource value: 0x7f0806f7
			public const int checkBoxUseAutoScrollThreshold = 2131232503;

			// aapt resource value: 0x7f0806f8
			public const int chk_switchOrg = 2131232504;

			// aapt resource value: 0x7f0806f9
			public const int chkUseTransparent3 = 2131232505;

			// aapt resource value: 0x7f0806fa
			public const int ChoiceButtonLayout = 2131232506;

			// aapt resource value: 0x7f0806fb
			public const int ChoiceDialog_Cancel_Btn = 2131232507;

			// aapt resource value: 0x7f0806fc
			public const int ChoiceDialog_Ok_Btn = 2131232508;

			// aapt resource value: 0x7f0806fd
			public const int choiceMessage = 2131232509;

			// aapt resource value: 0x7f0806fe
			public const int choiceMessageLayout = 2131232510;

			// aapt resource value: 0x7f0806ff
			public const int codeList = 2131232511;

			// aapt resource value: 0x7f080700
			public const int colorPickerTransparentControl = 2131232512;

			// aapt resource value: 0x7f080701
			public const int commonLoggingLine = 2131232513;

			// aapt resource value: 0x7f080702
			public const int CurrentStakeProgress = 2131232514;

			// aapt resource value: 0x7f080703
			public const int data_beidou_available = 2131232515;

			// aapt resource value: 0x7f080704
			public const int data_galileo_available = 2131232516;

			// aapt resource value: 0x7f080705
			public const int data_glonass_available = 2131232517;

			// aapt resource value: 0x7f080706
			public const int data_gps_available = 2131232518;

			// aapt resource value: 0x7f080707
			public const int data_ndicorrections_available = 2131232519;

			// aapt resource value: 0x7f080708
			public const int data_qzss_available = 2131232520;

			// aapt resource value: 0x7f080709
			public const int data_wsm_available = 2131232521;

			// aapt resource value: 0x7f08070a
			public const int DeleteCache = 2131232522;

			// aapt resource value: 0x7f08070b
			public const int DescriptionEditText = 2131232523;

			// aapt resource value: 0x7f08070c
			public const int deviceCompatibility = 2131232524;

			// aapt resource value: 0x7f08070d
			public const int deviceCompatibilityCheckOK = 2131232525;

			// aapt resource value: 0x7f08070e
			public const int deviceSN = 2131232526;

			// aapt resource value: 0x7f08070f
			public const int deviceSNCheckOK = 2131232527;

			// aapt resource value: 0x7f080710
			public const int diagnosticsButtonSystem = 2131232528;

			// aapt resource value: 0x7f080711
			public const int dialogSaveButton = 2131232529;

			// aapt resource value: 0x7f080712
			public const int dlf = 2131232530;

			// aapt resource value: 0x7f080713
			public const int drawerlayout = 2131232531;

			// aapt resource value: 0x7f080714
			public const int EcodeAdd = 2131232532;

			// aapt resource value: 0x7f080715
			public const int edit_ext_host = 2131232533;

			// aapt resource value: 0x7f080716
			public const int edit_ext_port = 2131232534;

			// aapt resource value: 0x7f080717
			public const int editListEscodeDefinitionGroupTextView = 2131232535;

			// aapt resource value: 0x7f080718
			public const int editListEscodeDefinitionNameTextView = 2131232536;

			// aapt resource value: 0x7f080719
			public const int editMeAsButtonImage = 2131232537;

			// aapt resource value: 0x7f08071a
			public const int editShortTextLine_domainIP = 2131232538;

			// aapt resource value: 0x7f08071b
			public const int editTextLoggingEmail = 2131232539;

			// aapt resource value: 0x7f08071c
			public const int editTextSocketAPN = 2131232540;

			// aapt resource value: 0x7f08071d
			public const int editTextSocketPassword = 2131232541;

			// aapt resource value: 0x7f08071e
			public const int editTextSocketPIN = 2131232542;

			// aapt resource value: 0x7f08071f
			public const int editTextSocketUsername = 2131232543;

			// aapt resource value: 0x7f080720
			public const int edtComment = 2131232544;

			// aapt resource value: 0x7f08086e
			public const int eastingTextView = 2131232878;

			// aapt resource value: 0x7f080721
			public const int EisPrompt = 2131232545;

			// aapt resource value: 0x7f080722
			public const int elevationTextView = 2131232546;

			// aapt resource value: 0x7f080723
			public const int entrytext = 2131232547;

			// aapt resource value: 0x7f080724
			public const int error_iv = 2131232548;

			// aapt resource value: 0x7f080725
			public const int ErrorMessageTextView = 2131232549;

			// aapt resource value: 0x7f080726
			public const int escape_connection_error = 2131232550;

			// aapt resource value: 0x7f080727
			public const int escape_loading_bar = 2131232551;

			// aapt resource value: 0x7f080728
			public const int EscodeListview = 2131232552;

			// aapt resource value: 0x7f080729
			public const int ete_entry = 2131232553;

			// aapt resource value: 0x7f08072a
			public const int etInputPointNamePoint = 2131232554;

			// aapt resource value: 0x7f08072b
			public const int fieldForce = 2131232555;

			public const int finishButton = FINISH_BUTTON;

			// aapt resource value: 0x7f08072c
			public const int fragment_dialog_list = 2131232556;

			// aapt resource value: 0x7f08072d
			public const int frm_main_content = 2131232557;

			// aapt resource value: 0x7f08072e
			public const int frm_main_content_side = 2131232558;

			// aapt resource value: 0x7f08072f
			public const int frmPageCrs = 2131232559;

			// aapt resource value: 0x7f080730
			public const int frmPageGpsQuality = 2131232560;

			// aapt resource value: 0x7f080731
			public const int frmPageGpsRx = 2131232561;

			// aapt resource value: 0x7f080732
			public const int frmPageGpsSc = 2131232562;

			// aapt resource value: 0x7f080733
			public const int frmPageNewJob = 2131232563;

			// aapt resource value: 0x7f080734
			public const int General_BTN_ButtonFunctions = 2131232564;

			// aapt resource value: 0x7f080735
			public const int General_BTN_UpdateData = 2131232565;

			// aapt resource value: 0x7f080736
			public const int General_CB_AutoStartWizard = 2131232566;

			// aapt resource value: 0x7f080737
			public const int General_IMV_WhatsNew = 2131232567;

			// aapt resource value: 0x7f080738
			public const int General_SP_Angle_Units = 2131232568;

			// aapt resource value: 0x7f080739
			public const int General_SP_Coordinate_System = 2131232569;

			// aapt resource value: 0x7f08073a
			public const int General_SP_Distance_Units = 2131232570;

			// aapt resource value: 0x7f08073b
			public const int General_SP_Language = 2131232571;

			// aapt resource value: 0x7f08073c
			public const int General_TV_Coordinate_System = 2131232572;

			// aapt resource value: 0x7f08073d
			public const int generic_select_spinner_cancelButton = 2131232573;

			// aapt resource value: 0x7f08073e
			public const int generic_select_spinner_okButton = 2131232574;

			// aapt resource value: 0x7f08073f
			public const int generic_select_spinner_recyclerview = 2131232575;

			// aapt resource value: 0x7f080740
			public const int generic_select_spinner_subTitle = 2131232576;

			// aapt resource value: 0x7f080741
			public const int gnss_Angle_Label = 2131232577;

			// aapt resource value: 0x7f080742
			public const int gnss_ApplyBtn = 2131232578;

			// aapt resource value: 0x7f080743
			public const int gnss_CancelBtn = 2131232579;

			// aapt resource value: 0x7f080744
			public const int gnss_elevamask_edittext = 2131232580;

			// aapt resource value: 0x7f080745
			public const int gnssbase = 2131232581;

			// aapt resource value: 0x7f080746
			public const int gnsscalc_2d_LinearLayout = 2131232582;

			// aapt resource value: 0x7f080747
			public const int gnsscalc_3d_LinearLayout = 2131232583;

			// aapt resource value: 0x7f080748
			public const int gnssFixMode_seekBar1 = 2131232584;

			// aapt resource value: 0x7f080749
			public const int GNSSLine = 2131232585;

			// aapt resource value: 0x7f08074a
			public const int gnssqGradeLabels = 2131232586;

			// aapt resource value: 0x7f08074b
			public const int gnssqSuggestedAmber = 2131232587;

			// aapt resource value: 0x7f08074c
			public const int gnssqSuggestedGreen = 2131232588;

			// aapt resource value: 0x7f08074d
			public const int gnssrms_amberAbs_edittext = 2131232589;

			// aapt resource value: 0x7f08074e
			public const int gnssrms_greenAbs_edittext = 2131232590;

			// aapt resource value: 0x7f08074f
			public const int GnssSettingsList = 2131232591;

			// aapt resource value: 0x7f080750
			public const int goodIconC = 2131232592;

			// aapt resource value: 0x7f080751
			public const int goodIconH = 2131232593;

			// aapt resource value: 0x7f080752
			public const int goodIconV = 2131232594;

			// aapt resource value: 0x7f080753
			public const int GpsConfigTitle_Title = 2131232595;

			// aapt resource value: 0x7f080754
			public const int GPSINT_CommonName = 2131232596;

			// aapt resource value: 0x7f080755
			public const int groupList = 2131232597;

			public const int header_image_view = headerImageView;

			// aapt resource value: 0x7f080756
			public const int helpInfoDialog = 2131232598;

			// aapt resource value: 0x7f080757
			public const int helpRestartConnection = 2131232599;

			// aapt resource value: 0x7f080758
			public const int HorizontalProgressBar = 2131232600;

			// aapt resource value: 0x7f080759
			public const int ibCancel = 2131232601;

			// aapt resource value: 0x7f08075a
			public const int ibCancelTop = 2131232602;

			// aapt resource value: 0x7f08075b
			public const int ibSave = 2131232603;

			// aapt resource value: 0x7f08075c
			public const int imageFeatOkCross = 2131232604;

			// aapt resource value: 0x7f08075d
			public const int imageFeatTrashbin = 2131232605;

			// aapt resource value: 0x7f08075e
			public const int imageIcon = 2131232606;

			// aapt resource value: 0x7f08075f
			public const int imageRedo = 2131232607;

			// aapt resource value: 0x7f080760
			public const int imageSnapmode = 2131232608;

			// aapt resource value: 0x7f080761
			public const int imageSnapTargets = 2131232609;

			// aapt resource value: 0x7f080762
			public const int imageUndo = 2131232610;

			// aapt resource value: 0x7f080763
			public const int imageView_h_ok = 2131232611;

			// aapt resource value: 0x7f080764
			public const int imageView_v_ok = 2131232612;

			// aapt resource value: 0x7f080765
			public const int imgAccState_H = 2131232613;

			// aapt resource value: 0x7f080766
			public const int imgAccState_V = 2131232614;

			// aapt resource value: 0x7f080767
			public const int inverseresult_bearing_row = 2131232615;

			// aapt resource value: 0x7f080768
			public const int ip = 2131232616;

			// aapt resource value: 0x7f080769
			public const int ip_title = 2131232617;

			// aapt resource value: 0x7f08076a
			public const int ivCancel = 2131232618;

			// aapt resource value: 0x7f08076b
			public const int ivSave = 2131232619;

			// aapt resource value: 0x7f08076c
			public const int keepOnDisplay = 2131232620;

			// aapt resource value: 0x7f08076d
			public const int label = 2131232621;

			// aapt resource value: 0x7f08076e
			public const int label_area_height = 2131232622;

			// aapt resource value: 0x7f08076f
			public const int label_azimuth = 2131232623;

			// aapt resource value: 0x7f080770
			public const int label_distance_threshold = 2131232624;

			// aapt resource value: 0x7f080771
			public const int label_important = 2131232625;

			// aapt resource value: 0x7f080772
			public const int label_pointer_camera = 2131232626;

			// aapt resource value: 0x7f080773
			public const int label_pointer_zp = 2131232627;

			// aapt resource value: 0x7f080774
			public const int label_points_detection_settings = 2131232628;

			// aapt resource value: 0x7f080775
			public const int label_qualityhelp = 2131232629;

			// aapt resource value: 0x7f080776
			public const int label_show_pnr = 2131232630;

			// aapt resource value: 0x7f080777
			public const int label_units = 2131232631;

			// aapt resource value: 0x7f080778
			public const int label_vert_units = 2131232632;

			// aapt resource value: 0x7f080779
			public const int label_warning = 2131232633;

			// aapt resource value: 0x7f08077a
			public const int LatitudeTextView = 2131232634;

			// aapt resource value: 0x7f08077b
			public const int launch_help = 2131232635;

			// aapt resource value: 0x7f08077c
			public const int LaunchpadLine = 2131232636;

			// aapt resource value: 0x7f08077d
			public const int lblAccept_State = 2131232637;

			// aapt resource value: 0x7f08077e
			public const int lblListItemFilename = 2131232638;

			// aapt resource value: 0x7f08077f
			public const int licenseanimation = 2131232639;

			// aapt resource value: 0x7f080780
			public const int licenseExpirationCheckOK = 2131232640;

			// aapt resource value: 0x7f080781
			public const int licenseExpirationStatus = 2131232641;

			// aapt resource value: 0x7f080782
			public const int licenseSubscribe = 2131232642;

			// aapt resource value: 0x7f080783
			public const int licensetitlelabel = 2131232643;

			// aapt resource value: 0x7f080784
			public const int LinearLayout_OkCancel = 2131232644;

			// aapt resource value: 0x7f080785
			public const int LinearLayout_OkOnly = 2131232645;

			// aapt resource value: 0x7f080786
			public const int LinearLayout_OkSaveCancel = 2131232646;

			// aapt resource value: 0x7f080787
			public const int LinearLayout_OkSaveNewNoSaveCancel = 2131232647;

			// aapt resource value: 0x7f080788
			public const int LinearLayout_YesNo = 2131232648;

			// aapt resource value: 0x7f080789
			public const int linearLayoutInput = 2131232649;

			// aapt resource value: 0x7f08078a
			public const int linearLayoutLogout = 2131232650;

			// aapt resource value: 0x7f08078b
			public const int linearLayoutPT11 = 2131232651;

			// aapt resource value: 0x7f08078c
			public const int linearLayoutTransparent = 2131232652;

			// aapt resource value: 0x7f08078d
			public const int list = 2131232653;

			// aapt resource value: 0x7f08078e
			public const int List1Std = 2131232654;

			// aapt resource value: 0x7f08078f
			public const int List1Unit = 2131232655;

			// aapt resource value: 0x7f080790
			public const int List1Value = 2131232656;

			// aapt resource value: 0x7f080791
			public const int List2Std = 2131232657;

			// aapt resource value: 0x7f080792
			public const int List2Unit = 2131232658;

			// aapt resource value: 0x7f080793
			public const int List2Value = 2131232659;

			// aapt resource value: 0x7f080794
			public const int List3Std = 2131232660;

			// aapt resource value: 0x7f080795
			public const int List3Unit = 2131232661;

			// aapt resource value: 0x7f080796
			public const int List3Value = 2131232662;

			// aapt resource value: 0x7f080797
			public const int List4Std = 2131232663;

			// aapt resource value: 0x7f080798
			public const int List4Unit = 2131232664;

			// aapt resource value: 0x7f080799
			public const int List4Value = 2131232665;

			// aapt resource value: 0x7f08079a
			public const int List5Std = 2131232666;

			// aapt resource value: 0x7f08079b
			public const int List5Unit = 2131232667;

			// aapt resource value: 0x7f08079c
			public const int List5Value = 2131232668;

			// aapt resource value: 0x7f08079d
			public const int listView1 = 2131232669;

			// aapt resource value: 0x7f08079e
			public const int listView2 = 2131232670;

			// aapt resource value: 0x7f08079f
			public const int llayoutLicenseInfoBody = 2131232671;

			// aapt resource value: 0x7f0807a0
			public const int llayoutLicenseInfoHeader = 2131232672;

			// aapt resource value: 0x7f0807a1
			public const int llayoutSocialMedia = 2131232673;

			// aapt resource value: 0x7f0807a2
			public const int loc_value = 2131232674;

			// aapt resource value: 0x7f0807a3
			public const int loginResult = 2131232675;

			// aapt resource value: 0x7f0807a4
			public const int logoutButton = 2131232676;

			// aapt resource value: 0x7f0807a5
			public const int longitudeTextView = 2131232677;

			// aapt resource value: 0x7f0807a6
			public const int mainlayout = 2131232678;

			public const int map_zoom_minus_button = imageButton_zoom_out;

			public const int map_zoom_plus_button = imageButton_zoom_in;

			public const int map_zoom_position_active_button = imageButton_zoom_position_active;

			public const int map_zoom_position_button = imageButton_zoom_position;

			// aapt resource value: 0x7f0807ab
			public const int MapLine = 2131232683;

			// aapt resource value: 0x7f0807ac
			public const int MemoryLine = 2131232684;

			// aapt resource value: 0x7f0807ad
			public const int menu = 2131232685;

			// aapt resource value: 0x7f0807ae
			public const int menu_pane = 2131232686;

			// aapt resource value: 0x7f0807af
			public const int menupanecontent = 2131232687;

			// aapt resource value: 0x7f0807b0
			public const int message_box_progressbar = 2131232688;

			// aapt resource value: 0x7f0807b1
			public const int message_box_slave_dialog_line1 = 2131232689;

			// aapt resource value: 0x7f0807b2
			public const int message_box_slave_dialog_top = 2131232690;

			// aapt resource value: 0x7f0807b3
			public const int MountpointSpinner = 2131232691;

			// aapt resource value: 0x7f0807b4
			public const int navbar = 2131232692;

			// aapt resource value: 0x7f0807b5
			public const int navHostFragment = 2131232693;

			// aapt resource value: 0x7f0807b6
			public const int navigate_first_measureUnit_information = 2131232694;

			// aapt resource value: 0x7f08086f
			public const int northingTextView = 2131232879;

			// aapt resource value: 0x7f0807b7
			public const int navigate_second_measureUnit_information = 2131232695;

			public const int nextButton = NEXT_BUTTON;

			public const int ntrip_password = ntripPassword;

			// aapt resource value: 0x7f0807b8
			public const int NTRIP_RTK_ExternalRcvr = 2131232696;

			// aapt resource value: 0x7f0807b9
			public const int NTRIP_RTK_InternalRcvr = 2131232697;

			// aapt resource value: 0x7f0807ba
			public const int ntrip_userid = 2131232698;

			// aapt resource value: 0x7f0807bb
			public const int NTRIPcasterFetchSourcetable = 2131232699;

			// aapt resource value: 0x7f0807bc
			public const int overflow_Acc = 2131232700;

			// aapt resource value: 0x7f0807bd
			public const int overflow_Home = 2131232701;

			// aapt resource value: 0x7f0807be
			public const int page_bearer = 2131232702;

			// aapt resource value: 0x7f0807bf
			public const int page_external = 2131232703;

			// aapt resource value: 0x7f0807c0
			public const int page_ntrip = 2131232704;

			// aapt resource value: 0x7f0807c1
			public const int page_rtx = 2131232705;

			// aapt resource value: 0x7f0807c2
			public const int page_setup = 2131232706;

			// aapt resource value: 0x7f0807c3
			public const int pager = 2131232707;

			// aapt resource value: 0x7f0807c4
			public const int passwordText = 2131232708;

			// aapt resource value: 0x7f0807c5
			public const int pnlEdit = 2131232709;

			// aapt resource value: 0x7f0807c6
			public const int pnlEditGpsQuality = 2131232710;

			public const int pnr_textview = iFeatButPnr;

			// aapt resource value: 0x7f0807c8
			public const int pointnumber_edittext = 2131232712;

			// aapt resource value: 0x7f0807c9
			public const int port = 2131232713;

			// aapt resource value: 0x7f0807ca
			public const int port_title = 2131232714;

			// aapt resource value: 0x7f0807cb
			public const int PortNumber = 2131232715;

			// aapt resource value: 0x7f0807cc
			public const int progrssWait = 2131232716;

			// aapt resource value: 0x7f080870
			public const int projectedElevationTextView = 2131232880;

			// aapt resource value: 0x7f0807cd
			public const int project_detail_menu_delete = 2131232717;

			// aapt resource value: 0x7f0807ce
			public const int project_detail_menu_download = 2131232718;

			// aapt resource value: 0x7f0807cf
			public const int project_detail_menu_export = 2131232719;

			// aapt resource value: 0x7f0807d0
			public const int project_detail_menu_save = 2131232720;

			// aapt resource value: 0x7f0807d1
			public const int project_detail_menu_upload = 2131232721;

			// aapt resource value: 0x7f0807d2
			public const int project_list_item_edit_text = 2131232722;

			// aapt resource value: 0x7f0807d3
			public const int project_list_item_image_view = 2131232723;

			// aapt resource value: 0x7f0807d4
			public const int project_list_item_overline = 2131232724;

			// aapt resource value: 0x7f0807d5
			public const int project_list_item_text_view = 2131232725;

			// aapt resource value: 0x7f0807d6
			public const int projectdetail_bottom_sheet = 2131232726;

			// aapt resource value: 0x7f0807d7
			public const int projectdetail_recycler_view = 2131232727;

			// aapt resource value: 0x7f0807d8
			public const int quickDrawLevel = 2131232728;

			// aapt resource value: 0x7f0807d9
			public const int radiogroup_bearer = 2131232729;

			// aapt resource value: 0x7f0807da
			public const int radiogroup_service = 2131232730;

			// aapt resource value: 0x7f0807db
			public const int radiusHorizontalTextView = 2131232731;

			// aapt resource value: 0x7f0807dc
			public const int radiusVerticalTextView = 2131232732;

			// aapt resource value: 0x7f0807dd
			public const int rasterOpacitySeekbar = 2131232733;

			// aapt resource value: 0x7f0807de
			public const int rasterOpacitySeekbarLayout = 2131232734;

			// aapt resource value: 0x7f0807df
			public const int rasterOpacityValue3 = 2131232735;

			// aapt resource value: 0x7f0807e0
			public const int rasterStyle = 2131232736;

			// aapt resource value: 0x7f0807e1
			public const int RB_internalGPRS = 2131232737;

			// aapt resource value: 0x7f0807e2
			public const int RB_internalRTX = 2131232738;

			// aapt resource value: 0x7f0807e3
			public const int RB_rtk_external_nfd = 2131232739;

			// aapt resource value: 0x7f0807e4
			public const int RB_rtx_external = 2131232740;

			// aapt resource value: 0x7f0807e5
			public const int RB_rtx_internal = 2131232741;

			// aapt resource value: 0x7f0807e6
			public const int RB_useinternal = 2131232742;

			// aapt resource value: 0x7f0807e7
			public const int RB_useother = 2131232743;

			// aapt resource value: 0x7f0807e8
			public const int ReadyButtonLeft = 2131232744;

			// aapt resource value: 0x7f0807e9
			public const int ReadyButtonLeft2 = 2131232745;

			// aapt resource value: 0x7f0807ea
			public const int ReadyButtonRight = 2131232746;

			// aapt resource value: 0x7f0807eb
			public const int recyclerview_navigationdrawer = 2131232747;

			// aapt resource value: 0x7f0807ec
			public const int recyclerViewWMSUser = 2131232748;

			// aapt resource value: 0x7f0807ed
			public const int resetCacheLabel = 2131232749;

			// aapt resource value: 0x7f0807ee
			public const int row_param_text = 2131232750;

			// aapt resource value: 0x7f0807ef
			public const int row_param_value = 2131232751;

			// aapt resource value: 0x7f0807f0
			public const int row_spinner_radio_btn = 2131232752;

			// aapt resource value: 0x7f0807f1
			public const int row_spinner_text = 2131232753;

			// aapt resource value: 0x7f0807f2
			public const int RTKLine = 2131232754;

			// aapt resource value: 0x7f0807f3
			public const int SaveSettingsButton = 2131232755;

			// aapt resource value: 0x7f0807f4
			public const int search_cancel = 2131232756;

			// aapt resource value: 0x7f0807f5
			public const int seekBar1 = 2131232757;

			// aapt resource value: 0x7f0807f6
			public const int select_subscription_button = 2131232758;

			public const int skipButton = SKIP_BUTTON;

			// aapt resource value: 0x7f0807f7
			public const int snapMode = 2131232759;

			// aapt resource value: 0x7f0807f8
			public const int socketConnectParameters = 2131232760;

			// aapt resource value: 0x7f0807f9
			public const int solutionTextView = 2131232761;

			// aapt resource value: 0x7f0807fa
			public const int solvarix_close_button = 2131232762;

			// aapt resource value: 0x7f0807fb
			public const int solvarix_password = 2131232763;

			// aapt resource value: 0x7f0807fc
			public const int solvarix_username = 2131232764;

			// aapt resource value: 0x7f0807fd
			public const int SolvarixButton_CancelBtn = 2131232765;

			// aapt resource value: 0x7f0807fe
			public const int SolvarixButton_OKBtn = 2131232766;

			// aapt resource value: 0x7f0807ff
			public const int spAccState_mode = 2131232767;

			// aapt resource value: 0x7f080800
			public const int spinner1 = 2131232768;

			// aapt resource value: 0x7f080801
			public const int spinner_area_height = 2131232769;

			// aapt resource value: 0x7f080802
			public const int spinner_choiceView = 2131232770;

			// aapt resource value: 0x7f080803
			public const int spinner_dim = 2131232771;

			public const int spinner_format = spinnerFormat;

			// aapt resource value: 0x7f080804
			public const int spinner_Template = 2131232772;

			// aapt resource value: 0x7f080805
			public const int spinnerAutoRotateThreshold = 2131232773;

			// aapt resource value: 0x7f080806
			public const int spinnerAutoScrollThreshold = 2131232774;

			// aapt resource value: 0x7f080807
			public const int spinnerBrimetoEnv = 2131232775;

			// aapt resource value: 0x7f080808
			public const int SpinnerChannels = 2131232776;

			// aapt resource value: 0x7f080809
			public const int spinnerDialog_subTitle = 2131232777;

			// aapt resource value: 0x7f08080a
			public const int spinnerEnv = 2131232778;

			// aapt resource value: 0x7f08080b
			public const int spinnerKeepMapStable = 2131232779;

			// aapt resource value: 0x7f08080c
			public const int SpinnerProgressBar = 2131232780;

			// aapt resource value: 0x7f08080d
			public const int SpinnerRadios = 2131232781;

			// aapt resource value: 0x7f08080e
			public const int spinnerRasterLayer = 2131232782;

			// aapt resource value: 0x7f08080f
			public const int SpinnerStreams = 2131232783;

			// aapt resource value: 0x7f080810
			public const int stakeout_bar = 2131232784;

			// aapt resource value: 0x7f080811
			public const int stakeouTimeBar = 2131232785;

			// aapt resource value: 0x7f080812
			public const int StakeoutLeftTextView = 2131232786;

			// aapt resource value: 0x7f080813
			public const int StakeoutModeImage = 2131232787;

			// aapt resource value: 0x7f080814
			public const int StakeoutModeText = 2131232788;

			// aapt resource value: 0x7f080815
			public const int StakeoutRightTextView = 2131232789;

			// aapt resource value: 0x7f080816
			public const int StakeProgress = 2131232790;

			// aapt resource value: 0x7f080817
			public const int status_recycler_view = 2131232791;

			// aapt resource value: 0x7f080818
			public const int statusImage = 2131232792;

			// aapt resource value: 0x7f080819
			public const int tabLayout = 2131232793;

			// aapt resource value: 0x7f08081a
			public const int table_offsetC = 2131232794;

			// aapt resource value: 0x7f08081b
			public const int table_offsetV = 2131232795;

			// aapt resource value: 0x7f08081c
			public const int tableLayoutSettings = 2131232796;

			// aapt resource value: 0x7f08081d
			public const int TableRLayout = 2131232797;

			// aapt resource value: 0x7f08081e
			public const int task_b = 2131232798;

			// aapt resource value: 0x7f08081f
			public const int task_co_delete = 2131232799;

			// aapt resource value: 0x7f080820
			public const int task_co_edit = 2131232800;

			// aapt resource value: 0x7f080821
			public const int task_save = 2131232801;

			// aapt resource value: 0x7f080822
			public const int tc = 2131232802;

			// aapt resource value: 0x7f080823
			public const int text_searchbar = 2131232803;

			// aapt resource value: 0x7f080824
			public const int textClient = 2131232804;

			// aapt resource value: 0x7f080825
			public const int textCopyright = 2131232805;

			// aapt resource value: 0x7f080826
			public const int textExpiration = 2131232806;

			// aapt resource value: 0x7f080827
			public const int textLicense = 2131232807;

			// aapt resource value: 0x7f080828
			public const int textMachineControl = 2131232808;

			// aapt resource value: 0x7f080829
			public const int textOpenSource = 2131232809;

			// aapt resource value: 0x7f08082a
			public const int textTPSDK = 2131232810;

			// aapt resource value: 0x7f08082b
			public const int textView_easting = 2131232811;

			// aapt resource value: 0x7f08082c
			public const int textView_easting3 = 2131232812;

			// aapt resource value: 0x7f08082d
			public const int textView_elevation = 2131232813;

			// aapt resource value: 0x7f08082e
			public const int textView_elevation3 = 2131232814;

			// aapt resource value: 0x7f08082f
			public const int TextView_FilterAll = 2131232815;

			// aapt resource value: 0x7f080830
			public const int TextView_FilterFavorite = 2131232816;

			// aapt resource value: 0x7f080831
			public const int textView_name = 2131232817;

			// aapt resource value: 0x7f080832
			public const int textView_name3 = 2131232818;

			// aapt resource value: 0x7f080833
			public const int textView_northing = 2131232819;

			// aapt resource value: 0x7f080834
			public const int textView_northing3 = 2131232820;

			// aapt resource value: 0x7f080835
			public const int textViewCrs3 = 2131232821;

			// aapt resource value: 0x7f080836
			public const int textViewLicense = 2131232822;

			// aapt resource value: 0x7f080837
			public const int textViewLicenseInfo = 2131232823;

			// aapt resource value: 0x7f080838
			public const int TextViewMessage = 2131232824;

			// aapt resource value: 0x7f080839
			public const int textViewProgress = 2131232825;

			// aapt resource value: 0x7f08083a
			public const int textviewRasterLayer = 2131232826;

			// aapt resource value: 0x7f08083b
			public const int textViewTransparentColor = 2131232827;

			// aapt resource value: 0x7f08083c
			public const int timeSinceLastUpdate = 2131232828;

			// aapt resource value: 0x7f08083d
			public const int titleIMU = 2131232829;

			// aapt resource value: 0x7f08083e
			public const int toast_layout_root = 2131232830;

			// aapt resource value: 0x7f08083f
			public const int ToDoFileNameText = 2131232831;

			// aapt resource value: 0x7f080840
			public const int ToDoGroupNameText = 2131232832;

			// aapt resource value: 0x7f080841
			public const int ToDoImageView = 2131232833;

			// aapt resource value: 0x7f080842
			public const int ToDoOverDueText = 2131232834;

			// aapt resource value: 0x7f080843
			public const int toggle1 = 2131232835;

			// aapt resource value: 0x7f080844
			public const int togglebutton = 2131232836;

			// aapt resource value: 0x7f080845
			public const int TotalStationLine = 2131232837;

			// aapt resource value: 0x7f080846
			public const int tv_h_err = 2131232838;

			// aapt resource value: 0x7f080847
			public const int tv_h_limit = 2131232839;

			// aapt resource value: 0x7f080848
			public const int tv_information = 2131232840;

			// aapt resource value: 0x7f080849
			public const int tv_v_err = 2131232841;

			// aapt resource value: 0x7f08084a
			public const int tv_v_limit = 2131232842;

			// aapt resource value: 0x7f08084b
			public const int txt_Comments = 2131232843;

			// aapt resource value: 0x7f08084c
			public const int txt_Project = 2131232844;

			// aapt resource value: 0x7f08084d
			public const int txt_Tags = 2131232845;

			// aapt resource value: 0x7f08084e
			public const int txtAccState_H = 2131232846;

			// aapt resource value: 0x7f08084f
			public const int txtAccState_H_caption = 2131232847;

			// aapt resource value: 0x7f080850
			public const int txtAccState_Herror_caption = 2131232848;

			// aapt resource value: 0x7f080851
			public const int txtAccState_Hlimit_caption = 2131232849;

			// aapt resource value: 0x7f080852
			public const int txtAccState_O_caption = 2131232850;

			// aapt resource value: 0x7f080853
			public const int txtAccState_Opos_caption = 2131232851;

			// aapt resource value: 0x7f080854
			public const int txtAccState_V = 2131232852;

			// aapt resource value: 0x7f080855
			public const int txtAccState_V_caption = 2131232853;

			// aapt resource value: 0x7f080856
			public const int txtAccState_Verror_caption = 2131232854;

			// aapt resource value: 0x7f080857
			public const int txtAccState_Vlimit_caption = 2131232855;

			// aapt resource value: 0x7f080858
			public const int txtgrpname = 2131232856;

			// aapt resource value: 0x7f080859
			public const int txtTitle = 2131232857;

			// aapt resource value: 0x7f08085a
			public const int userNameSpinner = 2131232858;

			// aapt resource value: 0x7f08085b
			public const int userNameText = 2131232859;

			// aapt resource value: 0x7f08085c
			public const int val_offsetC = 2131232860;

			// aapt resource value: 0x7f08085d
			public const int val_offsetCLimit = 2131232861;

			// aapt resource value: 0x7f08085e
			public const int val_offsetH = 2131232862;

			// aapt resource value: 0x7f08085f
			public const int val_offsetHLimit = 2131232863;

			// aapt resource value: 0x7f080860
			public const int val_offsetV = 2131232864;

			// aapt resource value: 0x7f080861
			public const int val_offsetVLimit = 2131232865;

			// aapt resource value: 0x7f080862
			public const int valueProjection = 2131232866;

			// aapt resource value: 0x7f080863
			public const int valueRasterLayer = 2131232867;

			// aapt resource value: 0x7f080864
			public const int ViewFlipperWizard = 2131232868;

			// aapt resource value: 0x7f080865
			public const int vpBase = 2131232869;

			// aapt resource value: 0x7f080866
			public const int warn_C = 2131232870;

			// aapt resource value: 0x7f080867
			public const int warn_V = 2131232871;

			// aapt resource value: 0x7f080868
			public const int yourMapTypeWillBeText = 2131232872;

			// aapt resource value: 0x7f080869
			public const int youtubeVideoListScreenRefresher = 2131232873;

			// aapt resource value: 0x7f08086a
			public const int youtubeVideoRecyclerLIst = 2131232874;

		}

		public partial class Layout {

			// aapt resource value: 0x7f0b0140
			public const int activity_custom1 = 2131427648;

			// aapt resource value: 0x7f0b0141
			public const int activity_native_navigation_side_code = 2131427649;

			// aapt resource value: 0x7f0b0142
			public const int activity_node_edit = 2131427650;

			// aapt resource value: 0x7f0b0143
			public const int BacksideConfirmDialog = 2131427651;

			// aapt resource value: 0x7f0b0144
			public const int CameraActivity = 2131427652;

			// aapt resource value: 0x7f0b0145
			public const int CatalystInfo_Layout = 2131427653;

			// aapt resource value: 0x7f0b0146
			public const int coordinatesystem_groupsetuprow = 2131427654;

			// aapt resource value: 0x7f0b0147
			public const int dialog_administration = 2131427655;

			// aapt resource value: 0x7f0b0148
			public const int dialog_alert_point_name = 2131427656;

			// aapt resource value: 0x7f0b0149
			public const int dialog_apLicenseInfoWindow = 2131427657;

			// aapt resource value: 0x7f0b014a
			public const int dialog_data_stakeoutline = 2131427658;

			// aapt resource value: 0x7f0b014b
			public const int dialog_gnsscalibrationresult = 2131427659;

			// aapt resource value: 0x7f0b014c
			public const int dialog_sendlog = 2131427660;

			// aapt resource value: 0x7f0b014d
			public const int DialogChoice = 2131427661;

			// aapt resource value: 0x7f0b014e
			public const int DialogChoiceButtonOk = 2131427662;

			// aapt resource value: 0x7f0b014f
			public const int DialogChoiceButtonsOkCancel = 2131427663;

			// aapt resource value: 0x7f0b0150
			public const int DialogChoiceButtonsOkSaveCancel = 2131427664;

			// aapt resource value: 0x7f0b0151
			public const int DialogChoiceButtonsOkSaveNewNotSaveCancel = 2131427665;

			// aapt resource value: 0x7f0b0152
			public const int DialogChoiceYesNo = 2131427666;

			public const int DialogCoordinateSystemTgl = dialog_coordinate_system_tgl;

			// aapt resource value: 0x7f0b0153
			public const int DialogEditProject = 2131427667;

			public const int DialogGNSSQuality = dialog_gnss_quality;

			// aapt resource value: 0x7f0b0154
			public const int DialogGpsCorrectionScheme = 2131427668;

			// aapt resource value: 0x7f0b0155
			public const int DialogGpsQuality = 2131427669;

			// aapt resource value: 0x7f0b0156
			public const int DialogGpsReceiver = 2131427670;

			// aapt resource value: 0x7f0b0157
			public const int DialogWiFiSelect = 2131427671;

			// aapt resource value: 0x7f0b0158
			public const int display_fragment = 2131427672;

			// aapt resource value: 0x7f0b0159
			public const int dlg_stakeout_info = 2131427673;

			// aapt resource value: 0x7f0b015a
			public const int editEscodeDefinitionListItem = 2131427674;

			// aapt resource value: 0x7f0b015b
			public const int element_project_detail_item = 2131427675;

			// aapt resource value: 0x7f0b015c
			public const int EntryScreen = 2131427676;

			// aapt resource value: 0x7f0b015d
			public const int feature_alter_landscape = 2131427677;

			// aapt resource value: 0x7f0b015e
			public const int feature_alter_portrait = 2131427678;

			// aapt resource value: 0x7f0b015f
			public const int fragment_campositionview = 2131427679;

			// aapt resource value: 0x7f0b0160
			public const int FragmentAbout = 2131427680;

			// aapt resource value: 0x7f0b0161
			public const int FragmentLayoutGis = 2131427681;

			// aapt resource value: 0x7f0b0162
			public const int GeneralSettings = 2131427682;

			// aapt resource value: 0x7f0b0163
			public const int generic_spinner_layout = 2131427683;

			// aapt resource value: 0x7f0b0164
			public const int gls_list_row = 2131427684;

			// aapt resource value: 0x7f0b0165
			public const int GnssBaseCorrectionsDialog = 2131427685;

			// aapt resource value: 0x7f0b0166
			public const int GNSSsettingslistitem = 2131427686;

			// aapt resource value: 0x7f0b0167
			public const int iFeatureAddDialog = 2131427687;

			// aapt resource value: 0x7f0b0168
			public const int iFeatureAddDialogPhone = 2131427688;

			// aapt resource value: 0x7f0b0169
			public const int iFeatureEdit = 2131427689;

			// aapt resource value: 0x7f0b016a
			public const int keypad_text = 2131427690;

			// aapt resource value: 0x7f0b016b
			public const int keypadangle = 2131427691;

			// aapt resource value: 0x7f0b016c
			public const int layout_accept_no_tol = 2131427692;

			// aapt resource value: 0x7f0b016d
			public const int list_item_text_view_smaller_text = 2131427693;

			// aapt resource value: 0x7f0b016e
			public const int listitem_download_file = 2131427694;

			// aapt resource value: 0x7f0b016f
			public const int ListItemDevice = 2131427695;

			// aapt resource value: 0x7f0b0170
			public const int lytGNSSCorrectionsDialog = 2131427696;

			// aapt resource value: 0x7f0b0171
			public const int message_box_slave_dialog = 2131427697;

			// aapt resource value: 0x7f0b0172
			public const int myspinneritem = 2131427698;

			// aapt resource value: 0x7f0b0173
			public const int NewJobDialog = 2131427699;

			// aapt resource value: 0x7f0b0174
			public const int nodevalues_display123 = 2131427700;

			// aapt resource value: 0x7f0b0175
			public const int project_cloud_laod_status_list_cell = 2131427701;

			// aapt resource value: 0x7f0b0176
			public const int ProjectSelectionActivity = 2131427702;

			// aapt resource value: 0x7f0b0177
			public const int recyc_group_parent = 2131427703;

			// aapt resource value: 0x7f0b0178
			public const int recyc_item_linlayout = 2131427704;

			// aapt resource value: 0x7f0b0179
			public const int RepairProjectLayout = 2131427705;

			// aapt resource value: 0x7f0b017a
			public const int selection_recycler_cell = 2131427706;

			// aapt resource value: 0x7f0b017b
			public const int settings_system = 2131427707;

			// aapt resource value: 0x7f0b017c
			public const int simple_list_item_1 = 2131427708;

			// aapt resource value: 0x7f0b017d
			public const int skyplot_dialog = 2131427709;

			// aapt resource value: 0x7f0b017e
			public const int SolvarixProjectLayout = 2131427710;

			// aapt resource value: 0x7f0b017f
			public const int SolvarixSpinnerDialog = 2131427711;

			// aapt resource value: 0x7f0b0180
			public const int Spinner = 2131427712;

			// aapt resource value: 0x7f0b0181
			public const int spinner_coordinatesystem_item = 2131427713;

			// aapt resource value: 0x7f0b0182
			public const int spinner_item_layout = 2131427714;

			// aapt resource value: 0x7f0b0183
			public const int spinner_prompt6 = 2131427715;

			// aapt resource value: 0x7f0b0184
			public const int spinner_row = 2131427716;

			// aapt resource value: 0x7f0b0185
			public const int SpinnerLayout = 2131427717;

			// aapt resource value: 0x7f0b0186
			public const int support_simple_spinner_dropdown_item_90deg = 2131427718;

			// aapt resource value: 0x7f0b0187
			public const int TCPInput = 2131427719;

			// aapt resource value: 0x7f0b0188
			public const int toast_info = 2131427720;

			// aapt resource value: 0x7f0b0189
			public const int toast_normal = 2131427721;

			// aapt resource value: 0x7f0b018a
			public const int toast_warning = 2131427722;

			// aapt resource value: 0x7f0b018b
			public const int uilayout_gnsssettingsdialog = 2131427723;

			// aapt resource value: 0x7f0b018c
			public const int uilist_modalitemselection = 2131427724;

			// aapt resource value: 0x7f0b018d
			public const int view_rtk_service = 2131427725;

			// aapt resource value: 0x7f0b018e
			public const int WizardProjectSetup = 2131427726;

			// aapt resource value: 0x7f0b018f
			public const int wms_user_dialog = 2131427727;

			// aapt resource value: 0x7f0b0190
			public const int YoutubeVideoImageLayout = 2131427728;

			// aapt resource value: 0x7f0b0191
			public const int YoutubeVideoListScreen = 2131427729;

		}

		public partial class Menu {

			// aapt resource value: 0x7f0c0003
			public const int projectdetail_menu = 2131492867;

			// aapt resource value: 0x7f0c0004
			public const int solvarix3_main = 2131492868;

		}

		public partial class Mipmap {

			// aapt resource value: 0x7f100000
			public const int cloud_download_black_36 = 2131755008;

			// aapt resource value: 0x7f100001
			public const int file_download_black_36 = 2131755009;

			// aapt resource value: 0x7f100002
			public const int help_icon_36 = 2131755010;

			// aapt resource value: 0x7f100003
			public const int ic_gnss_antenna = 2131755011;

			// aapt resource value: 0x7f100004
			public const int ic_gnss_config = 2131755012;

			// aapt resource value: 0x7f100005
			public const int ic_gnss_disconnect = 2131755013;

			// aapt resource value: 0x7f100006
			public const int ic_gnss_position = 2131755014;

			// aapt resource value: 0x7f100007
			public const int ic_gnss_skyplot = 2131755015;

			// aapt resource value: 0x7f100008
			public const int shop_black_36 = 2131755016;

			// aapt resource value: 0x7f100009
			public const int swap_horiz_black_36 = 2131755017;

			// aapt resource value: 0x7f10000a
			public const int tune_black_36 = 2131755018;

		}

		public partial class String {

			// aapt resource value: 0x7f0e087c
			public const int Action = 2131626108;

			// aapt resource value: 0x7f0e087d
			public const int add = 2131626109;

			// aapt resource value: 0x7f0e087e
			public const int Alert = 2131626110;

			// aapt resource value: 0x7f0e087f
			public const int Angle = 2131626111;

			// aapt resource value: 0x7f0e0880
			public const int AngleRight = 2131626112;

			// aapt resource value: 0x7f0e0881
			public const int Axis = 2131626113;

			// aapt resource value: 0x7f0e0882
			public const int Azimuth_Description = 2131626114;

			public const int Bearing = bearing;

			// aapt resource value: 0x7f0e0883
			public const int Beep = 2131626115;

			// aapt resource value: 0x7f0e0884
			public const int Center = 2131626116;

			// aapt resource value: 0x7f0e0885
			public const int Circle = 2131626117;

			// aapt resource value: 0x7f0e0886
			public const int Confirm = 2131626118;

			// aapt resource value: 0x7f0e0887
			public const int Confirm_delete = 2131626119;

			// aapt resource value: 0x7f0e0888
			public const int dark_background = 2131626120;

			// aapt resource value: 0x7f0e0889
			public const int Depth = 2131626121;

			// aapt resource value: 0x7f0e088a
			public const int Difference = 2131626122;

			// aapt resource value: 0x7f0e088b
			public const int Distance_type = 2131626123;

			// aapt resource value: 0x7f0e088c
			public const int DistanceRight = 2131626124;

			public const int done = Done;

			// aapt resource value: 0x7f0e088d
			public const int East_Distance = 2131626125;

			// aapt resource value: 0x7f0e088e
			public const int Edit = 2131626126;

			// aapt resource value: 0x7f0e088f
			public const int Edit_active_job = 2131626127;

			// aapt resource value: 0x7f0e0890
			public const int Error = 2131626128;

			// aapt resource value: 0x7f0e0891
			public const int Export = 2131626129;

			// aapt resource value: 0x7f0e0892
			public const int Feet = 2131626130;

			// aapt resource value: 0x7f0e0893
			public const int finish = 2131626131;

			// aapt resource value: 0x7f0e0894
			public const int Floor_beam_job = 2131626132;

			// aapt resource value: 0x7f0e0895
			public const int Floor_beam_points = 2131626133;

			// aapt resource value: 0x7f0e0896
			public const int Full_join = 2131626134;

			// aapt resource value: 0x7f0e0897
			public const int geid = 2131626135;

			// aapt resource value: 0x7f0e0898
			public const int Height = 2131626136;

			// aapt resource value: 0x7f0e0899
			public const int Left = 2131626137;

			// aapt resource value: 0x7f0e089a
			public const int Length = 2131626138;

			// aapt resource value: 0x7f0e089b
			public const int light_background = 2131626139;

			// aapt resource value: 0x7f0e089c
			public const int Line = 2131626140;

			// aapt resource value: 0x7f0e089d
			public const int Line_end = 2131626141;

			// aapt resource value: 0x7f0e089e
			public const int Line_start = 2131626142;

			// aapt resource value: 0x7f0e089f
			public const int Measure = 2131626143;

			// aapt resource value: 0x7f0e08a0
			public const int Meter = 2131626144;

			// aapt resource value: 0x7f0e08a1
			public const int Module = 2131626145;

			// aapt resource value: 0x7f0e08a2
			public const int nail = 2131626146;

			// aapt resource value: 0x7f0e08a3
			public const int next = 2131626147;

			// aapt resource value: 0x7f0e08a4
			public const int no_background = 2131626148;

			public const int North = _north;

			// aapt resource value: 0x7f0e08a5
			public const int North_Distance = 2131626149;

			// aapt resource value: 0x7f0e08a6
			public const int Offset = 2131626150;

			// aapt resource value: 0x7f0e08a7
			public const int Opacity_value = 2131626151;

			// aapt resource value: 0x7f0e08a8
			public const int Overhang = 2131626152;

			// aapt resource value: 0x7f0e08a9
			public const int pam_select_target = 2131626153;

			// aapt resource value: 0x7f0e08aa
			public const int pen = 2131626154;

			// aapt resource value: 0x7f0e08ab
			public const int Point = 2131626155;

			public const int previous = Previous;

			// aapt resource value: 0x7f0e08ac
			public const int Radio_choice_title = 2131626156;

			// aapt resource value: 0x7f0e08ad
			public const int Radius = 2131626157;

			// aapt resource value: 0x7f0e08ae
			public const int Right = 2131626158;

			// aapt resource value: 0x7f0e08af
			public const int Road_Fixture = 2131626159;

			// aapt resource value: 0x7f0e08b0
			public const int road_manhole = 2131626160;

			// aapt resource value: 0x7f0e08b1
			public const int satellite = 2131626161;

			// aapt resource value: 0x7f0e08b2
			public const int sea_level = 2131626162;

			// aapt resource value: 0x7f0e08b3
			public const int Settings = 2131626163;

			public const int signin = SignIn;

			public const int signout = SignOut;

			// aapt resource value: 0x7f0e08b4
			public const int Spacing = 2131626164;

			// aapt resource value: 0x7f0e08b5
			public const int Station = 2131626165;

			// aapt resource value: 0x7f0e08b6
			public const int Storage = 2131626166;

			// aapt resource value: 0x7f0e08b7
			public const int Store = 2131626167;

			// aapt resource value: 0x7f0e08b8
			public const int Success = 2131626168;

			// aapt resource value: 0x7f0e08b9
			public const int surge = 2131626169;

			// aapt resource value: 0x7f0e08ba
			public const int swell = 2131626170;

			// aapt resource value: 0x7f0e08bb
			public const int sxa = 2131626171;

			// aapt resource value: 0x7f0e08bc
			public const int Tape_down = 2131626172;

			// aapt resource value: 0x7f0e08bd
			public const int Tape_up = 2131626173;

			// aapt resource value: 0x7f0e08be
			public const int TestUI = 2131626174;

			// aapt resource value: 0x7f0e08bf
			public const int Thickness = 2131626175;

			// aapt resource value: 0x7f0e08c0
			public const int tide = 2131626176;

			// aapt resource value: 0x7f0e08c1
			public const int Tolerances = 2131626177;

			// aapt resource value: 0x7f0e08c2
			public const int traffic = 2131626178;

			// aapt resource value: 0x7f0e08c3
			public const int Vibration = 2131626179;

			// aapt resource value: 0x7f0e08c4
			public const int Width = 2131626180;

			// aapt resource value: 0x7f0e08c5
			public const int Zero = 2131626181;

			// aapt resource value: 0x7f0e0879
			public const int EulaAccept = 2131626105;

			// aapt resource value: 0x7f0e087a
			public const int EulaDecline = 2131626106;

			// aapt resource value: 0x7f0e087b
			public const int EulaText = 2131626107;

			// aapt resource value: 0x7f0e0877
			public const int ProjectSaveFailedMessage = 2131626103;

			// aapt resource value: 0x7f0e0878
			public const int ProjectSaveFailedTitle = 2131626104;

			// aapt resource value: 0x7f0e0868
			public const int BrimetoAuthorityServiceUri = 2131626088;

			// aapt resource value: 0x7f0e0869
			public const int BrimetoConnectClientId = 2131626089;

			// aapt resource value: 0x7f0e086a
			public const int BrimetoConnectClientName = 2131626090;

			// aapt resource value: 0x7f0e086b
			public const int BrimetoConnectClientSecret = 2131626091;

			// aapt resource value: 0x7f0e086c
			public const int BrimetoConnectMapsServiceUri = 2131626092;

			// aapt resource value: 0x7f0e086d
			public const int BrimetoConnectRedirectUri = 2131626093;

			// aapt resource value: 0x7f0e086e
			public const int BrimetoConnectServiceUri = 2131626094;

			// aapt resource value: 0x7f0e086f
			public const int GeoIpSystemServiceUri = 2131626095;

			// aapt resource value: 0x7f0e0870
			public const int MapTileSystemServiceUri = 2131626096;

			// aapt resource value: 0x7f0e0871
			public const int SolvarixProcessorAuthorityUri = 2131626097;

			// aapt resource value: 0x7f0e0872
			public const int SolvarixProcessorClientId = 2131626098;

			// aapt resource value: 0x7f0e0873
			public const int SolvarixProcessorClientName = 2131626099;

			// aapt resource value: 0x7f0e0874
			public const int SolvarixProcessorClientSecret = 2131626100;

			// aapt resource value: 0x7f0e0875
			public const int SolvarixProcessorServiceUri = 2131626101;

			// aapt resource value: 0x7f0e0876
			public const int UserCoordinateSystemServiceUri = 2131626102;

			// aapt resource value: 0x7f0e0669
			public const int _ok = 2131625577;

			// aapt resource value: 0x7f0e066a
			public const int A_name_and_the_domain_name_and_port_must_be_specified = 2131625578;

			// aapt resource value: 0x7f0e066b
			public const int Add_To_Favorite = 2131625579;

			// aapt resource value: 0x7f0e066c
			public const int additionalconfigparam = 2131625580;

			// aapt resource value: 0x7f0e066d
			public const int administrationSection = 2131625581;

			// aapt resource value: 0x7f0e066e
			public const int alert_average_mode_short = 2131625582;

			// aapt resource value: 0x7f0e066f
			public const int alert_cancel = 2131625583;

			// aapt resource value: 0x7f0e0670
			public const int alert_info = 2131625584;

			// aapt resource value: 0x7f0e0671
			public const int alert_new_corrconfig = 2131625585;

			// aapt resource value: 0x7f0e0672
			public const int alert_nocorrections_toremove = 2131625586;

			// aapt resource value: 0x7f0e0673
			public const int alert_region_mode_short = 2131625587;

			// aapt resource value: 0x7f0e0674
			public const int alert_set_mode_short = 2131625588;

			// aapt resource value: 0x7f0e0675
			public const int AmberRMSLabel = 2131625589;

			// aapt resource value: 0x7f0e0676
			public const int An_existing_caster_with_this_settings_is_already_defined = 2131625590;

			// aapt resource value: 0x7f0e0677
			public const int AngleInvalidEntry_Line_2 = 2131625591;

			// aapt resource value: 0x7f0e0678
			public const int AngleInvalidEntryLine_1 = 2131625592;

			// aapt resource value: 0x7f0e0679
			public const int AntennaHeight = 2131625593;

			// aapt resource value: 0x7f0e067a
			public const int AP_Backspace = 2131625594;

			// aapt resource value: 0x7f0e067b
			public const int AP_OK = 2131625595;

			// aapt resource value: 0x7f0e067c
			public const int App_ButtonOk = 2131625596;

			// aapt resource value: 0x7f0e067d
			public const int App_LabelInputIP = 2131625597;

			// aapt resource value: 0x7f0e067e
			public const int App_LabelIP = 2131625598;

			// aapt resource value: 0x7f0e067f
			public const int App_LabelPort = 2131625599;

			// aapt resource value: 0x7f0e0680
			public const int App_LabelScanRtkResult = 2131625600;

			// aapt resource value: 0x7f0e0681
			public const int App_LabelStakeout = 2131625601;

			// aapt resource value: 0x7f0e0682
			public const int application_specific = 2131625602;

			// aapt resource value: 0x7f0e0683
			public const int ApplicationMessage_AreaReductionHeightSettingLabel = 2131625603;

			// aapt resource value: 0x7f0e0684
			public const int ApplicationMessage_showPointNumberRanges = 2131625604;

			// aapt resource value: 0x7f0e0685
			public const int ApplicationMessage_XML_Pointer = 2131625605;

			// aapt resource value: 0x7f0e0686
			public const int ApplicationMessages_AreaReductionHeightSettingPrompt = 2131625606;

			// aapt resource value: 0x7f0e0687
			public const int ApplicationMessages_AzimuthSetting = 2131625607;

			// aapt resource value: 0x7f0e0688
			public const int ApplicationMessages_CalculatedOption = 2131625608;

			// aapt resource value: 0x7f0e0689
			public const int ApplicationMessages_CorrectedOption = 2131625609;

			// aapt resource value: 0x7f0e068a
			public const int ApplicationMessages_DistanceUnitsSetting = 2131625610;

			// aapt resource value: 0x7f0e068b
			public const int ApplicationMessages_HeightUnitsSetting = 2131625611;

			// aapt resource value: 0x7f0e068c
			public const int ApplicationMessages_ImportantWarning = 2131625612;

			// aapt resource value: 0x7f0e068d
			public const int ApplicationMessages_ImportantWarning2 = 2131625613;

			// aapt resource value: 0x7f0e068e
			public const int ApplicationMessages_NormalOption = 2131625614;

			// aapt resource value: 0x7f0e068f
			public const int ApplicationMessages_PointerCamera = 2131625615;

			// aapt resource value: 0x7f0e0690
			public const int ApplicationMessages_QualityHelp = 2131625616;

			// aapt resource value: 0x7f0e0691
			public const int ApplicationMessages_QualityHelpButton = 2131625617;

			// aapt resource value: 0x7f0e0692
			public const int ApplicationMessages_Reset = 2131625618;

			// aapt resource value: 0x7f0e0693
			public const int ApplicationMessages_ResetLabel = 2131625619;

			// aapt resource value: 0x7f0e0694
			public const int attempt = 2131625620;

			// aapt resource value: 0x7f0e0695
			public const int Automatic = 2131625621;

			// aapt resource value: 0x7f0e0696
			public const int BacksightConfirm_Dim_Both = 2131625622;

			// aapt resource value: 0x7f0e0697
			public const int BacksightConfirm_Dim_Horizontal = 2131625623;

			// aapt resource value: 0x7f0e0698
			public const int BacksightConfirm_Dim_Vertical = 2131625624;

			// aapt resource value: 0x7f0e0699
			public const int Basement_BluetoothChoice_Cancel = 2131625625;

			// aapt resource value: 0x7f0e069a
			public const int Basement_BluetoothChoice_Replace = 2131625626;

			// aapt resource value: 0x7f0e069b
			public const int brndAppName = 2131625627;

			// aapt resource value: 0x7f0e069c
			public const int brndLicense = 2131625628;

			// aapt resource value: 0x7f0e069d
			public const int btn_label_connect = 2131625629;

			// aapt resource value: 0x7f0e069e
			public const int btn_switch_off = 2131625630;

			// aapt resource value: 0x7f0e069f
			public const int Button_Cancel = 2131625631;

			// aapt resource value: 0x7f0e06a0
			public const int Button_Delete = 2131625632;

			// aapt resource value: 0x7f0e06a1
			public const int buy_subscription_message = 2131625633;

			// aapt resource value: 0x7f0e06a2
			public const int cam_cali_file_not_exit = 2131625634;

			public const int cancel = _Cancel;

			// aapt resource value: 0x7f0e06a3
			public const int cancel_button = 2131625635;

			// aapt resource value: 0x7f0e06a4
			public const int cat_apply = 2131625636;

			// aapt resource value: 0x7f0e06a5
			public const int cat_messagetitle = 2131625637;

			// aapt resource value: 0x7f0e06a6
			public const int cat_ondemand = 2131625638;

			// aapt resource value: 0x7f0e06a7
			public const int cat_unlock_failed = 2131625639;

			// aapt resource value: 0x7f0e06a8
			public const int catalyst_antenna_not_found = 2131625640;

			// aapt resource value: 0x7f0e06a9
			public const int catalyst_antenna_not_found_next_action = 2131625641;

			// aapt resource value: 0x7f0e06aa
			public const int catalyst_antenna_unknown = 2131625642;

			// aapt resource value: 0x7f0e06ab
			public const int catalyst_device_Incompatible_mb_cores = 2131625643;

			// aapt resource value: 0x7f0e06ac
			public const int catalyst_device_might_support_web = 2131625644;

			// aapt resource value: 0x7f0e06ad
			public const int catalyst_device_supported = 2131625645;

			// aapt resource value: 0x7f0e06ae
			public const int catalyst_host_only = 2131625646;

			// aapt resource value: 0x7f0e06af
			public const int CatalystActive = 2131625647;

			// aapt resource value: 0x7f0e06b0
			public const int CatalystExpiringIn90Days = 2131625648;

			// aapt resource value: 0x7f0e06b1
			public const int CatalystLicenseActiveOn = 2131625649;

			// aapt resource value: 0x7f0e06b2
			public const int CatalystLicenseExpired = 2131625650;

			// aapt resource value: 0x7f0e06b3
			public const int CatalystServicesConnected = 2131625651;

			// aapt resource value: 0x7f0e06b4
			public const int CatalystServicesDisconnected = 2131625652;

			// aapt resource value: 0x7f0e06b5
			public const int CatalystServicesInitError = 2131625653;

			// aapt resource value: 0x7f0e06b6
			public const int CatalystTitleNotAllChecksPassed = 2131625654;

			// aapt resource value: 0x7f0e06b7
			public const int chartreuse_ic_favorite_black_24dp = 2131625655;

			// aapt resource value: 0x7f0e06b8
			public const int cloudSection = 2131625656;

			// aapt resource value: 0x7f0e06b9
			public const int Code = 2131625657;

			// aapt resource value: 0x7f0e06ba
			public const int CODE_TITLE = 2131625658;

			// aapt resource value: 0x7f0e06bb
			public const int Commit = 2131625659;

			// aapt resource value: 0x7f0e06bc
			public const int compass_uncalibrated_message = 2131625660;

			// aapt resource value: 0x7f0e06bd
			public const int compass_uncalibrated_title = 2131625661;

			// aapt resource value: 0x7f0e06be
			public const int config_name = 2131625662;

			// aapt resource value: 0x7f0e06bf
			public const int connect = 2131625663;

			// aapt resource value: 0x7f0e06c0
			public const int connect_title = 2131625664;

			// aapt resource value: 0x7f0e06c1
			public const int connect_wifi_search = 2131625665;

			// aapt resource value: 0x7f0e06c2
			public const int connectsettings = 2131625666;

			// aapt resource value: 0x7f0e06c3
			public const int corrdialogtitle = 2131625667;

			// aapt resource value: 0x7f0e06c4
			public const int corrDisconnect = 2131625668;

			// aapt resource value: 0x7f0e06c5
			public const int correction_services = 2131625669;

			// aapt resource value: 0x7f0e06c6
			public const int createDefaultProjectTitle = 2131625670;

			// aapt resource value: 0x7f0e06c7
			public const int creation_date = 2131625671;

			// aapt resource value: 0x7f0e06c8
			public const int csv = 2131625672;

			// aapt resource value: 0x7f0e06c9
			public const int D0098_Accept_Error = 2131625673;

			// aapt resource value: 0x7f0e06ca
			public const int D0098_Accept_Limit = 2131625674;

			// aapt resource value: 0x7f0e06cb
			public const int D0098_Accept_OLimit = 2131625675;

			// aapt resource value: 0x7f0e06cc
			public const int D0098_Accept_OPosition = 2131625676;

			// aapt resource value: 0x7f0e06cd
			public const int D0098_AcceptState_Caption = 2131625677;

			// aapt resource value: 0x7f0e06ce
			public const int D0098_AddNewPointAtUpPosition = 2131625678;

			// aapt resource value: 0x7f0e06cf
			public const int D0098_BAD = 2131625679;

			// aapt resource value: 0x7f0e06d0
			public const int D0098_ChangeFullPosition = 2131625680;

			// aapt resource value: 0x7f0e06d1
			public const int D0098_ChangeHorizontalOnly = 2131625681;

			// aapt resource value: 0x7f0e06d2
			public const int D0098_GOOD = 2131625682;

			// aapt resource value: 0x7f0e06d3
			public const int dataCollection = 2131625683;

			// aapt resource value: 0x7f0e06d4
			public const int DCoordinateSystem = 2131625684;

			// aapt resource value: 0x7f0e06d5
			public const int DefaultErrorMessage = 2131625685;

			// aapt resource value: 0x7f0e06d6
			public const int delete = 2131625686;

			// aapt resource value: 0x7f0e06d7
			public const int deleted_project = 2131625687;

			// aapt resource value: 0x7f0e06d8
			public const int Description = 2131625688;

			// aapt resource value: 0x7f0e06d9
			public const int dialog_title_shiftnok = 2131625689;

			// aapt resource value: 0x7f0e06da
			public const int dialog_title_shiftok = 2131625690;

			// aapt resource value: 0x7f0e06db
			public const int DialogID = 2131625691;

			// aapt resource value: 0x7f0e06dc
			public const int discard = 2131625692;

			// aapt resource value: 0x7f0e06dd
			public const int Discard_and_close_this_Template = 2131625693;

			public const int disconnect = _disconnect;

			// aapt resource value: 0x7f0e06de
			public const int DistanceThresholdSettingLabel = 2131625694;

			// aapt resource value: 0x7f0e06df
			public const int downloadCRSOnlyOffline = 2131625695;

			// aapt resource value: 0x7f0e06e0
			public const int dwg = 2131625696;

			// aapt resource value: 0x7f0e06e1
			public const int dxf = 2131625697;

			public const int Easting = _Easting;

			public const int easting = _Easting;

			// aapt resource value: 0x7f0e06e2
			public const int edit_changed_save_message = 2131625698;

			// aapt resource value: 0x7f0e06e3
			public const int edit_changed_save_title = 2131625699;

			public const int Elevation = _Elevation;

			// aapt resource value: 0x7f0e06e4
			public const int ElevationMaskRange = 2131625700;

			// aapt resource value: 0x7f0e06e5
			public const int enableEditing = 2131625701;

			// aapt resource value: 0x7f0e06e6
			public const int error_appstart_tmmobile = 2131625702;

			// aapt resource value: 0x7f0e06e7
			public const int error_no_system_settings = 2131625703;

			// aapt resource value: 0x7f0e06e8
			public const int error_notification = 2131625704;

			// aapt resource value: 0x7f0e06e9
			public const int es_PROJECT_ERROR_TITLE = 2131625705;

			// aapt resource value: 0x7f0e06ea
			public const int es_PROJECT_ERRORS_DESCRIPTION = 2131625706;

			// aapt resource value: 0x7f0e06eb
			public const int Escode_Inprogress2_title = 2131625707;

			// aapt resource value: 0x7f0e06ec
			public const int Escode_Inprogress3_title = 2131625708;

			// aapt resource value: 0x7f0e06ed
			public const int Escode_Inprogress4_title = 2131625709;

			// aapt resource value: 0x7f0e06ee
			public const int Escode_Inprogress_Choice_Remove_temp = 2131625710;

			// aapt resource value: 0x7f0e06ef
			public const int Escode_Inprogress_Choice_Save = 2131625711;

			// aapt resource value: 0x7f0e06f0
			public const int Escode_Inprogress_title = 2131625712;

			// aapt resource value: 0x7f0e06f1
			public const int Escode_Name = 2131625713;

			// aapt resource value: 0x7f0e06f2
			public const int evlPrdDaysRmng = 2131625714;

			// aapt resource value: 0x7f0e06f3
			public const int exit = 2131625715;

			// aapt resource value: 0x7f0e06f4
			public const int external_caption = 2131625716;

			// aapt resource value: 0x7f0e06f5
			public const int external_details = 2131625717;

			// aapt resource value: 0x7f0e06f6
			public const int featurelist_title = 2131625718;

			// aapt resource value: 0x7f0e06f7
			public const int field_ALTITUDE = 2131625719;

			// aapt resource value: 0x7f0e06f8
			public const int field_DATE_UPPER_CASE = 2131625720;

			// aapt resource value: 0x7f0e06f9
			public const int field_NORTHING = 2131625721;

			// aapt resource value: 0x7f0e06fa
			public const int field_POINT_NO = 2131625722;

			public const int filesize = FileSize;

			// aapt resource value: 0x7f0e06fb
			public const int Filter_Favorite = 2131625723;

			// aapt resource value: 0x7f0e06fc
			public const int General_add = 2131625724;

			// aapt resource value: 0x7f0e06fd
			public const int General_all = 2131625725;

			// aapt resource value: 0x7f0e06fe
			public const int General_Cancel = 2131625726;

			// aapt resource value: 0x7f0e06ff
			public const int General_close = 2131625727;

			// aapt resource value: 0x7f0e0700
			public const int General_copy = 2131625728;

			// aapt resource value: 0x7f0e0701
			public const int General_edit = 2131625729;

			// aapt resource value: 0x7f0e0702
			public const int general_on = 2131625730;

			// aapt resource value: 0x7f0e0703
			public const int General_Save = 2131625731;

			// aapt resource value: 0x7f0e0704
			public const int generalMenu = 2131625732;

			// aapt resource value: 0x7f0e0705
			public const int GeneralOperationMessageNotInModal = 2131625733;

			// aapt resource value: 0x7f0e0706
			public const int gis_record_fill_required_field = 2131625734;

			// aapt resource value: 0x7f0e0707
			public const int gis_remove_prompt_label = 2131625735;

			// aapt resource value: 0x7f0e0708
			public const int gis_remove_prompt_title = 2131625736;

			// aapt resource value: 0x7f0e0709
			public const int Global_Apply = 2131625737;

			// aapt resource value: 0x7f0e070a
			public const int global_tolerances = 2131625738;

			// aapt resource value: 0x7f0e070b
			public const int gml = 2131625739;

			// aapt resource value: 0x7f0e070c
			public const int GNSS = 2131625740;

			// aapt resource value: 0x7f0e070d
			public const int gnss = 2131625741;

			// aapt resource value: 0x7f0e070e
			public const int gnss_collect = 2131625742;

			// aapt resource value: 0x7f0e070f
			public const int gnss_config = 2131625743;

			// aapt resource value: 0x7f0e0710
			public const int gnss_settings_title = 2131625744;

			// aapt resource value: 0x7f0e0711
			public const int GNSSCalibrationComputedDlg = 2131625745;

			// aapt resource value: 0x7f0e0712
			public const int GNSSCalibrationControlTestDlg = 2131625746;

			// aapt resource value: 0x7f0e0713
			public const int GNSSCalibrationToastCalibrationNameExists = 2131625747;

			// aapt resource value: 0x7f0e0714
			public const int GnssCorrections = 2131625748;

			// aapt resource value: 0x7f0e0715
			public const int GnssMenuAntOffset = 2131625749;

			// aapt resource value: 0x7f0e0716
			public const int GnssMenuDisconnect = 2131625750;

			// aapt resource value: 0x7f0e0717
			public const int GnssMenuPosition = 2131625751;

			// aapt resource value: 0x7f0e0718
			public const int GnssMenuProperties = 2131625752;

			// aapt resource value: 0x7f0e0719
			public const int GnssMenuSkyplot = 2131625753;

			// aapt resource value: 0x7f0e071a
			public const int GnssPanelMenuTitle = 2131625754;

			// aapt resource value: 0x7f0e071b
			public const int GNSSSettingsReceiver = 2131625755;

			// aapt resource value: 0x7f0e071c
			public const int GNSSSettingsRTK = 2131625756;

			// aapt resource value: 0x7f0e071d
			public const int gnsstoast = 2131625757;

			// aapt resource value: 0x7f0e071e
			public const int gpo_ipp_button_cap = 2131625758;

			// aapt resource value: 0x7f0e071f
			public const int gpoinfomessagebearerfailure = 2131625759;

			// aapt resource value: 0x7f0e0720
			public const int gpoinfomessagebearerfailure2 = 2131625760;

			// aapt resource value: 0x7f0e0721
			public const int gpomessageinvaliduserinput = 2131625761;

			// aapt resource value: 0x7f0e0722
			public const int gprs_use_other = 2131625762;

			// aapt resource value: 0x7f0e0723
			public const int gprs_use_phone = 2131625763;

			// aapt resource value: 0x7f0e0724
			public const int GPS_FixType = 2131625764;

			// aapt resource value: 0x7f0e0725
			public const int GPS_Type_BIAS = 2131625765;

			// aapt resource value: 0x7f0e0726
			public const int GPS_Type_DGPS = 2131625766;

			// aapt resource value: 0x7f0e0727
			public const int GPS_Type_GPS = 2131625767;

			// aapt resource value: 0x7f0e0728
			public const int GPS_Type_MANUEL = 2131625768;

			// aapt resource value: 0x7f0e0729
			public const int GPS_Type_RTKFIX = 2131625769;

			// aapt resource value: 0x7f0e072a
			public const int GPS_Type_RTKFLOAT = 2131625770;

			// aapt resource value: 0x7f0e072b
			public const int GPS_Type_SBASSINGLE = 2131625771;

			// aapt resource value: 0x7f0e072c
			public const int GPS_Type_SIMULATION = 2131625772;

			// aapt resource value: 0x7f0e072d
			public const int GPS_Type_UNKNOWN = 2131625773;

			// aapt resource value: 0x7f0e072e
			public const int GpsConfigTitle_Title = 2131625774;

			// aapt resource value: 0x7f0e072f
			public const int gpsportinvalid = 2131625775;

			// aapt resource value: 0x7f0e0730
			public const int gpsreceiver = 2131625776;

			// aapt resource value: 0x7f0e0731
			public const int gpssource = 2131625777;

			// aapt resource value: 0x7f0e0732
			public const int gpx = 2131625778;

			// aapt resource value: 0x7f0e0733
			public const int graphicstoimport = 2131625779;

			// aapt resource value: 0x7f0e0734
			public const int Heading_BacksightStation_Confirm = 2131625780;

			// aapt resource value: 0x7f0e0735
			public const int heading_no_system_settings = 2131625781;

			public const int help = Help;

			// aapt resource value: 0x7f0e0736
			public const int IdentifyPoint_Backsight_Confirm_Menu_Label = 2131625782;

			// aapt resource value: 0x7f0e0737
			public const int IdentifyPoint_East_Heading = 2131625783;

			// aapt resource value: 0x7f0e0738
			public const int IdentifyPoint_East_Heading_US = 2131625784;

			// aapt resource value: 0x7f0e0739
			public const int IdentifyPoint_Elevation_Heading = 2131625785;

			// aapt resource value: 0x7f0e073a
			public const int IdentifyPoint_North_Heading = 2131625786;

			// aapt resource value: 0x7f0e073b
			public const int IdentifyPoint_North_Heading_US = 2131625787;

			// aapt resource value: 0x7f0e073c
			public const int illegal_file_notification = 2131625788;

			// aapt resource value: 0x7f0e073d
			public const int import_project = 2131625789;

			// aapt resource value: 0x7f0e073e
			public const int Inclinometer = 2131625790;

			// aapt resource value: 0x7f0e073f
			public const int Incomplete = 2131625791;

			// aapt resource value: 0x7f0e0740
			public const int introductionH = 2131625792;

			// aapt resource value: 0x7f0e0741
			public const int InUse = 2131625793;

			// aapt resource value: 0x7f0e0742
			public const int invalid_input_caption = 2131625794;

			// aapt resource value: 0x7f0e0743
			public const int Invalid_value = 2131625795;

			// aapt resource value: 0x7f0e0744
			public const int jxl_error = 2131625796;

			// aapt resource value: 0x7f0e0745
			public const int KeypadHeaderSaveCalibration = 2131625797;

			// aapt resource value: 0x7f0e0746
			public const int kml = 2131625798;

			// aapt resource value: 0x7f0e0747
			public const int label_cloud_download = 2131625799;

			// aapt resource value: 0x7f0e0748
			public const int label_cloud_overwrite = 2131625800;

			// aapt resource value: 0x7f0e0749
			public const int label_cloud_snapshot = 2131625801;

			// aapt resource value: 0x7f0e074a
			public const int label_cloud_upload = 2131625802;

			// aapt resource value: 0x7f0e074b
			public const int label_connecting = 2131625803;

			// aapt resource value: 0x7f0e074c
			public const int label_delete_legacy_license = 2131625804;

			// aapt resource value: 0x7f0e074d
			public const int label_DGPS = 2131625805;

			// aapt resource value: 0x7f0e074e
			public const int label_download_project_status = 2131625806;

			// aapt resource value: 0x7f0e074f
			public const int label_export_project_status_generic = 2131625807;

			// aapt resource value: 0x7f0e0750
			public const int label_Gnssreceiver = 2131625808;

			// aapt resource value: 0x7f0e0751
			public const int label_GPS = 2131625809;

			// aapt resource value: 0x7f0e0752
			public const int label_IMU = 2131625810;

			// aapt resource value: 0x7f0e0753
			public const int label_INS = 2131625811;

			// aapt resource value: 0x7f0e0754
			public const int label_move_penannotation = 2131625812;

			// aapt resource value: 0x7f0e0755
			public const int label_OK = 2131625813;

			// aapt resource value: 0x7f0e0756
			public const int label_OpenFileStatus = 2131625814;

			// aapt resource value: 0x7f0e0757
			public const int label_RTKFIXED = 2131625815;

			// aapt resource value: 0x7f0e0758
			public const int label_RTKFLOAT = 2131625816;

			// aapt resource value: 0x7f0e0759
			public const int label_saving_project = 2131625817;

			// aapt resource value: 0x7f0e075a
			public const int label_send_diag_data_title = 2131625818;

			// aapt resource value: 0x7f0e075b
			public const int label_send_diag_logs_title = 2131625819;

			// aapt resource value: 0x7f0e075c
			public const int label_send_diag_title = 2131625820;

			// aapt resource value: 0x7f0e075d
			public const int label_set_gnss_receiver = 2131625821;

			// aapt resource value: 0x7f0e075e
			public const int label_SIM = 2131625822;

			// aapt resource value: 0x7f0e075f
			public const int label_TRACKINGRTKFIXED = 2131625823;

			// aapt resource value: 0x7f0e0760
			public const int label_TRACKINGRTKFLOAT = 2131625824;

			// aapt resource value: 0x7f0e0761
			public const int label_update_save_license = 2131625825;

			// aapt resource value: 0x7f0e0762
			public const int label_updating_projects = 2131625826;

			// aapt resource value: 0x7f0e0763
			public const int landxml = 2131625827;

			// aapt resource value: 0x7f0e0764
			public const int last_modified = 2131625828;

			// aapt resource value: 0x7f0e0765
			public const int lblwms_usermaps = 2131625829;

			// aapt resource value: 0x7f0e0766
			public const int licence_expired = 2131625830;

			// aapt resource value: 0x7f0e0767
			public const int licence_none = 2131625831;

			// aapt resource value: 0x7f0e0768
			public const int licence_valid = 2131625832;

			// aapt resource value: 0x7f0e0769
			public const int LICENSE_COMMON = 2131625833;

			// aapt resource value: 0x7f0e076a
			public const int License_days_left = 2131625834;

			// aapt resource value: 0x7f0e076b
			public const int licenseNotActive = 2131625835;

			// aapt resource value: 0x7f0e076c
			public const int licenseValidUntil = 2131625836;

			// aapt resource value: 0x7f0e076d
			public const int licensing = 2131625837;

			// aapt resource value: 0x7f0e076e
			public const int loading = 2131625838;

			// aapt resource value: 0x7f0e076f
			public const int locationservice_request_gotosettings = 2131625839;

			// aapt resource value: 0x7f0e0770
			public const int locationservice_request_message = 2131625840;

			// aapt resource value: 0x7f0e0771
			public const int login_message_default = 2131625841;

			// aapt resource value: 0x7f0e0772
			public const int login_message_no_license = 2131625842;

			// aapt resource value: 0x7f0e0773
			public const int login_message_no_network = 2131625843;

			// aapt resource value: 0x7f0e0774
			public const int login_message_tdc_not_running = 2131625844;

			// aapt resource value: 0x7f0e0775
			public const int login_message_wrong_action = 2131625845;

			// aapt resource value: 0x7f0e0776
			public const int login_message_wrong_credentials = 2131625846;

			// aapt resource value: 0x7f0e0777
			public const int M_Warning = 2131625847;

			// aapt resource value: 0x7f0e0778
			public const int magneticweb_is_disturbing = 2131625848;

			// aapt resource value: 0x7f0e0779
			public const int Main1257None = 2131625849;

			// aapt resource value: 0x7f0e077a
			public const int Main1259Delvery = 2131625850;

			// aapt resource value: 0x7f0e077b
			public const int Main1273Already = 2131625851;

			// aapt resource value: 0x7f0e077c
			public const int Main1305split = 2131625852;

			// aapt resource value: 0x7f0e077d
			public const int Main1306replacefeat = 2131625853;

			// aapt resource value: 0x7f0e077e
			public const int Main1307no = 2131625854;

			// aapt resource value: 0x7f0e077f
			public const int Main1308cantcode = 2131625855;

			// aapt resource value: 0x7f0e0780
			public const int Main1309TooMany = 2131625856;

			// aapt resource value: 0x7f0e0781
			public const int Main1310splitmessage = 2131625857;

			// aapt resource value: 0x7f0e0782
			public const int Main1311SplitInterruptsh = 2131625858;

			// aapt resource value: 0x7f0e0783
			public const int Main1319shorterrortitle = 2131625859;

			// aapt resource value: 0x7f0e0784
			public const int Main1320StopwayH = 2131625860;

			// aapt resource value: 0x7f0e0785
			public const int Main1321Pending = 2131625861;

			// aapt resource value: 0x7f0e0786
			public const int Manual = 2131625862;

			// aapt resource value: 0x7f0e0787
			public const int MathErrorBody = 2131625863;

			// aapt resource value: 0x7f0e0788
			public const int MathErrorTitle = 2131625864;

			// aapt resource value: 0x7f0e0789
			public const int measure_types = 2131625865;

			// aapt resource value: 0x7f0e078a
			public const int menu_about = 2131625866;

			// aapt resource value: 0x7f0e078b
			public const int menu_add_new = 2131625867;

			// aapt resource value: 0x7f0e078c
			public const int menu_remove = 2131625868;

			// aapt resource value: 0x7f0e078d
			public const int menuCompleteCooordinateSetup = 2131625869;

			// aapt resource value: 0x7f0e078e
			public const int menuDocumentation = 2131625870;

			// aapt resource value: 0x7f0e078f
			public const int menuEntryPage = 2131625871;

			// aapt resource value: 0x7f0e0790
			public const int menuFeatureUpgrade = 2131625872;

			// aapt resource value: 0x7f0e0791
			public const int menuKmlMangement = 2131625873;

			// aapt resource value: 0x7f0e0792
			public const int MenuProjects = 2131625874;

			// aapt resource value: 0x7f0e0793
			public const int MenuProjectsDownloadFailed = 2131625875;

			// aapt resource value: 0x7f0e0794
			public const int menuSettings = 2131625876;

			// aapt resource value: 0x7f0e0795
			public const int MenuTextIFeatureIncompleteQuestion = 2131625877;

			// aapt resource value: 0x7f0e0796
			public const int MenuTextIFeatureIncompleteTitle = 2131625878;

			// aapt resource value: 0x7f0e0797
			public const int message_box_slave_dialog_title = 2131625879;

			// aapt resource value: 0x7f0e0798
			public const int mountpoint = 2131625880;

			// aapt resource value: 0x7f0e0799
			public const int msgdlgWarning_Caption = 2131625881;

			// aapt resource value: 0x7f0e079a
			public const int msgErrorWFS = 2131625882;

			// aapt resource value: 0x7f0e079b
			public const int msgwms_select = 2131625883;

			// aapt resource value: 0x7f0e079c
			public const int must_not_be_empty = 2131625884;

			// aapt resource value: 0x7f0e079d
			public const int MustAcceptPrivacyPolicy = 2131625885;

			// aapt resource value: 0x7f0e079e
			public const int MustAcceptTermsOfUse = 2131625886;

			// aapt resource value: 0x7f0e079f
			public const int NearbyPointsDetectionSettingLabel = 2131625887;

			// aapt resource value: 0x7f0e07a0
			public const int next_button = 2131625888;

			// aapt resource value: 0x7f0e07a1
			public const int no = 2131625889;

			// aapt resource value: 0x7f0e07a2
			public const int no_internet = 2131625890;

			// aapt resource value: 0x7f0e07a3
			public const int no_mosaic_loaded = 2131625891;

			// aapt resource value: 0x7f0e07a4
			public const int NoCoordSystemWarning = 2131625892;

			// aapt resource value: 0x7f0e07a5
			public const int noLicenseForAction = 2131625893;

			public const int Northing = _Northing;

			public const int NOT_IMPLEMENTED = NotImplemented;

			// aapt resource value: 0x7f0e07a6
			public const int NotChanged = 2131625894;

			// aapt resource value: 0x7f0e07a7
			public const int NotConfirmed = 2131625895;

			// aapt resource value: 0x7f0e07a8
			public const int ntrip_caster = 2131625896;

			// aapt resource value: 0x7f0e07a9
			public const int ntrip_credentials = 2131625897;

			// aapt resource value: 0x7f0e07aa
			public const int ntrip_format = 2131625898;

			// aapt resource value: 0x7f0e07ab
			public const int ntrip_host = 2131625899;

			// aapt resource value: 0x7f0e07ac
			public const int ntrip_port = 2131625900;

			// aapt resource value: 0x7f0e07ad
			public const int ntrip_settings = 2131625901;

			// aapt resource value: 0x7f0e07ae
			public const int ntrip_sourcetable_title = 2131625902;

			// aapt resource value: 0x7f0e07af
			public const int ntrip_stream = 2131625903;

			// aapt resource value: 0x7f0e07b0
			public const int ntripcasterdatastreamlist = 2131625904;

			// aapt resource value: 0x7f0e07b1
			public const int ok = 2131625905;

			// aapt resource value: 0x7f0e07b2
			public const int oldSchoolH = 2131625906;

			// aapt resource value: 0x7f0e07b3
			public const int oomMode = 2131625907;

			// aapt resource value: 0x7f0e07b4
			public const int openSoure = 2131625908;

			// aapt resource value: 0x7f0e07b5
			public const int page = 2131625909;

			// aapt resource value: 0x7f0e07b6
			public const int PAPNEWJOBDIALOG_OK_LABEL_TEXT = 2131625910;

			// aapt resource value: 0x7f0e07b7
			public const int PAPNEWJOBDIALOG_TOP_LABEL_TEXT = 2131625911;

			// aapt resource value: 0x7f0e07b8
			public const int PDT_REPAIR_FAILURE = 2131625912;

			// aapt resource value: 0x7f0e07b9
			public const int penmaootherserverinvaid = 2131625913;

			// aapt resource value: 0x7f0e07ba
			public const int PenMsgAlerts_CAPTION_LEAVEAVGWINDOW = 2131625914;

			// aapt resource value: 0x7f0e07bb
			public const int PenMsgAlerts_LEAVEAVGWINDOW_WARNING = 2131625915;

			// aapt resource value: 0x7f0e07bc
			public const int physical_antenna_setup = 2131625916;

			// aapt resource value: 0x7f0e07bd
			public const int picker_title_gnss = 2131625917;

			// aapt resource value: 0x7f0e07be
			public const int picker_title_gnss_disconnect = 2131625918;

			// aapt resource value: 0x7f0e07bf
			public const int picker_title_gnss_position = 2131625919;

			// aapt resource value: 0x7f0e07c0
			public const int picker_title_gnss_reject_point = 2131625920;

			// aapt resource value: 0x7f0e07c1
			public const int picker_title_gnss_single_point = 2131625921;

			// aapt resource value: 0x7f0e07c2
			public const int picker_title_gnss_skyplot = 2131625922;

			// aapt resource value: 0x7f0e07c3
			public const int PM_NO = 2131625923;

			// aapt resource value: 0x7f0e07c4
			public const int PM_PROJECTTITLE_OEM = 2131625924;

			// aapt resource value: 0x7f0e07c5
			public const int PM_SELECT_TEMPLATE = 2131625925;

			// aapt resource value: 0x7f0e07c6
			public const int PM_TEMPLATE_NONE = 2131625926;

			// aapt resource value: 0x7f0e07c7
			public const int PM_YES = 2131625927;

			// aapt resource value: 0x7f0e07c8
			public const int PointCreatedAt = 2131625928;

			// aapt resource value: 0x7f0e07c9
			public const int PointIDKey = 2131625929;

			// aapt resource value: 0x7f0e07ca
			public const int PointNumberAlertBodyAssignAdditionalCodeText = 2131625930;

			// aapt resource value: 0x7f0e07cb
			public const int PointNumberAlertBodyAssignPointNumberText = 2131625931;

			// aapt resource value: 0x7f0e07cc
			public const int PointNumberAlertBodyNumberTooLongText = 2131625932;

			// aapt resource value: 0x7f0e07cd
			public const int PointNumberAlertBodyPointNumberReentryNumberText = 2131625933;

			// aapt resource value: 0x7f0e07ce
			public const int PointNumberAlertTitlePointNumberRequiredText = 2131625934;

			// aapt resource value: 0x7f0e07cf
			public const int preparingToDownload = 2131625935;

			// aapt resource value: 0x7f0e07d0
			public const int preset_button = 2131625936;

			// aapt resource value: 0x7f0e07d1
			public const int problem_with_value = 2131625937;

			// aapt resource value: 0x7f0e07d2
			public const int professionalH = 2131625938;

			// aapt resource value: 0x7f0e07d3
			public const int project_detail_comment = 2131625939;

			// aapt resource value: 0x7f0e07d4
			public const int project_detail_tags = 2131625940;

			// aapt resource value: 0x7f0e07d5
			public const int project_overview_new_project = 2131625941;

			// aapt resource value: 0x7f0e07d6
			public const int project_selection_tglerror_DG0 = 2131625942;

			// aapt resource value: 0x7f0e07d7
			public const int projectManagementSection = 2131625943;

			// aapt resource value: 0x7f0e07d8
			public const int projectOffline = 2131625944;

			// aapt resource value: 0x7f0e07d9
			public const int publicProjectsH = 2131625945;

			// aapt resource value: 0x7f0e07da
			public const int quickdrawvalue = 2131625946;

			// aapt resource value: 0x7f0e07db
			public const int quickdrawvalue_infinity = 2131625947;

			// aapt resource value: 0x7f0e07dc
			public const int quickdrawvalue_none = 2131625948;

			// aapt resource value: 0x7f0e07dd
			public const int radio_settings = 2131625949;

			// aapt resource value: 0x7f0e07de
			public const int readystring = 2131625950;

			// aapt resource value: 0x7f0e07df
			public const int remove_confg = 2131625951;

			// aapt resource value: 0x7f0e07e0
			public const int restart_receiver = 2131625952;

			// aapt resource value: 0x7f0e07e1
			public const int rms2DLabel = 2131625953;

			// aapt resource value: 0x7f0e07e2
			public const int rms3DLabel = 2131625954;

			// aapt resource value: 0x7f0e07e3
			public const int RMS_comparison_error = 2131625955;

			// aapt resource value: 0x7f0e07e4
			public const int rmsAmber3DLabel = 2131625956;

			// aapt resource value: 0x7f0e07e5
			public const int rmsGreen3DLabel = 2131625957;

			// aapt resource value: 0x7f0e07e6
			public const int rmsGreen3DMilLabel = 2131625958;

			// aapt resource value: 0x7f0e07e7
			public const int rmsGreenLabel = 2131625959;

			// aapt resource value: 0x7f0e07e8
			public const int Rover = 2131625960;

			// aapt resource value: 0x7f0e07e9
			public const int rtcm_online = 2131625961;

			// aapt resource value: 0x7f0e07ea
			public const int rtk_external_ntrip = 2131625962;

			// aapt resource value: 0x7f0e07eb
			public const int rtk_external_rtb = 2131625963;

			// aapt resource value: 0x7f0e07ec
			public const int rtk_internal_ntrip = 2131625964;

			// aapt resource value: 0x7f0e07ed
			public const int rtk_internal_rtx = 2131625965;

			// aapt resource value: 0x7f0e07ee
			public const int rtk_radio = 2131625966;

			// aapt resource value: 0x7f0e07ef
			public const int rtk_sbas = 2131625967;

			// aapt resource value: 0x7f0e07f0
			public const int rtk_service_caption = 2131625968;

			// aapt resource value: 0x7f0e07f1
			public const int rtx_caption = 2131625969;

			// aapt resource value: 0x7f0e07f2
			public const int rtx_key_caption = 2131625970;

			// aapt resource value: 0x7f0e07f3
			public const int rtx_status_caption = 2131625971;

			// aapt resource value: 0x7f0e07f4
			public const int rtx_use_external = 2131625972;

			// aapt resource value: 0x7f0e07f5
			public const int rtx_use_internal = 2131625973;

			// aapt resource value: 0x7f0e07f6
			public const int rulesH = 2131625974;

			// aapt resource value: 0x7f0e07f7
			public const int s_btn_Cancel = 2131625975;

			// aapt resource value: 0x7f0e07f8
			public const int s_btn_Repair = 2131625976;

			// aapt resource value: 0x7f0e07f9
			public const int save = 2131625977;

			// aapt resource value: 0x7f0e07fa
			public const int Save_and_create_new_Template = 2131625978;

			// aapt resource value: 0x7f0e07fb
			public const int Save_and_update_this_Template = 2131625979;

			// aapt resource value: 0x7f0e07fc
			public const int save_button = 2131625980;

			// aapt resource value: 0x7f0e07fd
			public const int select_template = 2131625981;

			// aapt resource value: 0x7f0e07fe
			public const int selectACS = 2131625982;

			// aapt resource value: 0x7f0e07ff
			public const int SelectAgain = 2131625983;

			// aapt resource value: 0x7f0e0800
			public const int SelectDrawnArea = 2131625984;

			// aapt resource value: 0x7f0e0801
			public const int SelectDrawnLineOrArc = 2131625985;

			// aapt resource value: 0x7f0e0802
			public const int SelectDrawnNode = 2131625986;

			// aapt resource value: 0x7f0e0803
			public const int service_config_change_failed = 2131625987;

			// aapt resource value: 0x7f0e0804
			public const int service_select_caption = 2131625988;

			// aapt resource value: 0x7f0e0805
			public const int settings = 2131625989;

			// aapt resource value: 0x7f0e0806
			public const int showallcaster = 2131625990;

			// aapt resource value: 0x7f0e0807
			public const int Simple52savetofile = 2131625991;

			// aapt resource value: 0x7f0e0808
			public const int sketch_delete = 2131625992;

			// aapt resource value: 0x7f0e0809
			public const int skyplot_dialog_title = 2131625993;

			// aapt resource value: 0x7f0e080a
			public const int snapH = 2131625994;

			// aapt resource value: 0x7f0e080b
			public const int solvarix_00186_geodetic_params_save_to_crs_failed_toast = 2131625995;

			// aapt resource value: 0x7f0e080c
			public const int solvarix___cannot_find_gkpar = 2131625996;

			// aapt resource value: 0x7f0e080d
			public const int solvarix_account = 2131625997;

			// aapt resource value: 0x7f0e080e
			public const int SOLVARIX_ATTENTION_ERROR = 2131625998;

			// aapt resource value: 0x7f0e080f
			public const int solvarix_cmu_labsession_noFilesFound_message = 2131625999;

			// aapt resource value: 0x7f0e0810
			public const int solvarix_loading_redering_temp_data = 2131626000;

			// aapt resource value: 0x7f0e0811
			public const int solvarix_project_repair_notification = 2131626001;

			// aapt resource value: 0x7f0e0812
			public const int solvarix_SendDiagnosticFile = 2131626002;

			// aapt resource value: 0x7f0e0813
			public const int sortmap = 2131626003;

			// aapt resource value: 0x7f0e0814
			public const int sourcetable_empty = 2131626004;

			// aapt resource value: 0x7f0e0815
			public const int sourcetable_error = 2131626005;

			// aapt resource value: 0x7f0e0816
			public const int sourcetable_nostreams = 2131626006;

			// aapt resource value: 0x7f0e0817
			public const int stakeout = 2131626007;

			// aapt resource value: 0x7f0e0818
			public const int stakeout_stage_title = 2131626008;

			// aapt resource value: 0x7f0e0819
			public const int stakeout_stage_unknown = 2131626009;

			// aapt resource value: 0x7f0e081a
			public const int str_code_bank = 2131626010;

			// aapt resource value: 0x7f0e081b
			public const int str_create = 2131626011;

			// aapt resource value: 0x7f0e081c
			public const int str_favorites = 2131626012;

			// aapt resource value: 0x7f0e081d
			public const int str_gps_corrections = 2131626013;

			// aapt resource value: 0x7f0e081e
			public const int str_gps_receiver = 2131626014;

			// aapt resource value: 0x7f0e081f
			public const int str_gps_solution_quality = 2131626015;

			// aapt resource value: 0x7f0e0820
			public const int str_new_project = 2131626016;

			// aapt resource value: 0x7f0e0821
			public const int str_next = 2131626017;

			// aapt resource value: 0x7f0e0822
			public const int str_ok = 2131626018;

			// aapt resource value: 0x7f0e0823
			public const int str_previous = 2131626019;

			// aapt resource value: 0x7f0e0824
			public const int string_135 = 2131626020;

			// aapt resource value: 0x7f0e0825
			public const int string_alert_no_redo = 2131626021;

			// aapt resource value: 0x7f0e0826
			public const int string_alert_no_undo = 2131626022;

			// aapt resource value: 0x7f0e0827
			public const int string_emtpty_pointnumber = 2131626023;

			// aapt resource value: 0x7f0e0828
			public const int string_general = 2131626024;

			// aapt resource value: 0x7f0e0829
			public const int string_historic_gis = 2131626025;

			// aapt resource value: 0x7f0e082a
			public const int string_MAPEscodeToShort = 2131626026;

			// aapt resource value: 0x7f0e082b
			public const int string_notification = 2131626027;

			// aapt resource value: 0x7f0e082c
			public const int string_notimplmented = 2131626028;

			// aapt resource value: 0x7f0e082d
			public const int string_PNOk = 2131626029;

			// aapt resource value: 0x7f0e082e
			public const int string_PNSelect = 2131626030;

			// aapt resource value: 0x7f0e082f
			public const int string_PointsetInUse = 2131626031;

			// aapt resource value: 0x7f0e0830
			public const int string_PointsetNotInUse = 2131626032;

			// aapt resource value: 0x7f0e0831
			public const int string_too_long_pointnumber = 2131626033;

			// aapt resource value: 0x7f0e0832
			public const int string_types_allowed = 2131626034;

			// aapt resource value: 0x7f0e0833
			public const int string_types_case = 2131626035;

			// aapt resource value: 0x7f0e0834
			public const int string_WorkGFXIncompatibleWithFeature = 2131626036;

			// aapt resource value: 0x7f0e0835
			public const int support = 2131626037;

			// aapt resource value: 0x7f0e0836
			public const int tah = 2131626038;

			// aapt resource value: 0x7f0e0837
			public const int Template_save_notification = 2131626039;

			// aapt resource value: 0x7f0e0838
			public const int Templates_have_changed = 2131626040;

			// aapt resource value: 0x7f0e0839
			public const int Templates_updated = 2131626041;

			// aapt resource value: 0x7f0e083a
			public const int TerraFlex = 2131626042;

			// aapt resource value: 0x7f0e083b
			public const int text_age = 2131626043;

			// aapt resource value: 0x7f0e083c
			public const int text_data = 2131626044;

			// aapt resource value: 0x7f0e083d
			public const int Text_GNSS = 2131626045;

			// aapt resource value: 0x7f0e083e
			public const int text_rtk = 2131626046;

			// aapt resource value: 0x7f0e083f
			public const int TEXT_STAKEOUT_CLOSE_POINT_2 = 2131626047;

			// aapt resource value: 0x7f0e0840
			public const int TEXT_STAKEOUT_CLOSE_POINT_3 = 2131626048;

			// aapt resource value: 0x7f0e0841
			public const int textCopyright = 2131626049;

			// aapt resource value: 0x7f0e0842
			public const int TextNotAvailable = 2131626050;

			// aapt resource value: 0x7f0e0843
			public const int tile_url_format = 2131626051;

			// aapt resource value: 0x7f0e0844
			public const int timebomb_message = 2131626052;

			// aapt resource value: 0x7f0e0845
			public const int timebomb_title = 2131626053;

			// aapt resource value: 0x7f0e0846
			public const int Title_ActivityGeneral = 2131626054;

			// aapt resource value: 0x7f0e0847
			public const int Title_ActivitySystem = 2131626055;

			// aapt resource value: 0x7f0e0848
			public const int Title_NodeEdit = 2131626056;

			public const int TMMnotInstalled = TMMNotInstalled;

			// aapt resource value: 0x7f0e0849
			public const int toggle_button_distance = 2131626057;

			// aapt resource value: 0x7f0e084a
			public const int tolerance = 2131626058;

			// aapt resource value: 0x7f0e084b
			public const int TPSDialog_StandPoint_Menu_Label = 2131626059;

			// aapt resource value: 0x7f0e084c
			public const int tryMchCtlVrsnAct = 2131626060;

			// aapt resource value: 0x7f0e084d
			public const int txt2Calc = 2131626061;

			// aapt resource value: 0x7f0e084e
			public const int TYPE_TITLE = 2131626062;

			// aapt resource value: 0x7f0e084f
			public const int UNIT_CM = 2131626063;

			// aapt resource value: 0x7f0e0850
			public const int UNIT_DD = 2131626064;

			// aapt resource value: 0x7f0e0851
			public const int UNIT_DD_MM = 2131626065;

			// aapt resource value: 0x7f0e0852
			public const int UNIT_DD_MM_SS = 2131626066;

			// aapt resource value: 0x7f0e0853
			public const int unit_feet = 2131626067;

			// aapt resource value: 0x7f0e0854
			public const int UNIT_FF = 2131626068;

			// aapt resource value: 0x7f0e0855
			public const int unit_inches = 2131626069;

			// aapt resource value: 0x7f0e0856
			public const int UNIT_M = 2131626070;

			public const int unit_metres = _unit_metres;

			public const int unit_usfeet = _unit_usfeet;

			// aapt resource value: 0x7f0e0857
			public const int Unplug_and_power_down_GPS2 = 2131626071;

			// aapt resource value: 0x7f0e0858
			public const int usereditdialog_warning = 2131626072;

			// aapt resource value: 0x7f0e0859
			public const int verify_failed_20224 = 2131626073;

			public const int warning = _Warning;

			// aapt resource value: 0x7f0e085a
			public const int wifi_select_select_a_network = 2131626074;

			// aapt resource value: 0x7f0e085b
			public const int wms_capabilities_load_failed = 2131626075;

			// aapt resource value: 0x7f0e085c
			public const int wms_capabilities_load_succeeded = 2131626076;

			// aapt resource value: 0x7f0e085d
			public const int wms_const_no_internet_connection = 2131626077;

			// aapt resource value: 0x7f0e085e
			public const int wms_user_edit_dialog_url_warN_message = 2131626078;

			// aapt resource value: 0x7f0e085f
			public const int wmspensdialog_warning = 2131626079;

			// aapt resource value: 0x7f0e0860
			public const int wmsusereditdialog_title = 2131626080;

			// aapt resource value: 0x7f0e0861
			public const int WrongCredential = 2131626081;

			// aapt resource value: 0x7f0e0862
			public const int wse_providertype_warning = 2131626082;

			// aapt resource value: 0x7f0e0863
			public const int wzd_projection_spheroid = 2131626083;

			// aapt resource value: 0x7f0e0864
			public const int xyz_url_format = 2131626084;

			// aapt resource value: 0x7f0e0865
			public const int yes = 2131626085;

			// aapt resource value: 0x7f0e0866
			public const int yesno_caption = 2131626086;

			// aapt resource value: 0x7f0e0867
			public const int You_must_specify_a_valid_host_name = 2131626087;

		}
	}
}
#pragma warning restore 1591
