// Stand-in for AndroidX Core (AndroidX.Core.Widget.ImageViewCompat): an image view's tint, held on the view.
using Android.Content.Res;
using Android.Widget;

namespace Android.Widget
{
	public partial class ImageView
	{
		public ColorStateList ImageTintList { get; set; }
	}
}

namespace AndroidX.Core.Widget
{
	public static class ImageViewCompat
	{
		public static void SetImageTintList (ImageView view, ColorStateList tintList)
		{
			if (view != null)
				view.ImageTintList = tintList;
		}
	}
}
