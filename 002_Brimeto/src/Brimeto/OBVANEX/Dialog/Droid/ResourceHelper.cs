/*
 * Looks up Android resources by name instead of by generated constant. Every lookup passes the
 * name and a resource type to Resources.GetIdentifier under the context's package. The typed
 * helpers build layout inflation, drawable loading and color loading on top of that lookup, and
 * the context and inflater are fixed at construction.
 */
using AndroidX.Core.Content;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public class ResourceHelper
    {
        private Context _context;
        private LayoutInflater _inflater;

        public ResourceHelper(Context context)
        {
            _context = context;
            _inflater = LayoutInflater.FromContext(_context);
        }

        public View LoadLayout(string resourceName)
        {
            // Inflates with no parent view, so the returned view is detached until the caller
            // attaches it.
            return _inflater.Inflate(GetLayoutId(resourceName), null);
        }

        public int GetLayoutId(string resourceName)
        {
            return GetResourceId(resourceName, "layout");
        }

        public int GetViewId(string resourceName)
        {
            return GetResourceId(resourceName, "id");
        }
        
        public int GetDrawableId(string resourceName)
        {
            return GetResourceId(resourceName, "drawable");
        }
        
        public Drawable GetDrawable(string resourceName)
        {
            return ContextCompat.GetDrawable(_context, GetDrawableId(resourceName));
        }
        
        public int GetColorId(string resourceName)
        {
            return GetResourceId(resourceName, "color");
        }
        
        public Color GetColor(string resourceName)
        {
            return new Color(ContextCompat.GetColor(_context, GetColorId(resourceName)));
        }

        /// <summary>
        /// GetIdentifier returns 0 for an unknown name. A misspelled name therefore shows up only
        /// when that id is used to inflate or load something.
        /// </summary>
        private int GetResourceId(string resourceName, string identifier)
        {
            return _context.Resources.GetIdentifier(resourceName, identifier, _context.PackageName);
        }
    }
}
