// Stand-in for the Android platform API (Android.App notifications, pending intents, activity manager):
// notifications posted are kept by id; the activity manager reports this process's memory and services.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android.App
{
	public enum NotificationImportance
	{
		Unspecified = -1000,
		None = 0,
		Min = 1,
		Low = 2,
		Default = 3,
		High = 4,
		Max = 5,
	}

	[Flags]
	public enum PendingIntentFlags
	{
		OneShot = 1073741824,
		NoCreate = 536870912,
		CancelCurrent = 268435456,
		UpdateCurrent = 134217728,
		Immutable = 67108864,
		Mutable = 33554432,
	}

	[Register ("android/app/Notification", DoNotGenerateAcw = true)]
	public partial class Notification : global::Java.Lang.Object
	{
		public Notification () { }
		protected Notification (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string ChannelId { get; set; }
		public string Title { get; set; }
		public string Text { get; set; }
		public int SmallIcon { get; set; }
		public PendingIntent ContentIntent { get; set; }
		public int Progress { get; set; }
		public int ProgressMax { get; set; }
		public bool Ongoing { get; set; }
		public bool AutoCancel { get; set; }
	}

	[Register ("android/app/NotificationChannel", DoNotGenerateAcw = true)]
	public sealed partial class NotificationChannel : global::Java.Lang.Object
	{
		public NotificationChannel (string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
		public NotificationChannel (string id, global::Java.Lang.ICharSequence name, NotificationImportance importance) : this (id, name?.ToString (), importance) { }
		public NotificationChannel (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string Id { get; }
		public string Name { get; set; }
		public string Description { get; set; }
		public NotificationImportance Importance { get; set; }
		public global::Android.Net.Uri Sound { get; private set; }
		public void SetSound (global::Android.Net.Uri sound, global::Android.Media.AudioAttributes audioAttributes) => Sound = sound;
		public void EnableVibration (bool vibration) { }
		public void EnableLights (bool lights) { }
	}

	[Register ("android/app/NotificationManager", DoNotGenerateAcw = true)]
	public partial class NotificationManager : global::Java.Lang.Object
	{
		readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel> ();
		readonly Dictionary<(string, int), Notification> active = new Dictionary<(string, int), Notification> ();
		internal NotificationManager () { }
		protected NotificationManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public IReadOnlyDictionary<(string Tag, int Id), Notification> Active { get { lock (active) return new Dictionary<(string, int), Notification> (active); } }
		/// <summary>
		/// A channel with an existing id replaces the stored one here; Android keeps the existing
		/// channel and updates only its name, its description and a lowered importance.
		/// </summary>
		public void CreateNotificationChannel (NotificationChannel channel) { lock (channels) channels [channel.Id] = channel; }
		public NotificationChannel GetNotificationChannel (string channelId) { lock (channels) return channels.TryGetValue (channelId, out var c) ? c : null; }
		public void DeleteNotificationChannel (string channelId) { lock (channels) channels.Remove (channelId); }
		public void Notify (int id, Notification notification) => Notify (null, id, notification);
		/// <summary>
		/// Stored whatever the notification's channel, while Android on API 26 and later drops
		/// notifications whose channel does not exist.
		/// </summary>
		public void Notify (string tag, int id, Notification notification) { lock (active) active [(tag, id)] = notification; }
		public void Cancel (int id) => Cancel (null, id);
		public void Cancel (string tag, int id) { lock (active) active.Remove ((tag, id)); }
		public void CancelAll () { lock (active) active.Clear (); }
		/// <summary>
		/// Always true here; on Android the user can turn notifications off.
		/// </summary>
		public bool AreNotificationsEnabled () => true;
	}

	[Register ("android/app/PendingIntent", DoNotGenerateAcw = true)]
	public sealed partial class PendingIntent : global::Java.Lang.Object
	{
		public PendingIntent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		PendingIntent (Context context, Intent intent, int requestCode, PendingIntentFlags flags, bool broadcast) { Context = context; Intent = intent; RequestCode = requestCode; Flags = flags; IsBroadcast = broadcast; }
		public Context Context { get; }
		public Intent Intent { get; }
		public int RequestCode { get; }
		public PendingIntentFlags Flags { get; }
		public bool IsBroadcast { get; }
		/// <summary>
		/// Each call builds a new object and the flags are only stored, while Android returns the
		/// matching existing PendingIntent, gives null for NoCreate when none exists and replaces
		/// extras for UpdateCurrent.
		/// </summary>
		public static PendingIntent GetActivity (Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent (context, intent, requestCode, flags, false);
		public static PendingIntent GetBroadcast (Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent (context, intent, requestCode, flags, true);
		public static PendingIntent GetService (Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent (context, intent, requestCode, flags, false);

		// Host side: the user taps the notification.
		public void Send ()
		{
			// Can be sent any number of times here; Android refuses a OneShot intent after its
			// first send.
			if (IsBroadcast) Context.SendBroadcast (Intent);
			else if (typeof (Service).IsAssignableFrom (Intent.Component?.ManagedType)) Context.StartService (Intent);
			else Context.StartActivity (Intent);
		}
	}

	[Register ("android/app/ActivityManager", DoNotGenerateAcw = true)]
	public partial class ActivityManager : global::Java.Lang.Object
	{
		internal ActivityManager () { }
		protected ActivityManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public global::Android.Content.PM.ConfigurationInfo DeviceConfigurationInfo { get; } = new global::Android.Content.PM.ConfigurationInfo ();
		/// <summary>
		/// Derived from the GC's available memory (16384 MB / 8 = 2048), while Android reports the
		/// device's per-app heap limit.
		/// </summary>
		public int MemoryClass => (int) (GC.GetGCMemoryInfo ().TotalAvailableMemoryBytes / (1024 * 1024) / 8);

		public void GetMemoryInfo (MemoryInfo outInfo)
		{
			var gc = GC.GetGCMemoryInfo ();
			outInfo.TotalMem = gc.TotalAvailableMemoryBytes;
			// Taken from this process's GC view rather than the device's RAM and low-memory
			// threshold, as Android reports them.
			outInfo.AvailMem = Math.Max (0, gc.TotalAvailableMemoryBytes - gc.MemoryLoadBytes);
			outInfo.Threshold = gc.TotalAvailableMemoryBytes / 10;
			outInfo.LowMemory = outInfo.AvailMem < outInfo.Threshold;
		}

		public IList<RunningServiceInfo> GetRunningServices (int maxNum)
		{
			var l = new List<RunningServiceInfo> ();
			foreach (var s in ServiceHost.Running) {
				if (l.Count >= maxNum) break;
				l.Add (new RunningServiceInfo { Service = new ComponentName (s.PackageName, s.GetType ()), Foreground = s.Foreground != null, Started = true });
			}
			return l;
		}

		[Register ("android/app/ActivityManager$MemoryInfo", DoNotGenerateAcw = true)]
		public partial class MemoryInfo : global::Java.Lang.Object
		{
			public MemoryInfo () { }
			protected MemoryInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public long AvailMem { get; set; }
			public long TotalMem { get; set; }
			public long Threshold { get; set; }
			public bool LowMemory { get; set; }
		}

		[Register ("android/app/ActivityManager$RunningServiceInfo", DoNotGenerateAcw = true)]
		public partial class RunningServiceInfo : global::Java.Lang.Object
		{
			public RunningServiceInfo () { }
			protected RunningServiceInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public ComponentName Service { get; set; }
			public bool Foreground { get; set; }
			public bool Started { get; set; }
		}
	}

	// What Context.GetSystemService hands out by name.
	static class SystemServices
	{
		internal static global::Java.Lang.Object Create (string name, Context context)
		{
			switch (name) {
			case Context.LayoutInflaterService: return global::Android.Views.LayoutInflater.Create (context);
			case Context.WindowService: return new global::Android.Views.WindowManager ();
			case Context.InputMethodService: return new global::Android.Views.InputMethods.InputMethodManager ();
			case Context.NotificationService: return new NotificationManager ();
			case Context.ActivityService: return new ActivityManager ();
			default: return SystemServicesDevices.Create (name, context);
			}
		}
	}

	static partial class SystemServicesDevices
	{
		static partial void CreateDevice (string name, Context context, ref global::Java.Lang.Object service);

		internal static global::Java.Lang.Object Create (string name, Context context)
		{
			global::Java.Lang.Object s = null;
			CreateDevice (name, context, ref s);
			return s;
		}
	}
}

namespace Android.Media
{
	[Register ("android/media/AudioAttributes", DoNotGenerateAcw = true)]
	public sealed partial class AudioAttributes : global::Java.Lang.Object
	{
		public AudioAttributes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}

namespace Android.Content.Res
{
	[Register ("android/content/res/ColorStateList", DoNotGenerateAcw = true)]
	public partial class ColorStateList : global::Java.Lang.Object
	{
		readonly int [][] states;
		readonly int [] colors;
		public ColorStateList (int [][] states, int [] colors) { this.states = states; this.colors = colors; }
		protected ColorStateList (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public global::Android.Graphics.Color DefaultColor => colors == null || colors.Length == 0 ? global::Android.Graphics.Color.Black : new global::Android.Graphics.Color (colors [colors.Length - 1]);
		public static ColorStateList ValueOf (global::Android.Graphics.Color color) => new ColorStateList (new [] { new int [0] }, new [] { color.ToArgb () });
	}
}
