// Stand-in for the Android platform API (Android.Graphics.Drawables): drawables hold bounds, colour, bitmap, state.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Graphics.Drawables
{
	[Register ("android/graphics/drawable/Drawable", DoNotGenerateAcw = true)]
	public abstract partial class Drawable : global::Java.Lang.Object
	{
		protected Drawable () { }
		protected Drawable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public Rect Bounds { get; set; } = new Rect ();
		public virtual int IntrinsicWidth => -1;
		public virtual int IntrinsicHeight => -1;
		public virtual int Alpha { get; set; } = 255;
		public ColorFilter ColorFilter { get; private set; }
		public virtual int Opacity => (int) Format.Translucent;
		public int [] GetState () => state;
		int [] state = new int [0];
		/// <summary>
		/// The new state is always stored and true returned, and OnStateChange is never called;
		/// Android returns onStateChange's result, and only when the state differs.
		/// </summary>
		public virtual bool SetState (int [] stateSet) { state = stateSet ?? new int [0]; return true; }
		/// <summary>
		/// OnBoundsChange runs on every call here, even for unchanged bounds, whereas Android calls
		/// it only when they differ.
		/// </summary>
		public void SetBounds (int left, int top, int right, int bottom) { Bounds = new Rect (left, top, right, bottom); OnBoundsChange (Bounds); }
		public void SetBounds (Rect bounds) { Bounds = new Rect (bounds); OnBoundsChange (Bounds); }
		protected virtual void OnBoundsChange (Rect bounds) { }
		protected virtual bool OnStateChange (int [] state) => false;
		public virtual void SetColorFilter (ColorFilter colorFilter) => ColorFilter = colorFilter;
		public void SetColorFilter (Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter (color, mode);
		public void ClearColorFilter () => ColorFilter = null;
		/// <summary>
		/// The tint is dropped; Android applies it to the drawable.
		/// </summary>
		public virtual void SetTint (int tintColor) { }
		public virtual void SetAlpha (int alpha) => Alpha = alpha;
		public virtual void Draw (Canvas canvas) { }
		public virtual Drawable Mutate () => this;
		public void InvalidateSelf () { }
		public static Drawable CreateFromPath (string pathName) => System.IO.File.Exists (pathName) ? new BitmapDrawable (BitmapFactory.DecodeFile (pathName)) : null;
	}

	[Register ("android/graphics/drawable/ColorDrawable", DoNotGenerateAcw = true)]
	public partial class ColorDrawable : Drawable
	{
		public ColorDrawable () { }
		public ColorDrawable (Color color) { Color = color; }
		protected ColorDrawable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public Color Color { get; set; }
	}

	[Register ("android/graphics/drawable/BitmapDrawable", DoNotGenerateAcw = true)]
	public partial class BitmapDrawable : Drawable
	{
		public BitmapDrawable () { }
		public BitmapDrawable (Bitmap bitmap) { Bitmap = bitmap; }
		public BitmapDrawable (global::Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }
		public BitmapDrawable (global::Android.Content.Res.Resources res, string filepath) { Bitmap = string.IsNullOrEmpty (filepath) ? null : BitmapFactory.DecodeFile (filepath); }
		protected BitmapDrawable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public Bitmap Bitmap { get; protected set; }
		public override int IntrinsicWidth => Bitmap?.Width ?? -1;
		public override int IntrinsicHeight => Bitmap?.Height ?? -1;
	}

	[Register ("android/graphics/drawable/StateListDrawable", DoNotGenerateAcw = true)]
	public partial class StateListDrawable : Drawable
	{
		readonly List<(int [] States, Drawable Drawable)> states = new List<(int [], Drawable)> ();
		public StateListDrawable () { }
		protected StateListDrawable (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public void AddState (int [] stateSet, Drawable drawable) => states.Add ((stateSet, drawable));
		public int StateCount => states.Count;
	}
}

namespace Android.Graphics.Drawables
{
	// A drawable loaded from a resource id (the image itself is not decoded on this machine).
	public sealed class ResourceDrawable : Drawable
	{
		public ResourceDrawable (int resourceId) { ResourceId = resourceId; }
		public int ResourceId { get; }
	}
}
