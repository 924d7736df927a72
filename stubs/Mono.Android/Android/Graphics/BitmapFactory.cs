// Stand-in for the Android platform API (Android.Graphics.BitmapFactory): reads the size of PNG and JPEG
// images from their headers and decodes 8-bit RGB/RGBA PNGs (as Bitmap.Compress writes them and tile
// servers send them); other data yields null as Android does for data it cannot decode.
using System;
using System.IO;
using Android.Runtime;

namespace Android.Graphics
{
	[Register ("android/graphics/BitmapFactory", DoNotGenerateAcw = true)]
	public partial class BitmapFactory : global::Java.Lang.Object
	{
		public BitmapFactory () { }
		protected BitmapFactory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		[Register ("android/graphics/BitmapFactory$Options", DoNotGenerateAcw = true)]
		public partial class Options : global::Java.Lang.Object
		{
			public Options () { }
			protected Options (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
			public bool InJustDecodeBounds { get; set; }
			public int InSampleSize { get; set; }
			public Bitmap.Config InPreferredConfig { get; set; } = Bitmap.Config.Argb8888;
			public bool InDither { get; set; }
			public bool InPurgeable { get; set; }
			public bool InInputShareable { get; set; }
			public bool InScaled { get; set; } = true;
			public bool InMutable { get; set; }
			public int InDensity { get; set; }
			public int InTargetDensity { get; set; }
			public int OutWidth { get; set; } = -1;
			public int OutHeight { get; set; } = -1;
			public string OutMimeType { get; set; }
		}

		public static Bitmap DecodeFile (string pathName) => DecodeFile (pathName, null);
		public static Bitmap DecodeFile (string pathName, Options opts) => File.Exists (pathName) ? DecodeByteArray (File.ReadAllBytes (pathName), 0, (int) new FileInfo (pathName).Length, opts) : null;
		public static Bitmap DecodeStream (Stream stream) => DecodeStream (stream, null, null);
		public static Bitmap DecodeStream (Stream stream, Rect outPadding, Options opts)
		{
			if (stream == null) return null;
			var ms = new MemoryStream ();
			stream.CopyTo (ms);
			var b = ms.ToArray ();
			return DecodeByteArray (b, 0, b.Length, opts);
		}
		public static Bitmap DecodeByteArray (byte [] data, int offset, int length) => DecodeByteArray (data, offset, length, null);
		/// <summary>
		/// Always null here, whereas Android decodes the resource image.
		/// </summary>
		public static Bitmap DecodeResource (global::Android.Content.Res.Resources res, int id) => null;
		public static Bitmap DecodeResource (global::Android.Content.Res.Resources res, int id, Options opts) => null;

		public static Bitmap DecodeByteArray (byte [] data, int offset, int length, Options opts)
		{
			var (w, h, mime) = ReadSize (data, offset, length);
			if (opts != null) {
				// InSampleSize only shrinks the reported bounds and is used exactly as given.
				// Android rounds it down to a power of two and also subsamples the decoded bitmap,
				// which here keeps its full size.
				var s = Math.Max (1, opts.InSampleSize);
				opts.OutWidth = w < 0 ? -1 : w / s;
				opts.OutHeight = h < 0 ? -1 : h / s;
				opts.OutMimeType = mime;
				if (opts.InJustDecodeBounds)
					return null;
			}
			// JPEG data gets its size and MIME type reported but no bitmap, unlike Android, which
			// decodes JPEG.
			return mime == "image/png" ? PngDecoder.Read (data, offset, length) : null;
		}

		static (int, int, string) ReadSize (byte [] d, int off, int len)
		{
			if (d == null || len < 24)
				return (-1, -1, null);
			if (d [off] == 0x89 && d [off + 1] == (byte) 'P' && d [off + 2] == (byte) 'N' && d [off + 3] == (byte) 'G')
				return (BE (d, off + 16), BE (d, off + 20), "image/png");
			if (d [off] == 0xFF && d [off + 1] == 0xD8) {
				int i = off + 2;
				while (i + 9 < off + len) {
					if (d [i] != 0xFF) { i++; continue; }
					var marker = d [i + 1];
					var seg = (d [i + 2] << 8) | d [i + 3];
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
						return ((d [i + 7] << 8) | d [i + 8], (d [i + 5] << 8) | d [i + 6], "image/jpeg");
					i += 2 + seg;
				}
				return (-1, -1, "image/jpeg");
			}
			return (-1, -1, null);
		}

		static int BE (byte [] d, int i) => (d [i] << 24) | (d [i + 1] << 16) | (d [i + 2] << 8) | d [i + 3];
	}
}
