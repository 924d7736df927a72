// Stand-in for the Android platform API (Android.Hardware.Camera, the old camera API): there is no camera on
// this machine; Open yields no camera and the callbacks run only when the host calls them.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Hardware
{
	public enum CameraError
	{
		Unknown = 1,
		EvictedError = 2,
		ServerDied = 100,
	}

	[Register ("android/hardware/Camera", DoNotGenerateAcw = true)]
	public partial class Camera : global::Java.Lang.Object
	{
		protected Camera (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>
		/// Fixed at zero in this stub, while Android counts the cameras the device has.
		/// </summary>
		public static int NumberOfCameras => 0;
		public static Camera Open () => null;
		/// <summary>
		/// Always null in this stub, while Android throws a RuntimeException when opening fails.
		/// </summary>
		public static Camera Open (int cameraId) => null;

		public interface IErrorCallback : IJavaObject
		{
			void OnError ([GeneratedEnum] CameraError error, Camera camera);
		}

		public interface IPreviewCallback : IJavaObject
		{
			void OnPreviewFrame (byte [] data, Camera camera);
		}

		public interface IPictureCallback : IJavaObject
		{
			void OnPictureTaken (byte [] data, Camera camera);
		}

		[Register ("android/hardware/Camera$Area", DoNotGenerateAcw = true)]
		public partial class Area : global::Java.Lang.Object
		{
			public Area (global::Android.Graphics.Rect rect, int weight) { Rect = rect; Weight = weight; }
			protected Area (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public global::Android.Graphics.Rect Rect { get; set; }
			public int Weight { get; set; }
		}

		// Camera settings are string values by key, as on Android.
		[Register ("android/hardware/Camera$Parameters", DoNotGenerateAcw = true)]
		public partial class Parameters : global::Java.Lang.Object
		{
			readonly Dictionary<string, string> values = new Dictionary<string, string> ();
			protected Parameters (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public string Get (string key) => values.TryGetValue (key, out var v) ? v : null;
			/// <summary>
			/// Stores any pair, while Android logs an error and keeps nothing when the key or value
			/// holds '=' or ';'.
			/// </summary>
			public void Set (string key, string value) => values [key] = value;
			public void Set (string key, int value) => values [key] = value.ToString (System.Globalization.CultureInfo.InvariantCulture);
			public string Flatten () => string.Join (";", System.Linq.Enumerable.Select (values, kv => kv.Key + "=" + kv.Value));
		}
	}
}
