// Stand-in for the Android platform API (Android.Provider): system settings and the media store.
using System;
using Android.Content;

namespace Android.Provider
{
	public static class Settings
	{
		public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
		public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
		public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";
		public const string ActionBluetoothSettings = "android.settings.BLUETOOTH_SETTINGS";
		public const string ActionSettings = "android.settings.SETTINGS";
		public const string ActionManageAllFilesAccessPermission = "android.settings.MANAGE_ALL_FILES_ACCESS_PERMISSION";

		public static class Secure
		{
			public const string AndroidId = "android_id";
			public const string LocationMode = "location_mode";

			// The device's id: derived from the app's package and data folder, stable on this machine.
			public static string GetString (ContentResolver resolver, string name)
			{
				// Any name but android_id gives null here, where Android looks up the stored
				// setting.
				if (name != AndroidId)
					return null;
				var env = global::Android.App.AppEnvironment.Current;
				using (var sha = global::System.Security.Cryptography.SHA256.Create ()) {
					var h = sha.ComputeHash (global::System.Text.Encoding.UTF8.GetBytes (env.PackageName + "|" + env.DataDir + "|" + global::System.Environment.MachineName));
					return BitConverter.ToString (h, 0, 8).Replace ("-", "").ToLowerInvariant ();
				}
			}

			/// <summary>
			/// Always returns def here; Android returns the stored value and falls back to def only
			/// when it is missing.
			/// </summary>
			public static int GetInt (ContentResolver resolver, string name, int def) => def;
		}

		public static class System
		{
			public static string GetString (ContentResolver resolver, string name) => null;
		}
	}

	public static class MediaStore
	{
		public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
		public const string ExtraOutput = "output";

		public static class Files
		{
			public static global::Android.Net.Uri GetContentUri (string volumeName) => global::Android.Net.Uri.Parse ("content://media/" + volumeName + "/file");
		}

		public static class Images
		{
			public static class Media
			{
				public static global::Android.Net.Uri ExternalContentUri => global::Android.Net.Uri.Parse ("content://media/external/images/media");
			}
		}
	}
}
