// Stand-in for the Android platform API (Android.Views.ViewGroup): holds its children in order.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	[Register ("android/view/ViewGroup", DoNotGenerateAcw = true)]
	public abstract partial class ViewGroup : View, IViewParent
	{
		readonly List<View> children = new List<View> ();

		protected ViewGroup (Context context) : base (context) { }
		protected ViewGroup (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected ViewGroup (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		protected ViewGroup (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected ViewGroup (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		IViewParent IViewParent.Parent => Parent;

		public int ChildCount => children.Count;
		public View GetChildAt (int index) => index >= 0 && index < children.Count ? children [index] : null;
		public int IndexOfChild (View child) => children.IndexOf (child);

		/// <summary>
		/// A child with no layout parameters is added with none here, so TakeSize gives it the
		/// parent's full size, while Android gives it the group's default wrap_content parameters.
		/// </summary>
		public virtual void AddView (View child) => AddView (child, -1, child?.LayoutParameters);
		public virtual void AddView (View child, int index) => AddView (child, index, child?.LayoutParameters);
		public virtual void AddView (View child, LayoutParams @params) => AddView (child, -1, @params);
		public virtual void AddView (View child, int width, int height) => AddView (child, -1, new LayoutParams (width, height));

		public virtual void AddView (View child, int index, LayoutParams @params)
		{
			if (child == null)
				throw new global::Java.Lang.IllegalArgumentException ("Cannot add a null child view to a ViewGroup");
			if (child.Parent != null)
				throw new global::Java.Lang.IllegalStateException ("The specified child already has a parent. You must call removeView() on the child's parent first.");
			if (@params != null)
				child.LayoutParameters = @params;
			if (index < 0 || index > children.Count)
				children.Add (child);
			else
				children.Insert (index, child);
			child.Parent = this;
			child.IsAttachedToWindow = IsAttachedToWindow;
			child.TakeSize (this);
			OnViewAdded (child);
		}

		public virtual void RemoveView (View view)
		{
			if (view != null && children.Remove (view)) {
				view.Parent = null;
				view.IsAttachedToWindow = false;
				OnViewRemoved (view);
			}
		}

		public virtual void RemoveViewAt (int index) => RemoveView (GetChildAt (index));

		public virtual void RemoveAllViews ()
		{
			foreach (var c in children.ToArray ())
				RemoveView (c);
		}

		public virtual void OnViewAdded (View child) { }
		public virtual void OnViewRemoved (View child) { }

		protected internal override View FindViewTraversal (int id)
		{
			if (id == Id)
				return this;
			foreach (var c in children) {
				var v = c.FindViewTraversal (id);
				if (v != null)
					return v;
			}
			return null;
		}

		protected internal override View FindViewWithTagTraversal (global::Java.Lang.Object tag)
		{
			var self = base.FindViewWithTagTraversal (tag);
			if (self != null)
				return self;
			foreach (var c in children) {
				var v = c.FindViewWithTagTraversal (tag);
				if (v != null)
					return v;
			}
			return null;
		}

		/// <summary>
		/// This is empty, so children keep the frames they already had, while on Android a group
		/// positions its children here.
		/// </summary>
		protected override void OnLayout (bool changed, int l, int t, int r, int b) { }

		public virtual bool OnInterceptTouchEvent (MotionEvent ev) => false;

		public bool ClipChildren { get; set; } = true;
		public virtual void SetClipChildren (bool clipChildren) => ClipChildren = clipChildren;
		public DescendantFocusability DescendantFocusability { get; set; }

		[Register ("android/view/ViewGroup$LayoutParams", DoNotGenerateAcw = true)]
		public partial class LayoutParams : global::Java.Lang.Object
		{
			public const int FillParent = -1;
			public const int MatchParent = -1;
			public const int WrapContent = -2;

			public LayoutParams (int width, int height) { Width = width; Height = height; }
			public LayoutParams (LayoutParams source) { Width = source.Width; Height = source.Height; }
			/// <summary>
			/// The attributes are ignored and both sides stay 0, while Android reads layout_width
			/// and layout_height from them.
			/// </summary>
			public LayoutParams (Context c, IAttributeSet attrs) { }
			protected LayoutParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

			public int Width { get; set; }
			public int Height { get; set; }
		}

		[Register ("android/view/ViewGroup$MarginLayoutParams", DoNotGenerateAcw = true)]
		public partial class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams (int width, int height) : base (width, height) { }
			public MarginLayoutParams (LayoutParams source) : base (source) { }
			public MarginLayoutParams (Context c, IAttributeSet attrs) : base (c, attrs) { }
			protected MarginLayoutParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

			public int LeftMargin { get; set; }
			public int TopMargin { get; set; }
			public int RightMargin { get; set; }
			public int BottomMargin { get; set; }
			public void SetMargins (int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
		}
	}

	public enum DescendantFocusability
	{
		BeforeDescendants = 131072,
		AfterDescendants = 262144,
		BlockDescendants = 393216,
	}
}
