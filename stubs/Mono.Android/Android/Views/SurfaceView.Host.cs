// Stand-in for the Android platform API (Android.Views surfaces), the system's side: the window manager makes a
// surface view's surface when its window shows, tells its size, and takes it away when the window goes; the
// host calls these, and the holder's callbacks run as on a device.
using Android.Graphics;

namespace Android.Views
{
	public partial class SurfaceView
	{
		public bool HasSurface { get; private set; }

		public void CreateSurface (int width, int height)
		{
			if (HasSurface)
				return;
			HasSurface = true;
			holder.SetFixedSize (width, height);
			foreach (var c in holder.Callbacks)
				c.SurfaceCreated (holder);
			foreach (var c in holder.Callbacks)
				c.SurfaceChanged (holder, Format.Rgb565, width, height);
		}

		public void DestroySurface ()
		{
			if (!HasSurface)
				return;
			HasSurface = false;
			foreach (var c in holder.Callbacks)
				c.SurfaceDestroyed (holder);
		}
	}
}
