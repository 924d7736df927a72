// Stand-in for the Android platform API (Android.Graphics drawing): a canvas keeps its target bitmap and its
// transform; with no renderer on this machine, draw calls paint nothing except fills of a bitmap's pixels.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/Canvas", DoNotGenerateAcw = true)]
	public partial class Canvas : global::Java.Lang.Object
	{
		readonly Stack<(float, float)> saved = new Stack<(float, float)> ();
		float tx, ty;

		public Canvas () { }
		public Canvas (Bitmap bitmap) { Bitmap = bitmap; }
		protected Canvas (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public Bitmap Bitmap { get; private set; }
		public int Width => Bitmap?.Width ?? 0;
		public int Height => Bitmap?.Height ?? 0;
		public void SetBitmap (Bitmap bitmap) => Bitmap = bitmap;

		public int Save () { saved.Push ((tx, ty)); return saved.Count; }
		public void Restore () { if (saved.Count > 0) (tx, ty) = saved.Pop (); }
		public void Translate (float dx, float dy) { tx += dx; ty += dy; }
		/// <summary>
		/// Rotation and scaling leave the canvas untouched here, while Android applies them to the
		/// canvas matrix.
		/// </summary>
		public void Rotate (float degrees) { }
		public void Rotate (float degrees, float px, float py) { }
		public void Scale (float sx, float sy) { }
		public void Scale (float sx, float sy, float px, float py) { }
		/// <summary>
		/// The clip never changes and every overload reports a non-empty clip, while Android
		/// narrows the clip and returns false once it is empty.
		/// </summary>
		public bool ClipRect (Rect rect) => true;
		public bool ClipRect (RectF rect) => true;
		public bool ClipRect (float left, float top, float right, float bottom) => true;

		/// <summary>
		/// The whole bitmap is overwritten with the colour and any mode is ignored, while Android
		/// blends the colour into the clipped area.
		/// </summary>
		public void DrawColor (Color color) => Bitmap?.EraseColor (color);
		public void DrawColor (Color color, PorterDuff.Mode mode) => Bitmap?.EraseColor (color);
		public void DrawARGB (int a, int r, int g, int b) => Bitmap?.EraseColor (Color.Argb (a, r, g, b));
		public void DrawRGB (int r, int g, int b) => Bitmap?.EraseColor (Color.Rgb (r, g, b));
		public void DrawCircle (float cx, float cy, float radius, Paint paint) { }
		public void DrawLine (float startX, float startY, float stopX, float stopY, Paint paint) { }
		public void DrawLines (float [] pts, Paint paint) { }
		public void DrawRect (Rect r, Paint paint) { }
		public void DrawRect (RectF rect, Paint paint) { }
		public void DrawRect (float left, float top, float right, float bottom, Paint paint) { }
		public void DrawRoundRect (RectF rect, float rx, float ry, Paint paint) { }
		public void DrawOval (RectF oval, Paint paint) { }
		public void DrawArc (RectF oval, float startAngle, float sweepAngle, bool useCenter, Paint paint) { }
		public void DrawPath (Path path, Paint paint) { }
		public void DrawPoint (float x, float y, Paint paint) { }
		public void DrawText (string text, float x, float y, Paint paint) { }
		public void DrawText (global::Java.Lang.ICharSequence text, int start, int end, float x, float y, Paint paint) { }
		public void DrawBitmap (Bitmap bitmap, float left, float top, Paint paint) { }
		public void DrawBitmap (Bitmap bitmap, Rect src, Rect dst, Paint paint) { }
		public void DrawBitmap (Bitmap bitmap, Rect src, RectF dst, Paint paint) { }
		public void DrawBitmap (Bitmap bitmap, Matrix matrix, Paint paint) { }
	}

	[Register ("android/graphics/SurfaceTexture", DoNotGenerateAcw = true)]
	public partial class SurfaceTexture : global::Java.Lang.Object
	{
		public SurfaceTexture (int texName) { }
		public SurfaceTexture (bool singleBufferMode) { }
		protected SurfaceTexture (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public virtual void SetDefaultBufferSize (int width, int height) { }
		public virtual void UpdateTexImage () { }
		public virtual void GetTransformMatrix (float [] mtx) { if (mtx != null && mtx.Length >= 16) { Array.Clear (mtx, 0, 16); mtx [0] = mtx [5] = mtx [10] = mtx [15] = 1; } }
		public virtual long Timestamp => 0;
		public virtual void Release () { }
	}

	public sealed class PorterDuff
	{
		public enum Mode
		{
			Clear = 0, Src = 1, Dst = 2, SrcOver = 3, DstOver = 4, SrcIn = 5, DstIn = 6, SrcOut = 7, DstOut = 8,
			SrcAtop = 9, DstAtop = 10, Xor = 11, Darken = 16, Lighten = 17, Multiply = 13, Screen = 14, Add = 12, Overlay = 15,
		}
	}
}
