// Stand-in for the Android platform API (Android.Media recording and image reading): no recorder or camera on
// this machine; the objects hold the settings made on them.
using System;
using Android.Runtime;

namespace Android.Media
{
	[Register ("android/media/MediaRecorder", DoNotGenerateAcw = true)]
	public partial class MediaRecorder : global::Java.Lang.Object
	{
		public MediaRecorder () { }
		protected MediaRecorder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public string OutputFile { get; private set; }
		public void SetOutputFile (string path) => OutputFile = path;
		public void Prepare () { }
		/// <summary>
		/// Records nothing, so no file ever appears at OutputFile, unlike Android.
		/// </summary>
		public void Start () { }
		public void Stop () { }
		public void Reset () { }
		public void Release () { }
	}

	[Register ("android/media/CamcorderProfile", DoNotGenerateAcw = true)]
	public partial class CamcorderProfile : global::Java.Lang.Object
	{
		protected CamcorderProfile (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		/// <summary>
		/// Always false here; Android gives true for qualities a camera supports.
		/// </summary>
		public static bool HasProfile (int cameraId, CamcorderQuality quality) => false;
		public static CamcorderProfile Get (int cameraId, CamcorderQuality quality) => null;
		public int VideoFrameWidth { get; set; }
		public int VideoFrameHeight { get; set; }
		public int VideoFrameRate { get; set; }
		public int VideoBitRate { get; set; }
	}

	public enum CamcorderQuality
	{
		Low = 0,
		High = 1,
		Q480p = 4,
		Q720p = 5,
		Q1080p = 6,
		Q2160p = 8,
	}

	[Register ("android/media/Image", DoNotGenerateAcw = true)]
	public abstract partial class Image : global::Java.Lang.Object
	{
		protected Image (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public abstract int Width { get; }
		public abstract int Height { get; }
		public abstract void Close ();
	}

	[Register ("android/media/ImageReader", DoNotGenerateAcw = true)]
	public partial class ImageReader : global::Java.Lang.Object
	{
		IOnImageAvailableListener listener;
		protected ImageReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		ImageReader (int width, int height, global::Android.Graphics.ImageFormatType format, int maxImages) { Width = width; Height = height; ImageFormat = format; MaxImages = maxImages; }
		public static ImageReader NewInstance (int width, int height, global::Android.Graphics.ImageFormatType format, int maxImages) => new ImageReader (width, height, format, maxImages);
		public int Width { get; }
		public int Height { get; }
		public global::Android.Graphics.ImageFormatType ImageFormat { get; }
		public int MaxImages { get; }
		/// <summary>
		/// Null here, unlike Android's real Surface; the stored listener is never called.
		/// </summary>
		public global::Android.Views.Surface Surface => null;
		public Image AcquireLatestImage () => null;
		public Image AcquireNextImage () => null;
		public void SetOnImageAvailableListener (IOnImageAvailableListener listener, global::Android.OS.Handler handler) => this.listener = listener;
		public void Close () { }

		public interface IOnImageAvailableListener : IJavaObject
		{
			void OnImageAvailable (ImageReader reader);
		}
	}
}

namespace Android.Media
{
	// Sound output is a device: a player plays nothing here.
	[global::Android.Runtime.Register ("android/media/MediaPlayer", DoNotGenerateAcw = true)]
	public partial class MediaPlayer : global::Java.Lang.Object
	{
		public static MediaPlayer Create (global::Android.Content.Context context, int resid) => new MediaPlayer ();
		public static MediaPlayer Create (global::Android.Content.Context context, global::Android.Net.Uri uri) => new MediaPlayer ();
		/// <summary>
		/// Stays false after Start here; Android is true while playing.
		/// </summary>
		public bool IsPlaying { get; private set; }
		public virtual void Start () { }
		public virtual void Stop () { }
		public virtual void Release () { }
	}
}
