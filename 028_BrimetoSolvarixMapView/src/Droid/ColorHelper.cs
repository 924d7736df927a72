/*
 * Turns an Android color resource ID into a Color for the given context, and falls back to black
 * when there is no context.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using AndroidX.Core.Content;

namespace Brimeto.Solvarix.MapView.Droid
{
    public class ColorHelper
    {
        public static Color GetColor(Context context, int resID)
        {
            if (context != null)
            {
                return new Color(ContextCompat.GetColor(context, resID));
            }
            // The three-argument Color constructor makes alpha 255, so the fallback is opaque
            // black.
            return new Color(0, 0, 0);
        }
    }
}
