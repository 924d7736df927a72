// Stand-in for the Android platform API (Android.Resource and Android.Manifest): the framework's own resource ids
// and permission names, with the values Android gives them.
namespace Android
{
	public sealed partial class Resource
	{
		public sealed partial class Attribute
		{
			public const int StatePressed = 16842919;
			public const int StateChecked = 16842912;
			public const int StateEnabled = 16842910;
			public const int StateSelected = 16842913;
			public const int StateFocused = 16842908;
			public const int SelectableItemBackground = 16843534;
		}

		public sealed partial class Drawable
		{
			public const int IcMenuCompass = 17301559;
			public const int IcDialogAlert = 17301543;
			public const int IcDialogInfo = 17301659;
			public const int StatSysDownload = 17301633;
			public const int StatSysDownloadDone = 17301634;
			public const int StatSysUpload = 17301640;
			public const int StatSysUploadDone = 17301641;
			public const int StatNotifyError = 17301624;
		}

		public sealed partial class Id
		{
			public const int Content = 16908290;
			public const int Home = 16908332;
			public const int Text1 = 16908308;
			public const int Text2 = 16908309;
			public const int List = 16908298;
			public const int Empty = 16908292;
			public const int Title = 16908310;
			public const int Icon = 16908294;
			public const int Message = 16908299;
			public const int Button1 = 16908313;
			public const int Button2 = 16908314;
			public const int Button3 = 16908315;
		}

		public sealed partial class Layout
		{
			public const int SimpleListItem1 = 17367043;
			public const int SimpleListItem2 = 17367044;
			public const int SimpleListItemChecked = 17367045;
			public const int SimpleListItemSingleChoice = 17367055;
			public const int SimpleListItemMultipleChoice = 17367056;
			public const int SimpleListItemActivated1 = 17367062;
			public const int SimpleSpinnerItem = 17367048;
			public const int SimpleSpinnerDropDownItem = 17367049;
			public const int SimpleDropDownItem1Line = 17367050;
			public const int SelectDialogItem = 17367057;
			public const int SelectDialogSingleChoice = 17367058;
			public const int SelectDialogMultiChoice = 17367059;
		}

		public sealed partial class Style
		{
			public const int ThemeDeviceDefaultLight = 16974123;
			public const int ThemeMaterialLight = 16974391;
		}

		public sealed partial class String
		{
			public const int Ok = 17039370;
			public const int Cancel = 17039360;
			public const int Yes = 17039379;
			public const int No = 17039369;
		}
	}

	public sealed partial class Manifest
	{
		public sealed partial class Permission
		{
			public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
			public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
			public const string AccessBackgroundLocation = "android.permission.ACCESS_BACKGROUND_LOCATION";
			public const string AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE";
			public const string AccessWifiState = "android.permission.ACCESS_WIFI_STATE";
			public const string Bluetooth = "android.permission.BLUETOOTH";
			public const string BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN";
			public const string BluetoothConnect = "android.permission.BLUETOOTH_CONNECT";
			public const string BluetoothScan = "android.permission.BLUETOOTH_SCAN";
			public const string Camera = "android.permission.CAMERA";
			public const string Internet = "android.permission.INTERNET";
			public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
			public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
			public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
			public const string ReadPhoneState = "android.permission.READ_PHONE_STATE";
			public const string RecordAudio = "android.permission.RECORD_AUDIO";
			public const string Vibrate = "android.permission.VIBRATE";
			public const string WakeLock = "android.permission.WAKE_LOCK";
			public const string ForegroundService = "android.permission.FOREGROUND_SERVICE";
		}
	}
}
