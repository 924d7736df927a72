using Android.Content;
using Android.Graphics;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Application.GUI.Droid.Helper;

namespace Brimeto.Solvarix.Application.GUI.Droid.Buttons
{
	public partial class SolvarixGNSSButton
    {
        protected internal partial class BadgeContentGNSS
        {
            /// <summary>
            /// Places the count badge in the top right corner and the antenna height and accuracy
            /// row along the bottom edge of a button of the given size.
            /// </summary>
            public void CalculateDependentValues(Context context, int buttonWidth, int buttonHeight)
            {
                // Two-digit counts need a wider badge, which is drawn as an oval.
                int halfWidth = BadgeCount >= _BadgeCountNeedsRepositioning
                    ? (int)(BadgeRadius * BadgeContentAreaFactor)
                    : BadgeRadius;
                BadgeGNSSCenterX = buttonWidth - halfWidth - ScalingAndroid.DpToPx(2);
                BadgeOval = new RectF(BadgeGNSSCenterX - (float)(BadgeRadius * BadgeContentAreaFactor), BadgeGNSSCenterY - BadgeRadius,
                    BadgeGNSSCenterX + (float)(BadgeRadius * BadgeContentAreaFactor), BadgeGNSSCenterY + BadgeRadius);

                BadgeLowerCenterY = buttonHeight - ScalingAndroid.DpToPx(AntennaHeightIconTextDistance) / 2;
                // The accuracy sits in the right half; in the calibration toolbox it alone is
                // shown, centred.
                BadgeRMSCenterX = buttonWidth * 3 / 4;
                BadgeRMSCenterXCalib = buttonWidth / 2 + RMSIconOffset / 2;
            }

            /// <summary>
            /// A copy of the icon drawn in the text colour, or null when there is no icon.
            /// </summary>
            private static Bitmap ColoredImageFromResourceId(Context context, Bitmap icon)
            {
                if (icon == null)
                    return null;
                Bitmap colored = Bitmap.CreateBitmap(icon.Width, icon.Height, Bitmap.Config.Argb8888);
                Paint paint = new Paint();
                paint.SetColorFilter(new PorterDuffColorFilter(ColorHelper.GetColor(context, Resource.Color.SolvarixTextColor), PorterDuff.Mode.SrcIn));
                using (Canvas canvas = new Canvas(colored))
                {
                    canvas.DrawBitmap(icon, 0, 0, paint);
                }
                return colored;
            }
        }
    }
}
