// Stand-in for the Android platform API (Android.Hardware.Camera2): there is no camera on this machine; the
// request builder and results hold the values set on them.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Hardware.Camera2
{
	[Register ("android/hardware/camera2/CameraMetadata", DoNotGenerateAcw = true)]
	public abstract partial class CameraMetadata : global::Java.Lang.Object
	{
		protected CameraMetadata () { }
		protected CameraMetadata (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/hardware/camera2/CameraCharacteristics", DoNotGenerateAcw = true)]
	public sealed partial class CameraCharacteristics : CameraMetadata
	{
		readonly Dictionary<string, global::Java.Lang.Object> values = new Dictionary<string, global::Java.Lang.Object> ();
		public CameraCharacteristics (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		/// <summary>
		/// Nothing ever fills this stub's values, so Get gives null for every key, whereas Android
		/// returns the camera's value for a supported key.
		/// </summary>
		public global::Java.Lang.Object Get (Key key) => key != null && values.TryGetValue (key.Name, out var v) ? v : null;

		[Register ("android/hardware/camera2/CameraCharacteristics$Key", DoNotGenerateAcw = true)]
		public sealed partial class Key : global::Java.Lang.Object
		{
			public Key (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			internal Key (string name) { Name = name; }
			public string Name { get; }
		}
	}

	[Register ("android/hardware/camera2/CaptureRequest", DoNotGenerateAcw = true)]
	public sealed partial class CaptureRequest : CameraMetadata
	{
		internal readonly Dictionary<string, global::Java.Lang.Object> values = new Dictionary<string, global::Java.Lang.Object> ();
		public CaptureRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		internal CaptureRequest () { }
		public global::Java.Lang.Object Get (Key key) => key != null && values.TryGetValue (key.Name, out var v) ? v : null;
		public global::Java.Lang.Object Tag { get; internal set; }

		[Register ("android/hardware/camera2/CaptureRequest$Key", DoNotGenerateAcw = true)]
		public sealed partial class Key : global::Java.Lang.Object
		{
			public Key (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public Key (string name, global::Java.Lang.Class type) { Name = name; }
			public string Name { get; }
		}

		[Register ("android/hardware/camera2/CaptureRequest$Builder", DoNotGenerateAcw = true)]
		public sealed partial class Builder : global::Java.Lang.Object
		{
			readonly CaptureRequest request = new CaptureRequest ();
			public Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public global::Java.Lang.Object Get (Key key) => request.Get (key);
			public void Set (Key key, global::Java.Lang.Object value) { if (key != null) request.values [key.Name] = value; }
			public void SetTag (global::Java.Lang.Object tag) => request.Tag = tag;
			/// <summary>
			/// AddTarget and RemoveTarget ignore the surface in this stub; Android records it as an
			/// output surface of the request being built.
			/// </summary>
			public void AddTarget (global::Android.Views.Surface outputTarget) { }
			public void RemoveTarget (global::Android.Views.Surface outputTarget) { }
			public CaptureRequest Build () { var r = new CaptureRequest { Tag = request.Tag }; foreach (var kv in request.values) r.values [kv.Key] = kv.Value; return r; }
		}
	}

	[Register ("android/hardware/camera2/CaptureResult", DoNotGenerateAcw = true)]
	public partial class CaptureResult : CameraMetadata
	{
		readonly Dictionary<string, global::Java.Lang.Object> values = new Dictionary<string, global::Java.Lang.Object> ();
		protected CaptureResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public global::Java.Lang.Object Get (Key key) => key != null && values.TryGetValue (key.Name, out var v) ? v : null;
		public CaptureRequest Request { get; internal set; }

		[Register ("android/hardware/camera2/CaptureResult$Key", DoNotGenerateAcw = true)]
		public sealed partial class Key : global::Java.Lang.Object
		{
			public Key (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public Key (string name, global::Java.Lang.Class type) { Name = name; }
			public string Name { get; }
		}
	}

	[Register ("android/hardware/camera2/TotalCaptureResult", DoNotGenerateAcw = true)]
	public sealed partial class TotalCaptureResult : CaptureResult
	{
		public TotalCaptureResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/hardware/camera2/CameraManager", DoNotGenerateAcw = true)]
	public sealed partial class CameraManager : global::Java.Lang.Object
	{
		public CameraManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		internal CameraManager () { }
		/// <summary>
		/// Always an empty list in this stub; Android lists the identifiers of the device's
		/// cameras.
		/// </summary>
		public string [] GetCameraIdList () => new string [0];
		/// <summary>
		/// Always throws CameraAccessException here, whatever the id; Android returns the
		/// characteristics of a camera it knows.
		/// </summary>
		public CameraCharacteristics GetCameraCharacteristics (string cameraId) => throw new CameraAccessException ("No camera " + cameraId);
	}

	[Register ("android/hardware/camera2/CameraAccessException", DoNotGenerateAcw = true)]
	public partial class CameraAccessException : global::Android.Util.AndroidException
	{
		public CameraAccessException (string message) : base (message) { }
		protected CameraAccessException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}

namespace Android.Hardware.Camera2.Params
{
	[Register ("android/hardware/camera2/params/MeteringRectangle", DoNotGenerateAcw = true)]
	public sealed partial class MeteringRectangle : global::Java.Lang.Object
	{
		public const int MeteringWeightMax = 1000;
		public const int MeteringWeightMin = 0;
		public const int MeteringWeightDontCare = 0;

		public MeteringRectangle (int x, int y, int width, int height, int meteringWeight) { X = x; Y = y; Width = width; Height = height; MeteringWeight = meteringWeight; }
		public MeteringRectangle (global::Android.Graphics.Rect rect, int meteringWeight) : this (rect.Left, rect.Top, rect.Width (), rect.Height (), meteringWeight) { }
		public MeteringRectangle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int X { get; }
		public int Y { get; }
		public int Width { get; }
		public int Height { get; }
		public int MeteringWeight { get; }
		public global::Android.Graphics.Rect Rect => new global::Android.Graphics.Rect (X, Y, X + Width, Y + Height);
	}
}

namespace Android.Util
{
	[Register ("android/util/AndroidException", DoNotGenerateAcw = true)]
	public partial class AndroidException : global::Java.Lang.Exception
	{
		public AndroidException () { }
		public AndroidException (string name) : base (name) { }
		protected AndroidException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
