/*
 * Turns a ButtonElement into a clickable Android button. The constructor picks a layout id from
 * the element's alignment and, when the element asks for custom colors, converts them to Android
 * colors. CreateView then loads that layout, sets the caption and click listener, and applies
 * those colors. A click stores this field in the view's Tag and passes the view to
 * DialogListFragment.OnClick.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Brimeto.OBVANEX.Elements;
using Color = Android.Graphics.Color;
using Object = Java.Lang.Object;
using sc = Android.Content;
using scf = Android.Content.Res;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    /// <summary>
    /// A class which wraps an editable <see cref="ButtonElement"/>.
    /// </summary>
    public class ButtonField : Field, View.IOnClickListener
    {
        /// <summary>
        /// The underlying button UI element.
        /// </summary>
        private Button textView;

        private Color _BackgroundColor;
        private Color _TextColor;
        public ButtonElement ButtonElement { get { return (ButtonElement)Element; } }

        public ButtonField( Element element ) : base(element)
        {
            // The layout id is fixed here, so a later change to the element's alignment does not
            // affect views created afterwards.
            LayoutId = GetLayoutId(ButtonElement.AlignmentValue);
            if ( ButtonElement.CustomColors )
            {
                // The colors are only filled in when CustomColors is set. CreateView checks the
                // same flag, so the default colors are never applied.
                _BackgroundColor = new Color( (int)ButtonElement.BackgroundColor );
                _TextColor = new Color( (int)ButtonElement.TextColor );
            }
        }

        /// <summary>
        /// Left maps to 3 and Right to 5; Center and any other alignment value fall through to 4.
        /// </summary>
        private static int GetLayoutId(ButtonElement.Alignment a)
        {
            switch (a)
            {
                case ButtonElement.Alignment.Left:
                    return 3;
                case ButtonElement.Alignment.Right:
                    return 5;
                case ButtonElement.Alignment.Center:
                default:
                    return 4;
            }
        }

        public override void CreateView(sc.Context context)
        {
            View = DroidResources.LoadButtonLayout(context, LayoutId, out textView);

            // If the loader returns no view, the caption, listener and colors are all skipped.
            if (View != null)
            {
                textView.Text = Element.Caption;
                textView.SetOnClickListener(this);

                if ( ButtonElement.CustomColors )
                {
                    textView.SetBackgroundColor(_BackgroundColor);
                    // The first state uses a negated StatePressed id, so it matches when the
                    // button is not pressed and shows the element's background. While pressed, the
                    // "button_selector_pale" resource color shows instead.
                    StateListDrawable stateList = new StateListDrawable();
                    stateList.AddState(new int[] { -Android.Resource.Attribute.StatePressed }, new ColorDrawable(_BackgroundColor));
                    stateList.AddState(new int[] { Android.Resource.Attribute.StatePressed }, new ColorDrawable(_resourceHelper.GetColor("button_selector_pale")));
                    textView.Background = stateList;
                    textView.SetTextColor(_TextColor);
                }
            }
        }

        public void OnClick(View v)
        {
            // The Tag is set on every click, so DialogListFragment.OnClick receives a view that
            // carries the field it belongs to.
            v.Tag = this;
            DialogListFragment.OnClick(v);
        }
    }
}
