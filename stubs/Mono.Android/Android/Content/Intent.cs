// Stand-in for the Android platform API (Android.Content intents, components, filters, receivers, preferences).
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
	[Flags]
	public enum ActivityFlags
	{
		NoHistory = 1073741824,
		SingleTop = 536870912,
		NewTask = 268435456,
		MultipleTask = 134217728,
		ClearTop = 67108864,
		ForwardResult = 33554432,
		NoAnimation = 65536,
		ClearTask = 32768,
		TaskOnHome = 16384,
		ReorderToFront = 131072,
		ExcludeFromRecents = 8388608,
		ClearWhenTaskReset = 524288,
		GrantReadUriPermission = 1,
		GrantWriteUriPermission = 2,
	}

	[Register ("android/content/Intent", DoNotGenerateAcw = true)]
	public partial class Intent : global::Java.Lang.Object, IParcelable
	{
		public const string ActionView = "android.intent.action.VIEW";
		public const string ActionMain = "android.intent.action.MAIN";
		public const string ActionSend = "android.intent.action.SEND";
		public const string ActionSendto = "android.intent.action.SENDTO";
		public const string ActionChooser = "android.intent.action.CHOOSER";
		public const string ActionGetContent = "android.intent.action.GET_CONTENT";
		public const string ActionOpenDocument = "android.intent.action.OPEN_DOCUMENT";
		public const string ActionOpenDocumentTree = "android.intent.action.OPEN_DOCUMENT_TREE";
		public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
		public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
		public const string CategoryLauncher = "android.intent.category.LAUNCHER";
		public const string CategoryDefault = "android.intent.category.DEFAULT";
		public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
		public const string CategoryOpenable = "android.intent.category.OPENABLE";
		public const string ExtraText = "android.intent.extra.TEXT";
		public const string ExtraSubject = "android.intent.extra.SUBJECT";
		public const string ExtraEmail = "android.intent.extra.EMAIL";
		public const string ExtraStream = "android.intent.extra.STREAM";
		public const string ExtraTitle = "android.intent.extra.TITLE";
		public const string ExtraIntent = "android.intent.extra.INTENT";

		Bundle extras;
		readonly List<string> categories = new List<string> ();

		public Intent () { }
		public Intent (string action) { Action = action; }
		public Intent (string action, global::Android.Net.Uri uri) { Action = action; Data = uri; }
		public Intent (Context packageContext, Type type) { Component = new ComponentName (packageContext?.PackageName, type); }
		public Intent (Context packageContext, global::Java.Lang.Class cls) { Component = new ComponentName (packageContext?.PackageName, cls?.Type); }
		public Intent (Intent o)
		{
			if (o == null) return;
			Action = o.Action; Data = o.Data; Type = o.Type; Component = o.Component; Flags = o.Flags; Package = o.Package;
			if (o.extras != null) extras = new Bundle (o.extras);
			categories.AddRange (o.categories);
		}
		protected Intent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public string Action { get; set; }
		public global::Android.Net.Uri Data { get; set; }
		public string DataString => Data?.ToString ();
		public string Type { get; set; }
		public string Package { get; set; }
		public ComponentName Component { get; set; }
		public ActivityFlags Flags { get; set; }
		public ICollection<string> Categories => categories.Count == 0 ? null : categories;
		public Bundle Extras => extras == null ? null : new Bundle (extras);
		public bool HasExtra (string name) => extras != null && extras.ContainsKey (name);

		public Intent SetAction (string action) { Action = action; return this; }
		public Intent SetData (global::Android.Net.Uri data) { Data = data; Type = null; return this; }
		public Intent SetType (string type) { Type = type; Data = null; return this; }
		public Intent SetDataAndType (global::Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
		public Intent SetPackage (string packageName) { Package = packageName; return this; }
		public Intent SetFlags (ActivityFlags flags) { Flags = flags; return this; }
		public Intent AddFlags (ActivityFlags flags) { Flags |= flags; return this; }
		public Intent AddCategory (string category) { categories.Add (category); return this; }
		public Intent SetComponent (ComponentName component) { Component = component; return this; }
		public Intent SetClass (Context packageContext, Type type) { Component = new ComponentName (packageContext?.PackageName, type); return this; }
		public Intent SetClassName (Context packageContext, string className) { Component = new ComponentName (packageContext?.PackageName, className); return this; }

		Bundle X => extras ??= new Bundle ();
		public Intent PutExtra (string name, string value) { X.PutString (name, value); return this; }
		public Intent PutExtra (string name, int value) { X.PutInt (name, value); return this; }
		public Intent PutExtra (string name, long value) { X.PutLong (name, value); return this; }
		public Intent PutExtra (string name, bool value) { X.PutBoolean (name, value); return this; }
		public Intent PutExtra (string name, double value) { X.PutDouble (name, value); return this; }
		public Intent PutExtra (string name, float value) { X.PutFloat (name, value); return this; }
		public Intent PutExtra (string name, string [] value) { X.PutStringArray (name, value); return this; }
		public Intent PutExtra (string name, int [] value) { X.PutIntArray (name, value); return this; }
		public Intent PutExtra (string name, double [] value) { X.PutDoubleArray (name, value); return this; }
		public Intent PutExtra (string name, byte [] value) { X.PutByteArray (name, value); return this; }
		public Intent PutExtra (string name, Bundle value) { X.PutBundle (name, value); return this; }
		public Intent PutExtra (string name, IParcelable value) { X.PutParcelable (name, value); return this; }
		public Intent PutExtra (string name, global::Java.IO.ISerializable value) { X.PutSerializable (name, value); return this; }
		public Intent PutExtras (Bundle extras) { X.PutAll (extras); return this; }
		public Intent PutExtras (Intent src) { if (src?.extras != null) X.PutAll (src.extras); return this; }
		public void RemoveExtra (string name) => extras?.Remove (name);

		public string GetStringExtra (string name) => extras?.GetString (name);
		public int GetIntExtra (string name, int defaultValue) => extras == null ? defaultValue : extras.GetInt (name, defaultValue);
		public long GetLongExtra (string name, long defaultValue) => extras == null ? defaultValue : extras.GetLong (name, defaultValue);
		public bool GetBooleanExtra (string name, bool defaultValue) => extras == null ? defaultValue : extras.GetBoolean (name, defaultValue);
		public double GetDoubleExtra (string name, double defaultValue) => extras == null ? defaultValue : extras.GetDouble (name, defaultValue);
		public float GetFloatExtra (string name, float defaultValue) => extras == null ? defaultValue : extras.GetFloat (name, defaultValue);
		public string [] GetStringArrayExtra (string name) => extras?.GetStringArray (name);
		public int [] GetIntArrayExtra (string name) => extras?.GetIntArray (name);
		public double [] GetDoubleArrayExtra (string name) => extras?.GetDoubleArray (name);
		public byte [] GetByteArrayExtra (string name) => extras?.GetByteArray (name);
		public Bundle GetBundleExtra (string name) => extras?.GetBundle (name);
		public global::Java.Lang.Object GetParcelableExtra (string name) => extras?.GetParcelable (name);
		public global::Java.IO.ISerializable GetSerializableExtra (string name) => extras?.GetSerializable (name);

		/// <summary>
		/// ExtraTitle is stored even when title is null, so HasExtra (ExtraTitle) is true; Android
		/// adds the title only when it is not null.
		/// </summary>
		public static Intent CreateChooser (Intent target, string title) => new Intent (ActionChooser).PutExtra (ExtraIntent, target).PutExtra (ExtraTitle, title);
		public static Intent CreateChooser (Intent target, global::Java.Lang.ICharSequence title) => CreateChooser (target, title?.ToString ());
		/// <summary>
		/// The intent made here carries no category, unlike Android, which builds this from
		/// MakeMainActivity and so also adds CategoryLauncher.
		/// </summary>
		public static Intent MakeRestartActivityTask (ComponentName mainActivity) => new Intent (ActionMain) { Component = mainActivity, Flags = ActivityFlags.NewTask | ActivityFlags.ClearTask };
		public static Intent MakeMainActivity (ComponentName mainActivity) => new Intent (ActionMain) { Component = mainActivity }.AddCategory (CategoryLauncher);

		public int DescribeContents () => 0;
		/// <summary>
		/// Only the action and extras are written here, while Android's parcel also carries the
		/// data, type, flags, package, component and categories.
		/// </summary>
		public void WriteToParcel (Parcel dest, ParcelableWriteFlags flags) { dest.WriteString (Action); dest.WriteBundle (extras); }
	}

	[Register ("android/content/ComponentName", DoNotGenerateAcw = true)]
	public sealed partial class ComponentName : global::Java.Lang.Object, IParcelable
	{
		public ComponentName (string pkg, string cls) { PackageName = pkg; ClassName = cls; }
		public ComponentName (Context pkg, string cls) : this (pkg?.PackageName, cls) { }
		public ComponentName (Context pkg, Type cls) : this (pkg?.PackageName, cls) { }
		public ComponentName (string pkg, Type cls) { PackageName = pkg; ClassName = cls?.FullName; ManagedType = cls; }
		public ComponentName (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string PackageName { get; }
		public string ClassName { get; }
		/// <summary>
		/// This stub returns the full class name, while Android shortens it to a leading-dot form
		/// when the class name starts with the package name.
		/// </summary>
		public string ShortClassName => ClassName;
		internal Type ManagedType { get; }
		public string FlattenToString () => PackageName + "/" + ClassName;
		public override bool Equals (object obj) => obj is ComponentName c && c.PackageName == PackageName && c.ClassName == ClassName;
		public override int GetHashCode () => (PackageName + "/" + ClassName).GetHashCode ();
		public override string ToString () => "ComponentInfo{" + FlattenToString () + "}";
		public int DescribeContents () => 0;
		public void WriteToParcel (Parcel dest, ParcelableWriteFlags flags) { dest.WriteString (PackageName); dest.WriteString (ClassName); }
	}

	[Register ("android/content/IntentFilter", DoNotGenerateAcw = true)]
	public partial class IntentFilter : global::Java.Lang.Object
	{
		readonly List<string> actions = new List<string> ();
		public IntentFilter () { }
		public IntentFilter (string action) { actions.Add (action); }
		protected IntentFilter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public void AddAction (string action) => actions.Add (action);
		public int CountActions () => actions.Count;
		public string GetAction (int index) => actions [index];
		public bool HasAction (string action) => actions.Contains (action);
		/// <summary>
		/// Only the action is compared here, while Android's matching also checks categories, data
		/// scheme and MIME type.
		/// </summary>
		internal bool Matches (string action) => action != null && actions.Contains (action);
		public int Priority { get; set; }
	}

	[Register ("android/content/BroadcastReceiver", DoNotGenerateAcw = true)]
	public abstract partial class BroadcastReceiver : global::Java.Lang.Object
	{
		protected BroadcastReceiver () { }
		protected BroadcastReceiver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public abstract void OnReceive (Context context, Intent intent);
	}

	public interface IServiceConnection : IJavaObject
	{
		void OnServiceConnected (ComponentName name, global::Android.OS.IBinder service);
		void OnServiceDisconnected (ComponentName name);
	}

	[Register ("android/content/ActivityNotFoundException", DoNotGenerateAcw = true)]
	public partial class ActivityNotFoundException : global::Java.Lang.RuntimeException
	{
		public ActivityNotFoundException () { }
		public ActivityNotFoundException (string name) : base (name) { }
		protected ActivityNotFoundException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/content/ContentResolver", DoNotGenerateAcw = true)]
	public partial class ContentResolver : global::Java.Lang.Object
	{
		public ContentResolver () { }
		protected ContentResolver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>
		/// Only file URIs or scheme-less paths map to a local path here; content URIs give null, so
		/// the open methods throw FileNotFoundException where Android would ask the content
		/// provider.
		/// </summary>
		static string PathOf (global::Android.Net.Uri uri) => uri?.Scheme == "file" || string.IsNullOrEmpty (uri?.Scheme) ? uri?.Path : null;

		public System.IO.Stream OpenInputStream (global::Android.Net.Uri uri)
		{
			var p = PathOf (uri);
			if (p == null || !System.IO.File.Exists (p))
				throw new global::Java.IO.FileNotFoundException ("No content provider: " + uri);
			return System.IO.File.OpenRead (p);
		}

		public System.IO.Stream OpenOutputStream (global::Android.Net.Uri uri)
		{
			var p = PathOf (uri);
			if (p == null)
				throw new global::Java.IO.FileNotFoundException ("No content provider: " + uri);
			return new System.IO.FileStream (p, System.IO.FileMode.Create);
		}

		/// <summary>
		/// This stub always returns null, while Android asks the content provider for the MIME type
		/// of a content URI.
		/// </summary>
		public string GetType (global::Android.Net.Uri url) => null;

		// No content providers on this machine: queries find no rows and deletes remove none.
		public global::Android.Database.ICursor Query (global::Android.Net.Uri uri, string [] projection, string selection, string [] selectionArgs, string sortOrder) => new global::Android.Database.EmptyCursor (projection);
		public int Delete (global::Android.Net.Uri url, string where, string [] selectionArgs) => 0;
		/// <summary>
		/// This stub does nothing, while Android throws SecurityException when no persistable grant
		/// exists for the URI.
		/// </summary>
		public void TakePersistableUriPermission (global::Android.Net.Uri uri, ActivityFlags modeFlags) { }
	}

	public interface ISharedPreferences : IJavaObject
	{
		IDictionary<string, object> All { get; }
		bool Contains (string key);
		ISharedPreferencesEditor Edit ();
		bool GetBoolean (string key, bool defValue);
		float GetFloat (string key, float defValue);
		int GetInt (string key, int defValue);
		long GetLong (string key, long defValue);
		string GetString (string key, string defValue);
		ICollection<string> GetStringSet (string key, ICollection<string> defValues);
	}

	public interface ISharedPreferencesEditor : IJavaObject
	{
		void Apply ();
		ISharedPreferencesEditor Clear ();
		bool Commit ();
		ISharedPreferencesEditor PutBoolean (string key, bool value);
		ISharedPreferencesEditor PutFloat (string key, float value);
		ISharedPreferencesEditor PutInt (string key, int value);
		ISharedPreferencesEditor PutLong (string key, long value);
		ISharedPreferencesEditor PutString (string key, string value);
		ISharedPreferencesEditor PutStringSet (string key, ICollection<string> values);
		ISharedPreferencesEditor Remove (string key);
	}

	// Preferences hold typed values; an editor collects changes and applies them on Commit/Apply, which also
	// writes them to the app's shared_prefs/<name>.xml in Android's format, read back when the app starts again.
	// Reading a key as another type than it was written throws ClassCastException, as on Android.
	sealed class SharedPreferences : global::Java.Lang.Object, ISharedPreferences
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		readonly string file;

		public SharedPreferences (string file)
		{
			this.file = file;
			if (file != null && System.IO.File.Exists (file))
				Load ();
		}

		void Load ()
		{
			var doc = System.Xml.Linq.XDocument.Load (file);
			foreach (var e in doc.Root.Elements ()) {
				var name = (string) e.Attribute ("name");
				if (name == null) continue;
				var v = (string) e.Attribute ("value");
				var inv = System.Globalization.CultureInfo.InvariantCulture;
				switch (e.Name.LocalName) {
				case "string": values [name] = e.Value; break;
				case "int": values [name] = int.Parse (v, inv); break;
				case "long": values [name] = long.Parse (v, inv); break;
				case "float": values [name] = float.Parse (v, inv); break;
				case "boolean": values [name] = v == "true"; break;
				case "set": values [name] = new List<string> (System.Linq.Enumerable.Select (e.Elements ("string"), x => x.Value)); break;
				}
			}
		}

		void Save ()
		{
			if (file == null) return;
			var inv = System.Globalization.CultureInfo.InvariantCulture;
			var map = new System.Xml.Linq.XElement ("map");
			foreach (var kv in values) {
				System.Xml.Linq.XElement e;
				switch (kv.Value) {
				case string str: e = new System.Xml.Linq.XElement ("string", str); break;
				case int i: e = new System.Xml.Linq.XElement ("int", new System.Xml.Linq.XAttribute ("value", i.ToString (inv))); break;
				case long l: e = new System.Xml.Linq.XElement ("long", new System.Xml.Linq.XAttribute ("value", l.ToString (inv))); break;
				case float f: e = new System.Xml.Linq.XElement ("float", new System.Xml.Linq.XAttribute ("value", f.ToString ("R", inv))); break;
				case bool b: e = new System.Xml.Linq.XElement ("boolean", new System.Xml.Linq.XAttribute ("value", b ? "true" : "false")); break;
				case ICollection<string> set: e = new System.Xml.Linq.XElement ("set", System.Linq.Enumerable.Select (set, x => new System.Xml.Linq.XElement ("string", x))); break;
				default: continue;
				}
				e.SetAttributeValue ("name", kv.Key);
				map.Add (e);
			}
			System.IO.Directory.CreateDirectory (System.IO.Path.GetDirectoryName (file));
			new System.Xml.Linq.XDocument (new System.Xml.Linq.XDeclaration ("1.0", "utf-8", "yes"), map).Save (file);
		}

		public IDictionary<string, object> All { get { lock (values) return new Dictionary<string, object> (values); } }
		public bool Contains (string key) { lock (values) return values.ContainsKey (key); }
		public ISharedPreferencesEditor Edit () => new Editor (this);

		T Get<T> (string key, T defValue)
		{
			lock (values) {
				if (key == null || !values.TryGetValue (key, out var v))
					return defValue;
				if (v is T t)
					return t;
				throw new global::Java.Lang.ClassCastException (v.GetType ().Name + " cannot be cast to " + typeof (T).Name);
			}
		}

		public bool GetBoolean (string key, bool defValue) => Get (key, defValue);
		public float GetFloat (string key, float defValue) => Get (key, defValue);
		public int GetInt (string key, int defValue) => Get (key, defValue);
		public long GetLong (string key, long defValue) => Get (key, defValue);
		public string GetString (string key, string defValue) => Get (key, defValue);
		public ICollection<string> GetStringSet (string key, ICollection<string> defValues) => Get (key, defValues);

		sealed class Editor : global::Java.Lang.Object, ISharedPreferencesEditor
		{
			readonly SharedPreferences owner;
			readonly Dictionary<string, object> changes = new Dictionary<string, object> ();
			readonly HashSet<string> removed = new HashSet<string> ();
			bool clear;
			public Editor (SharedPreferences owner) { this.owner = owner; }

			ISharedPreferencesEditor Put (string key, object value)
			{
				if (value == null) { removed.Add (key); changes.Remove (key); }
				else { changes [key] = value; removed.Remove (key); }
				return this;
			}

			public ISharedPreferencesEditor PutBoolean (string key, bool value) => Put (key, value);
			public ISharedPreferencesEditor PutFloat (string key, float value) => Put (key, value);
			public ISharedPreferencesEditor PutInt (string key, int value) => Put (key, value);
			public ISharedPreferencesEditor PutLong (string key, long value) => Put (key, value);
			public ISharedPreferencesEditor PutString (string key, string value) => Put (key, value);
			public ISharedPreferencesEditor PutStringSet (string key, ICollection<string> values) => Put (key, values == null ? null : new List<string> (values));
			public ISharedPreferencesEditor Remove (string key) { removed.Add (key); changes.Remove (key); return this; }
			public ISharedPreferencesEditor Clear () { clear = true; return this; }

			public bool Commit ()
			{
				lock (owner.values) {
					if (clear) owner.values.Clear ();
					foreach (var k in removed) owner.values.Remove (k);
					foreach (var kv in changes) owner.values [kv.Key] = kv.Value;
					owner.Save ();
				}
				changes.Clear (); removed.Clear (); clear = false;
				return true;
			}

			/// <summary>
			/// Apply runs Commit synchronously here, writing the file before it returns; Android's
			/// Apply updates memory at once and writes to disk in the background.
			/// </summary>
			public void Apply () => Commit ();
		}
	}

	public interface IDialogInterface : IJavaObject
	{
		void Cancel ();
		void Dismiss ();
	}

	public interface IDialogInterfaceOnClickListener : IJavaObject { void OnClick (IDialogInterface dialog, int which); }
	public interface IDialogInterfaceOnCancelListener : IJavaObject { void OnCancel (IDialogInterface dialog); }
	public interface IDialogInterfaceOnDismissListener : IJavaObject { void OnDismiss (IDialogInterface dialog); }
	public interface IDialogInterfaceOnKeyListener : IJavaObject { bool OnKey (IDialogInterface dialog, global::Android.Views.Keycode keyCode, global::Android.Views.KeyEvent e); }
	public interface IDialogInterfaceOnMultiChoiceClickListener : IJavaObject { void OnClick (IDialogInterface dialog, int which, bool isChecked); }

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs (int which) { Which = which; }
		public int Which { get; }
	}

	public class DialogKeyEventArgs : EventArgs
	{
		public DialogKeyEventArgs (bool handled, global::Android.Views.Keycode keyCode, global::Android.Views.KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
		public bool Handled { get; set; }
		public global::Android.Views.Keycode KeyCode { get; }
		public global::Android.Views.KeyEvent Event { get; }
	}

	public class DialogMultiChoiceClickEventArgs : EventArgs
	{
		public DialogMultiChoiceClickEventArgs (int which, bool isChecked) { Which = which; IsChecked = isChecked; }
		public int Which { get; }
		public bool IsChecked { get; }
	}

	public enum DialogButtonType
	{
		Positive = -1,
		Negative = -2,
		Neutral = -3,
	}

	public static class DialogInterface
	{
		public const int ButtonPositive = -1;
		public const int ButtonNegative = -2;
		public const int ButtonNeutral = -3;
	}

	[Register ("android/content/IntentSender", DoNotGenerateAcw = true)]
	public partial class IntentSender : global::Java.Lang.Object
	{
		protected IntentSender (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		[Register ("android/content/IntentSender$SendIntentException", DoNotGenerateAcw = true)]
		public partial class SendIntentException : global::Android.Util.AndroidException
		{
			public SendIntentException () { }
			public SendIntentException (string name) : base (name) { }
			protected SendIntentException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		}
	}
}

namespace Java.Lang
{
	[Register ("java/lang/ClassCastException", DoNotGenerateAcw = true)]
	public partial class ClassCastException : RuntimeException
	{
		public ClassCastException () { }
		public ClassCastException (string message) : base (message) { }
		protected ClassCastException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
