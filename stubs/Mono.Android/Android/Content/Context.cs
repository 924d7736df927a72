// Stand-in for the Android platform API (Android.Content.Context and its wrappers). The app's environment
// lives here: package name, resources, files under the app's data folder, shared preferences, system
// services, and starting activities and services (which the Android.App stand-in runs).
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Content
{
	[Register ("android/content/Context", DoNotGenerateAcw = true)]
	public abstract partial class Context : global::Java.Lang.Object
	{
		public const string ActivityService = "activity";
		public const string AlarmService = "alarm";
		public const string AudioService = "audio";
		public const string BluetoothService = "bluetooth";
		public const string CameraService = "camera";
		public const string ClipboardService = "clipboard";
		public const string ConnectivityService = "connectivity";
		public const string InputMethodService = "input_method";
		public const string LayoutInflaterService = "layout_inflater";
		public const string LocationService = "location";
		public const string NotificationService = "notification";
		public const string PowerService = "power";
		public const string SensorService = "sensor";
		public const string TelephonyService = "phone";
		public const string UsbService = "usb";
		public const string VibratorService = "vibrator";
		public const string WifiService = "wifi";
		public const string WindowService = "window";

		protected Context () { }
		protected Context (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// The environment every context of the app shares.
		internal static global::Android.App.AppEnvironment Env => global::Android.App.AppEnvironment.Current;

		public virtual global::Android.Content.Res.Resources Resources => Env.Resources;
		public virtual global::Android.Content.Res.AssetManager Assets => Env.Assets;
		public virtual string PackageName => Env.PackageName;
		public virtual Context ApplicationContext => (Context) Env.Application ?? this;
		public virtual global::Android.Content.PM.ApplicationInfo ApplicationInfo => Env.ApplicationInfo;
		public virtual global::Android.Content.PM.PackageManager PackageManager => Env.PackageManager;
		public virtual ContentResolver ContentResolver => Env.ContentResolver;
		public virtual global::Java.IO.File FilesDir => Env.Dir ("files");
		public virtual global::Java.IO.File CacheDir => Env.Dir ("cache");
		public virtual global::Java.IO.File ExternalCacheDir => Env.Dir ("external/cache");
		/// <summary>
		/// This stub returns null, while Android always gives a context a theme object.
		/// </summary>
		public virtual global::Android.Content.Res.Resources.Theme Theme => null;
		public virtual global::Android.OS.Looper MainLooper => global::Android.OS.Looper.MainLooper;

		public virtual global::Java.IO.File GetExternalFilesDir (string type) => Env.Dir (type == null ? "external/files" : "external/files/" + type);
		public virtual global::Java.IO.File [] GetExternalFilesDirs (string type) => new [] { GetExternalFilesDir (type) };
		public virtual global::Java.IO.File GetDir (string name, FileCreationMode mode) => Env.Dir ("app_" + name);
		public virtual global::Java.IO.File GetDatabasePath (string name) => new global::Java.IO.File (Env.Dir ("databases"), name);
		public virtual global::Java.IO.File GetFileStreamPath (string name) => new global::Java.IO.File (FilesDir, name);

		public string GetString (int resId) => Resources.GetString (resId);
		public string GetString (int resId, params global::Java.Lang.Object [] formatArgs) => Resources.GetString (resId, formatArgs);
		public global::Java.Lang.ICharSequence GetText (int resId) => Resources.GetTextFormatted (resId);
		/// <summary>
		/// The set and attrs are ignored and an empty TypedArray comes back, unlike Android, which
		/// resolves the attributes from the theme and style.
		/// </summary>
		public global::Android.Content.Res.TypedArray ObtainStyledAttributes (global::Android.Util.IAttributeSet set, int [] attrs) => new global::Android.Content.Res.TypedArray ();
		public global::Android.Content.Res.TypedArray ObtainStyledAttributes (global::Android.Util.IAttributeSet set, int [] attrs, int defStyleAttr, int defStyleRes) => new global::Android.Content.Res.TypedArray ();

		public virtual global::Java.Lang.Object GetSystemService (string name) => Env.GetSystemService (name, this);
		public virtual ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode) => Env.GetSharedPreferences (name);

		public virtual void StartActivity (Intent intent) => global::Android.App.ActivityHost.Start (this, intent, -1, null);
		public virtual void StartActivity (Intent intent, global::Android.OS.Bundle options) => global::Android.App.ActivityHost.Start (this, intent, -1, options);
		public virtual void StartActivity (Type type) => StartActivity (new Intent (this, type));
		public virtual ComponentName StartService (Intent service) => global::Android.App.ServiceHost.Start (this, service);
		public virtual ComponentName StartForegroundService (Intent service) => global::Android.App.ServiceHost.Start (this, service);
		public virtual bool StopService (Intent service) => global::Android.App.ServiceHost.Stop (service);
		public virtual bool BindService (Intent service, IServiceConnection conn, Bind flags) => global::Android.App.ServiceHost.Bind (this, service, conn);
		public virtual void UnbindService (IServiceConnection conn) => global::Android.App.ServiceHost.Unbind (conn);
		public virtual void SendBroadcast (Intent intent) => Env.Broadcast (this, intent);
		/// <summary>
		/// This stub always returns null, while Android returns the current sticky broadcast
		/// matching the filter, such as ActionBatteryChanged, when one exists.
		/// </summary>
		public virtual Intent RegisterReceiver (BroadcastReceiver receiver, IntentFilter filter) { Env.Register (receiver, filter); return null; }
		public virtual void UnregisterReceiver (BroadcastReceiver receiver) => Env.Unregister (receiver);
		/// <summary>
		/// This stub returns this context unchanged and ignores the override, whereas Android
		/// builds a new context whose resources follow the given configuration.
		/// </summary>
		public virtual Context CreateConfigurationContext (global::Android.Content.Res.Configuration overrideConfiguration) => this;
		public virtual global::Android.Content.PM.Permission CheckSelfPermission (string permission) => Env.CheckPermission (permission);
		public virtual global::Android.Content.PM.Permission CheckCallingOrSelfPermission (string permission) => Env.CheckPermission (permission);
		public virtual bool DeleteFile (string name) { var f = GetFileStreamPath (name); return f.Delete (); }
		public virtual System.IO.Stream OpenFileInput (string name) => System.IO.File.OpenRead (GetFileStreamPath (name).Path);
		public virtual System.IO.Stream OpenFileOutput (string name, FileCreationMode mode) => new System.IO.FileStream (GetFileStreamPath (name).Path, mode == FileCreationMode.Append ? System.IO.FileMode.Append : System.IO.FileMode.Create);
	}

	[Flags]
	public enum FileCreationMode
	{
		Private = 0,
		WorldReadable = 1,
		WorldWriteable = 2,
		Append = 32768,
		MultiProcess = 4,
	}

	[Flags]
	public enum Bind
	{
		None = 0,
		AutoCreate = 1,
		DebugUnbind = 2,
		NotForeground = 4,
		AboveClient = 8,
		AllowOomManagement = 16,
		WaivePriority = 32,
		Important = 64,
		AdjustWithActivity = 128,
	}

	[Register ("android/content/ContextWrapper", DoNotGenerateAcw = true)]
	public partial class ContextWrapper : Context
	{
		Context baseContext;

		public ContextWrapper (Context @base) { baseContext = @base; }
		protected ContextWrapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public virtual Context BaseContext => baseContext;

		protected virtual void AttachBaseContext (Context @base) { baseContext = @base; }

		internal void Attach (Context @base) => AttachBaseContext (@base);
	}
}

namespace Android.Views
{
	[Register ("android/view/ContextThemeWrapper", DoNotGenerateAcw = true)]
	public partial class ContextThemeWrapper : global::Android.Content.ContextWrapper
	{
		public ContextThemeWrapper () : base ((global::Android.Content.Context) null) { }
		/// <summary>
		/// themeResId is dropped here, so ThemeResId stays 0 until SetTheme is called; Android
		/// applies the given theme to the wrapper.
		/// </summary>
		public ContextThemeWrapper (global::Android.Content.Context @base, int themeResId) : base (@base) { }
		protected ContextThemeWrapper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public virtual void SetTheme (int resid) => ThemeResId = resid;
		internal int ThemeResId { get; private set; }
	}
}
