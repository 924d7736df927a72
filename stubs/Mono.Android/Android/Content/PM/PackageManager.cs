// Stand-in for the Android platform API (Android.Content.PM): the package manager knows this app's own package
// and nothing installed beside it.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Content.PM
{
	public enum Permission
	{
		Denied = -1,
		Granted = 0,
	}

	[Flags]
	public enum PackageInfoFlags
	{
		Activities = 1,
		Receivers = 2,
		Services = 4,
		Providers = 8,
		Instrumentation = 16,
		Intents = 32,
		Signatures = 64,
		MetaData = 128,
		GIDs = 256,
		Configurations = 16384,
		Permissions = 4096,
		SigningCertificates = 134217728,
	}

	[Flags]
	public enum ConfigChanges
	{
		Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64,
		Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048,
		Density = 4096, LayoutDirection = 8192, FontScale = 1073741824,
	}

	public enum ScreenOrientation
	{
		Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5,
		SensorLandscape = 6, SensorPortrait = 7, ReverseLandscape = 8, ReversePortrait = 9, FullSensor = 10,
		UserLandscape = 11, UserPortrait = 12, FullUser = 13, Locked = 14,
	}

	[Register ("android/content/pm/PackageItemInfo", DoNotGenerateAcw = true)]
	public partial class PackageItemInfo : global::Java.Lang.Object
	{
		public PackageItemInfo () { }
		protected PackageItemInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string Name { get; set; }
		public string PackageName { get; set; }
		public global::Android.OS.Bundle MetaData { get; set; }
		public int LabelRes { get; set; }
	}

	[Register ("android/content/pm/ApplicationInfo", DoNotGenerateAcw = true)]
	public partial class ApplicationInfo : PackageItemInfo
	{
		public ApplicationInfo () { }
		protected ApplicationInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string DataDir { get; set; }
		public string SourceDir { get; set; }
		public string NativeLibraryDir { get; set; }
		public ApplicationInfoFlags Flags { get; set; }
		public int TargetSdkVersion { get; set; } = 33;
		public int MinSdkVersion { get; set; } = 21;
	}

	[Flags]
	public enum ApplicationInfoFlags
	{
		System = 1,
		Debuggable = 2,
	}

	[Register ("android/content/pm/ActivityInfo", DoNotGenerateAcw = true)]
	public partial class ActivityInfo : PackageItemInfo
	{
		public ActivityInfo () { }
		protected ActivityInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public ScreenOrientation ScreenOrientation { get; set; } = ScreenOrientation.Unspecified;
		public ConfigChanges ConfigChanges { get; set; }
	}

	[Register ("android/content/pm/ServiceInfo", DoNotGenerateAcw = true)]
	public partial class ServiceInfo : PackageItemInfo
	{
		public ServiceInfo () { }
		protected ServiceInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/content/pm/ResolveInfo", DoNotGenerateAcw = true)]
	public partial class ResolveInfo : global::Java.Lang.Object
	{
		public ResolveInfo () { }
		protected ResolveInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public ActivityInfo ActivityInfo { get; set; }
		public ServiceInfo ServiceInfo { get; set; }
	}

	[Register ("android/content/pm/PackageInfo", DoNotGenerateAcw = true)]
	public partial class PackageInfo : global::Java.Lang.Object
	{
		public PackageInfo () { }
		protected PackageInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string PackageName { get; set; }
		public string VersionName { get; set; }
		[Obsolete] public int VersionCode { get; set; }
		public long LongVersionCode { get; set; }
		public long FirstInstallTime { get; set; }
		public long LastUpdateTime { get; set; }
		public ApplicationInfo ApplicationInfo { get; set; }
		public ActivityInfo [] Activities { get; set; }
	}

	[Register ("android/content/pm/ConfigurationInfo", DoNotGenerateAcw = true)]
	public partial class ConfigurationInfo : global::Java.Lang.Object
	{
		public ConfigurationInfo () { }
		protected ConfigurationInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int ReqGlEsVersion { get; set; } = 0x30000;
		public string GlEsVersion => (ReqGlEsVersion >> 16) + "." + (ReqGlEsVersion & 0xFFFF);
	}

	[Register ("android/content/pm/PackageManager", DoNotGenerateAcw = true)]
	public partial class PackageManager : global::Java.Lang.Object
	{
		public const string FeatureUsbHost = "android.hardware.usb.host";
		public const string FeatureCamera = "android.hardware.camera";
		public const string FeatureLocationGps = "android.hardware.location.gps";
		public const string FeatureBluetooth = "android.hardware.bluetooth";

		readonly global::Android.App.AppEnvironment env;
		readonly HashSet<string> features = new HashSet<string> ();

		internal PackageManager (global::Android.App.AppEnvironment env) { this.env = env; }
		protected PackageManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		// Host side: the device features this device has (none unless set).
		public void AddSystemFeature (string name) => features.Add (name);
		/// <summary>
		/// Reports only names passed to AddSystemFeature, so a fresh manager has no features at
		/// all, unlike Android, which answers from the device's own feature list.
		/// </summary>
		public bool HasSystemFeature (string name) => features.Contains (name);

		public PackageInfo GetPackageInfo (string packageName, PackageInfoFlags flags)
		{
			// Any package other than this app's own throws NameNotFoundException. The flags are
			// ignored, so Activities stays null even when PackageInfoFlags.Activities is asked
			// for, whereas Android fills it.
			if (packageName != env.PackageName)
				throw new NameNotFoundException (packageName);
			// Both install times come from the data folder's creation time, so they are always
			// equal, unlike Android after the app is updated.
			var now = new DateTimeOffset (System.IO.Directory.GetCreationTimeUtc (env.DataDir)).ToUnixTimeMilliseconds ();
#pragma warning disable 612
			return new PackageInfo { PackageName = packageName, VersionName = env.VersionName, VersionCode = (int) env.VersionCode, LongVersionCode = env.VersionCode, ApplicationInfo = env.ApplicationInfo, FirstInstallTime = now, LastUpdateTime = now };
#pragma warning restore 612
		}

		public PackageInfo GetPackageInfo (string packageName, int flags) => GetPackageInfo (packageName, (PackageInfoFlags) flags);
		public ApplicationInfo GetApplicationInfo (string packageName, PackageInfoFlags flags) => packageName == env.PackageName ? env.ApplicationInfo : throw new NameNotFoundException (packageName);
		/// <summary>
		/// Never throws for an unknown component and always hands back an empty MetaData bundle,
		/// whereas Android throws NameNotFoundException for a missing component and leaves metaData
		/// null unless PackageInfoFlags.MetaData is given.
		/// </summary>
		public ActivityInfo GetActivityInfo (ComponentName component, PackageInfoFlags flags) => new ActivityInfo { Name = component.ClassName, PackageName = component.PackageName, MetaData = new global::Android.OS.Bundle () };
		public IList<PackageInfo> GetInstalledPackages (PackageInfoFlags flags) => new List<PackageInfo> { GetPackageInfo (env.PackageName, flags) };
		public Intent GetLaunchIntentForPackage (string packageName) => packageName == env.PackageName && global::Android.App.ActivityHost.LauncherType != null ? new Intent (Intent.ActionMain) { Component = new ComponentName (packageName, global::Android.App.ActivityHost.LauncherType) } : null;
		/// <summary>
		/// Only an explicit component resolves here; an intent naming just an action gets an empty
		/// list, while Android matches it against intent filters.
		/// </summary>
		public IList<ResolveInfo> QueryIntentActivities (Intent intent, PackageInfoFlags flags) => intent?.Component?.ManagedType != null ? new List<ResolveInfo> { new ResolveInfo { ActivityInfo = new ActivityInfo { Name = intent.Component.ClassName, PackageName = intent.Component.PackageName } } } : new List<ResolveInfo> ();
		public ResolveInfo ResolveService (Intent intent, PackageInfoFlags flags) => intent?.Component?.ManagedType != null ? new ResolveInfo { ServiceInfo = new ServiceInfo { Name = intent.Component.ClassName, PackageName = intent.Component.PackageName } } : null;
		/// <summary>
		/// pkgName is ignored.
		/// </summary>
		public Permission CheckPermission (string permName, string pkgName) => env.CheckPermission (permName);

		[Register ("android/content/pm/PackageManager$NameNotFoundException", DoNotGenerateAcw = true)]
		public partial class NameNotFoundException : global::Android.Util.AndroidException
		{
			public NameNotFoundException () { }
			public NameNotFoundException (string name) : base (name) { }
			protected NameNotFoundException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		}
	}
}
