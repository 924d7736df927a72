/*
 * Draws a drawable resource named line_divider under each visible RecyclerView child. OnDrawOver
 * stretches it across the parent's width minus horizontal padding and places it right below the
 * child's bottom margin, painting it over the items.
 */
using Android.Content;
using Android.Graphics;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;

namespace Android.Dialog.Helper
{
    // File:    SimpleDividerItemDecoration.cs
    // Created: 27.07.2020
    // Updated: 06.04.2021
    // A DivederItemDecoration with some more features
    public class SimpleDividerItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly Android.Graphics.Drawables.Drawable divider;

        public SimpleDividerItemDecoration(Context context)
        {
            // GetIdentifier returns 0 when the package has no drawable of that name.
            int ident = context.Resources.GetIdentifier("line_divider", "drawable", context.PackageName);
            divider = ContextCompat.GetDrawable(context, ident);
        }

        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            int left = parent.PaddingLeft;
            int right = parent.Width - parent.PaddingRight;
            int childCount = parent.ChildCount;

            for (int i = 0; i < childCount; i++)
            {
                var child = parent.GetChildAt(i);

                var p = child.LayoutParameters as RecyclerView.LayoutParams;
                int top = child.Bottom + p.BottomMargin;
                // For a child ending at 200 px with a 4 px margin and a 2 px drawable, the divider
                // spans 204 to 206.
                int bottom = top + divider.IntrinsicHeight;

                divider.SetBounds(left, top, right, bottom);
                divider.Draw(c);
            }
        }
    }
}
