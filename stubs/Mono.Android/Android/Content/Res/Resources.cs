// Stand-in for the Android platform API (Android.Content.Res): resources of the calling part (strings, layouts,
// colours, dimensions from its Resource designer and Resources/values), the configuration and display metrics.
using System;
using System.Collections.Generic;
using Android.Runtime;
using Android.Util;

namespace Android.Content.Res
{
	[Register ("android/content/res/Resources", DoNotGenerateAcw = true)]
	public partial class Resources : global::Java.Lang.Object
	{
		public Resources () { }
		protected Resources (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public virtual DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics ();
		public virtual Configuration Configuration { get; private set; } = new Configuration ();

		public string GetString (int id) => ResourceTable.Value ("string", id);
		public string GetString (int id, params global::Java.Lang.Object [] formatArgs) => JavaFormat (GetString (id), formatArgs);
		public string GetText (int id) => GetString (id);
		/// <summary>
		/// Styling of the string is lost: the result is a plain Java.Lang.String, while Android
		/// keeps the styled spans of the resource.
		/// </summary>
		public global::Java.Lang.ICharSequence GetTextFormatted (int id) => new global::Java.Lang.String (GetString (id));
		public string [] GetStringArray (int id) => ResourceTable.Value ("array", id).Split ('\u0001');
		public string GetResourceName (int resid) { var e = ResourceTable.Lookup (resid) ?? throw new NotFoundException ("Unable to find resource ID #0x" + resid.ToString ("x")); return e.Kind + "/" + e.Name; }
		public string GetResourceEntryName (int resid) => ResourceTable.NameOf (resid) ?? throw new NotFoundException ("Unable to find resource ID #0x" + resid.ToString ("x"));
		// A fully qualified name, "package:type/entry", names its own type (the package and type arguments may then be null).
		public int GetIdentifier (string name, string defType, string defPackage) => name.Contains ('/') ? ResourceTable.IdOf (name) : ResourceTable.Identifier (defType, name);
		public int GetInteger (int id) => int.Parse (ResourceTable.Value ("integer", id), global::System.Globalization.CultureInfo.InvariantCulture);
		public bool GetBoolean (int id) => ResourceTable.Value ("bool", id) == "true";
		public global::Android.Graphics.Color GetColor (int id) => global::Android.Graphics.Color.ParseColor (ResourceTable.Value ("color", id));
		/// <summary>
		/// The theme argument is ignored here.
		/// </summary>
		public global::Android.Graphics.Color GetColor (int id, Theme theme) => GetColor (id);
		public float GetDimension (int id) => ParseDimension (ResourceTable.Value ("dimen", id));
		/// <summary>
		/// Uses Math.Round with banker's rounding and no minimum, so 2.5 gives 2 and 0.3 gives 0,
		/// whereas Android rounds half away from zero (giving 3) and turns any non-zero size below
		/// one pixel into 1.
		/// </summary>
		public int GetDimensionPixelSize (int id) => (int) Math.Round (GetDimension (id));
		public int GetDimensionPixelOffset (int id) => (int) GetDimension (id);
		public global::Android.Graphics.Drawables.Drawable GetDrawable (int id) => ResourceTable.Lookup (id) != null ? new global::Android.Graphics.Drawables.ResourceDrawable (id) : throw new NotFoundException ("Resource ID #0x" + id.ToString ("x"));
		public global::Android.Graphics.Drawables.Drawable GetDrawable (int id, Theme theme) => GetDrawable (id);
		/// <summary>
		/// Always throws, unlike Android, which opens the file under res/raw.
		/// </summary>
		public global::System.IO.Stream OpenRawResource (int id) => throw new NotFoundException ("Resource ID #0x" + id.ToString ("x"));
		/// <summary>
		/// metrics is ignored, and the copy keeps only Orientation, Locale and FontScale, so screen
		/// sizes and DensityDpi fall back to their defaults, whereas Android applies the whole
		/// configuration.
		/// </summary>
		public void UpdateConfiguration (Configuration config, DisplayMetrics metrics) { if (config != null) Configuration = new Configuration (config); }

		float ParseDimension (string v)
		{
			var m = global::System.Text.RegularExpressions.Regex.Match (v ?? "", @"^\s*(-?[0-9.]+)\s*([a-z]*)\s*$");
			if (!m.Success)
				throw new NotFoundException ("Bad dimension " + v);
			var n = float.Parse (m.Groups [1].Value, global::System.Globalization.CultureInfo.InvariantCulture);
			switch (m.Groups [2].Value) {
			case "dp": case "dip": return TypedValue.ApplyDimension (ComplexUnitType.Dip, n, DisplayMetrics);
			case "sp": return TypedValue.ApplyDimension (ComplexUnitType.Sp, n, DisplayMetrics);
			case "pt": return TypedValue.ApplyDimension (ComplexUnitType.Pt, n, DisplayMetrics);
			case "in": return TypedValue.ApplyDimension (ComplexUnitType.In, n, DisplayMetrics);
			case "mm": return TypedValue.ApplyDimension (ComplexUnitType.Mm, n, DisplayMetrics);
			default: return n;
			}
		}

		// Java's String.format for the %s, %d, %f, %n forms (with argument indexes %1$s).
		internal static string JavaFormat (string format, object [] args)
		{
			if (format == null || args == null || args.Length == 0)
				return format;
			var next = 0;
			return global::System.Text.RegularExpressions.Regex.Replace (format, @"%(?:(\d+)\$)?([-#+ 0,(]*)(\d+)?(?:\.(\d+))?([sdfexXn%])", m => {
				var conv = m.Groups [5].Value;
				if (conv == "%") return "%";
				if (conv == "n") return "\n";
				var index = m.Groups [1].Success ? int.Parse (m.Groups [1].Value) - 1 : next++;
				// A missing argument prints "null" for %s and 0 for %d or %f instead of Java's
				// MissingFormatArgumentException; the flags +, space, comma, ( and # are matched
				// but have no effect.
				var arg = index < args.Length ? args [index] : null;
				object v = arg is global::Java.Lang.Number num ? (conv == "d" ? (object) num.LongValue () : num.DoubleValue ()) : arg;
				string r;
				switch (conv) {
				case "d": r = Convert.ToInt64 (v, global::System.Globalization.CultureInfo.InvariantCulture).ToString (global::System.Globalization.CultureInfo.InvariantCulture); break;
				case "f": r = Convert.ToDouble (v, global::System.Globalization.CultureInfo.InvariantCulture).ToString ("F" + (m.Groups [4].Success ? m.Groups [4].Value : "6"), global::System.Globalization.CultureInfo.InvariantCulture); break;
				case "e": r = Convert.ToDouble (v, global::System.Globalization.CultureInfo.InvariantCulture).ToString ("e" + (m.Groups [4].Success ? m.Groups [4].Value : "6"), global::System.Globalization.CultureInfo.InvariantCulture); break;
				case "x": r = Convert.ToInt64 (v).ToString ("x"); break;
				case "X": r = Convert.ToInt64 (v).ToString ("X"); break;
				default: r = v?.ToString () ?? "null"; break;
				}
				if (m.Groups [3].Success) {
					var w = int.Parse (m.Groups [3].Value);
					r = m.Groups [2].Value.Contains ("-") ? r.PadRight (w) : r.PadLeft (w, m.Groups [2].Value.Contains ("0") ? '0' : ' ');
				}
				return r;
			});
		}

		[Register ("android/content/res/Resources$Theme", DoNotGenerateAcw = true)]
		public sealed partial class Theme : global::Java.Lang.Object
		{
			public Theme (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		}

		public static Resources System { get; } = new Resources ();

		[Register ("android/content/res/Resources$NotFoundException", DoNotGenerateAcw = true)]
		public partial class NotFoundException : global::Java.Lang.RuntimeException
		{
			public NotFoundException () { }
			public NotFoundException (string name) : base (name) { }
			protected NotFoundException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		}
	}

	[Register ("android/content/res/Configuration", DoNotGenerateAcw = true)]
	public sealed partial class Configuration : global::Java.Lang.Object
	{
		public Configuration () { }
		public Configuration (Configuration o) { if (o != null) { Orientation = o.Orientation; Locale = o.Locale; FontScale = o.FontScale; } }
		public Configuration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public Orientation Orientation { get; set; } = Orientation.Portrait;
		public global::Java.Util.Locale Locale { get; set; } = global::Java.Util.Locale.Default;
		public float FontScale { get; set; } = 1f;
		public int ScreenWidthDp { get; set; } = 411;
		public int ScreenHeightDp { get; set; } = 731;
		public int SmallestScreenWidthDp { get; set; } = 411;
		public int DensityDpi { get; set; } = 160;
		public ScreenLayout ScreenLayout { get; set; } = ScreenLayout.SizeNormal;
		public void SetLocale (global::Java.Util.Locale loc) => Locale = loc;
	}

	public enum Orientation
	{
		Undefined = 0,
		Portrait = 1,
		Landscape = 2,
		Square = 3,
	}

	[Flags]
	public enum ScreenLayout
	{
		SizeUndefined = 0,
		SizeSmall = 1,
		SizeNormal = 2,
		SizeLarge = 3,
		SizeXlarge = 4,
		SizeMask = 15,
	}

	[Register ("android/content/res/TypedArray", DoNotGenerateAcw = true)]
	public partial class TypedArray : global::Java.Lang.Object
	{
		protected TypedArray (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		internal TypedArray () { }
		/// <summary>
		/// Holds no attributes: every getter returns its default, unlike Android, which returns the
		/// styled attribute values.
		/// </summary>
		public int Length () => 0;
		public bool GetBoolean (int index, bool defValue) => defValue;
		public int GetInt (int index, int defValue) => defValue;
		public int GetInteger (int index, int defValue) => defValue;
		public float GetFloat (int index, float defValue) => defValue;
		public int GetColor (int index, int defValue) => defValue;
		public float GetDimension (int index, float defValue) => defValue;
		public int GetDimensionPixelSize (int index, int defValue) => defValue;
		public int GetResourceId (int index, int defValue) => defValue;
		public string GetString (int index) => null;
		public bool HasValue (int index) => false;
		public void Recycle () { }
	}

	[Register ("android/content/res/AssetManager", DoNotGenerateAcw = true)]
	public sealed partial class AssetManager : global::Java.Lang.Object
	{
		public AssetManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		internal AssetManager (string root) { Root = root; }
		internal string Root { get; }
		string PathOf (string fileName) => global::System.IO.Path.Combine (Root ?? global::System.AppContext.BaseDirectory, fileName ?? "");
		public global::System.IO.Stream Open (string fileName)
		{
			var p = PathOf (fileName);
			if (!global::System.IO.File.Exists (p))
				throw new global::Java.IO.FileNotFoundException (fileName);
			return global::System.IO.File.OpenRead (p);
		}
		public string [] List (string path)
		{
			var p = PathOf (path);
			return global::System.IO.Directory.Exists (p) ? Array.ConvertAll (global::System.IO.Directory.GetFileSystemEntries (p), global::System.IO.Path.GetFileName) : new string [0];
		}
	}
}
