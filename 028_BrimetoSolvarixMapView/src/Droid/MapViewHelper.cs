using Android.Content;
using Android.Graphics;
using Android.Runtime;
using System;
using Brimeto.Solvarix.MapView.Droid.Core.Map;

namespace Brimeto.Solvarix.MapView.Droid
{
    public class MapViewHelper : IDisposable
    {
        public int FontSizeSmall { get; private set; }
        public int FontSizeBig { get; private set; }
		/// <summary>
		/// Must be set before RefreshCompassValues is called, otherwise the compass positions
		/// ignore the status bar.
		/// </summary>
		public int StatusBarHeight { private get; set; }

		public int CompassMiddlePos { get; private set; }
        public int CompassTrianglePosNorth { get; private set; }
        public int CompassTrianglePosSouth { get; private set; }
        private int CompassLeftPos { get; set; }
        public int CompassRightPos { get; private set; }
        public int CompassSize { get; private set; }
        public int CompassOffset { get; private set; }
        public Rect CompassRect { get; set; }
        public Point ScaleBarOffset { get; set; }
        public Paint TextPaint { get; }
        public double CopyrightTextScale { get; set; }
        public int LineHeight { get; private set; }
        public int CopyrightTextPosX { get; private set; }
        public int CopyrightTextPosHeight { get; private set; }

        private const int CentreOfCompassOffset = 68;
        private const int CompassMarginDp = 14;
        private const int OffsetFromCompassToTestDp = 27;
        private const int ScaleBarOffsetDp = 7;

        public MapViewHelper(Context context)
        {
            FontSizeSmall = DpToPx(9, context);
            CopyrightTextScale = 0.75;
            CopyrightTextPosX = DpToPx(8, context);
            LineHeight = DpToPx(5, context);

            ScaleBarOffset = new Point(DpToPx(7, context), DpToPx(7, context));

            FontSizeBig = DpToPx(12, context);

            TextPaint = new Paint
            {
                Dither = true,
                AntiAlias = true,
                TextSize = FontSizeBig
            };

            CopyrightTextPosHeight = DpToPx(20, context);

            RefreshCompassValues(context);
        }

        /// <summary>
        /// Call again whenever StatusBarHeight changes; all vertical compass positions are offset
        /// by 48 dp plus the status bar height.
        /// </summary>
        public void RefreshCompassValues(Context context)
        {
            var statusBarHeight = DpToPx(48, context) + StatusBarHeight;
            // At density 2 with a 50 px status bar this gives 136 + 96 + 50 = 282 px.
            CompassMiddlePos = DpToPx(CentreOfCompassOffset, context) + statusBarHeight;
            CompassTrianglePosNorth = DpToPx(54, context) + statusBarHeight;
            CompassTrianglePosSouth = DpToPx(82, context) + statusBarHeight;
            CompassLeftPos = DpToPx(20, context);
            CompassRightPos = DpToPx(34, context);
            CompassSize = DpToPx(17, context);
            CompassOffset = DpToPx(7, context);

            // The existing Rect is reused so holders of the reference see the updated bounds.
            if (CompassRect == null)
            {
                CompassRect = new Rect();
            }
            // The 5 dp padding on each side enlarges the touch area around the compass beyond its
            // drawn bounds.
            CompassRect.Left = CompassLeftPos - DpToPx(5, context);
            // Additional dp on the top and bottom of the compass value on the map for a clicked state
            CompassRect.Top = DpToPx(40, context) + statusBarHeight -
                              DpToPx(5, context);
            CompassRect.Right = CompassRightPos + CompassSize + DpToPx(5, context);
            CompassRect.Bottom = DpToPx(CentreOfCompassOffset + 28, context) + statusBarHeight +
                                 DpToPx(5, context);
        }

        /// <summary>
        /// Returns -1 when no display metrics are available, so callers get a negative size rather
        /// than an exception.
        /// </summary>
        public static int DpToPx(int dp, Context context)
        {
            var metrics = context?.Resources?.DisplayMetrics;

            if (metrics == null)
                return -1;

            var density = context.Resources.DisplayMetrics.Density;
            // Example: 9 dp at density 2.625 gives 23.625, rounded to 24 px.
            return (int)Math.Round(dp * density);
        }

        /// <summary>
        /// This function is used to convert a distance in dpi to pixels. Since one inch has 25.4 mm, 
        /// we can calculate the distance in pixels from the Xdpi value of the device on which the app runs. 
        /// We must keep in mind that, in this context, the Android concept of density independent 
        /// pixels is different from the one in iOS. In Android 160 dip = 1 inch while in iOS it is 163 dip
        /// </summary>
        /// <param name="dp">Distance in mm</param>
        /// <param name="context">Current context</param>
        /// <returns>Distance in pixels</returns>
        public static int DpiToPx(int dp, Context context)
        {
            var metrics = context?.Resources?.DisplayMetrics;

            if (metrics == null)
                return -1;

            var xPixelsPerInch = context.Resources.DisplayMetrics.Xdpi;
            // Example: 10 at 420 xdpi gives 4200 / 25.4 = 165.35, rounded to 165 px.
            return (int)Math.Round((dp * xPixelsPerInch) / 25.4);
        }

        public void Dispose()
        {
            TextPaint?.Dispose();
        }
    }
}
