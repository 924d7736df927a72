// Stand-in for the Android platform API (AndroidX DrawerLayout, SwipeRefreshLayout, ExifInterface): the drawer
// holds which side is open; the swipe layout holds its refreshing state; Exif is the platform ExifInterface's.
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
		public void SetDrawerShadow (int resId, int gravity) { }
		/// <summary>
		/// Android reports whether that drawer view is open; here any open drawer gives true,
		/// whatever view is passed.
		/// </summary>
		public bool IsDrawerOpen (View drawer) => open.Count > 0;
		public void OpenDrawer (int gravity)
		{
			// Android slides the drawer and reports slide and state changes before OnDrawerOpened;
			// here listeners get only opened or closed, at once.
			if (open.Add (Side (gravity)))
				foreach (var l in listeners.ToArray ()) l.OnDrawerOpened (DrawerView (Side (gravity)));
		}
		/// <summary>
		/// Android opens the drawer of the given view; this stub always opens the start side.
		/// </summary>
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
	// AndroidX's ExifInterface reads and writes the same EXIF block as the platform one.
	[Register ("androidx/exifinterface/media/ExifInterface", DoNotGenerateAcw = true)]
	public partial class ExifInterface : global::Android.Media.ExifInterface
	{
		public const int OrientationUndefined = 0;
		public const int OrientationNormal = 1;
		public const int OrientationRotate180 = 3;
		public const int OrientationRotate90 = 6;
		public const int OrientationRotate270 = 8;

		public ExifInterface (string filename) : base (filename) { }
		public ExifInterface (System.IO.Stream inputStream) : base (inputStream) { }
		protected ExifInterface (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}
