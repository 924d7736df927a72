#pragma warning disable 1591

namespace Brimeto {
	
	
	/// <summary>
	///  Auto-generated resource id references
	///
	///  DO NOT MODIFY! 
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.0.0.73")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f06e000
			public const int brimeto_dark_blue = 2131156992;
			
			// aapt resource value: 0x7f06e001
			public const int brimeto_light_gray = 2131156993;
			
			// aapt resource value: 0x7f06e002
			public const int brimeto_light_gray2 = 2131156994;
			
			// aapt resource value: 0x7f06e003
			public const int brimeto_white = 2131156995;
			
			// aapt resource value: 0x7f06e004
			public const int button_selector_pale = 2131156996;
			
			// aapt resource value: 0x7f06e005
			public const int dialoglist_editable_textcolor = 2131156997;
			
			// aapt resource value: 0x7f06e006
			public const int dialoglist_group_element_headingtext = 2131156998;
			
			// aapt resource value: 0x7f06e007
			public const int dialoglist_label_textcolor = 2131156999;
			
			// aapt resource value: 0x7f06e008
			public const int dialoglist_readonly_textcolor = 2131157000;
			
			// aapt resource value: 0x7f06e009
			public const int dialoglist_selected_label_textcolor = 2131157001;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f07e000
			public const int ic_add_photo = 2131222528;
			
			// aapt resource value: 0x7f07e001
			public const int ic_download = 2131222529;
			
			// aapt resource value: 0x7f07e002
			public const int line_divider = 2131222530;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f0802a8
			public const int accuracyTextView = 2131231400;
			
			// aapt resource value: 0x7f0802dc
			public const int barcode_BottomSpacing = 2131231452;
			
			// aapt resource value: 0x7f0802dd
			public const int barcode_LabelField = 2131231453;
			
			// aapt resource value: 0x7f0802de
			public const int barcode_Underline = 2131231454;
			
			// aapt resource value: 0x7f0802df
			public const int barcode_ValueField = 2131231455;
			
			// aapt resource value: 0x7f08e000
			public const int but_gis_clear_relation = 2131288064;
			
			// aapt resource value: 0x7f080319
			public const int buttonAddLinkRelationship = 2131231513;
			
			// aapt resource value: 0x7f08031a
			public const int buttonAddNewRelationship = 2131231514;
			
			// aapt resource value: 0x7f080332
			public const int cancel = 2131231538;
			
			// aapt resource value: 0x7f08035c
			public const int checkedTextView = 2131231580;
			
			// aapt resource value: 0x7f08e001
			public const int choice = 2131288065;
			
			// aapt resource value: 0x7f080364
			public const int clear = 2131231588;
			
			// aapt resource value: 0x7f08e002
			public const int dialog_AddImage = 2131288066;
			
			// aapt resource value: 0x7f08039c
			public const int dialog_BottomSpacing = 2131231644;
			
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
			
			// aapt resource value: 0x7f0803a2
			public const int dialog_ImageDisclosure = 2131231650;
			
			// aapt resource value: 0x7f08e003
			public const int dialog_ImageField = 2131288067;
			
			// aapt resource value: 0x7f08e004
			public const int dialog_ImagesGrid = 2131288068;
			
			// aapt resource value: 0x7f0803a4
			public const int dialog_ImageView = 2131231652;
			
			// aapt resource value: 0x7f0803a5
			public const int dialog_LabelField = 2131231653;
			
			// aapt resource value: 0x7f08e005
			public const int dialog_NoButton = 2131288069;
			
			// aapt resource value: 0x7f0803aa
			public const int dialog_RadioGroup = 2131231658;
			
			// aapt resource value: 0x7f0803b2
			public const int dialog_recyclerView = 2131231666;
			
			// aapt resource value: 0x7f0803ac
			public const int dialog_Underline = 2131231660;
			
			// aapt resource value: 0x7f0803ad
			public const int dialog_ValueField = 2131231661;
			
			// aapt resource value: 0x7f08e006
			public const int dialog_YesButton = 2131288070;
			
			// aapt resource value: 0x7f0803c8
			public const int drawView = 2131231688;
			
			// aapt resource value: 0x7f0803d6
			public const int editText = 2131231702;
			
			// aapt resource value: 0x7f080416
			public const int gnss_item = 2131231766;
			
			// aapt resource value: 0x7f080414
			public const int gnssAccuracyLabel = 2131231764;
			
			// aapt resource value: 0x7f080415
			public const int gnssStateButton = 2131231765;
			
			// aapt resource value: 0x7f080422
			public const int hScrollLinearLayout = 2131231778;
			
			// aapt resource value: 0x7f080423
			public const int hScrollView = 2131231779;
			
			// aapt resource value: 0x7f08047e
			public const int image_button_delete_relation = 2131231870;
			
			// aapt resource value: 0x7f080470
			public const int imageReviewView = 2131231856;
			
			// aapt resource value: 0x7f080471
			public const int imageView = 2131231857;
			
			// aapt resource value: 0x7f080521
			public const int ok = 2131232033;
			
			// aapt resource value: 0x7f08055b
			public const int radioGroup = 2131232091;
			
			// aapt resource value: 0x7f080564
			public const int recycler_view_relation_elements = 2131232100;
			
			// aapt resource value: 0x7f080568
			public const int removeButton = 2131232104;
			
			// aapt resource value: 0x7f080569
			public const int replaceButton = 2131232105;
			
			// aapt resource value: 0x7f080588
			public const int scrollViewDivider = 2131232136;
			
			// aapt resource value: 0x7f0805d8
			public const int status_layout = 2131232216;
			
			// aapt resource value: 0x7f0805d6
			public const int statusTextView = 2131232214;
			
			// aapt resource value: 0x7f08061c
			public const int text_view_gis_relation = 2131232284;
			
			// aapt resource value: 0x7f08061e
			public const int text_view_prediction = 2131232286;
			
			// aapt resource value: 0x7f08064b
			public const int viewPager = 2131232331;
			
			// aapt resource value: 0x7f080647
			public const int vScrollView = 2131232327;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f0b0050
			public const int dialog_barcodefieldbelow = 2131427408;
			
			// aapt resource value: 0x7f0b0051
			public const int dialog_boolfieldright = 2131427409;
			
			// aapt resource value: 0x7f0b0052
			public const int dialog_button_center = 2131427410;
			
			// aapt resource value: 0x7f0b0053
			public const int dialog_button_left = 2131427411;
			
			// aapt resource value: 0x7f0b0054
			public const int dialog_button_right = 2131427412;
			
			// aapt resource value: 0x7f0b0056
			public const int dialog_choicefieldbelow = 2131427414;
			
			// aapt resource value: 0x7f0b005e
			public const int dialog_fragmentlayout = 2131427422;
			
			// aapt resource value: 0x7f0b006a
			public const int dialog_groupheader = 2131427434;
			
			// aapt resource value: 0x7f0b006b
			public const int dialog_imagefieldbelow = 2131427435;
			
			// aapt resource value: 0x7f0b0073
			public const int dialog_labelfieldbelow = 2131427443;
			
			// aapt resource value: 0x7f0b0074
			public const int dialog_labelfieldright = 2131427444;
			
			// aapt resource value: 0x7f0be000
			public const int dialog_list_item_barcode = 2131484672;
			
			// aapt resource value: 0x7f0b0079
			public const int dialog_pagetabitem = 2131427449;
			
			// aapt resource value: 0x7f0b007b
			public const int dialog_position = 2131427451;
			
			// aapt resource value: 0x7f0b007c
			public const int dialog_relationshipfieldbelow = 2131427452;
			
			// aapt resource value: 0x7f0be001
			public const int dialog_section_entry = 2131484673;
			
			// aapt resource value: 0x7f0be002
			public const int dialog_section_multiline = 2131484674;
			
			// aapt resource value: 0x7f0b0081
			public const int dialog_signaturebelow = 2131427457;
			
			// aapt resource value: 0x7f0b0082
			public const int dialog_sketchbelow = 2131427458;
			
			// aapt resource value: 0x7f0b0085
			public const int dialog_textfieldbelow = 2131427461;
			
			// aapt resource value: 0x7f0b0086
			public const int dialog_textfieldbelowellipsis = 2131427462;
			
			// aapt resource value: 0x7f0b008d
			public const int dialog_yesno = 2131427469;
			
			// aapt resource value: 0x7f0be003
			public const int dialoglist_string_item = 2131484675;
			
			// aapt resource value: 0x7f0be004
			public const int dialoglist_yesno_item = 2131484676;
			
			// aapt resource value: 0x7f0b008e
			public const int draw_fragment = 2131427470;
			
			// aapt resource value: 0x7f0b008f
			public const int drawsk_fragment = 2131427471;
			
			// aapt resource value: 0x7f0be005
			public const int field_relationship = 2131484677;
			
			// aapt resource value: 0x7f0b00a7
			public const int image_review_fragment = 2131427495;
			
			// aapt resource value: 0x7f0be006
			public const int list_checkedtextcheck = 2131484678;
			
			// aapt resource value: 0x7f0b00aa
			public const int list_checkedtextradio = 2131427498;
			
			// aapt resource value: 0x7f0b00ab
			public const int list_dialoglayout = 2131427499;
			
			// aapt resource value: 0x7f0b00ac
			public const int list_item_gis_relation = 2131427500;
			
			// aapt resource value: 0x7f0b00b0
			public const int list_item_text_prediction = 2131427504;
			
			// aapt resource value: 0x7f0be007
			public const int SketchElement = 2131484679;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f11e000
			public const int MyAlertDialogStyle = 2131877888;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
