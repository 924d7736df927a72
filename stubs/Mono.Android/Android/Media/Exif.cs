// Stand-in for the Android platform API (Android.Media.ExifInterface and AndroidX's): reads and writes the EXIF
// block (APP1) of JPEG files for real: IFD0, the Exif IFD and the GPS IFD, values as Android gives them
// (numbers as text, rationals as "n/d", several values comma-separated). Tags it does not know are kept.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Android.Runtime;

namespace Android.Media
{
	public enum Orientation
	{
		Undefined = 0,
		Normal = 1,
		FlipHorizontal = 2,
		Rotate180 = 3,
		FlipVertical = 4,
		Transpose = 5,
		Rotate90 = 6,
		Transverse = 7,
		Rotate270 = 8,
	}

	internal sealed class ExifData
	{
		internal enum Ifd { Zero, Exif, Gps }
		sealed class Entry { public ushort Type; public uint Count; public byte [] Data; }

		static readonly Dictionary<string, (Ifd Ifd, ushort Tag, ushort Type)> tags = new Dictionary<string, (Ifd, ushort, ushort)> {
			["ImageWidth"] = (Ifd.Zero, 0x0100, 4), ["ImageLength"] = (Ifd.Zero, 0x0101, 4), ["ImageDescription"] = (Ifd.Zero, 0x010E, 2),
			["Make"] = (Ifd.Zero, 0x010F, 2), ["Model"] = (Ifd.Zero, 0x0110, 2), ["Orientation"] = (Ifd.Zero, 0x0112, 3),
			["Software"] = (Ifd.Zero, 0x0131, 2), ["DateTime"] = (Ifd.Zero, 0x0132, 2), ["Artist"] = (Ifd.Zero, 0x013B, 2), ["Copyright"] = (Ifd.Zero, 0x8298, 2),
			["ExposureTime"] = (Ifd.Exif, 0x829A, 5), ["FNumber"] = (Ifd.Exif, 0x829D, 5), ["DateTimeOriginal"] = (Ifd.Exif, 0x9003, 2), ["DateTimeDigitized"] = (Ifd.Exif, 0x9004, 2),
			["UserComment"] = (Ifd.Exif, 0x9286, 7), ["PixelXDimension"] = (Ifd.Exif, 0xA002, 4), ["PixelYDimension"] = (Ifd.Exif, 0xA003, 4), ["FocalLength"] = (Ifd.Exif, 0x920A, 5),
			["GPSVersionID"] = (Ifd.Gps, 0x0000, 1), ["GPSLatitudeRef"] = (Ifd.Gps, 0x0001, 2), ["GPSLatitude"] = (Ifd.Gps, 0x0002, 5), ["GPSLongitudeRef"] = (Ifd.Gps, 0x0003, 2),
			["GPSLongitude"] = (Ifd.Gps, 0x0004, 5), ["GPSAltitudeRef"] = (Ifd.Gps, 0x0005, 1), ["GPSAltitude"] = (Ifd.Gps, 0x0006, 5), ["GPSTimeStamp"] = (Ifd.Gps, 0x0007, 5),
			["GPSImgDirectionRef"] = (Ifd.Gps, 0x0010, 2), ["GPSImgDirection"] = (Ifd.Gps, 0x0011, 5), ["GPSProcessingMethod"] = (Ifd.Gps, 0x001B, 7), ["GPSDateStamp"] = (Ifd.Gps, 0x001D, 2),
			["GPSDOP"] = (Ifd.Gps, 0x000B, 5), ["GPSMapDatum"] = (Ifd.Gps, 0x0012, 2),
		};

		readonly Dictionary<Ifd, SortedDictionary<ushort, Entry>> ifds = new Dictionary<Ifd, SortedDictionary<ushort, Entry>> {
			[Ifd.Zero] = new SortedDictionary<ushort, Entry> (), [Ifd.Exif] = new SortedDictionary<ushort, Entry> (), [Ifd.Gps] = new SortedDictionary<ushort, Entry> (),
		};

		static int Size (ushort type) => type switch { 3 => 2, 4 => 4, 5 => 8, 9 => 4, 10 => 8, _ => 1 };

		internal static ExifData Read (byte [] jpeg)
		{
			var data = new ExifData ();
			var tiff = FindExif (jpeg, out _, out _);
			if (tiff >= 0)
				data.ParseTiff (jpeg, tiff);
			return data;
		}

		// Finds the TIFF header of the APP1 Exif segment; also where the segment starts and how long it is.
		static int FindExif (byte [] d, out int segStart, out int segLength)
		{
			segStart = segLength = -1;
			// Only JPEG data is searched, so any other input gives no attributes at all here,
			// whereas Android's ExifInterface also reads formats such as PNG, WebP and HEIF.
			if (d.Length < 4 || d [0] != 0xFF || d [1] != 0xD8)
				return -1;
			int i = 2;
			while (i + 4 <= d.Length && d [i] == 0xFF) {
				int marker = d [i + 1], len = (d [i + 2] << 8) | d [i + 3];
				if (marker == 0xDA || marker == 0xD9) break;
				if (marker == 0xE1 && len >= 8 && Encoding.ASCII.GetString (d, i + 4, 4) == "Exif") {
					segStart = i; segLength = len + 2;
					return i + 10;
				}
				i += 2 + len;
			}
			return -1;
		}

		void ParseTiff (byte [] d, int tiff)
		{
			bool le = d [tiff] == (byte) 'I';
			ushort U16 (int p) => le ? (ushort) (d [p] | d [p + 1] << 8) : (ushort) (d [p] << 8 | d [p + 1]);
			uint U32 (int p) => le ? (uint) (d [p] | d [p + 1] << 8 | d [p + 2] << 16 | d [p + 3] << 24) : (uint) (d [p] << 24 | d [p + 1] << 16 | d [p + 2] << 8 | d [p + 3]);
			void ParseIfd (Ifd which, int offset)
			{
				if (offset <= 0 || tiff + offset + 2 > d.Length) return;
				int n = U16 (tiff + offset);
				for (int k = 0; k < n; k++) {
					int e = tiff + offset + 2 + k * 12;
					if (e + 12 > d.Length) return;
					ushort tag = U16 (e), type = U16 (e + 2);
					uint count = U32 (e + 4);
					int unit = Size (type), total = (int) Math.Min (count * (uint) unit, 1 << 20);
					int at = total <= 4 ? e + 8 : tiff + (int) U32 (e + 8);
					if (at < 0 || at + total > d.Length) continue;
					if (which == Ifd.Zero && tag == 0x8769) { ParseIfd (Ifd.Exif, (int) U32 (e + 8)); continue; }
					if (which == Ifd.Zero && tag == 0x8825) { ParseIfd (Ifd.Gps, (int) U32 (e + 8)); continue; }
					if (tag == 0xA005) continue;
					// Stored little-endian whatever the file's byte order.
					var raw = new byte [total];
					for (int v = 0; v < total; v += unit) {
						if (unit == 1) raw [v] = d [at + v];
						else if (unit == 2) { var x = U16 (at + v); raw [v] = (byte) x; raw [v + 1] = (byte) (x >> 8); }
						else for (int w = 0; w < unit; w += 4) { var x = U32 (at + v + w); raw [v + w] = (byte) x; raw [v + w + 1] = (byte) (x >> 8); raw [v + w + 2] = (byte) (x >> 16); raw [v + w + 3] = (byte) (x >> 24); }
					}
					ifds [which] [tag] = new Entry { Type = type, Count = count, Data = raw };
				}
			}
			ParseIfd (Ifd.Zero, (int) U32 (tiff + 4));
		}

		/// <summary>
		/// Only the names in the tags table are known here, so any other tag name gives null,
		/// whereas Android's ExifInterface reads many more tags, such as Flash or ISOSpeedRatings.
		/// </summary>
		internal string Get (string name)
		{
			if (!tags.TryGetValue (name, out var t) || !ifds [t.Ifd].TryGetValue (t.Tag, out var e))
				return null;
			var d = e.Data;
			switch (e.Type) {
			case 2: return Encoding.ASCII.GetString (d).TrimEnd ('\0');
			case 7: return d.Length >= 8 && Encoding.ASCII.GetString (d, 0, 5) == "ASCII" ? Encoding.ASCII.GetString (d, 8, d.Length - 8).TrimEnd ('\0') : Encoding.ASCII.GetString (d).TrimEnd ('\0');
			}
			var parts = new List<string> ();
			for (int i = 0, u = Size (e.Type); i + u <= d.Length; i += u) {
				switch (e.Type) {
				case 1: parts.Add (d [i].ToString (CultureInfo.InvariantCulture)); break;
				case 3: parts.Add (BitConverter.ToUInt16 (d, i).ToString (CultureInfo.InvariantCulture)); break;
				case 4: parts.Add (BitConverter.ToUInt32 (d, i).ToString (CultureInfo.InvariantCulture)); break;
				case 9: parts.Add (BitConverter.ToInt32 (d, i).ToString (CultureInfo.InvariantCulture)); break;
				case 5: parts.Add (BitConverter.ToUInt32 (d, i) + "/" + BitConverter.ToUInt32 (d, i + 4)); break;
				case 10: parts.Add (BitConverter.ToInt32 (d, i) + "/" + BitConverter.ToInt32 (d, i + 4)); break;
				}
			}
			return string.Join (",", parts);
		}

		internal void Set (string name, string value)
		{
			// A name outside the table is dropped silently here, while Android stores any tag it
			// knows, which is a far larger set than this table.
			if (!tags.TryGetValue (name, out var t))
				return;
			if (value == null) { ifds [t.Ifd].Remove (t.Tag); return; }
			var ms = new MemoryStream ();
			uint count = 0;
			switch (t.Type) {
			case 2: { var b = Encoding.ASCII.GetBytes (value + "\0"); ms.Write (b, 0, b.Length); count = (uint) b.Length; break; }
			case 7: { var b = Encoding.ASCII.GetBytes ("ASCII\0\0\0" + value); ms.Write (b, 0, b.Length); count = (uint) b.Length; break; }
			default:
				foreach (var part in value.Split (',')) {
					var p = part.Trim ();
					if (t.Type == 5) {
						var slash = p.IndexOf ('/');
						uint num, den;
						if (slash > 0) { num = uint.Parse (p.Substring (0, slash), CultureInfo.InvariantCulture); den = uint.Parse (p.Substring (slash + 1), CultureInfo.InvariantCulture); }
						else { var dv = double.Parse (p, CultureInfo.InvariantCulture); den = 10000; num = (uint) Math.Round (dv * den); }
						ms.Write (BitConverter.GetBytes (num), 0, 4); ms.Write (BitConverter.GetBytes (den), 0, 4);
					} else if (t.Type == 3) ms.Write (BitConverter.GetBytes (ushort.Parse (p, CultureInfo.InvariantCulture)), 0, 2);
					else if (t.Type == 4) ms.Write (BitConverter.GetBytes (uint.Parse (p, CultureInfo.InvariantCulture)), 0, 4);
					else ms.WriteByte (byte.Parse (p, CultureInfo.InvariantCulture));
					count++;
				}
				break;
			}
			ifds [t.Ifd] [t.Tag] = new Entry { Type = t.Type, Count = count, Data = ms.ToArray () };
		}

		// Writes the attributes back into the JPEG, in place of its Exif segment (or right after SOI).
		internal byte [] WriteInto (byte [] jpeg)
		{
			if (jpeg.Length < 2 || jpeg [0] != 0xFF || jpeg [1] != 0xD8)
				throw new global::Java.IO.IOException ("ExifInterface only supports saving attributes on JPEG formats.");
			var tiff = BuildTiff ();
			var seg = new MemoryStream ();
			int len = tiff.Length + 8;
			seg.WriteByte (0xFF); seg.WriteByte (0xE1); seg.WriteByte ((byte) (len >> 8)); seg.WriteByte ((byte) len);
			seg.Write (Encoding.ASCII.GetBytes ("Exif\0\0"), 0, 6);
			seg.Write (tiff, 0, tiff.Length);
			FindExif (jpeg, out var start, out var oldLen);
			var output = new MemoryStream ();
			if (start < 0) { output.Write (jpeg, 0, 2); seg.WriteTo (output); output.Write (jpeg, 2, jpeg.Length - 2); }
			else { output.Write (jpeg, 0, start); seg.WriteTo (output); output.Write (jpeg, start + oldLen, jpeg.Length - start - oldLen); }
			return output.ToArray ();
		}

		byte [] BuildTiff ()
		{
			var zero = new SortedDictionary<ushort, Entry> (ifds [Ifd.Zero]);
			bool hasExif = ifds [Ifd.Exif].Count > 0, hasGps = ifds [Ifd.Gps].Count > 0;
			if (hasExif) zero [0x8769] = new Entry { Type = 4, Count = 1, Data = new byte [4] };
			if (hasGps) zero [0x8825] = new Entry { Type = 4, Count = 1, Data = new byte [4] };
			int IfdSize (SortedDictionary<ushort, Entry> ifd) { int s = 2 + ifd.Count * 12 + 4; foreach (var e in ifd.Values) if (e.Data.Length > 4) s += (e.Data.Length + 1) & ~1; return s; }
			int zeroAt = 8, exifAt = zeroAt + IfdSize (zero), gpsAt = exifAt + (hasExif ? IfdSize (ifds [Ifd.Exif]) : 0);
			if (hasExif) BitConverter.GetBytes ((uint) exifAt).CopyTo (zero [0x8769].Data, 0);
			if (hasGps) BitConverter.GetBytes ((uint) gpsAt).CopyTo (zero [0x8825].Data, 0);
			var ms = new MemoryStream ();
			var w = new BinaryWriter (ms);
			w.Write ((byte) 'I'); w.Write ((byte) 'I'); w.Write ((ushort) 42); w.Write ((uint) zeroAt);
			void WriteIfd (SortedDictionary<ushort, Entry> ifd, int at)
			{
				int dataAt = at + 2 + ifd.Count * 12 + 4;
				w.Write ((ushort) ifd.Count);
				var pending = new List<byte []> ();
				foreach (var kv in ifd) {
					w.Write (kv.Key); w.Write (kv.Value.Type); w.Write (kv.Value.Count);
					if (kv.Value.Data.Length <= 4) { var b = new byte [4]; kv.Value.Data.CopyTo (b, 0); w.Write (b); }
					else { w.Write ((uint) dataAt); pending.Add (kv.Value.Data); dataAt += (kv.Value.Data.Length + 1) & ~1; }
				}
				w.Write ((uint) 0);
				foreach (var b in pending) { w.Write (b); if ((b.Length & 1) != 0) w.Write ((byte) 0); }
			}
			WriteIfd (zero, zeroAt);
			if (hasExif) WriteIfd (ifds [Ifd.Exif], exifAt);
			if (hasGps) WriteIfd (ifds [Ifd.Gps], gpsAt);
			w.Flush ();
			return ms.ToArray ();
		}
	}

	[Register ("android/media/ExifInterface", DoNotGenerateAcw = true)]
	public partial class ExifInterface : global::Java.Lang.Object
	{
		public const string TagOrientation = "Orientation";
		public const string TagDatetime = "DateTime";
		public const string TagDatetimeOriginal = "DateTimeOriginal";
		public const string TagMake = "Make";
		public const string TagModel = "Model";
		public const string TagImageWidth = "ImageWidth";
		public const string TagImageLength = "ImageLength";
		public const string TagGpsLatitude = "GPSLatitude";
		public const string TagGpsLatitudeRef = "GPSLatitudeRef";
		public const string TagGpsLongitude = "GPSLongitude";
		public const string TagGpsLongitudeRef = "GPSLongitudeRef";
		public const string TagGpsAltitude = "GPSAltitude";
		public const string TagGpsAltitudeRef = "GPSAltitudeRef";
		public const string TagUserComment = "UserComment";
		public const string TagImageDescription = "ImageDescription";

		readonly string path;
		readonly ExifData data;

		public ExifInterface (string filename)
		{
			path = filename ?? throw new global::Java.Lang.NullPointerException ("filename cannot be null");
			if (!System.IO.File.Exists (filename))
				throw new global::Java.IO.FileNotFoundException (filename + " (No such file or directory)");
			data = ExifData.Read (System.IO.File.ReadAllBytes (filename));
		}

		public ExifInterface (Stream inputStream)
		{
			var ms = new MemoryStream ();
			inputStream.CopyTo (ms);
			data = ExifData.Read (ms.ToArray ());
		}

		protected ExifInterface (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { data = new ExifData (); }

		public string GetAttribute (string tag) => data.Get (tag);
		public int GetAttributeInt (string tag, int defaultValue) => int.TryParse (data.Get (tag)?.Split (',') [0], NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
		public double GetAttributeDouble (string tag, double defaultValue)
		{
			var v = data.Get (tag)?.Split (',') [0];
			if (v == null) return defaultValue;
			var slash = v.IndexOf ('/');
			if (slash > 0 && double.TryParse (v.Substring (0, slash), NumberStyles.Float, CultureInfo.InvariantCulture, out var n) && double.TryParse (v.Substring (slash + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out var d) && d != 0) return n / d;
			return double.TryParse (v, NumberStyles.Float, CultureInfo.InvariantCulture, out var x) ? x : defaultValue;
		}
		public bool HasAttribute (string tag) => data.Get (tag) != null;
		public void SetAttribute (string tag, string value) => data.Set (tag, value);

		public void SaveAttributes ()
		{
			if (path == null)
				throw new global::Java.IO.IOException ("ExifInterface does not support saving attributes for the current input.");
			System.IO.File.WriteAllBytes (path, data.WriteInto (System.IO.File.ReadAllBytes (path)));
		}
	}

	// Tells the media store about new files; this machine has no media store, so the scan completes at once.
	[Register ("android/media/MediaScannerConnection", DoNotGenerateAcw = true)]
	public partial class MediaScannerConnection : global::Java.Lang.Object
	{
		readonly IMediaScannerConnectionClient client;
		public MediaScannerConnection (global::Android.Content.Context context, IMediaScannerConnectionClient client) { this.client = client; }
		protected MediaScannerConnection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public bool IsConnected { get; private set; }
		public void Connect () { IsConnected = true; global::Android.OS.Looper.MainLooper.Enqueue (() => client?.OnMediaScannerConnected ()); }
		public void Disconnect () => IsConnected = false;
		public void ScanFile (string path, string mimeType)
		{
			if (!IsConnected) throw new global::Java.Lang.IllegalStateException ("not connected to MediaScannerService");
			// The Uri passed back is a file Uri built from the path, or null if the file is
			// missing; on Android the scanner passes the content Uri that the media store gave the
			// file.
			global::Android.OS.Looper.MainLooper.Enqueue (() => client?.OnScanCompleted (path, System.IO.File.Exists (path) ? global::Android.Net.Uri.FromFile (new global::Java.IO.File (path)) : null));
		}

		public static void ScanFile (global::Android.Content.Context context, string [] paths, string [] mimeTypes, IOnScanCompletedListener callback)
		{
			if (paths == null || callback == null) return;
			foreach (var p in paths)
				global::Android.OS.Looper.MainLooper.Enqueue (() => callback.OnScanCompleted (p, System.IO.File.Exists (p) ? global::Android.Net.Uri.FromFile (new global::Java.IO.File (p)) : null));
		}

		public interface IOnScanCompletedListener : IJavaObject
		{
			void OnScanCompleted (string path, global::Android.Net.Uri uri);
		}

		public interface IMediaScannerConnectionClient : IOnScanCompletedListener
		{
			void OnMediaScannerConnected ();
		}
	}
}
