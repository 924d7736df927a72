#pragma warning disable 1591

namespace Brimeto.Solvarix.Application.GUI.Droid {
	
	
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
			
			// aapt resource value: 0x7f06f000
			public const int BadgeGreen = 2131161088;
			
			// aapt resource value: 0x7f06f001
			public const int BadgeRed = 2131161089;
			
			// aapt resource value: 0x7f06f002
			public const int BrimetoGray = 2131161090;
			
			// aapt resource value: 0x7f06f003
			public const int DialogCaption = 2131161091;
			
			// aapt resource value: 0x7f06f004
			public const int DialogDivider = 2131161092;
			
			// aapt resource value: 0x7f06f005
			public const int SolvarixTextColor = 2131161093;
			
			// aapt resource value: 0x7f06f006
			public const int SolvarixTextColorLight = 2131161094;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f07f000
			public const int GNP_AHeight = 2131226624;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f08003b
			public const int Cancel = 2131230779;
			
			// aapt resource value: 0x7f080060
			public const int CloudContainer = 2131230816;
			
			// aapt resource value: 0x7f080061
			public const int CloudService = 2131230817;
			
			// aapt resource value: 0x7f08008b
			public const int DrawerIcon = 2131230859;
			
			// aapt resource value: 0x7f08018c
			public const int OK = 2131231116;
			
			// aapt resource value: 0x7f080244
			public const int Title = 2131231300;
			
			// aapt resource value: 0x7f080254
			public const int User = 2131231316;
			
			// aapt resource value: 0x7f08036d
			public const int colorDescription = 2131231597;
			
			// aapt resource value: 0x7f08036e
			public const int color_picker_view = 2131231598;
			
			// aapt resource value: 0x7f08050b
			public const int new_color_panel = 2131232011;
			
			public const int CRS_OK = 2131230771;
			
			public const int GNSSCollectionMode = 2131230911;
			
			public const int GNSSQuality = 2131230951;
			
			public const int GNSSReceiver = 2131230961;
			
			public const int GNSScrs = 2131231003;
			
			public const int GNSSrtk = 2131231004;
			
			public const int BluetoothDeviceSelect_Scan = 2131232875;
			
			public const int BluetoothDeviceSelect_Cancel = 2131232876;
			
			public const int DeviceListView = 2131232877;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f0b002d
			public const int AdministrationLayout_Cloud = 2131427373;
			
			// aapt resource value: 0x7f0b003c
			public const int ColorPicker = 2131427388;
			
			// aapt resource value: 0x7f0b00ba
			public const int MainNavDrawerDivider = 2131427514;
			
			// aapt resource value: 0x7f0b00bb
			public const int MainNavDrawerItem = 2131427515;
			
			// aapt resource value: 0x7f0b00bc
			public const int MainNavDrawerProjectName = 2131427516;
			
			// aapt resource value: 0x7f0b00bd
			public const int MainNavDrawerSection = 2131427517;
			
			public const int SimpleListItem = 2131427619;
			
			public const int BluetoothSelect = 2131427730;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f0e005f
			public const int Color = 2131624031;
			
			// aapt resource value: 0x7f0e0060
			public const int ColorPicker = 2131624032;
			
			public const int bt_device_select = 2131626182;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
	}
}
#pragma warning restore 1591
