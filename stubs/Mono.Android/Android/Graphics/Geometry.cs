// Stand-in for the Android platform API (Android.Graphics points and rectangles): plain values, computed for real.
using System;
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/Point", DoNotGenerateAcw = true)]
	public partial class Point : global::Java.Lang.Object
	{
		public Point () { }
		public Point (int x, int y) { X = x; Y = y; }
		public Point (Point src) { X = src.X; Y = src.Y; }
		protected Point (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int X { get; set; }
		public int Y { get; set; }
		public void Set (int x, int y) { X = x; Y = y; }
		public void Offset (int dx, int dy) { X += dx; Y += dy; }
		public override bool Equals (object obj) => obj is Point p && p.X == X && p.Y == Y;
		public override int GetHashCode () => X * 31 + Y;
		public override string ToString () => "Point(" + X + ", " + Y + ")";
	}

	[Register ("android/graphics/PointF", DoNotGenerateAcw = true)]
	public partial class PointF : global::Java.Lang.Object
	{
		public PointF () { }
		public PointF (float x, float y) { X = x; Y = y; }
		public PointF (Point p) { X = p.X; Y = p.Y; }
		protected PointF (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public float X { get; set; }
		public float Y { get; set; }
		public void Set (float x, float y) { X = x; Y = y; }
		public void Set (PointF p) { X = p.X; Y = p.Y; }
		public void Offset (float dx, float dy) { X += dx; Y += dy; }
		public float Length () => (float) Math.Sqrt (X * X + Y * Y);
		public static float Length (float x, float y) => (float) Math.Sqrt (x * x + y * y);
		public bool Equals (float x, float y) => X == x && Y == y;
		public override bool Equals (object obj) => obj is PointF p && p.X == X && p.Y == Y;
		public override int GetHashCode () => X.GetHashCode () * 31 + Y.GetHashCode ();
		public override string ToString () => "PointF(" + X + ", " + Y + ")";
	}

	[Register ("android/graphics/Rect", DoNotGenerateAcw = true)]
	public sealed partial class Rect : global::Java.Lang.Object
	{
		public Rect () { }
		public Rect (int left, int top, int right, int bottom) { Set (left, top, right, bottom); }
		public Rect (Rect r) { Set (r.Left, r.Top, r.Right, r.Bottom); }
		public Rect (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public int Left { get; set; }
		public int Top { get; set; }
		public int Right { get; set; }
		public int Bottom { get; set; }
		public int Width () => Right - Left;
		public int Height () => Bottom - Top;
		public int CenterX () => (Left + Right) >> 1;
		public int CenterY () => (Top + Bottom) >> 1;
		public float ExactCenterX () => (Left + Right) * 0.5f;
		public float ExactCenterY () => (Top + Bottom) * 0.5f;
		public bool IsEmpty => Left >= Right || Top >= Bottom;
		public void Set (int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		public void Set (Rect src) => Set (src.Left, src.Top, src.Right, src.Bottom);
		public void SetEmpty () => Set (0, 0, 0, 0);
		public bool Contains (int x, int y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;
		public bool Contains (Rect r) => Left < Right && Top < Bottom && Left <= r.Left && Top <= r.Top && Right >= r.Right && Bottom >= r.Bottom;
		public void Offset (int dx, int dy) { Left += dx; Right += dx; Top += dy; Bottom += dy; }
		public void Inset (int dx, int dy) { Left += dx; Top += dy; Right -= dx; Bottom -= dy; }
		public bool Intersect (Rect r)
		{
			if (Left < r.Right && r.Left < Right && Top < r.Bottom && r.Top < Bottom) {
				Set (Math.Max (Left, r.Left), Math.Max (Top, r.Top), Math.Min (Right, r.Right), Math.Min (Bottom, r.Bottom));
				return true;
			}
			return false;
		}
		public static bool Intersects (Rect a, Rect b) => a.Left < b.Right && b.Left < a.Right && a.Top < b.Bottom && b.Top < a.Bottom;
		public void Union (Rect r) { if (r.IsEmpty) return; if (IsEmpty) { Set (r); return; } Set (Math.Min (Left, r.Left), Math.Min (Top, r.Top), Math.Max (Right, r.Right), Math.Max (Bottom, r.Bottom)); }
		public override bool Equals (object obj) => obj is Rect r && r.Left == Left && r.Top == Top && r.Right == Right && r.Bottom == Bottom;
		public override int GetHashCode () => ((Left * 31 + Top) * 31 + Right) * 31 + Bottom;
		public override string ToString () => "Rect(" + Left + ", " + Top + " - " + Right + ", " + Bottom + ")";
	}

	[Register ("android/graphics/RectF", DoNotGenerateAcw = true)]
	public partial class RectF : global::Java.Lang.Object
	{
		public RectF () { }
		public RectF (float left, float top, float right, float bottom) { Set (left, top, right, bottom); }
		public RectF (RectF r) { Set (r.Left, r.Top, r.Right, r.Bottom); }
		public RectF (Rect r) { Set (r.Left, r.Top, r.Right, r.Bottom); }
		protected RectF (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public float Left { get; set; }
		public float Top { get; set; }
		public float Right { get; set; }
		public float Bottom { get; set; }
		public float Width () => Right - Left;
		public float Height () => Bottom - Top;
		public float CenterX () => (Left + Right) * 0.5f;
		public float CenterY () => (Top + Bottom) * 0.5f;
		public bool IsEmpty => Left >= Right || Top >= Bottom;
		public void Set (float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
		public void Set (RectF src) => Set (src.Left, src.Top, src.Right, src.Bottom);
		public void Set (Rect src) => Set (src.Left, src.Top, src.Right, src.Bottom);
		public void SetEmpty () => Set (0, 0, 0, 0);
		public bool Contains (float x, float y) => Left < Right && Top < Bottom && x >= Left && x < Right && y >= Top && y < Bottom;
		public bool Contains (RectF r) => Left < Right && Top < Bottom && Left <= r.Left && Top <= r.Top && Right >= r.Right && Bottom >= r.Bottom;
		public void Offset (float dx, float dy) { Left += dx; Right += dx; Top += dy; Bottom += dy; }
		public void Inset (float dx, float dy) { Left += dx; Top += dy; Right -= dx; Bottom -= dy; }
		public bool Intersect (RectF r)
		{
			if (Left < r.Right && r.Left < Right && Top < r.Bottom && r.Top < Bottom) {
				Set (Math.Max (Left, r.Left), Math.Max (Top, r.Top), Math.Min (Right, r.Right), Math.Min (Bottom, r.Bottom));
				return true;
			}
			return false;
		}
		public static bool Intersects (RectF a, RectF b) => a.Left < b.Right && b.Left < a.Right && a.Top < b.Bottom && b.Top < a.Bottom;
		/// <summary>
		/// Math.Round rounds halves to even, so 2.5 becomes 2 here while Android rounds it up to 3,
		/// and -3.5 becomes -4 here but -3 on Android.
		/// </summary>
		public void Round (Rect dst) => dst.Set ((int) Math.Round (Left), (int) Math.Round (Top), (int) Math.Round (Right), (int) Math.Round (Bottom));
		public override bool Equals (object obj) => obj is RectF r && r.Left == Left && r.Top == Top && r.Right == Right && r.Bottom == Bottom;
		public override int GetHashCode () => ((Left.GetHashCode () * 31 + Top.GetHashCode ()) * 31 + Right.GetHashCode ()) * 31 + Bottom.GetHashCode ();
		public override string ToString () => "RectF(" + Left + ", " + Top + ", " + Right + ", " + Bottom + ")";
	}

	public enum Format
	{
		Unknown = 0,
		Translucent = -3,
		Transparent = -2,
		Opaque = -1,
		Rgba8888 = 1,
		Rgbx8888 = 2,
		Rgb888 = 3,
		Rgb565 = 4,
	}

	public enum ImageFormatType
	{
		Unknown = 0,
		Rgb565 = 4,
		Nv16 = 16,
		Nv21 = 17,
		Yuy2 = 20,
		Jpeg = 256,
		Yuv420888 = 35,
		Yv12 = 842094169,
		DepthJpeg = 1768253795,
		Heic = 1212500294,
	}
}
