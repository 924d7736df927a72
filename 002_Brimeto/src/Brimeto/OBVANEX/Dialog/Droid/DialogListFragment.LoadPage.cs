using Android.Views;
using Android.Widget;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public partial class DialogListFragment
    {
        /// <summary>
        /// Builds the scrolling page of the fields on page pageIndex, group children under their
        /// group, and chains each field to the next for the keyboard's Next key.
        /// </summary>
        public View LoadPage(int pageIndex)
        {
            var scrollView = new ScrollView(Activity);
            var layout = new LinearLayout(Activity) { Orientation = Orientation.Vertical };
            scrollView.AddView(layout);

            Field previous = null;
            foreach (var field in _fields)
            {
                if (field is PageField || field.Element.PageIndex != pageIndex)
                    continue;

                AddPageField(field, layout, ref previous);

                if (field is GroupField groupField)
                    groupField.ChildFields.ForEach(child => AddPageField(child, layout, ref previous));
            }

            _scrollViews[pageIndex] = scrollView;
            SetFieldViewVisibility();

            // A scroll asked for before the page existed is applied now.
            if (_newPageIndex == pageIndex && _newPageY >= 0)
            {
                int y = _newPageY;
                Post(() => scrollView.SmoothScrollTo(0, y));
                _newPageIndex = -1;
                _newPageY = -1;
            }

            return scrollView;
        }

        private void AddPageField(Field field, LinearLayout layout, ref Field previous)
        {
            AddFieldViewToLayout(field, layout);
            if (previous != null)
            {
                previous.NextField = field;
                ImeToNext(previous, field);
            }
            previous = field;
        }
    }
}
