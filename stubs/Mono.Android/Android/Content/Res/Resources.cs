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
		public virtual Configuration Configuration { get; } = new Configuration ();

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
