// Stand-in for the Android platform API (AndroidX.Core): compat helpers for permissions, colours, drawables,
// notifications and file URIs.
using System;
using Android.App;
using Android.Content;
using Android.Runtime;

namespace AndroidX.Core.Content
{
	public static class ContextCompat
	{
		public static int GetColor (Context context, int id) => context.Resources.GetColor (id).ToArgb ();
		public static global::Android.Graphics.Drawables.Drawable GetDrawable (Context context, int id) => context.Resources.GetDrawable (id);
		public static int CheckSelfPermission (Context context, string permission) => (int) context.CheckSelfPermission (permission);
		public static global::Java.IO.File [] GetExternalFilesDirs (Context context, string type) => context.GetExternalFilesDirs (type);
		public static void StartForegroundService (Context context, Intent intent) => context.StartForegroundService (intent);
	}

	[Register ("androidx/core/content/FileProvider", DoNotGenerateAcw = true)]
	public partial class FileProvider : global::Java.Lang.Object
	{
		/// <summary>
		/// Builds the URI straight from the absolute path; AndroidX maps the file through the
		/// provider's configured paths and throws for a file outside them.
		/// </summary>
		public static global::Android.Net.Uri GetUriForFile (Context context, string authority, global::Java.IO.File file)
			=> global::Android.Net.Uri.Parse ("content://" + authority + "/" + global::Android.Net.Uri.Encode (file.AbsolutePath).Replace ("%2F", "/"));
	}
}

namespace AndroidX.Core.App
{
	public static class ActivityCompat
	{
		public static void RequestPermissions (global::Android.App.Activity activity, string [] permissions, int requestCode) => activity.RequestPermissions (permissions, requestCode);
		public static bool ShouldShowRequestPermissionRationale (global::Android.App.Activity activity, string permission) => activity.ShouldShowRequestPermissionRationale (permission);
		public static void FinishAffinity (global::Android.App.Activity activity) => activity.FinishAffinity ();
	}

	public static class NotificationManagerCompat
	{
		public static NotificationManagerCompatInstance From (Context context) => new NotificationManagerCompatInstance ((NotificationManager) context.GetSystemService (Context.NotificationService));
	}

	public sealed class NotificationManagerCompatInstance
	{
		readonly NotificationManager manager;
		internal NotificationManagerCompatInstance (NotificationManager manager) { this.manager = manager; }
		public void Notify (int id, Notification notification) => manager.Notify (id, notification);
		public void Cancel (int id) => manager.Cancel (id);
		/// <summary>
		/// Always true here; AndroidX reports whether the user has notifications enabled for the
		/// app.
		/// </summary>
		public bool AreNotificationsEnabled () => true;
	}

	public partial class NotificationCompat
	{
		public const int PriorityDefault = 0;
		public const int PriorityHigh = 1;
		public const int PriorityLow = -1;

		[Register ("androidx/core/app/NotificationCompat$Style", DoNotGenerateAcw = true)]
		public abstract partial class Style : global::Java.Lang.Object
		{
			protected Style () { }
			protected Style (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		}

		[Register ("androidx/core/app/NotificationCompat$BigTextStyle", DoNotGenerateAcw = true)]
		public partial class BigTextStyle : Style
		{
			public BigTextStyle () { }
			protected BigTextStyle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public string Text { get; private set; }
			public BigTextStyle BigText (string cs) { Text = cs; return this; }
			public BigTextStyle BigText (global::Java.Lang.ICharSequence cs) => BigText (cs?.ToString ());
		}

		[Register ("androidx/core/app/NotificationCompat$Builder", DoNotGenerateAcw = true)]
		public partial class Builder : global::Java.Lang.Object
		{
			readonly Notification n = new Notification ();
			public Builder (Context context) { }
			public Builder (Context context, string channelId) { n.ChannelId = channelId; }
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public Builder SetContentTitle (string title) { n.Title = title; return this; }
			public Builder SetContentTitle (global::Java.Lang.ICharSequence title) => SetContentTitle (title?.ToString ());
			public Builder SetContentText (string text) { n.Text = text; return this; }
			public Builder SetContentText (global::Java.Lang.ICharSequence text) => SetContentText (text?.ToString ());
			public Builder SetSmallIcon (int icon) { n.SmallIcon = icon; return this; }
			public Builder SetLargeIcon (global::Android.Graphics.Bitmap icon) => this;
			public Builder SetContentIntent (PendingIntent intent) { n.ContentIntent = intent; return this; }
			public Builder SetAutoCancel (bool autoCancel) { n.AutoCancel = autoCancel; return this; }
			public Builder SetOngoing (bool ongoing) { n.Ongoing = ongoing; return this; }
			public Builder SetOnlyAlertOnce (bool onlyAlertOnce) => this;
			public Builder SetProgress (int max, int progress, bool indeterminate) { n.ProgressMax = max; n.Progress = progress; return this; }
			/// <summary>
			/// The style, large icon, ticker, priority and alert-once settings are dropped, so, for
			/// example, a BigTextStyle's text never reaches the built notification.
			/// </summary>
			public Builder SetStyle (Style style) => this;
			public Builder SetTicker (string tickerText) => this;
			public Builder SetTicker (global::Java.Lang.ICharSequence tickerText) => this;
			public Builder SetPriority (int pri) => this;
			public Builder SetChannelId (string channelId) { n.ChannelId = channelId; return this; }
			public Notification Build () => n;
		}
	}
}

namespace AndroidX.Core.View
{
	public static class ViewCompat
	{
		public static void SetElevation (global::Android.Views.View view, float elevation) => view.Elevation = elevation;
	}
}
