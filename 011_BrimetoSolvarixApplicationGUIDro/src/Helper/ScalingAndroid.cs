/*
 * Converts density-independent pixels to physical pixels and reports the screen size, all from the
 * application context's display metrics.
 */
using System;
using Android.App;

namespace Brimeto.Solvarix.Application.GUI.Droid.Helper
{
    public class ScalingAndroid
    {
        public static int DpToPx(int dp)
        {
            float density = Android.App.Application.Context.Resources.DisplayMetrics.Density;
            // Example: 3 dp at density 1.5 gives 4.5, which Math.Round rounds to even, giving 4
            // px.
            return System.Convert.ToInt32(Math.Round(dp * density));
        }

        public static int DisplayWidthPx()
        {
            return Android.App.Application.Context.Resources.DisplayMetrics.WidthPixels;
        }

        public static int DisplayHeightPx()
        {
            return Android.App.Application.Context.Resources.DisplayMetrics.HeightPixels;
        }
    }
}
