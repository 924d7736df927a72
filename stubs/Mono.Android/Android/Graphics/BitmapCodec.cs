// Stand-in for the Android platform API (Bitmap.Compress): encodes a bitmap's pixels as PNG (zlib-deflated,
// RGBA) or baseline JPEG (YCbCr 4:4:4, the standard tables scaled by quality), for real.
using System;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

namespace Android.Graphics
{
	public sealed partial class Bitmap
	{
		public bool Compress (CompressFormat format, int quality, Stream stream)
		{
			if (stream == null)
				throw new global::Java.Lang.NullPointerException ("stream");
			if (quality < 0 || quality > 100)
				throw new global::Java.Lang.IllegalArgumentException ("quality must be 0..100");
			if (IsRecycled)
				throw new global::Java.Lang.IllegalStateException ("Can't compress a recycled bitmap");
			// Every format other than Jpeg, Webp included, is written as PNG. Android writes WebP
			// data for CompressFormat.Webp.
			if (format == CompressFormat.Jpeg)
				JpegEncoder.Write (stream, Width, Height, pixels, quality);
			else
				PngEncoder.Write (stream, Width, Height, pixels);
			stream.Flush ();
			return true;
		}

		public Task<bool> CompressAsync (CompressFormat format, int quality, Stream stream) => Task.Run (() => Compress (format, quality, stream));
	}

	static class PngEncoder
	{
		static readonly uint [] crcTable = MakeCrcTable ();

		static uint [] MakeCrcTable ()
		{
			var t = new uint [256];
			for (uint n = 0; n < 256; n++) {
				uint c = n;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
				t [n] = c;
			}
			return t;
		}

		static void Chunk (Stream s, string type, byte [] data)
		{
			var len = data.Length;
			s.Write (new [] { (byte) (len >> 24), (byte) (len >> 16), (byte) (len >> 8), (byte) len }, 0, 4);
			var t = System.Text.Encoding.ASCII.GetBytes (type);
			s.Write (t, 0, 4);
			s.Write (data, 0, data.Length);
			uint c = 0xFFFFFFFFu;
			foreach (var b in t) c = crcTable [(c ^ b) & 0xFF] ^ (c >> 8);
			foreach (var b in data) c = crcTable [(c ^ b) & 0xFF] ^ (c >> 8);
			c ^= 0xFFFFFFFFu;
			s.Write (new [] { (byte) (c >> 24), (byte) (c >> 16), (byte) (c >> 8), (byte) c }, 0, 4);
		}

		public static void Write (Stream s, int w, int h, int [] argb)
		{
			s.Write (new byte [] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			Chunk (s, "IHDR", new byte [] { (byte) (w >> 24), (byte) (w >> 16), (byte) (w >> 8), (byte) w, (byte) (h >> 24), (byte) (h >> 16), (byte) (h >> 8), (byte) h, 8, 6, 0, 0, 0 });
			var raw = new MemoryStream ();
			using (var z = new ZLibStream (raw, CompressionLevel.Optimal, true)) {
				var row = new byte [1 + w * 4];
				for (int y = 0; y < h; y++) {
					row [0] = 0;
					for (int x = 0; x < w; x++) {
						var p = argb [y * w + x];
						row [1 + x * 4] = (byte) (p >> 16); row [2 + x * 4] = (byte) (p >> 8); row [3 + x * 4] = (byte) p; row [4 + x * 4] = (byte) (p >> 24);
					}
					z.Write (row, 0, row.Length);
				}
			}
			Chunk (s, "IDAT", raw.ToArray ());
			Chunk (s, "IEND", new byte [0]);
		}
	}

	static class JpegEncoder
	{
		static readonly byte [] zigzag = { 0, 1, 8, 16, 9, 2, 3, 10, 17, 24, 32, 25, 18, 11, 4, 5, 12, 19, 26, 33, 40, 48, 41, 34, 27, 20, 13, 6, 7, 14, 21, 28, 35, 42, 49, 56, 57, 50, 43, 36, 29, 22, 15, 23, 30, 37, 44, 51, 58, 59, 52, 45, 38, 31, 39, 46, 53, 60, 61, 54, 47, 55, 62, 63 };
		static readonly byte [] lumQ = { 16, 11, 10, 16, 24, 40, 51, 61, 12, 12, 14, 19, 26, 58, 60, 55, 14, 13, 16, 24, 40, 57, 69, 56, 14, 17, 22, 29, 51, 87, 80, 62, 18, 22, 37, 56, 68, 109, 103, 77, 24, 35, 55, 64, 81, 104, 113, 92, 49, 64, 78, 87, 103, 121, 120, 101, 72, 92, 95, 98, 112, 100, 103, 99 };
		static readonly byte [] chrQ = { 17, 18, 24, 47, 99, 99, 99, 99, 18, 21, 26, 66, 99, 99, 99, 99, 24, 26, 56, 99, 99, 99, 99, 99, 47, 66, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99, 99 };
		static readonly byte [] dcLumBits = { 0, 1, 5, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0 };
		static readonly byte [] dcLumVal = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
		static readonly byte [] dcChrBits = { 0, 3, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0 };
		static readonly byte [] dcChrVal = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 };
		static readonly byte [] acLumBits = { 0, 2, 1, 3, 3, 2, 4, 3, 5, 5, 4, 4, 0, 0, 1, 0x7d };
		static readonly byte [] acLumVal = {
			0x01, 0x02, 0x03, 0x00, 0x04, 0x11, 0x05, 0x12, 0x21, 0x31, 0x41, 0x06, 0x13, 0x51, 0x61, 0x07, 0x22, 0x71, 0x14, 0x32, 0x81, 0x91, 0xa1, 0x08,
			0x23, 0x42, 0xb1, 0xc1, 0x15, 0x52, 0xd1, 0xf0, 0x24, 0x33, 0x62, 0x72, 0x82, 0x09, 0x0a, 0x16, 0x17, 0x18, 0x19, 0x1a, 0x25, 0x26, 0x27, 0x28,
			0x29, 0x2a, 0x34, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58, 0x59,
			0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69, 0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x83, 0x84, 0x85, 0x86, 0x87, 0x88, 0x89,
			0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5, 0xa6, 0xa7, 0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4, 0xb5, 0xb6,
			0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3, 0xc4, 0xc5, 0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda, 0xe1, 0xe2,
			0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf1, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8, 0xf9, 0xfa };
		static readonly byte [] acChrBits = { 0, 2, 1, 2, 4, 4, 3, 4, 7, 5, 4, 4, 0, 1, 2, 0x77 };
		static readonly byte [] acChrVal = {
			0x00, 0x01, 0x02, 0x03, 0x11, 0x04, 0x05, 0x21, 0x31, 0x06, 0x12, 0x41, 0x51, 0x07, 0x61, 0x71, 0x13, 0x22, 0x32, 0x81, 0x08, 0x14, 0x42, 0x91,
			0xa1, 0xb1, 0xc1, 0x09, 0x23, 0x33, 0x52, 0xf0, 0x15, 0x62, 0x72, 0xd1, 0x0a, 0x16, 0x24, 0x34, 0xe1, 0x25, 0xf1, 0x17, 0x18, 0x19, 0x1a, 0x26,
			0x27, 0x28, 0x29, 0x2a, 0x35, 0x36, 0x37, 0x38, 0x39, 0x3a, 0x43, 0x44, 0x45, 0x46, 0x47, 0x48, 0x49, 0x4a, 0x53, 0x54, 0x55, 0x56, 0x57, 0x58,
			0x59, 0x5a, 0x63, 0x64, 0x65, 0x66, 0x67, 0x68, 0x69, 0x6a, 0x73, 0x74, 0x75, 0x76, 0x77, 0x78, 0x79, 0x7a, 0x82, 0x83, 0x84, 0x85, 0x86, 0x87,
			0x88, 0x89, 0x8a, 0x92, 0x93, 0x94, 0x95, 0x96, 0x97, 0x98, 0x99, 0x9a, 0xa2, 0xa3, 0xa4, 0xa5, 0xa6, 0xa7, 0xa8, 0xa9, 0xaa, 0xb2, 0xb3, 0xb4,
			0xb5, 0xb6, 0xb7, 0xb8, 0xb9, 0xba, 0xc2, 0xc3, 0xc4, 0xc5, 0xc6, 0xc7, 0xc8, 0xc9, 0xca, 0xd2, 0xd3, 0xd4, 0xd5, 0xd6, 0xd7, 0xd8, 0xd9, 0xda,
			0xe2, 0xe3, 0xe4, 0xe5, 0xe6, 0xe7, 0xe8, 0xe9, 0xea, 0xf2, 0xf3, 0xf4, 0xf5, 0xf6, 0xf7, 0xf8, 0xf9, 0xfa };

		// Huffman code table (code, length) by symbol, from the bit counts and values.
		static (ushort Code, byte Len) [] Table (byte [] bits, byte [] vals)
		{
			var t = new (ushort, byte) [256];
			int code = 0, k = 0;
			for (int len = 1; len <= 16; len++) {
				for (int i = 0; i < bits [len - 1]; i++) t [vals [k++]] = ((ushort) code++, (byte) len);
				code <<= 1;
			}
			return t;
		}

		sealed class BitWriter
		{
			readonly Stream s;
			int buffer, count;
			public BitWriter (Stream s) { this.s = s; }
			public void Write (int code, int len)
			{
				for (int i = len - 1; i >= 0; i--) {
					buffer = (buffer << 1) | ((code >> i) & 1);
					if (++count == 8) {
						s.WriteByte ((byte) buffer);
						if (buffer == 0xFF) s.WriteByte (0);
						buffer = count = 0;
					}
				}
			}
			public void Flush () { while (count != 0) Write (1, 1); }
		}

		static void Marker (Stream s, int marker, byte [] data)
		{
			s.WriteByte (0xFF); s.WriteByte ((byte) marker);
			var len = data.Length + 2;
			s.WriteByte ((byte) (len >> 8)); s.WriteByte ((byte) len);
			s.Write (data, 0, data.Length);
		}

		public static void Write (Stream s, int w, int h, int [] argb, int quality)
		{
			quality = Math.Max (1, Math.Min (100, quality));
			var scale = quality < 50 ? 5000 / quality : 200 - quality * 2;
			var ql = new int [64]; var qc = new int [64];
			for (int i = 0; i < 64; i++) {
				ql [i] = Math.Max (1, Math.Min (255, (lumQ [i] * scale + 50) / 100));
				qc [i] = Math.Max (1, Math.Min (255, (chrQ [i] * scale + 50) / 100));
			}

			s.WriteByte (0xFF); s.WriteByte (0xD8);
			Marker (s, 0xE0, new byte [] { (byte) 'J', (byte) 'F', (byte) 'I', (byte) 'F', 0, 1, 1, 0, 0, 1, 0, 1, 0, 0 });
			var dqt = new byte [130];
			dqt [0] = 0; dqt [65] = 1;
			for (int i = 0; i < 64; i++) { dqt [1 + i] = (byte) ql [zigzag [i]]; dqt [66 + i] = (byte) qc [zigzag [i]]; }
			Marker (s, 0xDB, dqt);
			Marker (s, 0xC0, new byte [] { 8, (byte) (h >> 8), (byte) h, (byte) (w >> 8), (byte) w, 3, 1, 0x11, 0, 2, 0x11, 1, 3, 0x11, 1 });
			var dht = new MemoryStream ();
			void Dht (int cls, byte [] bits, byte [] vals) { dht.WriteByte ((byte) cls); dht.Write (bits, 0, 16); dht.Write (vals, 0, vals.Length); }
			Dht (0x00, dcLumBits, dcLumVal); Dht (0x10, acLumBits, acLumVal); Dht (0x01, dcChrBits, dcChrVal); Dht (0x11, acChrBits, acChrVal);
			Marker (s, 0xC4, dht.ToArray ());
			Marker (s, 0xDA, new byte [] { 3, 1, 0x00, 2, 0x11, 3, 0x11, 0, 63, 0 });

			var dcL = Table (dcLumBits, dcLumVal); var acL = Table (acLumBits, acLumVal);
			var dcC = Table (dcChrBits, dcChrVal); var acC = Table (acChrBits, acChrVal);
			var bw = new BitWriter (s);
			int prevY = 0, prevCb = 0, prevCr = 0;
			var Y = new float [64]; var Cb = new float [64]; var Cr = new float [64];
			for (int by = 0; by < h; by += 8)
				for (int bx = 0; bx < w; bx += 8) {
					for (int y = 0; y < 8; y++)
						for (int x = 0; x < 8; x++) {
							var p = argb [Math.Min (h - 1, by + y) * w + Math.Min (w - 1, bx + x)];
							float r = (p >> 16) & 255, g = (p >> 8) & 255, b = p & 255;
							Y [y * 8 + x] = 0.299f * r + 0.587f * g + 0.114f * b - 128;
							Cb [y * 8 + x] = -0.168736f * r - 0.331264f * g + 0.5f * b;
							Cr [y * 8 + x] = 0.5f * r - 0.418688f * g - 0.081312f * b;
						}
					prevY = Block (bw, Y, ql, prevY, dcL, acL);
					prevCb = Block (bw, Cb, qc, prevCb, dcC, acC);
					prevCr = Block (bw, Cr, qc, prevCr, dcC, acC);
				}
			bw.Flush ();
			s.WriteByte (0xFF); s.WriteByte (0xD9);
		}

		static int Category (int v) { v = Math.Abs (v); int n = 0; while (v > 0) { n++; v >>= 1; } return n; }
		static int Bits (int v, int cat) => v >= 0 ? v : v + (1 << cat) - 1;

		static int Block (BitWriter bw, float [] data, int [] q, int prevDc, (ushort Code, byte Len) [] dc, (ushort Code, byte Len) [] ac)
		{
			var coef = new int [64];
			for (int v = 0; v < 8; v++)
				for (int u = 0; u < 8; u++) {
					double sum = 0;
					for (int y = 0; y < 8; y++)
						for (int x = 0; x < 8; x++)
							sum += data [y * 8 + x] * Math.Cos ((2 * x + 1) * u * Math.PI / 16) * Math.Cos ((2 * y + 1) * v * Math.PI / 16);
					var cu = u == 0 ? Math.Sqrt (0.5) : 1; var cv = v == 0 ? Math.Sqrt (0.5) : 1;
					coef [v * 8 + u] = (int) Math.Round (0.25 * cu * cv * sum / q [v * 8 + u]);
				}
			var diff = coef [0] - prevDc;
			var cat = Category (diff);
			bw.Write (dc [cat].Code, dc [cat].Len);
			if (cat > 0) bw.Write (Bits (diff, cat), cat);
			int run = 0;
			for (int k = 1; k < 64; k++) {
				var c = coef [zigzag [k]];
				if (c == 0) { run++; continue; }
				while (run > 15) { bw.Write (ac [0xF0].Code, ac [0xF0].Len); run -= 16; }
				var ct = Category (c);
				var sym = (run << 4) | ct;
				bw.Write (ac [sym].Code, ac [sym].Len);
				bw.Write (Bits (c, ct), ct);
				run = 0;
			}
			if (run > 0) bw.Write (ac [0].Code, ac [0].Len);
			return coef [0];
		}
	}

	// Decodes non-interlaced 8-bit truecolour PNGs (colour types 2 and 6) with the five row filters.
	static class PngDecoder
	{
		/// <summary>
		/// Palette, greyscale, 16-bit and interlaced PNGs give null here, although Android decodes
		/// them.
		/// </summary>
		public static Bitmap Read (byte [] d, int off, int len)
		{
			int w = 0, h = 0, type = 0, depth = 0, interlace = 0;
			var idat = new MemoryStream ();
			for (int i = off + 8; i + 8 <= off + len;) {
				int n = (d [i] << 24) | (d [i + 1] << 16) | (d [i + 2] << 8) | d [i + 3];
				var t = System.Text.Encoding.ASCII.GetString (d, i + 4, 4);
				if (t == "IHDR") {
					w = (d [i + 8] << 24) | (d [i + 9] << 16) | (d [i + 10] << 8) | d [i + 11];
					h = (d [i + 12] << 24) | (d [i + 13] << 16) | (d [i + 14] << 8) | d [i + 15];
					depth = d [i + 16]; type = d [i + 17]; interlace = d [i + 20];
				} else if (t == "IDAT")
					idat.Write (d, i + 8, n);
				else if (t == "IEND")
					break;
				i += 12 + n;
			}
			if (w <= 0 || h <= 0 || depth != 8 || interlace != 0 || (type != 2 && type != 6))
				return null;
			int bpp = type == 6 ? 4 : 3, stride = w * bpp;
			var raw = new MemoryStream ();
			idat.Position = 0;
			using (var z = new ZLibStream (idat, CompressionMode.Decompress))
				z.CopyTo (raw);
			var src = raw.ToArray ();
			if (src.Length < h * (stride + 1))
				return null;
			var prev = new byte [stride];
			var cur = new byte [stride];
			var argb = new int [w * h];
			for (int y = 0; y < h; y++) {
				int f = src [y * (stride + 1)];
				Array.Copy (src, y * (stride + 1) + 1, cur, 0, stride);
				for (int x = 0; x < stride; x++) {
					int a = x >= bpp ? cur [x - bpp] : 0, b = prev [x], c = x >= bpp ? prev [x - bpp] : 0;
					int p = a + b - c, pa = Math.Abs (p - a), pb = Math.Abs (p - b), pc = Math.Abs (p - c);
					cur [x] = (byte) (cur [x] + (f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? b : c) : 0));
				}
				for (int x = 0; x < w; x++) {
					int k = x * bpp;
					argb [y * w + x] = ((bpp == 4 ? cur [k + 3] : 255) << 24) | (cur [k] << 16) | (cur [k + 1] << 8) | cur [k + 2];
				}
				(prev, cur) = (cur, prev);
			}
			return Bitmap.CreateBitmap (argb, w, h, Bitmap.Config.Argb8888);
		}
	}
}
