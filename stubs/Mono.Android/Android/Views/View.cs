// Stand-in for the Android platform API (Android.Views.View): a view holds its state (id, tag, visibility,
// enabled, layout, padding, listeners) and raises its events when the host delivers input (PerformClick,
// PerformLongClick, DispatchTouchEvent, RequestFocus).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	[Register ("android/view/View", DoNotGenerateAcw = true)]
	public partial class View : global::Java.Lang.Object
	{
		public const int NoId = -1;

		Context context;
		ViewStates visibility = ViewStates.Visible;
		bool enabled = true;
		bool focused;
		IOnClickListener clickListener;
		IOnLongClickListener longClickListener;
		IOnTouchListener touchListener;
		IOnFocusChangeListener focusChangeListener;
		readonly Dictionary<int, global::Java.Lang.Object> keyedTags = new Dictionary<int, global::Java.Lang.Object> ();

		public View (Context context) { this.context = context; }
		public View (Context context, IAttributeSet attrs) : this (context) { }
		public View (Context context, IAttributeSet attrs, int defStyleAttr) : this (context) { }
		public View (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this (context) { }
		protected View (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public virtual Context Context => context;
		public global::Android.Content.Res.Resources Resources => context?.Resources;
		public virtual int Id { get; set; } = NoId;
		public virtual global::Java.Lang.Object Tag { get; set; }
		public virtual global::Java.Lang.Object GetTag (int key) => keyedTags.TryGetValue (key, out var v) ? v : null;
		public virtual void SetTag (int key, global::Java.Lang.Object tag) => keyedTags [key] = tag;

		public virtual ViewStates Visibility {
			get => visibility;
			// Setting visibility here only stores the value, while Android also calls
			// OnVisibilityChanged and requests a new layout when the value changes.
			set { visibility = value; }
		}

		public virtual bool Enabled { get => enabled; set => enabled = value; }
		public virtual bool Clickable { get; set; }
		public virtual bool LongClickable { get; set; }
		public virtual bool Focusable { get; set; }
		public virtual bool FocusableInTouchMode { get; set; }
		public virtual bool Selected { get; set; }
		public virtual bool Activated { get; set; }
		public virtual bool Pressed { get; set; }
		public virtual bool KeepScreenOn { get; set; }
		public virtual bool SoundEffectsEnabled { get; set; } = true;
		public virtual bool HapticFeedbackEnabled { get; set; } = true;
		public virtual float Alpha { get; set; } = 1f;
		public virtual float Rotation { get; set; }
		public virtual float ScaleX { get; set; } = 1f;
		public virtual float ScaleY { get; set; } = 1f;
		public virtual float TranslationX { get; set; }
		public virtual float TranslationY { get; set; }
		public virtual float Elevation { get; set; }
		public virtual float GetX () => Left + TranslationX;
		public virtual float GetY () => Top + TranslationY;
		public virtual void SetX (float x) => TranslationX = x - Left;
		public virtual void SetY (float y) => TranslationY = y - Top;
		public virtual string ContentDescription { get; set; }
		ViewGroup.LayoutParams layoutParameters;
		/// <summary>
		/// Unlike Android, which only requests a layout, this stub resizes the view against its
		/// parent at once through TakeSize.
		/// </summary>
		public virtual ViewGroup.LayoutParams LayoutParameters { get => layoutParameters; set { layoutParameters = value; if (Parent is View p) TakeSize (p); } }
		public virtual IViewParent Parent { get; internal set; }
		public virtual View RootView { get { View v = this; while (v.Parent is View p) v = p; return v; } }
		public virtual global::Android.OS.IBinder WindowToken => IsAttachedToWindow ? windowToken : null;
		readonly global::Android.OS.IBinder windowToken = new global::Android.OS.Binder ();
		bool attached;
		internal bool wasAttached;
		/// <summary>
		/// This stub never calls OnAttachedToWindow or OnDetachedFromWindow here, while Android
		/// calls them as a view is attached or detached.
		/// </summary>
		public virtual bool IsAttachedToWindow { get => attached; internal set { attached = value; wasAttached |= value; if (this is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) g.GetChildAt (i).IsAttachedToWindow = value; } }
		/// <summary>
		/// A view with no parent counts as shown here, while on Android a view that is not attached
		/// to a window is not shown.
		/// </summary>
		public virtual bool IsShown { get { View v = this; while (v != null) { if (v.visibility != ViewStates.Visible) return false; v = v.Parent as View; } return true; } }
		public virtual global::Android.Graphics.Drawables.Drawable Background { get; set; }
		public virtual int SolidBackgroundColor { get; private set; }
		public virtual bool WillNotDraw { get; private set; }
		public virtual int MinimumHeight { get; set; }
		public virtual int MinimumWidth { get; set; }
		public virtual int ScrollX { get; set; }
		public virtual int ScrollY { get; set; }

		// Layout: the host or the parent places the view; sizes follow.
		public int Left { get; private set; }
		public int Top { get; private set; }
		public int Right { get; private set; }
		public int Bottom { get; private set; }
		public int Width => Right - Left;
		public int Height => Bottom - Top;
		public int MeasuredWidth { get; private set; }
		public int MeasuredHeight { get; private set; }
		public int PaddingLeft { get; private set; }
		public int PaddingTop { get; private set; }
		public int PaddingRight { get; private set; }
		public int PaddingBottom { get; private set; }

		ViewTreeObserver treeObserver;
		public ViewTreeObserver ViewTreeObserver => treeObserver ??= new ViewTreeObserver ();

		public void Layout (int l, int t, int r, int b)
		{
			SetFrame (l, t, r, b);
			// The changed argument is always true here, while Android passes whether the frame
			// actually changed.
			OnLayout (true, l, t, r, b);
			treeObserver?.DispatchGlobalLayout ();
		}

		void SetFrame (int l, int t, int r, int b)
		{
			int ow = Width, oh = Height;
			Left = l; Top = t; Right = r; Bottom = b;
			if (ow != Width || oh != Height)
				OnSizeChanged (Width, Height, ow, oh);
		}

		// A view shown in a parent that has a size (the window's content frame first) takes the size its layout parameters
		// give within that parent: a number of pixels, at most the parent's; match_parent, or none, the parent's. The
		// stand-in measures no content, so a wrap_content side keeps its size. Its children follow.
		internal void TakeSize (View parent)
		{
			if (parent.Width == 0 || parent.Height == 0)
				return;
			int Side (int given, int own, int whole) => given >= 0 ? Math.Min (given, whole) : given == ViewGroup.LayoutParams.MatchParent ? whole : own;
			SetFrame (Left, Top, Left + Side (LayoutParameters?.Width ?? -1, Width, parent.Width), Top + Side (LayoutParameters?.Height ?? -1, Height, parent.Height));
			if (this is ViewGroup g)
				for (int i = 0; i < g.ChildCount; i++)
					g.GetChildAt (i).TakeSize (this);
		}

		public void Measure (int widthMeasureSpec, int heightMeasureSpec) => OnMeasure (widthMeasureSpec, heightMeasureSpec);
		protected void SetMeasuredDimension (int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }
		/// <summary>
		/// This stub ignores the spec's mode, while Android's default gives the suggested minimum
		/// size for an unspecified spec.
		/// </summary>
		protected virtual void OnMeasure (int widthMeasureSpec, int heightMeasureSpec) => SetMeasuredDimension (MeasureSpec.GetSize (widthMeasureSpec), MeasureSpec.GetSize (heightMeasureSpec));
		protected virtual void OnLayout (bool changed, int left, int top, int right, int bottom) { }
		protected virtual void OnSizeChanged (int w, int h, int oldw, int oldh) { }
		protected virtual void OnAttachedToWindow () { }
		protected virtual void OnDetachedFromWindow () { }
		protected virtual void OnFinishInflate () { }
		internal void FinishInflate () => OnFinishInflate ();
		protected virtual void OnVisibilityChanged (View changedView, ViewStates visibility) { }
		public virtual void OnWindowFocusChanged (bool hasWindowFocus) { }

		public virtual void SetPadding (int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
		public virtual void SetBackgroundColor (Color color) { SolidBackgroundColor = color.ToArgb (); Background = new global::Android.Graphics.Drawables.ColorDrawable (color); }
		public virtual void SetBackgroundResource (int resid) { BackgroundResource = resid; }
		public int BackgroundResource { get; private set; }
		public virtual void SetBackgroundDrawable (global::Android.Graphics.Drawables.Drawable d) => Background = d;
		public void SetWillNotDraw (bool willNotDraw) => WillNotDraw = willNotDraw;
		public virtual void SetMinimumHeight (int minHeight) => MinimumHeight = minHeight;
		public virtual void SetMinimumWidth (int minWidth) => MinimumWidth = minWidth;

		public virtual void Invalidate () { }
		public virtual void Invalidate (Rect dirty) { }
		public virtual void PostInvalidate () { }
		public virtual void RequestLayout () { }
		public virtual void ForceLayout () { }
		public virtual void BringToFront () { }
		/// <summary>
		/// Only OnDraw runs here, while Android's Draw also draws the background and dispatches
		/// drawing to the children.
		/// </summary>
		public virtual void Draw (Canvas canvas) => OnDraw (canvas);
		protected virtual void OnDraw (Canvas canvas) { }
		protected virtual void DispatchDraw (Canvas canvas) { }

		public bool Post (Action action) => new global::Android.OS.Handler (global::Android.OS.Looper.MainLooper).Post (action);
		public bool Post (global::Java.Lang.IRunnable action) => new global::Android.OS.Handler (global::Android.OS.Looper.MainLooper).Post (action);
		public bool PostDelayed (Action action, long delayMillis) => new global::Android.OS.Handler (global::Android.OS.Looper.MainLooper).PostDelayed (action, delayMillis);
		public bool PostDelayed (global::Java.Lang.IRunnable action, long delayMillis) => new global::Android.OS.Handler (global::Android.OS.Looper.MainLooper).PostDelayed (action, delayMillis);
		public bool RemoveCallbacks (global::Java.Lang.IRunnable action) { global::Android.OS.Looper.MainLooper.Remove (action); return true; }

		public virtual View FindViewById (int id) => FindViewTraversal (id);
		public T FindViewById<T> (int id) where T : View => FindViewById (id) as T;
		protected internal virtual View FindViewTraversal (int id) => id == Id ? this : null;
		public virtual View FindViewWithTag (global::Java.Lang.Object tag) => FindViewWithTagTraversal (tag);
		protected internal virtual View FindViewWithTagTraversal (global::Java.Lang.Object tag) => tag != null && tag.Equals (Tag) ? this : null;
		public T FindViewWithTag<T> (global::Java.Lang.Object tag) where T : View => FindViewWithTag (tag) as T;

		public virtual void GetLocationOnScreen (int [] location) => GetLocationInWindow (location);
		/// <summary>
		/// The sum here ignores translation and scroll, which Android includes, and adds no window
		/// offset, so screen and window locations always match.
		/// </summary>
		public virtual void GetLocationInWindow (int [] location)
		{
			int x = 0, y = 0;
			for (View v = this; v != null; v = v.Parent as View) { x += v.Left; y += v.Top; }
			if (location != null && location.Length >= 2) { location [0] = x; location [1] = y; }
		}
		public bool GetLocalVisibleRect (Rect r) { r?.Set (0, 0, Width, Height); return IsShown && Width > 0 && Height > 0; }
		public bool GetGlobalVisibleRect (Rect r) { var loc = new int [2]; GetLocationInWindow (loc); r?.Set (loc [0], loc [1], loc [0] + Width, loc [1] + Height); return IsShown; }
		public void GetHitRect (Rect outRect) => outRect?.Set (Left, Top, Right, Bottom);
		public void GetDrawingRect (Rect outRect) => outRect?.Set (ScrollX, ScrollY, ScrollX + Width, ScrollY + Height);

		// Focus.
		public virtual bool IsFocused => focused;
		/// <summary>
		/// True only when this view itself is focused, while on Android it is also true when a
		/// descendant holds focus.
		/// </summary>
		public virtual bool HasFocus => focused;
		/// <summary>
		/// This always focuses and returns true, without the focusable, visibility and enabled
		/// checks Android makes, and without taking focus from the view that held it.
		/// </summary>
		public bool RequestFocus () { SetFocused (true); return true; }
		public virtual void ClearFocus () => SetFocused (false);
		void SetFocused (bool value)
		{
			if (focused == value)
				return;
			focused = value;
			OnFocusChanged (value, FocusSearchDirection.Forward, null);
			var args = new FocusChangeEventArgs (value);
			FocusChange?.Invoke (this, args);
			focusChangeListener?.OnFocusChange (this, value);
		}
		protected virtual void OnFocusChanged (bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect) { }

		// Listeners and events; the host delivers input through Perform*/Dispatch*.
		public event EventHandler Click { add { click += value; Clickable = true; } remove { click -= value; } }
		EventHandler click;
		public event EventHandler<LongClickEventArgs> LongClick { add { longClick += value; LongClickable = true; } remove { longClick -= value; } }
		EventHandler<LongClickEventArgs> longClick;
		public event EventHandler<TouchEventArgs> Touch;
		public event EventHandler<FocusChangeEventArgs> FocusChange;
		public event EventHandler<KeyEventArgs> KeyPress;
		public event EventHandler<LayoutChangeEventArgs> LayoutChange;

		public void SetOnClickListener (IOnClickListener l) { clickListener = l; Clickable = l != null || Clickable; }
		public void SetOnLongClickListener (IOnLongClickListener l) { longClickListener = l; LongClickable = l != null || LongClickable; }
		public void SetOnTouchListener (IOnTouchListener l) => touchListener = l;
		public void SetOnFocusChangeListener (IOnFocusChangeListener l) => focusChangeListener = l;
		public IOnFocusChangeListener OnFocusChangeListener { get => focusChangeListener; set => focusChangeListener = value; }
		public bool HasOnClickListeners => clickListener != null || click != null;

		/// <summary>
		/// This returns false for a disabled view without calling the listeners, while Android's
		/// PerformClick calls them whether or not the view is enabled.
		/// </summary>
		public virtual bool PerformClick ()
		{
			if (!Enabled)
				return false;
			var handled = false;
			if (clickListener != null) { clickListener.OnClick (this); handled = true; }
			if (click != null) { click (this, EventArgs.Empty); handled = true; }
			return handled;
		}

		public virtual bool CallOnClick () => PerformClick ();

		public virtual bool PerformLongClick ()
		{
			if (!Enabled)
				return false;
			var handled = longClickListener?.OnLongClick (this) ?? false;
			if (longClick != null) {
				var args = new LongClickEventArgs (true);
				longClick (this, args);
				handled |= args.Handled;
			}
			return handled;
		}

		public virtual bool PerformHapticFeedback (FeedbackConstants feedbackConstant) => true;

		public virtual bool DispatchTouchEvent (MotionEvent e)
		{
			if (touchListener != null && Enabled && touchListener.OnTouch (this, e))
				return true;
			if (Touch != null) {
				var args = new TouchEventArgs (true, e);
				Touch (this, args);
				if (args.Handled)
					return true;
			}
			return OnTouchEvent (e);
		}

		public virtual bool OnTouchEvent (MotionEvent e)
		{
			// A disabled clickable view returns false here, while Android still consumes the
			// touch. Any up event also clicks here, with no pressed-state or bounds check.
			if (!Enabled || !Clickable)
				return false;
			if (e.Action == MotionEventActions.Up)
				PerformClick ();
			return true;
		}

		public virtual bool DispatchKeyEvent (KeyEvent e)
		{
			if (KeyPress != null) {
				var args = new KeyEventArgs (true, e.KeyCode, e);
				KeyPress (this, args);
				if (args.Handled)
					return true;
			}
			return e.Action == KeyEventActions.Down ? OnKeyDown (e.KeyCode, e) : OnKeyUp (e.KeyCode, e);
		}

		public virtual bool OnKeyDown (Keycode keyCode, KeyEvent e) => false;
		public virtual bool OnKeyUp (Keycode keyCode, KeyEvent e) => false;

		public interface IOnClickListener : IJavaObject { void OnClick (View v); }
		public interface IOnLongClickListener : IJavaObject { bool OnLongClick (View v); }
		public interface IOnTouchListener : IJavaObject { bool OnTouch (View v, MotionEvent e); }
		public interface IOnFocusChangeListener : IJavaObject { void OnFocusChange (View v, bool hasFocus); }
		public interface IOnLayoutChangeListener : IJavaObject { void OnLayoutChange (View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom); }

		public class LongClickEventArgs : EventArgs
		{
			public LongClickEventArgs (bool handled) { Handled = handled; }
			public bool Handled { get; set; }
		}

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs (bool handled, MotionEvent e) { Handled = handled; Event = e; }
			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}

		public class FocusChangeEventArgs : EventArgs
		{
			public FocusChangeEventArgs (bool hasFocus) { HasFocus = hasFocus; }
			public bool HasFocus { get; }
		}

		public class KeyEventArgs : EventArgs
		{
			public KeyEventArgs (bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
			public bool Handled { get; set; }
			public Keycode KeyCode { get; }
			public KeyEvent Event { get; }
		}

		public class LayoutChangeEventArgs : EventArgs
		{
		}

		public static class MeasureSpec
		{
			public const int Unspecified = 0;
			public static int GetSize (int measureSpec) => measureSpec & 0x3FFFFFFF;
			public static MeasureSpecMode GetMode (int measureSpec) => (MeasureSpecMode) (measureSpec & unchecked ((int) 0xC0000000));
			public static int MakeMeasureSpec (int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int) mode;
		}
	}

	public enum MeasureSpecMode
	{
		Unspecified = 0,
		Exactly = 1073741824,
		AtMost = -2147483648,
	}

	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	public enum FocusSearchDirection
	{
		Backward = 1,
		Forward = 2,
		Left = 17,
		Up = 33,
		Right = 66,
		Down = 130,
	}

	public enum FeedbackConstants
	{
		LongPress = 0,
		VirtualKey = 1,
		KeyboardTap = 3,
		ContextClick = 6,
	}

	public interface IViewParent : IJavaObject
	{
		IViewParent Parent { get; }
		void RequestLayout ();
	}
}
