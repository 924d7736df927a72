using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using AndroidX.Core.Content;
using Color = Android.Graphics.Color;

namespace Brimeto.Solvarix.Application.GUI.Droid.Controls
{
    public class ColorHelper
    {
        /// <summary>
        /// Get Legacy Xamarin System color
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="resID">Color resource id</param>
        /// <returns>
        /// Color class from Android.Graphics.Color that works with older Xamarin Android projects
        /// </returns>
        public static Color GetColor(Context context, int resID)
        {
            // Without a context the result is opaque black.
            if (context == null)
            {
                return new Color(0, 0, 0);
            }
                     
            // ContextCompat resolves the colour against the context's theme and returns a packed
            // ARGB int.
            return new Color(ContextCompat.GetColor(context, resID));
            
        }
    }
}
