// Stand-in for the Android platform API (Android.Views gesture detectors and orientation listener): the
// detectors read the motion events the host delivers and report taps, double taps, long presses, scrolls,
// flings and pinches as Android's detectors do; orientation needs a sensor, which this machine lacks.
using System;
using Android.Content;
using Android.Runtime;

namespace Android.Views
{
	[Register ("android/view/GestureDetector", DoNotGenerateAcw = true)]
	public partial class GestureDetector : global::Java.Lang.Object
	{
		/// <summary>
		/// These are fixed pixel values here, while Android reads the slops and the minimum fling
		/// velocity from ViewConfiguration, scaled to the display.
		/// </summary>
		const int TouchSlop = 8, DoubleTapSlop = 100, DoubleTapTimeout = 300, LongPressTimeout = 500, MinFlingVelocity = 50;

		readonly IOnGestureListener listener;
		IOnDoubleTapListener doubleTap;
		float downX, downY, lastX, lastY;
		long downTime, lastUpTime = long.MinValue / 2;
		float lastUpX, lastUpY;
		MotionEvent downEvent;
		bool scrolling, longPressed, inDoubleTap;

		public GestureDetector (Context context, IOnGestureListener listener) : this (context, listener, null) { }
		/// <summary>
		/// The handler argument is ignored here, while Android posts its timed messages to that
		/// handler.
		/// </summary>
		public GestureDetector (Context context, IOnGestureListener listener, global::Android.OS.Handler handler)
		{
			this.listener = listener ?? throw new global::Java.Lang.NullPointerException ("OnGestureListener must not be null");
			doubleTap = listener as IOnDoubleTapListener;
		}
		public GestureDetector (IOnGestureListener listener) : this (null, listener) { }
		protected GestureDetector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public bool IsLongpressEnabled { get; set; } = true;
		public void SetOnDoubleTapListener (IOnDoubleTapListener onDoubleTapListener) => doubleTap = onDoubleTapListener;

		public bool OnTouchEvent (MotionEvent e)
		{
			var handled = false;
			switch (e.ActionMasked) {
			case MotionEventActions.Down:
				inDoubleTap = false;
				if (doubleTap != null && e.EventTime - lastUpTime <= DoubleTapTimeout && Near (e.GetX (), e.GetY (), lastUpX, lastUpY, DoubleTapSlop)) {
					inDoubleTap = true;
					handled |= doubleTap.OnDoubleTap (e);
					handled |= doubleTap.OnDoubleTapEvent (e);
				}
				downX = lastX = e.GetX ();
				downY = lastY = e.GetY ();
				downTime = e.EventTime;
				downEvent = MotionEvent.Obtain (e);
				scrolling = longPressed = false;
				// OnShowPress is never called here, while Android calls it when a finger stays
				// down past its tap timeout without moving.
				handled |= listener.OnDown (e);
				break;
			case MotionEventActions.Move:
				if (inDoubleTap) { handled |= doubleTap.OnDoubleTapEvent (e); break; }
				CheckLongPress (e);
				if (longPressed) break;
				float dx = lastX - e.GetX (), dy = lastY - e.GetY ();
				if (scrolling || !Near (e.GetX (), e.GetY (), downX, downY, TouchSlop)) {
					scrolling = true;
					handled |= listener.OnScroll (downEvent, e, dx, dy);
					lastX = e.GetX ();
					lastY = e.GetY ();
				}
				break;
			case MotionEventActions.Up:
				CheckLongPress (e);
				if (inDoubleTap) {
					handled |= doubleTap.OnDoubleTapEvent (e);
				} else if (longPressed) {
				} else if (!scrolling) {
					handled |= listener.OnSingleTapUp (e);
					if (doubleTap != null) {
						var up = MotionEvent.Obtain (e);
						var time = e.EventTime;
						global::Android.OS.Looper.MainLooper.EnqueueDelayed (() => { if (lastUpTime == time && !inDoubleTap) doubleTap.OnSingleTapConfirmed (up); }, DoubleTapTimeout, this);
					}
				} else {
					// The fling velocity here is the average over the whole gesture from down to
					// up, while Android measures it from recent samples with a VelocityTracker.
					var dt = Math.Max (1, e.EventTime - downTime) / 1000f;
					float vx = (e.GetX () - downX) / dt, vy = (e.GetY () - downY) / dt;
					if (Math.Abs (vx) > MinFlingVelocity || Math.Abs (vy) > MinFlingVelocity)
						handled |= listener.OnFling (downEvent, e, vx, vy);
				}
				lastUpTime = e.EventTime;
				lastUpX = e.GetX ();
				lastUpY = e.GetY ();
				inDoubleTap = false;
				break;
			case MotionEventActions.Cancel:
				scrolling = longPressed = inDoubleTap = false;
				break;
			}
			return handled;
		}

		/// <summary>
		/// A long press is only noticed when a later Move or Up event arrives after the timeout, so
		/// a finger held perfectly still fires nothing here, while Android fires OnLongPress from a
		/// timer.
		/// </summary>
		void CheckLongPress (MotionEvent e)
		{
			if (IsLongpressEnabled && !scrolling && !longPressed && !inDoubleTap && e.EventTime - downTime >= LongPressTimeout) {
				longPressed = true;
				listener.OnLongPress (downEvent);
			}
		}

		static bool Near (float x, float y, float x0, float y0, float slop) => (x - x0) * (x - x0) + (y - y0) * (y - y0) <= slop * slop;

		public interface IOnGestureListener : IJavaObject
		{
			bool OnDown (MotionEvent e);
			bool OnFling (MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
			void OnLongPress (MotionEvent e);
			bool OnScroll (MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
			void OnShowPress (MotionEvent e);
			bool OnSingleTapUp (MotionEvent e);
		}

		public interface IOnDoubleTapListener : IJavaObject
		{
			bool OnDoubleTap (MotionEvent e);
			bool OnDoubleTapEvent (MotionEvent e);
			bool OnSingleTapConfirmed (MotionEvent e);
		}

		[Register ("android/view/GestureDetector$SimpleOnGestureListener", DoNotGenerateAcw = true)]
		public partial class SimpleOnGestureListener : global::Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
		{
			public SimpleOnGestureListener () { }
			protected SimpleOnGestureListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public virtual bool OnDown (MotionEvent e) => false;
			public virtual bool OnFling (MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
			public virtual void OnLongPress (MotionEvent e) { }
			public virtual bool OnScroll (MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
			public virtual void OnShowPress (MotionEvent e) { }
			public virtual bool OnSingleTapUp (MotionEvent e) => false;
			public virtual bool OnDoubleTap (MotionEvent e) => false;
			public virtual bool OnDoubleTapEvent (MotionEvent e) => false;
			public virtual bool OnSingleTapConfirmed (MotionEvent e) => false;
		}
	}

	[Register ("android/view/ScaleGestureDetector", DoNotGenerateAcw = true)]
	public partial class ScaleGestureDetector : global::Java.Lang.Object
	{
		readonly IOnScaleGestureListener listener;
		bool inProgress;
		float span, prevSpan;

		public ScaleGestureDetector (Context context, IOnScaleGestureListener listener) { this.listener = listener; }
		protected ScaleGestureDetector (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public bool IsInProgress => inProgress;
		public float FocusX { get; private set; }
		public float FocusY { get; private set; }
		public float CurrentSpan => span;
		public float PreviousSpan => prevSpan;
		public float ScaleFactor => prevSpan > 0 ? span / prevSpan : 1f;
		public long EventTime { get; private set; }

		void Measure (MotionEvent e, int skip)
		{
			int n = 0;
			float sx = 0, sy = 0;
			for (int i = 0; i < e.PointerCount; i++) if (i != skip) { sx += e.GetX (i); sy += e.GetY (i); n++; }
			if (n == 0) return;
			FocusX = sx / n; FocusY = sy / n;
			float dev = 0;
			for (int i = 0; i < e.PointerCount; i++) if (i != skip) dev += (float) Math.Sqrt ((e.GetX (i) - FocusX) * (e.GetX (i) - FocusX) + (e.GetY (i) - FocusY) * (e.GetY (i) - FocusY));
			// The span here is twice the mean distance of the pointers from the focus, while
			// Android doubles the mean x and y deviations separately and combines them with hypot.
			span = dev / n * 2;
			EventTime = e.EventTime;
		}

		public bool OnTouchEvent (MotionEvent e)
		{
			var action = e.ActionMasked;
			if (action == MotionEventActions.Up || action == MotionEventActions.Cancel || (action == MotionEventActions.PointerUp && e.PointerCount <= 2)) {
				if (inProgress) {
					Measure (e, action == MotionEventActions.PointerUp ? e.ActionIndex : -1);
					listener.OnScaleEnd (this);
					inProgress = false;
				}
				return true;
			}
			if (e.PointerCount < 2)
				return true;
			if (!inProgress) {
				Measure (e, -1);
				prevSpan = span;
				inProgress = listener.OnScaleBegin (this);
				return true;
			}
			if (action == MotionEventActions.Move) {
				prevSpan = span;
				Measure (e, -1);
				if (listener.OnScale (this))
					prevSpan = span;
			}
			return true;
		}

		public interface IOnScaleGestureListener : IJavaObject
		{
			bool OnScale (ScaleGestureDetector detector);
			bool OnScaleBegin (ScaleGestureDetector detector);
			void OnScaleEnd (ScaleGestureDetector detector);
		}

		[Register ("android/view/ScaleGestureDetector$SimpleOnScaleGestureListener", DoNotGenerateAcw = true)]
		public partial class SimpleOnScaleGestureListener : global::Java.Lang.Object, IOnScaleGestureListener
		{
			public SimpleOnScaleGestureListener () { }
			protected SimpleOnScaleGestureListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public virtual bool OnScale (ScaleGestureDetector detector) => false;
			public virtual bool OnScaleBegin (ScaleGestureDetector detector) => true;
			public virtual void OnScaleEnd (ScaleGestureDetector detector) { }
		}
	}

	[Register ("android/view/OrientationEventListener", DoNotGenerateAcw = true)]
	public abstract partial class OrientationEventListener : global::Java.Lang.Object
	{
		public const int OrientationUnknown = -1;
		protected OrientationEventListener (Context context) { }
		protected OrientationEventListener (Context context, global::Android.Hardware.SensorDelay rate) { }
		protected OrientationEventListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public bool Enabled { get; private set; }
		/// <summary>
		/// This always returns false, so Enable never turns the listener on, while Android returns
		/// true whenever the device has an accelerometer.
		/// </summary>
		public virtual bool CanDetectOrientation () => false;
		public virtual void Enable () => Enabled = CanDetectOrientation ();
		public virtual void Disable () => Enabled = false;
		public abstract void OnOrientationChanged (int orientation);
	}

	[Register ("android/view/ViewTreeObserver", DoNotGenerateAcw = true)]
	public sealed partial class ViewTreeObserver : global::Java.Lang.Object
	{
		public ViewTreeObserver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		internal ViewTreeObserver () { }
		/// <summary>
		/// This is always true here, while Android reports false once the observer is no longer
		/// alive and then throws on its calls.
		/// </summary>
		public bool IsAlive => true;
		public event EventHandler GlobalLayout;
		internal void DispatchGlobalLayout () => GlobalLayout?.Invoke (this, EventArgs.Empty);
	}
}
