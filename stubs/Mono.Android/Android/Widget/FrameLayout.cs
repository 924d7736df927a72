// Stand-in for the Android platform API (Android.Widget.FrameLayout).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Widget
{
	[Register ("android/widget/FrameLayout", DoNotGenerateAcw = true)]
	public partial class FrameLayout : global::Android.Views.ViewGroup
	{
		public FrameLayout (Context context) : base (context) { }
		public FrameLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		public FrameLayout (Context context, IAttributeSet attrs, int defStyleAttr) : base (context, attrs, defStyleAttr) { }
		public FrameLayout (Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base (context, attrs, defStyleAttr, defStyleRes) { }
		protected FrameLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public bool MeasureAllChildren { get; set; }
		public int ForegroundGravity { get; set; }

		[Register ("android/widget/FrameLayout$LayoutParams", DoNotGenerateAcw = true)]
		public new partial class LayoutParams : global::Android.Views.ViewGroup.MarginLayoutParams
		{
			public LayoutParams (int width, int height) : base (width, height) { }
			public LayoutParams (int width, int height, global::Android.Views.GravityFlags gravity) : base (width, height) { Gravity = gravity; }
			public LayoutParams (global::Android.Views.ViewGroup.LayoutParams source) : base (source) { }
			public LayoutParams (Context c, IAttributeSet attrs) : base (c, attrs) { }
			protected LayoutParams (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			/// <summary>
			/// Gravity starts at 0 and the copying constructor leaves it so; Android starts it at
			/// -1 (unspecified) and copies it when given another FrameLayout.LayoutParams.
			/// </summary>
			public global::Android.Views.GravityFlags Gravity { get; set; }
		}
	}
}
