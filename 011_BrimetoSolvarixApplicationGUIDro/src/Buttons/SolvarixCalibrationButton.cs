/*
 * Styles the badge of a GNSS button for calibration status, with its color and shape chosen from
 * the count alone. SetBadgeContent discards the caller's color and oval flag and routes only the
 * count through SetBadgeCount. SetBadgeCount updates the shared _badgeContentGNSS fields before
 * passing the count on to the base class.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;

namespace Brimeto.Solvarix.Application.GUI.Droid.Buttons
{
    /// <summary>
    /// Button control for calibration status.
    /// </summary>
    public class SolvarixCalibrationButton : SolvarixGNSSButton
    {
        /// <summary>
        /// Constructor used by the Android runtime to wrap an existing Java object.
        /// </summary>
        protected SolvarixCalibrationButton(nint javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public SolvarixCalibrationButton(Context context) : base(context)
        {
        }

        public SolvarixCalibrationButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SolvarixCalibrationButton(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        /// <summary>
        /// Color and oval are ignored, so callers cannot override the calibration styling.
        /// </summary>
        public override void SetBadgeContent(int count, Color color, bool oval)
        {
            SetBadgeCount(count);
        }

        public override void SetBadgeCount(int count)
        {
            // For example, -1 gives a transparent badge, 0 red, 5 green, and 12 a green oval.
            if (count >= 0)
            {
                if (count < 1)
                {
                    _badgeContentGNSS.BadgeColor = ColorHelper.GetColor(Context, Resource.Color.BadgeRed);
                    _badgeContentGNSS.BadgeDrawOval = false;
                }
                else if (count < 10)
                {
                    _badgeContentGNSS.BadgeColor = ColorHelper.GetColor(Context, Resource.Color.BadgeGreen);
                    _badgeContentGNSS.BadgeDrawOval = false;
                }
                else
                {
                    _badgeContentGNSS.BadgeColor = ColorHelper.GetColor(Context, Resource.Color.BadgeGreen);
                    _badgeContentGNSS.BadgeDrawOval = true;
                }
            }
            else
            {
                _badgeContentGNSS.BadgeColor = Color.Transparent;
                _badgeContentGNSS.BadgeDrawOval = false;
            }

            // The badge is restyled before the base class receives the count.
            base.SetBadgeCount(count);
        }
    }
}
