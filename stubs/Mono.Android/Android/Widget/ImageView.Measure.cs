// Stand-in for the Android platform API (Mono.Android): the ImageView size caps and draw matrix, and View's default measuring rule.
using Android.Graphics;

namespace Android.Views
{
	public partial class View
	{
		// Android's rule: an unspecified spec gives the default size, an at-most or exact spec gives the spec's size.
		public static int GetDefaultSize (int size, int measureSpec)
			=> MeasureSpec.GetMode (measureSpec) == MeasureSpecMode.Unspecified ? size : MeasureSpec.GetSize (measureSpec);
	}
}

namespace Android.Widget
{
	public partial class ImageView
	{
		Matrix imageMatrix = new Matrix ();

		public int MaxWidth { get; private set; } = int.MaxValue;
		public int MaxHeight { get; private set; } = int.MaxValue;
		public void SetMaxWidth (int maxWidth) => MaxWidth = maxWidth;
		public void SetMaxHeight (int maxHeight) => MaxHeight = maxHeight;

		public Matrix ImageMatrix {
			get => imageMatrix;
			set => imageMatrix = value ?? new Matrix ();
		}
	}
}
