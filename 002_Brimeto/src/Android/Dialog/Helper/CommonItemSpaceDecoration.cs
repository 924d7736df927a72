/*
 * Adds spacing around RecyclerView items, with GetItemOffsets converting the dp space to pixels
 * through the nested SizeUtils helper and writing the result into outRect. In vertical mode the
 * first item gets space above and below it and every later item only below. In horizontal mode the
 * first item gets space on its left only and the others on both left and right.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using static Android.Views.View;

namespace Android.Dialog.Helper
{
    // File:    CommonItemSpaceDecoration.cs
    // Created: 22.01.2020
    // Updated: 06.04.2021
    // A DivederItemDecoration with some more features
    public class CommonItemSpaceDecoration : RecyclerView.ItemDecoration
    {
        private int space;
        /// <summary>
        /// Defaults to true, so the one-argument constructor gives vertical spacing.
        /// </summary>
        private bool isVerticalOrientation = true;

        public CommonItemSpaceDecoration(int space)
        {
            this.space = space;
        }

        public CommonItemSpaceDecoration(int space, bool verticalOrientation)
        {
            this.space = space;
            this.isVerticalOrientation = verticalOrientation;
        }
        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            outRect.Top = SizeUtils.dp2px(view.Context, space);

            if (isVerticalOrientation)
            {
                if (parent.GetChildAdapterPosition(view) == 0)
                {
                    outRect.Set(0, SizeUtils.dp2px(view.Context, space), 0, SizeUtils.dp2px(view.Context, space));
                }
                else
                {
                    outRect.Set(0, 0, 0, SizeUtils.dp2px(view.Context, space));
                }
            }
            else
            {
                if (parent.GetChildAdapterPosition(view) == 0)
                {
                    outRect.Set(SizeUtils.dp2px(view.Context, space),  0, 0, 0);
                }
                else
                {
                    outRect.Set(SizeUtils.dp2px(view.Context, space), 0, SizeUtils.dp2px(view.Context, space), 0);
                }
            }
        }

        public class SizeUtils
        {
            public static int dp2px(Context context, float dpValue)
            {
                float scale = context.Resources.DisplayMetrics.Density;
                // Adding 0.5 before the int cast rounds to the nearest pixel, e.g. 8 dp at density
                // 2.75 gives 22.0 + 0.5 = 22.5, which truncates to 22.
                return (int)(dpValue * scale + 0.5f);
            }
        }
    }
}
