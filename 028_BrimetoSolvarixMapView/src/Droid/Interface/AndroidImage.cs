/*
 * Binds map images to Android bitmaps. The proxy decodes bytes or files into an AndroidImage that
 * keeps both the bitmap and, for decoded images, the source bytes in Data, and it writes any
 * AndroidImage back as PNG. Dispose releases both parts and nulls them, so a second Dispose does
 * nothing.
 */
using System.IO;
using Android.Graphics;
using Brimeto.Solvarix.MapView.Core;

namespace Brimeto.Solvarix.MapView.Droid.Interface
{
	/// <summary>
	/// A map image (tile, raster background) held as an Android bitmap.
	/// </summary>
	public class AndroidImage : PureImage
	{
		public Bitmap Bmp;

		/// <summary>
		/// Width and Height read 0 once the image is disposed or if no bitmap was set.
		/// </summary>
		public int Width { get { return Bmp == null ? 0 : Bmp.Width; } }

		public int Height { get { return Bmp == null ? 0 : Bmp.Height; } }

		public override void Dispose()
		{
			if (Bmp != null)
			{
				// Recycle frees the pixel memory, so the bitmap must not be drawn after Dispose.
				Bmp.Recycle();
				Bmp = null;
			}
			if (Data != null)
			{
				Data.Dispose();
				Data = null;
			}
		}
	}

	/// <summary>
	/// Makes AndroidImages from encoded image bytes, files and bitmaps, and saves them as PNG.
	/// </summary>
	public class AndroidImageProxy : PureImageProxy
	{
		public static readonly AndroidImageProxy Instance = new AndroidImageProxy();

		public override PureImage FromArray(byte[] data)
		{
			// Null, empty and undecodable bytes all give null rather than an image.
			if (data == null || data.Length == 0)
				return null;
			Bitmap bitmap = BitmapFactory.DecodeByteArray(data, 0, data.Length);
			if (bitmap == null)
				return null;
			// Data wraps the same byte array that was decoded.
			return new AndroidImage { Bmp = bitmap, Data = new MemoryStream(data) };
		}

		public override PureImage FromFile(string path, bool useOriginalSize)
		{
			// A missing file gives null; otherwise the whole file is read and decoded as above.
			if (!File.Exists(path))
				return null;
			return FromArray(File.ReadAllBytes(path));
		}

		public override bool Save(Stream stream, PureImage image)
		{
			AndroidImage img = image as AndroidImage;
			if (img == null || img.Bmp == null)
				return false;
			// Writes lossless PNG and returns false for anything without an Android bitmap.
			return img.Bmp.Compress(Bitmap.CompressFormat.Png, 100, stream);
		}

		public override PureImage FromBitmap(Bitmap bitmap)
		{
			if (bitmap == null)
				return null;
			// A wrapped bitmap has no Data; Dispose then only recycles the bitmap.
			return new AndroidImage { Bmp = bitmap };
		}
	}
}
