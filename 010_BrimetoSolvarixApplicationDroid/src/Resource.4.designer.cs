#pragma warning disable 1591

namespace Brimeto.Solvarix.Application.Droid {
	
	
	/// <summary>
	///  Resource Designer.
	/// </summary>
	public partial class Resource {
		public partial class Id
		{
            static Id()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			public const int abc_config_activityDefaultDur=2131296256;
			public const int abc_config_activityShortDur=2131296257;
			public const int app_bar_elevation_anim_duration=2131296258;
			public const int bottom_sheet_slide_duration=2131296259;
			public const int cancel_button_image_alpha=2131296260;
			public const int config_navAnimTime=2131296261;
			public const int config_tooltipAnimTime=2131296262;
			public const int design_snackbar_text_max_lines=2131296263;
			public const int design_tab_indicator_anim_duration_ms=2131296264;
			public const int google_play_services_version=2131296265;
			public const int hide_password_duration=2131296266;
			public const int m3_btn_anim_delay_ms=2131296267;
			public const int m3_btn_anim_duration_ms=2131296268;
			public const int m3_card_anim_delay_ms=2131296269;
			public const int m3_card_anim_duration_ms=2131296270;
			public const int m3_chip_anim_duration=2131296271;
			public const int m3_sys_motion_duration_100=2131296272;
			public const int m3_sys_motion_duration_1000=2131296273;
			public const int m3_sys_motion_duration_150=2131296274;
			public const int m3_sys_motion_duration_200=2131296275;
			public const int m3_sys_motion_duration_250=2131296276;
			public const int m3_sys_motion_duration_300=2131296277;
			public const int m3_sys_motion_duration_350=2131296278;
			public const int m3_sys_motion_duration_400=2131296279;
			public const int m3_sys_motion_duration_450=2131296280;
			public const int m3_sys_motion_duration_50=2131296281;
			public const int m3_sys_motion_duration_500=2131296282;
			public const int m3_sys_motion_duration_550=2131296283;
			public const int m3_sys_motion_duration_600=2131296284;
			public const int m3_sys_motion_duration_700=2131296285;
			public const int m3_sys_motion_duration_800=2131296286;
			public const int m3_sys_motion_duration_900=2131296287;
			public const int m3_sys_motion_path=2131296288;
			public const int material_motion_duration_long_1=2131296289;
			public const int material_motion_duration_long_2=2131296290;
			public const int material_motion_duration_medium_1=2131296291;
			public const int material_motion_duration_medium_2=2131296292;
			public const int material_motion_duration_short_1=2131296293;
			public const int material_motion_duration_short_2=2131296294;
			public const int material_motion_path=2131296295;
			public const int mtrl_badge_max_character_count=2131296296;
			public const int mtrl_btn_anim_delay_ms=2131296297;
			public const int mtrl_btn_anim_duration_ms=2131296298;
			public const int mtrl_calendar_header_orientation=2131296299;
			public const int mtrl_calendar_selection_text_lines=2131296300;
			public const int mtrl_calendar_year_selector_span=2131296301;
			public const int mtrl_card_anim_delay_ms=2131296302;
			public const int mtrl_card_anim_duration_ms=2131296303;
			public const int mtrl_chip_anim_duration=2131296304;
			public const int mtrl_tab_indicator_anim_duration_ms=2131296305;
			public const int mtrl_view_gone=2131296306;
			public const int mtrl_view_invisible=2131296307;
			public const int mtrl_view_visible=2131296308;
			public const int preferences_detail_pane_weight=2131296309;
			public const int preferences_header_pane_weight=2131296310;
			public const int show_password_duration=2131296311;
			public const int status_bar_notification_info_maxnum=2131296312;
            static Integer()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
			private Integer()
			{
			}
		}
		
		public partial class Interpolator
		{
			public const int btn_checkbox_checked_mtrl_animation_interpolator_0=2131361792;
			public const int btn_checkbox_checked_mtrl_animation_interpolator_1=2131361793;
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_0=2131361794;
			public const int btn_checkbox_unchecked_mtrl_animation_interpolator_1=2131361795;
			public const int btn_radio_to_off_mtrl_animation_interpolator_0=2131361796;
			public const int btn_radio_to_on_mtrl_animation_interpolator_0=2131361797;
			public const int fast_out_slow_in=2131361798;
			public const int mtrl_fast_out_linear_in=2131361799;
			public const int mtrl_fast_out_slow_in=2131361800;
			public const int mtrl_linear=2131361801;
			public const int mtrl_linear_out_slow_in=2131361802;
            
            static Interpolator()
            {
                Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
			private Interpolator()
			{
			}
		}
		
		public partial class Layout
		{
				// aapt resource value: 0x7f0b0000
				public const int abc_action_bar_title_item=2131427328;
				// The Bluetooth device-select dialog.
				public const int BluetoothSelect=2131427730;
				
				// aapt resource value: 0x7f0b0001
				public const int abc_action_bar_up_container=2131427329;
				
				// aapt resource value: 0x7f0b0002
				public const int abc_action_menu_item_layout=2131427330;
				
				// aapt resource value: 0x7f0b0003
				public const int abc_action_menu_layout=2131427331;
				
				// aapt resource value: 0x7f0b0004
				public const int abc_action_mode_bar=2131427332;
				
				// aapt resource value: 0x7f0b0005
				public const int abc_action_mode_close_item_material=2131427333;
				
				// aapt resource value: 0x7f0b0006
				public const int abc_activity_chooser_view=2131427334;
				
				// aapt resource value: 0x7f0b0007
				public const int abc_activity_chooser_view_list_item=2131427335;
				
				// aapt resource value: 0x7f0b0008
				public const int abc_alert_dialog_button_bar_material=2131427336;
				
				// aapt resource value: 0x7f0b0009
				public const int abc_alert_dialog_material=2131427337;
				
				// aapt resource value: 0x7f0b000a
				public const int abc_alert_dialog_title_material=2131427338;
				
				// aapt resource value: 0x7f0b000b
				public const int abc_cascading_menu_item_layout=2131427339;
				
				// aapt resource value: 0x7f0b000c
				public const int abc_dialog_title_material=2131427340;
				
				// aapt resource value: 0x7f0b000d
				public const int abc_expanded_menu_layout=2131427341;
				
				// aapt resource value: 0x7f0b000e
				public const int abc_list_menu_item_checkbox=2131427342;
				
				// aapt resource value: 0x7f0b000f
				public const int abc_list_menu_item_icon=2131427343;
				
				// aapt resource value: 0x7f0b0010
				public const int abc_list_menu_item_layout=2131427344;
				
				// aapt resource value: 0x7f0b0011
				public const int abc_list_menu_item_radio=2131427345;
				
				// aapt resource value: 0x7f0b0012
				public const int abc_popup_menu_header_item_layout=2131427346;
				
				// aapt resource value: 0x7f0b0013
				public const int abc_popup_menu_item_layout=2131427347;
				
				// aapt resource value: 0x7f0b0014
				public const int abc_screen_content_include=2131427348;
				
				// aapt resource value: 0x7f0b0015
				public const int abc_screen_simple=2131427349;
				
				// aapt resource value: 0x7f0b0016
				public const int abc_screen_simple_overlay_action_mode=2131427350;
				
				// aapt resource value: 0x7f0b0017
				public const int abc_screen_toolbar=2131427351;
				
				// aapt resource value: 0x7f0b0018
				public const int abc_search_dropdown_item_icons_2line=2131427352;
				
				// aapt resource value: 0x7f0b0019
				public const int abc_search_view=2131427353;
				
				// aapt resource value: 0x7f0b001a
				public const int abc_select_dialog_material=2131427354;
				
				// aapt resource value: 0x7f0b001b
				public const int abc_tooltip=2131427355;
				
				// aapt resource value: 0x7f0b001c
				public const int AboutFragmentLayout=2131427356;
				
				// aapt resource value: 0x7f0b001d
				public const int ActionBariFeatureCode=2131427357;
				
				// aapt resource value: 0x7f0b001e
				public const int ActionBarInverseResult=2131427358;
				
				// aapt resource value: 0x7f0b001f
				public const int ActionBarPNR=2131427359;
				
				// aapt resource value: 0x7f0b0020
				public const int ActionBarProjectName=2131427360;
				
				// aapt resource value: 0x7f0b0021
				public const int ActionBarRefresh=2131427361;
				
				// aapt resource value: 0x7f0b0022
				public const int activity_camera=2131427362;
				
				// aapt resource value: 0x7f0b0023
				public const int activity_entry_screen=2131427363;
				
				// aapt resource value: 0x7f0b0024
				public const int activity_gis_display=2131427364;
				
				// aapt resource value: 0x7f0b0025
				public const int activity_main=2131427365;
				
				// aapt resource value: 0x7f0b0026
				public const int activity_node_display=2131427366;
				
				// aapt resource value: 0x7f0b0027
				public const int activity_project_detail=2131427367;
				
				// aapt resource value: 0x7f0b0028
				public const int activity_project_export=2131427368;
				
				// aapt resource value: 0x7f0b0029
				public const int activity_project_loading=2131427369;
				
				// aapt resource value: 0x7f0b002a
				public const int activity_project_selection=2131427370;
				
				// aapt resource value: 0x7f0b002b
				public const int activity_splash=2131427371;
				
				// aapt resource value: 0x7f0b002c
				public const int activity_xamarin_forms_container=2131427372;
				
				// aapt resource value: 0x7f0b002d
				public const int AdministrationLayout_Cloud=2131427373;
				
				// aapt resource value: 0x7f0b002e
				public const int ApplicationFragmentLayout=2131427374;
				
				// aapt resource value: 0x7f0b002f
				public const int BottomTabLayout=2131427375;
				
				// aapt resource value: 0x7f0b0030
				public const int browser_actions_context_menu_page=2131427376;
				
				// aapt resource value: 0x7f0b0031
				public const int browser_actions_context_menu_row=2131427377;
				
				// aapt resource value: 0x7f0b0032
				public const int cameraview_gl_view=2131427378;
				
				// aapt resource value: 0x7f0b0033
				public const int cameraview_layout_focus_marker=2131427379;
				
				// aapt resource value: 0x7f0b0034
				public const int cameraview_surface_view=2131427380;
				
				// aapt resource value: 0x7f0b0035
				public const int cameraview_texture_view=2131427381;
				
				// aapt resource value: 0x7f0b0036
				public const int ChoiceDialog=2131427382;
				
				// aapt resource value: 0x7f0b0037
				public const int ChoiceDialog1Button=2131427383;
				
				// aapt resource value: 0x7f0b0038
				public const int ChoiceDialog2Button=2131427384;
				
				// aapt resource value: 0x7f0b0039
				public const int ChoiceDialog3Button=2131427385;
				
				// aapt resource value: 0x7f0b003a
				public const int ChoiceDialog4Button=2131427386;
				
				// aapt resource value: 0x7f0b003b
				public const int ChoiceDialog5Button=2131427387;
				
				// aapt resource value: 0x7f0b003c
				public const int ColorPicker=2131427388;
				
				// aapt resource value: 0x7f0b003d
				public const int custom_dialog=2131427389;
				
				// aapt resource value: 0x7f0b003e
				public const int DecorMain=2131427390;
				
				// aapt resource value: 0x7f0b003f
				public const int DecorProject=2131427391;
				
				// aapt resource value: 0x7f0b0040
				public const int design_bottom_navigation_item=2131427392;
				
				// aapt resource value: 0x7f0b0041
				public const int design_bottom_sheet_dialog=2131427393;
				
				// aapt resource value: 0x7f0b0042
				public const int design_layout_snackbar=2131427394;
				
				// aapt resource value: 0x7f0b0043
				public const int design_layout_snackbar_include=2131427395;
				
				// aapt resource value: 0x7f0b0044
				public const int design_layout_tab_icon=2131427396;
				
				// aapt resource value: 0x7f0b0045
				public const int design_layout_tab_text=2131427397;
				
				// aapt resource value: 0x7f0b0046
				public const int design_menu_item_action_area=2131427398;
				
				// aapt resource value: 0x7f0b0047
				public const int design_navigation_item=2131427399;
				
				// aapt resource value: 0x7f0b0048
				public const int design_navigation_item_header=2131427400;
				
				// aapt resource value: 0x7f0b0049
				public const int design_navigation_item_separator=2131427401;
				
				// aapt resource value: 0x7f0b004a
				public const int design_navigation_item_subheader=2131427402;
				
				// aapt resource value: 0x7f0b004b
				public const int design_navigation_menu=2131427403;
				
				// aapt resource value: 0x7f0b004c
				public const int design_navigation_menu_item=2131427404;
				
				// aapt resource value: 0x7f0b004d
				public const int design_text_input_end_icon=2131427405;
				
				// aapt resource value: 0x7f0b004e
				public const int design_text_input_start_icon=2131427406;
				
				// aapt resource value: 0x7f0b004f
				public const int dialog_backside_confirm=2131427407;
				
				// aapt resource value: 0x7f0b0050
				public const int dialog_barcodefieldbelow=2131427408;
				
				// aapt resource value: 0x7f0b0051
				public const int dialog_boolfieldright=2131427409;
				
				// aapt resource value: 0x7f0b0052
				public const int dialog_button_center=2131427410;
				
				// aapt resource value: 0x7f0b0053
				public const int dialog_button_left=2131427411;
				
				// aapt resource value: 0x7f0b0054
				public const int dialog_button_right=2131427412;
				
				// aapt resource value: 0x7f0b0055
				public const int dialog_catalyst_info=2131427413;
				
				// aapt resource value: 0x7f0b0056
				public const int dialog_choicefieldbelow=2131427414;
				
				// aapt resource value: 0x7f0b0057
				public const int dialog_collection_mode=2131427415;
				
				// aapt resource value: 0x7f0b0058
				public const int dialog_coordinate_system_tgl=2131427416;
				
				// aapt resource value: 0x7f0b0059
				public const int dialog_define_ntrip_caster=2131427417;
				
				// aapt resource value: 0x7f0b005a
				public const int dialog_device_select=2131427418;
				
				// aapt resource value: 0x7f0b005b
				public const int dialog_divider=2131427419;
				
				// aapt resource value: 0x7f0b005c
				public const int dialog_edit_ifeature=2131427420;
				
				// aapt resource value: 0x7f0b005d
				public const int dialog_elementpage=2131427421;
				
				// aapt resource value: 0x7f0b005e
				public const int dialog_fragmentlayout=2131427422;
				
				// aapt resource value: 0x7f0b005f
				public const int dialog_generic_spinner=2131427423;
				
				// aapt resource value: 0x7f0b0060
				public const int dialog_gnss_base_corrections=2131427424;
				
				// aapt resource value: 0x7f0b0061
				public const int dialog_gnss_calbration_results=2131427425;
				
				// aapt resource value: 0x7f0b0062
				public const int dialog_gnss_calbration_settings=2131427426;
				
				// aapt resource value: 0x7f0b0063
				public const int dialog_gnss_corrections=2131427427;
				
				// aapt resource value: 0x7f0b0064
				public const int dialog_gnss_measurementMode=2131427428;
				
				// aapt resource value: 0x7f0b0065
				public const int dialog_gnss_observation=2131427429;
				
				// aapt resource value: 0x7f0b0066
				public const int dialog_gnss_position=2131427430;
				
				// aapt resource value: 0x7f0b0067
				public const int dialog_gnss_quality=2131427431;
				
				// aapt resource value: 0x7f0b0068
				public const int dialog_gnss_receiver=2131427432;
				
				// aapt resource value: 0x7f0b0069
				public const int dialog_gnss_receiver_info=2131427433;
				
				// aapt resource value: 0x7f0b006a
				public const int dialog_groupheader=2131427434;
				
				// aapt resource value: 0x7f0b006b
				public const int dialog_imagefieldbelow=2131427435;
				
				// aapt resource value: 0x7f0b006c
				public const int dialog_info_stakeout=2131427436;
				
				// aapt resource value: 0x7f0b006d
				public const int dialog_info_stakeout_line=2131427437;
				
				// aapt resource value: 0x7f0b006e
				public const int dialog_info_verify=2131427438;
				
				// aapt resource value: 0x7f0b006f
				public const int dialog_keypad_angle=2131427439;
				
				// aapt resource value: 0x7f0b0070
				public const int dialog_keypad_distance=2131427440;
				
				// aapt resource value: 0x7f0b0071
				public const int dialog_keypad_latlon=2131427441;
				
				// aapt resource value: 0x7f0b0072
				public const int dialog_keypad_text=2131427442;
				
				// aapt resource value: 0x7f0b0073
				public const int dialog_labelfieldbelow=2131427443;
				
				// aapt resource value: 0x7f0b0074
				public const int dialog_labelfieldright=2131427444;
				
				// aapt resource value: 0x7f0b0075
				public const int dialog_labelonly=2131427445;
				
				// aapt resource value: 0x7f0b0076
				public const int dialog_lefthighlight=2131427446;
				
				// aapt resource value: 0x7f0b0077
				public const int dialog_message_box_slave=2131427447;
				
				// aapt resource value: 0x7f0b0078
				public const int dialog_new_job=2131427448;
				
				// aapt resource value: 0x7f0b0079
				public const int dialog_pagetabitem=2131427449;
				
				// aapt resource value: 0x7f0b007a
				public const int dialog_solvarix_picker=2131427450;
				
				// aapt resource value: 0x7f0b007b
				public const int dialog_position=2131427451;
				
				// aapt resource value: 0x7f0b007c
				public const int dialog_relationshipfieldbelow=2131427452;
				
				// aapt resource value: 0x7f0b007d
				public const int dialog_righthighlight=2131427453;
				
				// aapt resource value: 0x7f0b007e
				public const int dialog_root_storage_warning=2131427454;
				
				// aapt resource value: 0x7f0b007f
				public const int dialog_rtk_service=2131427455;
				
				// aapt resource value: 0x7f0b0080
				public const int dialog_send_diagnostics=2131427456;
				
				// aapt resource value: 0x7f0b0081
				public const int dialog_signaturebelow=2131427457;
				
				// aapt resource value: 0x7f0b0082
				public const int dialog_sketchbelow=2131427458;
				
				// aapt resource value: 0x7f0b0083
				public const int dialog_skyplot=2131427459;
				
				// aapt resource value: 0x7f0b0084
				public const int dialog_tcp_input=2131427460;
				
				// aapt resource value: 0x7f0b0085
				public const int dialog_textfieldbelow=2131427461;
				
				// aapt resource value: 0x7f0b0086
				public const int dialog_textfieldbelowellipsis=2131427462;
				
				// aapt resource value: 0x7f0b0087
				public const int dialog_textfieldnolabel=2131427463;
				
				// aapt resource value: 0x7f0b0088
				public const int dialog_textviewlabelabove=2131427464;
				
				// aapt resource value: 0x7f0b0089
				public const int dialog_user_administration=2131427465;
				
				// aapt resource value: 0x7f0b008a
				public const int dialog_wizard_project_setup=2131427466;
				
				// aapt resource value: 0x7f0b008b
				public const int dialog_wms_user=2131427467;
				
				// aapt resource value: 0x7f0b008c
				public const int dialog_wms_user_edit=2131427468;
				
				// aapt resource value: 0x7f0b008d
				public const int dialog_yesno=2131427469;
				
				// aapt resource value: 0x7f0b008e
				public const int draw_fragment=2131427470;
				
				// aapt resource value: 0x7f0b008f
				public const int drawsk_fragment=2131427471;
				
				// aapt resource value: 0x7f0b0090
				public const int EditiFeatureFragment=2131427472;
				
				// aapt resource value: 0x7f0b0091
				public const int EditiFeatureItem=2131427473;
				
				// aapt resource value: 0x7f0b0092
				public const int expand_button=2131427474;
				
				// aapt resource value: 0x7f0b0093
				public const int FallbackTabbarDoNotUse=2131427475;
				
				// aapt resource value: 0x7f0b0094
				public const int FallbackToolbarDoNotUse=2131427476;
				
				// aapt resource value: 0x7f0b0095
				public const int FlyoutContent=2131427477;
				
				// aapt resource value: 0x7f0b0096
				public const int fragment_camera=2131427478;
				
				// aapt resource value: 0x7f0b0097
				public const int fragment_display=2131427479;
				
				// aapt resource value: 0x7f0b0098
				public const int fragment_entry_screen=2131427480;
				
				// aapt resource value: 0x7f0b0099
				public const int fragment_general=2131427481;
				
				// aapt resource value: 0x7f0b009a
				public const int fragment_gis_display=2131427482;
				
				// aapt resource value: 0x7f0b009b
				public const int fragment_node_display=2131427483;
				
				// aapt resource value: 0x7f0b009c
				public const int fragment_solvarix_project_selection=2131427484;
				
				// aapt resource value: 0x7f0b009d
				public const int fragment_youtube_video_entry_screen=2131427485;
				
				// aapt resource value: 0x7f0b009e
				public const int GISdisplayDialog=2131427486;
				
				// aapt resource value: 0x7f0b009f
				public const int GNSSFragment=2131427487;
				
				// aapt resource value: 0x7f0b00a0
				public const int iFeattextonly=2131427488;
				
				// aapt resource value: 0x7f0b00a1
				public const int iFeattextplusicon=2131427489;
				
				// aapt resource value: 0x7f0b00a2
				public const int iFeatureAddDialogL=2131427490;
				
				// aapt resource value: 0x7f0b00a3
				public const int iFeatureAddDialogP=2131427491;
				
				// aapt resource value: 0x7f0b00a4
				public const int iFeatureAlterDialogL=2131427492;
				
				// aapt resource value: 0x7f0b00a5
				public const int iFeatureAlterDialogP=2131427493;
				
				// aapt resource value: 0x7f0b00a6
				public const int image_frame=2131427494;
				
				// aapt resource value: 0x7f0b00a7
				public const int image_review_fragment=2131427495;
				
				// aapt resource value: 0x7f0b00a8
				public const int InclinoMeterFragment=2131427496;
				
				// aapt resource value: 0x7f0b00a9
				public const int list_checkedtextcheckbox=2131427497;
				
				// aapt resource value: 0x7f0b00aa
				public const int list_checkedtextradio=2131427498;
				
				// aapt resource value: 0x7f0b00ab
				public const int list_dialoglayout=2131427499;
				
				// aapt resource value: 0x7f0b00ac
				public const int list_item_gis_relation=2131427500;
				
				// aapt resource value: 0x7f0b00ad
				public const int list_item_solvarix_project_selection=2131427501;
				
				// aapt resource value: 0x7f0b00ae
				public const int list_item_project_details=2131427502;
				
				// aapt resource value: 0x7f0b00af
				public const int list_item_project_loading_step=2131427503;
				
				// aapt resource value: 0x7f0b00b0
				public const int list_item_text_prediction=2131427504;
				
				// aapt resource value: 0x7f0b00b1
				public const int list_item_youtube_video_entry_screen=2131427505;
				
				// aapt resource value: 0x7f0b00b2
				public const int ListGroup=2131427506;
				
				// aapt resource value: 0x7f0b00b3
				public const int ListItemNextCard=2131427507;
				
				// aapt resource value: 0x7f0b00b4
				public const int ListItemTwoColumnsCentered=2131427508;
				
				// aapt resource value: 0x7f0b00b5
				public const int ListViewLayout=2131427509;
				
				// aapt resource value: 0x7f0b00b6
				public const int m3_alert_dialog=2131427510;
				
				// aapt resource value: 0x7f0b00b7
				public const int m3_alert_dialog_actions=2131427511;
				
				// aapt resource value: 0x7f0b00b8
				public const int m3_alert_dialog_title=2131427512;
				
				// aapt resource value: 0x7f0b00b9
				public const int m3_auto_complete_simple_item=2131427513;
				
				// aapt resource value: 0x7f0b00ba
				public const int MainNavDrawerDivider=2131427514;
				
				// aapt resource value: 0x7f0b00bb
				public const int MainNavDrawerItem=2131427515;
				
				// aapt resource value: 0x7f0b00bc
				public const int MainNavDrawerProjectName=2131427516;
				
				// aapt resource value: 0x7f0b00bd
				public const int MainNavDrawerSection=2131427517;
				
				// aapt resource value: 0x7f0b00be
				public const int MapPublisherDialog=2131427518;
				
				// aapt resource value: 0x7f0b00bf
				public const int MapPublisherLoginPage=2131427519;
				
				// aapt resource value: 0x7f0b00c0
				public const int MapPublisherParameterPage=2131427520;
				
				// aapt resource value: 0x7f0b00c1
				public const int MapPublisherProcessingPage=2131427521;
				
				// aapt resource value: 0x7f0b00c2
				public const int MapPublisherResultPage=2131427522;
				
				// aapt resource value: 0x7f0b00c3
				public const int MapPublisherSigningInPage=2131427523;
				
				// aapt resource value: 0x7f0b00c4
				public const int material_chip_input_combo=2131427524;
				
				// aapt resource value: 0x7f0b00c5
				public const int material_clock_display=2131427525;
				
				// aapt resource value: 0x7f0b00c6
				public const int material_clock_display_divider=2131427526;
				
				// aapt resource value: 0x7f0b00c7
				public const int material_clock_period_toggle=2131427527;
				
				// aapt resource value: 0x7f0b00c8
				public const int material_clock_period_toggle_land=2131427528;
				
				// aapt resource value: 0x7f0b00c9
				public const int material_clockface_textview=2131427529;
				
				// aapt resource value: 0x7f0b00ca
				public const int material_clockface_view=2131427530;
				
				// aapt resource value: 0x7f0b00cb
				public const int material_radial_view_group=2131427531;
				
				// aapt resource value: 0x7f0b00cc
				public const int material_textinput_timepicker=2131427532;
				
				// aapt resource value: 0x7f0b00cd
				public const int material_time_chip=2131427533;
				
				// aapt resource value: 0x7f0b00ce
				public const int material_time_input=2131427534;
				
				// aapt resource value: 0x7f0b00cf
				public const int material_timepicker=2131427535;
				
				// aapt resource value: 0x7f0b00d0
				public const int material_timepicker_dialog=2131427536;
				
				// aapt resource value: 0x7f0b00d1
				public const int material_timepicker_textinput_display=2131427537;
				
				// aapt resource value: 0x7f0b00d2
				public const int mtrl_alert_dialog=2131427538;
				
				// aapt resource value: 0x7f0b00d3
				public const int mtrl_alert_dialog_actions=2131427539;
				
				// aapt resource value: 0x7f0b00d4
				public const int mtrl_alert_dialog_title=2131427540;
				
				// aapt resource value: 0x7f0b00d5
				public const int mtrl_alert_select_dialog_item=2131427541;
				
				// aapt resource value: 0x7f0b00d6
				public const int mtrl_alert_select_dialog_multichoice=2131427542;
				
				// aapt resource value: 0x7f0b00d7
				public const int mtrl_alert_select_dialog_singlechoice=2131427543;
				
				// aapt resource value: 0x7f0b00d8
				public const int mtrl_auto_complete_simple_item=2131427544;
				
				// aapt resource value: 0x7f0b00d9
				public const int mtrl_calendar_day=2131427545;
				
				// aapt resource value: 0x7f0b00da
				public const int mtrl_calendar_day_of_week=2131427546;
				
				// aapt resource value: 0x7f0b00db
				public const int mtrl_calendar_days_of_week=2131427547;
				
				// aapt resource value: 0x7f0b00dc
				public const int mtrl_calendar_horizontal=2131427548;
				
				// aapt resource value: 0x7f0b00dd
				public const int mtrl_calendar_month=2131427549;
				
				// aapt resource value: 0x7f0b00de
				public const int mtrl_calendar_month_labeled=2131427550;
				
				// aapt resource value: 0x7f0b00df
				public const int mtrl_calendar_month_navigation=2131427551;
				
				// aapt resource value: 0x7f0b00e0
				public const int mtrl_calendar_months=2131427552;
				
				// aapt resource value: 0x7f0b00e1
				public const int mtrl_calendar_vertical=2131427553;
				
				// aapt resource value: 0x7f0b00e2
				public const int mtrl_calendar_year=2131427554;
				
				// aapt resource value: 0x7f0b00e3
				public const int mtrl_layout_snackbar=2131427555;
				
				// aapt resource value: 0x7f0b00e4
				public const int mtrl_layout_snackbar_include=2131427556;
				
				// aapt resource value: 0x7f0b00e5
				public const int mtrl_navigation_rail_item=2131427557;
				
				// aapt resource value: 0x7f0b00e6
				public const int mtrl_picker_actions=2131427558;
				
				// aapt resource value: 0x7f0b00e7
				public const int mtrl_picker_dialog=2131427559;
				
				// aapt resource value: 0x7f0b00e8
				public const int mtrl_picker_fullscreen=2131427560;
				
				// aapt resource value: 0x7f0b00e9
				public const int mtrl_picker_header_dialog=2131427561;
				
				// aapt resource value: 0x7f0b00ea
				public const int mtrl_picker_header_fullscreen=2131427562;
				
				// aapt resource value: 0x7f0b00eb
				public const int mtrl_picker_header_selection_text=2131427563;
				
				// aapt resource value: 0x7f0b00ec
				public const int mtrl_picker_header_title_text=2131427564;
				
				// aapt resource value: 0x7f0b00ed
				public const int mtrl_picker_header_toggle=2131427565;
				
				// aapt resource value: 0x7f0b00ee
				public const int mtrl_picker_text_input_date=2131427566;
				
				// aapt resource value: 0x7f0b00ef
				public const int mtrl_picker_text_input_date_range=2131427567;
				
				// aapt resource value: 0x7f0b00f0
				public const int notification_action=2131427568;
				
				// aapt resource value: 0x7f0b00f1
				public const int notification_action_tombstone=2131427569;
				
				// aapt resource value: 0x7f0b00f2
				public const int notification_media_action=2131427570;
				
				// aapt resource value: 0x7f0b00f3
				public const int notification_media_cancel_action=2131427571;
				
				// aapt resource value: 0x7f0b00f4
				public const int notification_template_big_media=2131427572;
				
				// aapt resource value: 0x7f0b00f5
				public const int notification_template_big_media_custom=2131427573;
				
				// aapt resource value: 0x7f0b00f6
				public const int notification_template_big_media_narrow=2131427574;
				
				// aapt resource value: 0x7f0b00f7
				public const int notification_template_big_media_narrow_custom=2131427575;
				
				// aapt resource value: 0x7f0b00f8
				public const int notification_template_custom_big=2131427576;
				
				// aapt resource value: 0x7f0b00f9
				public const int notification_template_icon_group=2131427577;
				
				// aapt resource value: 0x7f0b00fa
				public const int notification_template_lines_media=2131427578;
				
				// aapt resource value: 0x7f0b00fb
				public const int notification_template_media=2131427579;
				
				// aapt resource value: 0x7f0b00fc
				public const int notification_template_media_custom=2131427580;
				
				// aapt resource value: 0x7f0b00fd
				public const int notification_template_part_chronometer=2131427581;
				
				// aapt resource value: 0x7f0b00fe
				public const int notification_template_part_time=2131427582;
				
				// aapt resource value: 0x7f0b00ff
				public const int ParameterRowView=2131427583;
				
				// aapt resource value: 0x7f0b0100
				public const int Solvarix_toast=2131427584;
				
				// aapt resource value: 0x7f0b0101
				public const int Solvarix_toast_green=2131427585;
				
				// aapt resource value: 0x7f0b0102
				public const int Solvarix_toast_red=2131427586;
				
				// aapt resource value: 0x7f0b0103
				public const int preference=2131427587;
				
				// aapt resource value: 0x7f0b0104
				public const int preference_category=2131427588;
				
				// aapt resource value: 0x7f0b0105
				public const int preference_category_material=2131427589;
				
				// aapt resource value: 0x7f0b0106
				public const int preference_dialog_edittext=2131427590;
				
				// aapt resource value: 0x7f0b0107
				public const int preference_dropdown=2131427591;
				
				// aapt resource value: 0x7f0b0108
				public const int preference_dropdown_material=2131427592;
				
				// aapt resource value: 0x7f0b0109
				public const int preference_information=2131427593;
				
				// aapt resource value: 0x7f0b010a
				public const int preference_information_material=2131427594;
				
				// aapt resource value: 0x7f0b010b
				public const int preference_list_fragment=2131427595;
				
				// aapt resource value: 0x7f0b010c
				public const int preference_material=2131427596;
				
				// aapt resource value: 0x7f0b010d
				public const int preference_recyclerview=2131427597;
				
				// aapt resource value: 0x7f0b010e
				public const int preference_widget_checkbox=2131427598;
				
				// aapt resource value: 0x7f0b010f
				public const int preference_widget_seekbar=2131427599;
				
				// aapt resource value: 0x7f0b0110
				public const int preference_widget_seekbar_material=2131427600;
				
				// aapt resource value: 0x7f0b0111
				public const int preference_widget_switch=2131427601;
				
				// aapt resource value: 0x7f0b0112
				public const int preference_widget_switch_compat=2131427602;
				
				// aapt resource value: 0x7f0b0113
				public const int ProjectActivity=2131427603;
				
				// aapt resource value: 0x7f0b0114
				public const int ProjectInfoCard=2131427604;
				
				// aapt resource value: 0x7f0b0115
				public const int ProjectNewCard=2131427605;
				
				// aapt resource value: 0x7f0b0116
				public const int radionButtonItem=2131427606;
				
				// aapt resource value: 0x7f0b0117
				public const int RootLayout=2131427607;
				
				// aapt resource value: 0x7f0b0118
				public const int RTKServiceIpDirectPage=2131427608;
				
				// aapt resource value: 0x7f0b0119
				public const int RTKServiceModemSelectPage=2131427609;
				
				// aapt resource value: 0x7f0b011a
				public const int RTKServiceNtripPage=2131427610;
				
				// aapt resource value: 0x7f0b011b
				public const int RTKServiceRTXSubscriptionPage=2131427611;
				
				// aapt resource value: 0x7f0b011c
				public const int RTKServiceSelectPage=2131427612;
				
				// aapt resource value: 0x7f0b011d
				public const int select_dialog_item_material=2131427613;
				
				// aapt resource value: 0x7f0b011e
				public const int select_dialog_multichoice_material=2131427614;
				
				// aapt resource value: 0x7f0b011f
				public const int select_dialog_singlechoice_material=2131427615;
				
				// aapt resource value: 0x7f0b0120
				public const int shadow_bottom=2131427616;
				
				// aapt resource value: 0x7f0b0121
				public const int shadow_top=2131427617;
				
				// aapt resource value: 0x7f0b0122
				public const int ShellContent=2131427618;
				
				// aapt resource value: 0x7f0b0123
				public const int SimpleListItem=2131427619;
				
				// aapt resource value: 0x7f0b0124
				public const int SimpleListItemSlim=2131427620;
				
				// aapt resource value: 0x7f0b0125
				public const int SpinnerControl=2131427621;
				
				// aapt resource value: 0x7f0b0126
				public const int support_simple_spinner_dropdown_item=2131427622;
				
				// aapt resource value: 0x7f0b0127
				public const int SystemFragmentLayout=2131427623;
				
				// aapt resource value: 0x7f0b0128
				public const int Tabbar=2131427624;
				
				// aapt resource value: 0x7f0b0129
				public const int test_action_chip=2131427625;
				
				// aapt resource value: 0x7f0b012a
				public const int test_chip_zero_corner_radius=2131427626;
				
				// aapt resource value: 0x7f0b012b
				public const int test_design_checkbox=2131427627;
				
				// aapt resource value: 0x7f0b012c
				public const int test_design_radiobutton=2131427628;
				
				// aapt resource value: 0x7f0b012d
				public const int test_exposed_dropdown_menu=2131427629;
				
				// aapt resource value: 0x7f0b012e
				public const int test_navigation_bar_item_layout=2131427630;
				
				// aapt resource value: 0x7f0b012f
				public const int test_reflow_chipgroup=2131427631;
				
				// aapt resource value: 0x7f0b0130
				public const int test_toolbar=2131427632;
				
				// aapt resource value: 0x7f0b0131
				public const int test_toolbar_custom_background=2131427633;
				
				// aapt resource value: 0x7f0b0132
				public const int test_toolbar_elevation=2131427634;
				
				// aapt resource value: 0x7f0b0133
				public const int test_toolbar_surface=2131427635;
				
				// aapt resource value: 0x7f0b0134
				public const int Text_Entry=2131427636;
				
				// aapt resource value: 0x7f0b0135
				public const int text_view_with_line_height_from_appearance=2131427637;
				
				// aapt resource value: 0x7f0b0136
				public const int text_view_with_line_height_from_layout=2131427638;
				
				// aapt resource value: 0x7f0b0137
				public const int text_view_with_line_height_from_style=2131427639;
				
				// aapt resource value: 0x7f0b0138
				public const int text_view_with_theme_line_height=2131427640;
				
				// aapt resource value: 0x7f0b0139
				public const int text_view_without_line_height=2131427641;
				
				// aapt resource value: 0x7f0b013a
				public const int TolerancesFragmentLayout=2131427642;
				
				// aapt resource value: 0x7f0b013b
				public const int Toolbar=2131427643;
				
				// aapt resource value: 0x7f0b013c
				public const int toolbar_camera=2131427644;
				
				// aapt resource value: 0x7f0b013d
				public const int WebAuthenticationBroker=2131427645;
				
				// aapt resource value: 0x7f0b013e
				public const int zxingscanneractivitylayout=2131427646;
				
				// aapt resource value: 0x7f0b013f
				public const int zxingscannerfragmentlayout=2131427647;
				
				static Layout()
				{
                    Android.Runtime.ResourceIdManager.UpdateIdValues();
				}
			
			private Layout()
			{
			}
		}
		
		public partial class Menu
		{
				// aapt resource value: 0x7f0c0000
				public const int mainItems=2131492864;
				
				// aapt resource value: 0x7f0c0001
				public const int menu_projectDetail=2131492865;
				
				// aapt resource value: 0x7f0c0002
				public const int menu_projectSelection=2131492866;
				
				static Menu()
				{
                    Android.Runtime.ResourceIdManager.UpdateIdValues();
				}
			
			private Menu()
			{
			}
		}
		
		public partial class Plurals
		{
				// aapt resource value: 0x7f0d0000
				public const int mtrl_badge_content_description=2131558400;
				
				static Plurals()
				{
                    Android.Runtime.ResourceIdManager.UpdateIdValues();
				}
			
			private Plurals()
			{
			}
		}
	}
}
#pragma warning restore 1591
