// Stand-in for the Android platform API (Android.Widget layouts, images, progress, toasts): layouts hold their
// children (ViewGroup); images hold what was set; progress bars hold progress and max; toasts are recorded.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	public enum Orientation
	{
		Horizontal = 0,
		Vertical = 1,
	}

	[Register ("android/widget/LinearLayout", DoNotGenerateAcw = true)]
	public partial class LinearLayout : ViewGroup
	{
		public LinearLayout (Context context) : base (context) { }
		public LinearLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public LinearLayout (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public LinearLayout (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected LinearLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public Orientation Orientation { get; set; }
		public float WeightSum { get; set; } = -1f;
		public GravityFlags Gravity { get; private set; }
		public void SetGravity (GravityFlags gravity) => Gravity = gravity;

		// The children not gone side by side (one under another) in equal shares, each across the layout's height
		// (width): the stand-in measures no content.
		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
			var shown = new List<View> ();
			for (int i = 0; i < ChildCount; i++)
				if (GetChildAt (i).Visibility != ViewStates.Gone) shown.Add (GetChildAt (i));
			for (int i = 0, n = shown.Count; i < n; i++)
				if (Orientation == Orientation.Horizontal) shown [i].Layout ((r - l) * i / n, 0, (r - l) * (i + 1) / n, b - t);
				else shown [i].Layout (0, (b - t) * i / n, r - l, (b - t) * (i + 1) / n);
		}

		[Register ("android/widget/LinearLayout$LayoutParams", DoNotGenerateAcw = true)]
		public new partial class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			public LayoutParams (int width, int height, float weight) : base (width, height) { Weight = weight; }
			public LayoutParams (ViewGroup.LayoutParams p) : base (p) { }
			public LayoutParams (Context c, IAttributeSet attrs) : base (c, attrs) { }
			protected LayoutParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public float Weight { get; set; }
			public GravityFlags Gravity { get; set; } = (GravityFlags) (-1);
		}
	}

	[Register ("android/widget/RelativeLayout", DoNotGenerateAcw = true)]
	public partial class RelativeLayout : ViewGroup
	{
		public RelativeLayout (Context context) : base (context) { }
		public RelativeLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public RelativeLayout (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected RelativeLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public GravityFlags Gravity { get; private set; }
		public void SetGravity (GravityFlags gravity) => Gravity = gravity;

		[Register ("android/widget/RelativeLayout$LayoutParams", DoNotGenerateAcw = true)]
		public new partial class LayoutParams : MarginLayoutParams
		{
			readonly Dictionary<LayoutRules, int> rules = new Dictionary<LayoutRules, int> ();
			public LayoutParams (int width, int height) : base (width, height) { }
			public LayoutParams (ViewGroup.LayoutParams p) : base (p) { }
			protected LayoutParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public void AddRule (LayoutRules verb) => rules [verb] = -1;
			public void AddRule (LayoutRules verb, int subject) => rules [verb] = subject;
			public void RemoveRule (LayoutRules verb) => rules.Remove (verb);
			public int GetRule (LayoutRules verb) => rules.TryGetValue (verb, out var v) ? v : 0;
		}
	}

	public enum LayoutRules
	{
		LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignBaseline = 4, AlignLeft = 5, AlignTop = 6, AlignRight = 7,
		AlignBottom = 8, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12,
		CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15, StartOf = 16, EndOf = 17,
		AlignStart = 18, AlignEnd = 19, AlignParentStart = 20, AlignParentEnd = 21,
	}

	[Register ("android/widget/TableLayout", DoNotGenerateAcw = true)]
	public partial class TableLayout : LinearLayout
	{
		public TableLayout (Context context) : base (context) { Orientation = Orientation.Vertical; }
		public TableLayout (Context context, IAttributeSet attrs) : base (context, attrs) { Orientation = Orientation.Vertical; }
		protected TableLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		/// <summary>
		/// Ignored in this stub; Android marks the column stretchable so that it takes up spare row
		/// width.
		/// </summary>
		public void SetColumnStretchable (int columnIndex, bool isStretchable) { }
		public bool StretchAllColumns { get; set; }
	}

	[Register ("android/widget/TableRow", DoNotGenerateAcw = true)]
	public partial class TableRow : LinearLayout
	{
		public TableRow (Context context) : base (context) { }
		public TableRow (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected TableRow (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/widget/ScrollView", DoNotGenerateAcw = true)]
	public partial class ScrollView : FrameLayout
	{
		public ScrollView (Context context) : base (context) { }
		public ScrollView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public ScrollView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected ScrollView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public bool FillViewport { get; set; }
		/// <summary>
		/// Offsets are stored as given with no clamping, where Android's ScrollView keeps the
		/// scroll inside its child's range; the smooth variants below also jump at once instead of
		/// animating.
		/// </summary>
		public void ScrollTo (int x, int y) { ScrollX = x; ScrollY = y; }
		public void ScrollBy (int x, int y) { ScrollX += x; ScrollY += y; }
		public void SmoothScrollTo (int x, int y) => ScrollTo (x, y);
		public void SmoothScrollBy (int dx, int dy) => ScrollBy (dx, dy);
		/// <summary>
		/// Down stores a fixed large offset rather than the content's end, any other direction goes
		/// to 0, and true is returned every time; Android scrolls to the child's bottom edge.
		/// </summary>
		public bool FullScroll (FocusSearchDirection direction) { ScrollY = direction == FocusSearchDirection.Down ? int.MaxValue / 2 : 0; return true; }
	}

	[Register ("android/widget/HorizontalScrollView", DoNotGenerateAcw = true)]
	public partial class HorizontalScrollView : FrameLayout
	{
		public HorizontalScrollView (Context context) : base (context) { }
		public HorizontalScrollView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected HorizontalScrollView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		/// <summary>
		/// As in ScrollView here, offsets are stored unclamped and smooth scrolls are immediate,
		/// while Android clamps to the child's width and animates.
		/// </summary>
		public void ScrollTo (int x, int y) { ScrollX = x; ScrollY = y; }
		public void SmoothScrollTo (int x, int y) => ScrollTo (x, y);
		public void SmoothScrollBy (int dx, int dy) { ScrollX += dx; ScrollY += dy; }
	}

	// Shows one child at a time.
	[Register ("android/widget/ViewAnimator", DoNotGenerateAcw = true)]
	public partial class ViewAnimator : FrameLayout
	{
		int displayed;
		public ViewAnimator (Context context) : base (context) { }
		public ViewAnimator (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected ViewAnimator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public int DisplayedChild {
			get => displayed;
			set {
				var n = ChildCount;
				displayed = n == 0 ? 0 : value >= n ? 0 : value < 0 ? n - 1 : value;
				for (int i = 0; i < n; i++)
					GetChildAt (i).Visibility = i == displayed ? ViewStates.Visible : ViewStates.Gone;
			}
		}

		public View CurrentView => GetChildAt (displayed);
		public void ShowNext () => DisplayedChild = displayed + 1;
		public void ShowPrevious () => DisplayedChild = displayed - 1;
		/// <summary>
		/// Both animation setters are ignored here; Android loads the animation and plays it when
		/// the shown child changes.
		/// </summary>
		public void SetInAnimation (Context context, int resourceID) { }
		public void SetOutAnimation (Context context, int resourceID) { }

		/// <summary>
		/// Only the first child added is shown, and DisplayedChild never moves. Android's
		/// ViewAnimator raises the displayed index when a child is inserted at or before it, so the
		/// same child stays on screen.
		/// </summary>
		public override void AddView (View child, int index, ViewGroup.LayoutParams @params)
		{
			base.AddView (child, index, @params);
			child.Visibility = ChildCount == 1 ? ViewStates.Visible : ViewStates.Gone;
		}
	}

	[Register ("android/widget/ViewFlipper", DoNotGenerateAcw = true)]
	public partial class ViewFlipper : ViewAnimator
	{
		public ViewFlipper (Context context) : base (context) { }
		public ViewFlipper (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected ViewFlipper (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public bool IsFlipping { get; private set; }
		/// <summary>
		/// Only the flag changes here; Android's ViewFlipper also moves to the next child on a
		/// timer while it is attached and visible.
		/// </summary>
		public void StartFlipping () => IsFlipping = true;
		public void StopFlipping () => IsFlipping = false;
	}

	[Register ("android/widget/ImageView", DoNotGenerateAcw = true)]
	public partial class ImageView : View
	{
		public ImageView (Context context) : base (context) { }
		public ImageView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public ImageView (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public ImageView (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected ImageView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public global::Android.Graphics.Drawables.Drawable Drawable { get; private set; }
		public int ImageResource { get; private set; }
		public global::Android.Net.Uri ImageUri { get; private set; }
		public ColorFilter ColorFilter { get; private set; }
		ScaleType scaleType = ScaleType.FitCenter;
		public ScaleType GetScaleType () => scaleType;
		public bool AdjustViewBounds { get; set; }
		public virtual void SetImageBitmap (Bitmap bm) => SetImageDrawable (bm == null ? null : new global::Android.Graphics.Drawables.BitmapDrawable (bm));
		public virtual void SetImageDrawable (global::Android.Graphics.Drawables.Drawable drawable) { Drawable = drawable; ImageResource = 0; ImageUri = null; }
		public virtual void SetImageResource (int resId) { Drawable = resId == 0 ? null : new global::Android.Graphics.Drawables.ResourceDrawable (resId); ImageResource = resId; ImageUri = null; }
		public virtual void SetImageURI (global::Android.Net.Uri uri) { ImageUri = uri; Drawable = uri == null ? null : global::Android.Graphics.Drawables.Drawable.CreateFromPath (uri.Path); }
		public void SetColorFilter (Color color) => ColorFilter = new PorterDuffColorFilter (color, PorterDuff.Mode.SrcAtop);
		public void SetColorFilter (Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter (color, mode);
		public void SetColorFilter (ColorFilter cf) => ColorFilter = cf;
		public void ClearColorFilter () => ColorFilter = null;
		public void SetScaleType (ScaleType scaleType) => this.scaleType = scaleType;

	// Android's ImageView.ScaleType, nested as the binding has it.
	public sealed class ScaleType
	{
		readonly string name;
		ScaleType (string name) { this.name = name; }
		public static ScaleType Matrix { get; } = new ScaleType ("MATRIX");
		public static ScaleType FitXy { get; } = new ScaleType ("FIT_XY");
		public static ScaleType FitStart { get; } = new ScaleType ("FIT_START");
		public static ScaleType FitCenter { get; } = new ScaleType ("FIT_CENTER");
		public static ScaleType FitEnd { get; } = new ScaleType ("FIT_END");
		public static ScaleType Center { get; } = new ScaleType ("CENTER");
		public static ScaleType CenterCrop { get; } = new ScaleType ("CENTER_CROP");
		public static ScaleType CenterInside { get; } = new ScaleType ("CENTER_INSIDE");
		public override string ToString () => name;
	}
	}

	[Register ("android/widget/ImageButton", DoNotGenerateAcw = true)]
	public partial class ImageButton : ImageView
	{
		/// <summary>
		/// Only Clickable is set; Android's ImageButton also makes itself focusable.
		/// </summary>
		public ImageButton (Context context) : base (context) { Clickable = true; }
		public ImageButton (Context context, IAttributeSet attrs) : base (context, attrs) { Clickable = true; }
		public ImageButton (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { Clickable = true; }
		public ImageButton (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { Clickable = true; }
		protected ImageButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("android/widget/ProgressBar", DoNotGenerateAcw = true)]
	public partial class ProgressBar : View
	{
		int progress, max = 100;
		public ProgressBar (Context context) : base (context) { }
		public ProgressBar (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public ProgressBar (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected ProgressBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>
		/// Negative values are raised to 0 rather than to Min as Android does, and Min's setter
		/// below moves neither Max nor Progress, where Android keeps both in range.
		/// </summary>
		public virtual int Max { get => max; set { max = Math.Max (0, value); if (progress > max) Progress = max; } }
		public virtual int Min { get; set; }
		public virtual int Progress {
			get => progress;
			set {
				// In indeterminate mode Android ignores progress changes; here Indeterminate has
				// no effect, so the clamp-and-notify path always runs.
				var v = Math.Max (Min, Math.Min (max, value));
				if (v == progress) return;
				progress = v;
				OnProgressChanged (v, false);
			}
		}
		internal virtual void OnProgressChanged (int value, bool fromUser) { }
		public int SecondaryProgress { get; set; }
		public bool Indeterminate { get; set; }
		// Each progress bar has its theme's indeterminate drawable from the start.
		public global::Android.Graphics.Drawables.Drawable IndeterminateDrawable { get; set; } = new global::Android.Graphics.Drawables.ColorDrawable ();
		public global::Android.Graphics.Drawables.Drawable ProgressDrawable { get; set; }
		public void IncrementProgressBy (int diff) => Progress = progress + diff;
		/// <summary>
		/// The animate flag is ignored: the value is set at once.
		/// </summary>
		public void SetProgress (int progress, bool animate) => Progress = progress;
	}

	[Register ("android/widget/AbsSeekBar", DoNotGenerateAcw = true)]
	public abstract partial class AbsSeekBar : ProgressBar
	{
		protected AbsSeekBar (Context context) : base (context) { }
		protected AbsSeekBar (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected AbsSeekBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public global::Android.Graphics.Drawables.Drawable Thumb { get; set; }
	}

	[Register ("android/widget/SeekBar", DoNotGenerateAcw = true)]
	public partial class SeekBar : AbsSeekBar
	{
		IOnSeekBarChangeListener listener;
		public SeekBar (Context context) : base (context) { }
		public SeekBar (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected SeekBar (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public void SetOnSeekBarChangeListener (IOnSeekBarChangeListener l) => listener = l;
		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
		public event EventHandler<StartTrackingTouchEventArgs> StartTrackingTouch;
		public event EventHandler<StopTrackingTouchEventArgs> StopTrackingTouch;
		bool fromUser;

		internal override void OnProgressChanged (int value, bool _)
		{
			listener?.OnProgressChanged (this, value, fromUser);
			ProgressChanged?.Invoke (this, new ProgressChangedEventArgs (this, value, fromUser));
		}

		// Host side: the user drags the thumb to a value.
		public void Drag (int value)
		{
			listener?.OnStartTrackingTouch (this);
			StartTrackingTouch?.Invoke (this, new StartTrackingTouchEventArgs (this));
			fromUser = true;
			try { Progress = value; } finally { fromUser = false; }
			listener?.OnStopTrackingTouch (this);
			StopTrackingTouch?.Invoke (this, new StopTrackingTouchEventArgs (this));
		}

		public interface IOnSeekBarChangeListener : IJavaObject
		{
			void OnProgressChanged (SeekBar seekBar, int progress, bool fromUser);
			void OnStartTrackingTouch (SeekBar seekBar);
			void OnStopTrackingTouch (SeekBar seekBar);
		}

		public class ProgressChangedEventArgs : EventArgs
		{
			public ProgressChangedEventArgs (SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
			public SeekBar SeekBar { get; }
			public int Progress { get; }
			public bool FromUser { get; }
		}

		public class StartTrackingTouchEventArgs : EventArgs { public StartTrackingTouchEventArgs (SeekBar s) { SeekBar = s; } public SeekBar SeekBar { get; } }
		public class StopTrackingTouchEventArgs : EventArgs { public StopTrackingTouchEventArgs (SeekBar s) { SeekBar = s; } public SeekBar SeekBar { get; } }
	}

	public enum ToastLength
	{
		Short = 0,
		Long = 1,
	}

	// Toasts shown are recorded (the host prints them).
	[Register ("android/widget/Toast", DoNotGenerateAcw = true)]
	public partial class Toast : global::Java.Lang.Object
	{
		static readonly List<Toast> shown = new List<Toast> ();
		public static event Action<Toast> Shown;
		public static IReadOnlyList<Toast> History { get { lock (shown) return shown.ToArray (); } }

		readonly Context context;
		public Toast (Context context) { this.context = context; }
		protected Toast (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public string Text { get; private set; }
		public ToastLength Duration { get; set; }
		public View View { get; set; }
		public GravityFlags Gravity { get; private set; }
		public bool IsShowing { get; private set; }

		public static Toast MakeText (Context context, string text, ToastLength duration) => new Toast (context) { Text = text, Duration = duration };
		public static Toast MakeText (Context context, global::Java.Lang.ICharSequence text, ToastLength duration) => MakeText (context, text?.ToString (), duration);
		public static Toast MakeText (Context context, int resId, ToastLength duration) => MakeText (context, context.GetString (resId), duration);
		public void SetText (string s) => Text = s;
		public void SetText (int resId) => Text = context.GetString (resId);
		/// <summary>
		/// The offsets are dropped; Android's Toast keeps them as its x and y offsets.
		/// </summary>
		public void SetGravity (GravityFlags gravity, int xOffset, int yOffset) => Gravity = gravity;
		public void Show ()
		{
			IsShowing = true;
			lock (shown) shown.Add (this);
			Shown?.Invoke (this);
		}
		public void Cancel () => IsShowing = false;
	}
}
