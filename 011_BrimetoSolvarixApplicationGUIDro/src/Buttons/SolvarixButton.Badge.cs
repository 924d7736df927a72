using Android.Content;
using Android.Graphics;
using Brimeto.Solvarix.Application.GUI.Droid.Helper;

namespace Brimeto.Solvarix.Application.GUI.Droid.Buttons
{
	public partial class SolvarixButton
	{
		/// <summary>
		/// The badge on the button: a count (below 0: no badge) in a colour, optionally with the
		/// satellite icon, and an info value (the GNSS precision) shown until it is stopped.
		/// </summary>
		public int BadgeCount { get; private set; } = -1;
		public Color BadgeColor { get; private set; }
		public bool BadgeShowSatellite { get; private set; }
		public double? BadgeInfo { get; private set; }

		public void SetBadgeContent(int count, Color color, bool showSatellite)
		{
			BadgeCount = count;
			BadgeColor = color;
			BadgeShowSatellite = showSatellite;
			Invalidate();
		}

		public void SetBadgeCount(int count)
		{
			BadgeCount = count;
			Invalidate();
		}

		public void SetBadgeInfoContent(double info)
		{
			BadgeInfo = info;
			Invalidate();
		}

		public void StopBadgeInfoContent()
		{
			BadgeInfo = null;
			Invalidate();
		}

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
