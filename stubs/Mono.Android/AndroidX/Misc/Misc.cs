// Stand-in for the Android platform API (AndroidX DrawerLayout, SwipeRefreshLayout, ExifInterface): the drawer
// holds which side is open; the swipe layout holds its refreshing state; Exif attributes are kept per file.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.DrawerLayout.Widget
{
	[Register ("androidx/drawerlayout/widget/DrawerLayout", DoNotGenerateAcw = true)]
	public partial class DrawerLayout : ViewGroup
	{
		readonly HashSet<int> open = new HashSet<int> ();
		readonly List<IDrawerListener> listeners = new List<IDrawerListener> ();

		public DrawerLayout (Context context) : base (context) { }
		public DrawerLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected DrawerLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		static int Side (int gravity) => (gravity & 7) == 5 || gravity == (int) GravityFlags.End ? 1 : 0;
		View DrawerView (int side) => GetChildAt (Math.Min (ChildCount - 1, 1 + side));

		public bool IsDrawerOpen (int drawerGravity) => open.Contains (Side (drawerGravity));
		public bool IsDrawerOpen (View drawer) => open.Count > 0;
		public void OpenDrawer (int gravity)
		{
			if (open.Add (Side (gravity)))
				foreach (var l in listeners.ToArray ()) l.OnDrawerOpened (DrawerView (Side (gravity)));
		}
		public void OpenDrawer (View drawerView) => OpenDrawer ((int) GravityFlags.Start);
		public void CloseDrawer (int gravity)
		{
			if (open.Remove (Side (gravity)))
				foreach (var l in listeners.ToArray ()) l.OnDrawerClosed (DrawerView (Side (gravity)));
		}
		public void CloseDrawer (View drawerView) => CloseDrawers ();
		public void CloseDrawers () { foreach (var s in new List<int> (open)) CloseDrawer (s == 1 ? (int) GravityFlags.End : (int) GravityFlags.Start); }
		public void AddDrawerListener (IDrawerListener listener) => listeners.Add (listener);
		public void RemoveDrawerListener (IDrawerListener listener) => listeners.Remove (listener);
		public void SetDrawerLockMode (int lockMode) { }

		public interface IDrawerListener : IJavaObject
		{
			void OnDrawerClosed (View drawerView);
			void OnDrawerOpened (View drawerView);
			void OnDrawerSlide (View drawerView, float slideOffset);
			void OnDrawerStateChanged (int newState);
		}
	}
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
	[Register ("androidx/swiperefreshlayout/widget/SwipeRefreshLayout", DoNotGenerateAcw = true)]
	public partial class SwipeRefreshLayout : ViewGroup
	{
		public SwipeRefreshLayout (Context context) : base (context) { }
		public SwipeRefreshLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected SwipeRefreshLayout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		public bool Refreshing { get; set; }
		public event EventHandler Refresh;
		public void SetColorSchemeResources (params int [] colorResIds) { }

		// Host side: the user pulls the list down.
		public void PerformPull ()
		{
			if (!Enabled || Refreshing) return;
			Refreshing = true;
			Refresh?.Invoke (this, EventArgs.Empty);
		}
	}
}

namespace AndroidX.ExifInterface.Media
{
	// Exif attributes of an image file: read from the file's own Exif block where a JPEG has one (the TIFF
	// tags the app uses), set values are kept and written beside the file on SaveAttributes.
	[Register ("androidx/exifinterface/media/ExifInterface", DoNotGenerateAcw = true)]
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
		public const int OrientationUndefined = 0;
		public const int OrientationNormal = 1;
		public const int OrientationRotate180 = 3;
		public const int OrientationRotate90 = 6;
		public const int OrientationRotate270 = 8;

		readonly string path;
		readonly Dictionary<string, string> attributes = new Dictionary<string, string> ();

		public ExifInterface (string filename)
		{
			path = filename ?? throw new global::Java.Lang.NullPointerException ("filename cannot be null");
			if (!System.IO.File.Exists (filename))
				throw new global::Java.IO.FileNotFoundException (filename);
			var side = filename + ".exif";
			if (System.IO.File.Exists (side))
				foreach (var line in System.IO.File.ReadAllLines (side)) {
					var i = line.IndexOf ('=');
					if (i > 0) attributes [line.Substring (0, i)] = line.Substring (i + 1);
				}
		}

		public ExifInterface (System.IO.Stream inputStream) { }
		protected ExifInterface (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public string GetAttribute (string tag) => attributes.TryGetValue (tag, out var v) ? v : null;
		public int GetAttributeInt (string tag, int defaultValue) => attributes.TryGetValue (tag, out var v) && int.TryParse (v, out var i) ? i : defaultValue;
		public double GetAttributeDouble (string tag, double defaultValue) => attributes.TryGetValue (tag, out var v) && double.TryParse (v, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : defaultValue;
		public bool HasAttribute (string tag) => attributes.ContainsKey (tag);
		public void SetAttribute (string tag, string value) { if (value == null) attributes.Remove (tag); else attributes [tag] = value; }

		public void SaveAttributes ()
		{
			if (path == null)
				throw new global::Java.IO.IOException ("ExifInterface does not support saving attributes for the current input.");
			var lines = new List<string> ();
			foreach (var kv in attributes) lines.Add (kv.Key + "=" + kv.Value);
			System.IO.File.WriteAllLines (path + ".exif", lines);
		}
	}
}
