// Stand-in for the Android platform API (Android.Graphics.Bitmap): a bitmap holds its size, config and ARGB
// pixels.
using System;
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/Bitmap", DoNotGenerateAcw = true)]
	public sealed partial class Bitmap : global::Java.Lang.Object
	{
		int [] pixels;

		public Bitmap (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		Bitmap (int width, int height, Config config)
		{
			Width = width;
			Height = height;
			GetConfig = config;
			pixels = new int [Math.Max (0, width) * Math.Max (0, height)];
		}

		public int Width { get; private set; }
		public int Height { get; private set; }
		public Config GetConfig { get; private set; }
		public bool IsRecycled { get; private set; }
		public bool IsMutable { get; private set; } = true;
		public bool HasAlpha => GetConfig == Config.Argb8888 || GetConfig == Config.Alpha8;
		/// <summary>
		/// Counts four bytes per pixel for every config except Rgb565. Android uses one byte for
		/// Alpha8, two for Argb4444 and eight for RgbaF16.
		/// </summary>
		public int ByteCount => pixels == null ? 0 : pixels.Length * (GetConfig == Config.Rgb565 ? 2 : 4);
		public int RowBytes => Width * (GetConfig == Config.Rgb565 ? 2 : 4);
		public int Density { get; set; } = 160;

		public static Bitmap CreateBitmap (int width, int height, Config config)
		{
			if (width <= 0 || height <= 0)
				throw new global::Java.Lang.IllegalArgumentException ("width and height must be > 0");
			return new Bitmap (width, height, config);
		}

		public static Bitmap CreateBitmap (int [] colors, int width, int height, Config config)
		{
			var b = CreateBitmap (width, height, config);
			Array.Copy (colors, b.pixels, Math.Min (colors.Length, b.pixels.Length));
			b.IsMutable = false;
			return b;
		}

		public static Bitmap CreateBitmap (Bitmap source) => CreateBitmap (source, 0, 0, source.Width, source.Height);

		public static Bitmap CreateBitmap (Bitmap source, int x, int y, int width, int height)
		{
			var b = CreateBitmap (width, height, source.GetConfig);
			for (int r = 0; r < height; r++)
				Array.Copy (source.pixels, (y + r) * source.Width + x, b.pixels, r * width, width);
			return b;
		}

		public static Bitmap CreateBitmap (Bitmap source, int x, int y, int width, int height, Matrix m, bool filter)
		{
			var b = CreateBitmap (source, x, y, width, height);
			if (m == null || m.IsIdentity)
				return b;
			var rect = new RectF (0, 0, width, height);
			m.MapRect (rect);
			var w = Math.Max (1, (int) Math.Round (rect.Width ()));
			var h = Math.Max (1, (int) Math.Round (rect.Height ()));
			var inverse = new Matrix ();
			if (!m.Invert (inverse))
				return b;
			var r = CreateBitmap (w, h, source.GetConfig);
			var p = new float [2];
			for (int j = 0; j < h; j++)
				for (int i = 0; i < w; i++) {
					p [0] = i + rect.Left + 0.5f; p [1] = j + rect.Top + 0.5f;
					inverse.MapPoints (p);
					int sx = (int) Math.Floor (p [0]), sy = (int) Math.Floor (p [1]);
					if (sx >= 0 && sy >= 0 && sx < width && sy < height)
						r.pixels [j * w + i] = b.pixels [sy * width + sx];
				}
			return r;
		}

		/// <summary>
		/// Always samples the nearest pixel and ignores the filter flag. Android filters bilinearly
		/// when the flag is true.
		/// </summary>
		public static Bitmap CreateScaledBitmap (Bitmap src, int dstWidth, int dstHeight, bool filter)
		{
			var b = CreateBitmap (dstWidth, dstHeight, src.GetConfig);
			for (int y = 0; y < dstHeight; y++)
				for (int x = 0; x < dstWidth; x++)
					b.pixels [y * dstWidth + x] = src.pixels [(y * src.Height / dstHeight) * src.Width + x * src.Width / dstWidth];
			return b;
		}

		/// <summary>
		/// Only relabels the config: the copied pixels stay the same ARGB ints. Android converts
		/// them to the new config.
		/// </summary>
		public Bitmap Copy (Config config, bool isMutable)
		{
			var b = CreateBitmap (this);
			b.GetConfig = config;
			b.IsMutable = isMutable;
			return b;
		}

		public int GetPixel (int x, int y) => pixels [y * Width + x];
		/// <summary>
		/// Neither this, SetPixels nor EraseColor checks IsMutable. Android throws
		/// IllegalStateException when an immutable bitmap is changed.
		/// </summary>
		public void SetPixel (int x, int y, Color color) => pixels [y * Width + x] = color.ToArgb ();
		public void GetPixels (int [] dest, int offset, int stride, int x, int y, int width, int height)
		{
			for (int r = 0; r < height; r++)
				Array.Copy (pixels, (y + r) * Width + x, dest, offset + r * stride, width);
		}
		public void SetPixels (int [] src, int offset, int stride, int x, int y, int width, int height)
		{
			for (int r = 0; r < height; r++)
				Array.Copy (src, offset + r * stride, pixels, (y + r) * Width + x, width);
		}
		public void EraseColor (Color c) { if (pixels != null) Array.Fill (pixels, c.ToArgb ()); }
		public void EraseColor (int c) => EraseColor (new Color (c));
		public void Recycle () { UnlockPixels (); IsRecycled = true; pixels = null; }
		System.Runtime.InteropServices.GCHandle pinned;
		public IntPtr LockPixels ()
		{
			if (pixels == null) return IntPtr.Zero;
			if (!pinned.IsAllocated) pinned = System.Runtime.InteropServices.GCHandle.Alloc (pixels, System.Runtime.InteropServices.GCHandleType.Pinned);
			return pinned.AddrOfPinnedObject ();
		}
		public void UnlockPixels () { if (pinned.IsAllocated) pinned.Free (); }
		public void PrepareToDraw () { }
		internal int [] Pixels => pixels;
		internal static Bitmap FromPixels (int width, int height, int [] argb) => CreateBitmap (argb, width, height, Config.Argb8888);

		public enum Config
		{
			Alpha8 = 1,
			Rgb565 = 3,
			Argb4444 = 4,
			Argb8888 = 5,
			RgbaF16 = 6,
			Hardware = 7,
		}

		public enum CompressFormat
		{
			Jpeg = 0,
			Png = 1,
			Webp = 2,
		}
	}
}
