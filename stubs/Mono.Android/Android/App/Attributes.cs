// Stand-in for the Android platform API (Android.App and Android.Content manifest attributes): plain attributes
// that the host reads (MainLauncher, Label ...).
using System;
using Android.Content.PM;
using Android.Views;

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed partial class ActivityAttribute : Attribute
	{
		public ActivityAttribute () { }
		public bool AllowEmbedded { get; set; }
		public bool AlwaysRetainTaskState { get; set; }
		public ConfigChanges ConfigurationChanges { get; set; }
		public bool Enabled { get; set; } = true;
		public bool Exported { get; set; }
		public bool ExcludeFromRecents { get; set; }
		public bool FinishOnTaskLaunch { get; set; }
		public bool HardwareAccelerated { get; set; }
		public string Icon { get; set; }
		public string RoundIcon { get; set; }
		public string Label { get; set; }
		public LaunchMode LaunchMode { get; set; }
		public bool MainLauncher { get; set; }
		public string Name { get; set; }
		public bool NoHistory { get; set; }
		public string ParentActivity { get; set; }
		public ScreenOrientation ScreenOrientation { get; set; } = ScreenOrientation.Unspecified;
		public string TaskAffinity { get; set; }
		public string Theme { get; set; }
		public SoftInput WindowSoftInputMode { get; set; }
		public bool ResizeableActivity { get; set; }
	}

	/// <summary>
	/// This stub declares LaunchMode in Android.App, unlike Mono.Android, which declares it in
	/// Android.Content.PM, so code that names it as Android.App.LaunchMode builds only against this
	/// stub.
	/// </summary>
	public enum LaunchMode
	{
		Multiple = 0,
		SingleTop = 1,
		SingleTask = 2,
		SingleInstance = 3,
	}

	[AttributeUsage (AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed partial class ApplicationAttribute : Attribute
	{
		public ApplicationAttribute () { }
		public bool AllowBackup { get; set; }
		public bool Debuggable { get; set; }
		public bool HardwareAccelerated { get; set; }
		public string Icon { get; set; }
		public string RoundIcon { get; set; }
		public string Label { get; set; }
		public bool LargeHeap { get; set; }
		public string Name { get; set; }
		public string Theme { get; set; }
		public bool UsesCleartextTraffic { get; set; }
		public string NetworkSecurityConfig { get; set; }
		public bool RequestLegacyExternalStorage { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed partial class ServiceAttribute : Attribute
	{
		public ServiceAttribute () { }
		public bool Enabled { get; set; } = true;
		public bool Exported { get; set; }
		public string Label { get; set; }
		public string Name { get; set; }
		public string Permission { get; set; }
		public string Process { get; set; }
		public global::Android.Content.PM.ForegroundService ForegroundServiceType { get; set; }
	}


	[AttributeUsage (AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed partial class UsesPermissionAttribute : Attribute
	{
		public UsesPermissionAttribute () { }
		public UsesPermissionAttribute (string name) { Name = name; }
		public string Name { get; set; }
		public int MaxSdkVersion { get; set; }
	}

	[AttributeUsage (AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed partial class UsesFeatureAttribute : Attribute
	{
		public UsesFeatureAttribute () { }
		public UsesFeatureAttribute (string name) { Name = name; }
		public string Name { get; set; }
		public bool Required { get; set; }
		public int GLESVersion { get; set; }
	}

	[AttributeUsage (AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public sealed partial class MetaDataAttribute : Attribute
	{
		public MetaDataAttribute (string name) { Name = name; }
		public string Name { get; }
		public string Resource { get; set; }
		public string Value { get; set; }
	}
}

namespace Android.Content
{
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public sealed partial class IntentFilterAttribute : Attribute
	{
		public IntentFilterAttribute (string [] actions) { Actions = actions; }
		public string [] Actions { get; }
		public string [] Categories { get; set; }
		public string DataScheme { get; set; }
		public string DataHost { get; set; }
		public string DataMimeType { get; set; }
		public string DataPathPattern { get; set; }
		public string [] DataSchemes { get; set; }
		public string [] DataMimeTypes { get; set; }
		public string [] DataPathPatterns { get; set; }
		public string Label { get; set; }
		public int Priority { get; set; }
		public bool AutoVerify { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed partial class BroadcastReceiverAttribute : Attribute
	{
		public BroadcastReceiverAttribute () { }
		public bool Enabled { get; set; } = true;
		public bool Exported { get; set; }
		public string Label { get; set; }
		public string Name { get; set; }
		public string Permission { get; set; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed partial class ContentProviderAttribute : Attribute
	{
		public ContentProviderAttribute (string [] authorities) { Authorities = authorities; }
		public string [] Authorities { get; }
		public bool Exported { get; set; }
		public bool GrantUriPermissions { get; set; }
		public string Name { get; set; }
	}
}
