// Stand-in for the Android platform API: what the Android system keeps for one app process (package name,
// data folder, version from the app's manifest, shared preferences, system services, registered receivers,
// granted permissions).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;

namespace Android.App
{
	/// <summary>
	/// Holds, for one process, what Android keeps per app: data folders, preferences, system
	/// services, receivers and granted permissions.
	/// </summary>
	public sealed class AppEnvironment
	{
		static AppEnvironment current;
		static readonly object gate = new object ();

		public static AppEnvironment Current {
			get {
				lock (gate)
					return current ??= new AppEnvironment ();
			}
			set {
				lock (gate)
					current = value;
			}
		}

		readonly Dictionary<string, SharedPreferences> preferences = new Dictionary<string, SharedPreferences> ();
		readonly Dictionary<string, global::Java.Lang.Object> services = new Dictionary<string, global::Java.Lang.Object> ();
		readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> receivers = new List<(BroadcastReceiver, IntentFilter)> ();
		readonly HashSet<string> granted = new HashSet<string> ();

		public AppEnvironment () : this ("com.solvarix.app", null) { }

		public AppEnvironment (string packageName, string dataDir)
		{
			PackageName = packageName;
			DataDir = dataDir ?? System.IO.Path.Combine (System.IO.Path.GetTempPath (), "android-data", packageName);
			Resources = new global::Android.Content.Res.Resources ();
			Assets = new global::Android.Content.Res.AssetManager (System.IO.Path.Combine (AppContext.BaseDirectory, "Assets"));
			// The app's native libraries lie where it is installed, as Android's nativeLibraryDir is in the app's folder.
			ApplicationInfo = new ApplicationInfo { PackageName = packageName, DataDir = DataDir, NativeLibraryDir = System.IO.Path.TrimEndingDirectorySeparator (AppContext.BaseDirectory) };
			PackageManager = new PackageManager (this);
			ContentResolver = new ContentResolver ();
			// The installed package's version, as Android takes it from the app's manifest (shipped beside the app).
			var manifest = System.IO.Path.Combine (AppContext.BaseDirectory, "AndroidManifest.xml");
			if (System.IO.File.Exists (manifest)) {
				var root = System.Xml.Linq.XDocument.Load (manifest).Root;
				System.Xml.Linq.XNamespace android = "http://schemas.android.com/apk/res/android";
				VersionName = (string) root.Attribute (android + "versionName") ?? VersionName;
				if (long.TryParse ((string) root.Attribute (android + "versionCode"), out var code))
					VersionCode = code;
			}
		}

		public string PackageName { get; }
		public string DataDir { get; }
		public string VersionName { get; set; } = "1.0";
		public long VersionCode { get; set; } = 1;
		public Application Application { get; internal set; }
		public global::Android.Content.Res.Resources Resources { get; }
		public global::Android.Content.Res.AssetManager Assets { get; }
		public ApplicationInfo ApplicationInfo { get; }
		public PackageManager PackageManager { get; }
		public ContentResolver ContentResolver { get; }

		public global::Java.IO.File Dir (string relative)
		{
			var path = System.IO.Path.Combine (DataDir, relative);
			System.IO.Directory.CreateDirectory (path);
			return new global::Java.IO.File (path);
		}

		public ISharedPreferences GetSharedPreferences (string name)
		{
			lock (preferences) {
				if (!preferences.TryGetValue (name ?? "", out var p))
					preferences [name ?? ""] = p = new SharedPreferences (System.IO.Path.Combine (DataDir, "shared_prefs", (name ?? PackageName + "_preferences") + ".xml"));
				return p;
			}
		}

		// Services a test or host puts in place (location manager, USB manager ...) are handed out by name.
		public void SetSystemService (string name, global::Java.Lang.Object service)
		{
			lock (services)
				services [name] = service;
		}

		internal global::Java.Lang.Object GetSystemService (string name, Context context)
		{
			lock (services) {
				if (services.TryGetValue (name, out var s))
					return s;
				s = SystemServices.Create (name, context);
				if (s != null && name != Context.LayoutInflaterService)
					services [name] = s;
				return s;
			}
		}

		// Runtime permissions: none is granted until the user (the host) grants it.
		public void Grant (params string [] permissions) { lock (granted) foreach (var p in permissions) granted.Add (p); }
		public void Revoke (params string [] permissions) { lock (granted) foreach (var p in permissions) granted.Remove (p); }
		/// <summary>
		/// Unlike Android, which grants normal manifest permissions at install, this stub denies
		/// every permission that Grant has not added.
		/// </summary>
		internal Permission CheckPermission (string permission) { lock (granted) return granted.Contains (permission) ? Permission.Granted : Permission.Denied; }

		internal void Register (BroadcastReceiver receiver, IntentFilter filter) { lock (receivers) receivers.Add ((receiver, filter)); }
		internal void Unregister (BroadcastReceiver receiver)
		{
			lock (receivers) {
				if (receivers.RemoveAll (r => r.Receiver == receiver) == 0)
					throw new global::Java.Lang.IllegalArgumentException ("Receiver not registered: " + receiver);
			}
		}

		internal void Broadcast (Context context, Intent intent)
		{
			(BroadcastReceiver Receiver, IntentFilter Filter) [] targets;
			lock (receivers)
				targets = receivers.ToArray ();
			// Only the action is matched in this stub. Android's filters also check categories and
			// data.
			foreach (var t in targets)
				if (t.Filter == null || t.Filter.Matches (intent.Action))
					global::Android.OS.Looper.MainLooper.Enqueue (() => t.Receiver.OnReceive (context, intent));
		}
	}
}
