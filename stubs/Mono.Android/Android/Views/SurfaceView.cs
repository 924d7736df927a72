// Stand-in for the Android platform API (Android.Views surfaces): a surface view has a holder that keeps its
// callbacks; no surface is ever created on this machine, so the callbacks run only when the host calls them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	public interface ISurfaceHolderCallback : IJavaObject
	{
		void SurfaceChanged (ISurfaceHolder holder, [GeneratedEnum] Format format, int width, int height);
		void SurfaceCreated (ISurfaceHolder holder);
		void SurfaceDestroyed (ISurfaceHolder holder);
	}

	public interface ISurfaceHolder : IJavaObject
	{
		Surface Surface { get; }
		bool IsCreating { get; }
		Rect SurfaceFrame { get; }
		void AddCallback (ISurfaceHolderCallback callback);
		void RemoveCallback (ISurfaceHolderCallback callback);
		void SetFixedSize (int width, int height);
		void SetFormat ([GeneratedEnum] Format format);
		void SetKeepScreenOn (bool screenOn);
		void SetSizeFromLayout ();
		void SetType ([GeneratedEnum] SurfaceType type);
		Canvas LockCanvas ();
		void UnlockCanvasAndPost (Canvas canvas);
	}

	public enum SurfaceType
	{
		Normal = 0,
		Hardware = 1,
		Gpu = 2,
		PushBuffers = 3,
	}

	[Register ("android/view/Surface", DoNotGenerateAcw = true)]
	public partial class Surface : global::Java.Lang.Object, global::Android.OS.IParcelable
	{
		public Surface (SurfaceTexture surfaceTexture) { }
		protected Surface (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		/// <summary>
		/// Always false in this stub, even for a surface built from a SurfaceTexture, which Android
		/// reports valid until it is released.
		/// </summary>
		public bool IsValid => false;
		public virtual void Release () { }
		public int DescribeContents () => 0;
		public void WriteToParcel (global::Android.OS.Parcel dest, global::Android.OS.ParcelableWriteFlags flags) { }
	}

	sealed class SurfaceHolder : global::Java.Lang.Object, ISurfaceHolder
	{
		readonly List<ISurfaceHolderCallback> callbacks = new List<ISurfaceHolderCallback> ();
		/// <summary>
		/// Always null in this stub, unlike Android, where the holder returns its surface object
		/// even before that surface is valid.
		/// </summary>
		public Surface Surface => null;
		public bool IsCreating => false;
		public Rect SurfaceFrame { get; } = new Rect ();
		public Format Format { get; private set; }
		public void AddCallback (ISurfaceHolderCallback callback) { if (callback != null && !callbacks.Contains (callback)) callbacks.Add (callback); }
		public void RemoveCallback (ISurfaceHolderCallback callback) => callbacks.Remove (callback);
		public void SetFixedSize (int width, int height) => SurfaceFrame.Set (0, 0, width, height);
		public void SetFormat (Format format) => Format = format;
		public void SetKeepScreenOn (bool screenOn) { }
		public void SetSizeFromLayout () { }
		public void SetType (SurfaceType type) { }
		public Canvas LockCanvas () => null;
		public void UnlockCanvasAndPost (Canvas canvas) { }
		internal IEnumerable<ISurfaceHolderCallback> Callbacks => callbacks.ToArray ();
	}

	[Register ("android/view/SurfaceView", DoNotGenerateAcw = true)]
	public partial class SurfaceView : View
	{
		readonly SurfaceHolder holder = new SurfaceHolder ();

		public SurfaceView (Context context) : base (context) { }
		public SurfaceView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public SurfaceView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public SurfaceView (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected SurfaceView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public virtual ISurfaceHolder Holder => holder;
		public virtual void SetZOrderOnTop (bool onTop) { }
		public virtual void SetZOrderMediaOverlay (bool isMediaOverlay) { }
	}
}
