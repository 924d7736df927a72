using Android.Content;
using Android.Graphics;
using Brimeto.Solvarix.Application.GUI.Droid.Helper;

namespace Brimeto.Solvarix.Application.GUI.Droid.Buttons
{
	public partial class SolvarixButton
	{
		protected internal partial class BadgeContentLongClick
		{
			private const int BadgeSizeDp = 8;

			/// <summary>
			/// The long-click marker is a small triangle in the bottom left corner of the button.
			/// </summary>
			public void CalculateDependentValues(Context context, int buttonHeight)
			{
				int size = ScalingAndroid.DpToPx(BadgeSizeDp);
				BadgePointA = new Point(0, buttonHeight);
				BadgePointB = new Point(0, buttonHeight - size);
				BadgePointC = new Point(size, buttonHeight);
			}
		}
	}
}
