// Stand-in for the Android platform API (Android.Util): attribute sets, logging, display metrics, pairs, ranges.
using System;
using Android.Runtime;

namespace Android.Util
{
	public interface IAttributeSet : IJavaObject
	{
	}

	public static class Log
	{
		/// <summary>
		/// Messages go to the standard error stream and the call always returns 0, while Android
		/// writes to logcat and returns the number of bytes written.
		/// </summary>
		static int Write (string level, string tag, string msg) { Console.Error.WriteLine (level + "/" + tag + ": " + msg); return 0; }
		public static int Debug (string tag, string msg) => Write ("D", tag, msg);
		public static int Error (string tag, string msg) => Write ("E", tag, msg);
		public static int Info (string tag, string msg) => Write ("I", tag, msg);
		public static int Warn (string tag, string msg) => Write ("W", tag, msg);
		public static int Verbose (string tag, string msg) => Write ("V", tag, msg);
		public static int Debug (string tag, string format, params object [] args) => Write ("D", tag, string.Format (format, args));
		public static int Error (string tag, string format, params object [] args) => Write ("E", tag, string.Format (format, args));
		public static int Info (string tag, string format, params object [] args) => Write ("I", tag, string.Format (format, args));
		public static int Warn (string tag, string format, params object [] args) => Write ("W", tag, string.Format (format, args));
	}

	[Register ("android/util/Pair", DoNotGenerateAcw = true)]
	public class Pair : global::Java.Lang.Object
	{
		public Pair (global::Java.Lang.Object first, global::Java.Lang.Object second) { First = first; Second = second; }
		protected Pair (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public global::Java.Lang.Object First { get; }
		public global::Java.Lang.Object Second { get; }
	}

	[Register ("android/util/Range", DoNotGenerateAcw = true)]
	public sealed class Range : global::Java.Lang.Object
	{
		/// <summary>
		/// Neither bound is checked here, while Android throws when a bound is null or when lower
		/// is greater than upper.
		/// </summary>
		public Range (global::Java.Lang.IComparable lower, global::Java.Lang.IComparable upper) { Lower = (global::Java.Lang.Object) lower; Upper = (global::Java.Lang.Object) upper; }
		public Range (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public global::Java.Lang.Object Lower { get; }
		public global::Java.Lang.Object Upper { get; }
	}

	[Register ("android/util/DisplayMetrics", DoNotGenerateAcw = true)]
	public class DisplayMetrics : global::Java.Lang.Object
	{
		public DisplayMetrics () { }
		protected DisplayMetrics (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		/// <summary>
		/// A new DisplayMetrics here starts from fixed values (density 1, 160 dpi, 1080 by 1920
		/// pixels), while Android's constructor leaves every field at zero until SetToDefaults is
		/// called or a display fills it.
		/// </summary>
		public float Density { get; set; } = 1f;
		public int DensityDpi { get; set; } = 160;
		public int HeightPixels { get; set; } = 1920;
		public int WidthPixels { get; set; } = 1080;
		public float ScaledDensity { get; set; } = 1f;
		public float Xdpi { get; set; } = 160f;
		public float Ydpi { get; set; } = 160f;
	}

	public enum ComplexUnitType
	{
		Px = 0,
		Dip = 1,
		Sp = 2,
		Pt = 3,
		In = 4,
		Mm = 5,
	}

	public static class TypedValue
	{
		public static float ApplyDimension (ComplexUnitType unit, float value, DisplayMetrics metrics)
		{
			switch (unit) {
			case ComplexUnitType.Dip: return value * metrics.Density;
			case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
			case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
			case ComplexUnitType.In: return value * metrics.Xdpi;
			case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
			// Any unit not listed here returns the value unchanged, while Android returns 0 for an
			// unknown unit and the value itself only for Px.
			default: return value;
			}
		}
	}
}
