/*
 * Renders one page tab in the dialog. CreateView inflates the tab layout through DroidResources,
 * keeps the label and container views, and then paints them. Selection is held in a field, and
 * each change to IsSelected and each view creation reapplies the colors, so a tab can be selected
 * before or after its view exists. When the view is dropped or disposed, the cached child views
 * are cleared, and later color updates skip them.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Core.Utils.Interfaces;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public class PageField : Field
    {
        private readonly ITranslationManager translationManager;
        private TextView label;
        private View layout;
        private bool isSelected;
        public TextView NotApplicableTextView { get; private set; }

        /// <summary>
        /// A page tab; it shares the fragment's resource helper.
        /// </summary>
        public PageField(Context context, ResourceHelper resourceHelper, Brimeto.OBVANEX.Elements.Element element)
            : base(element)
        {
            translationManager = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<ITranslationManager>();
            // A null helper keeps whatever the base class already holds in _resourceHelper instead
            // of overwriting it with null.
            _resourceHelper = resourceHelper ?? _resourceHelper;
            LayoutId = (int)DroidResources.ElementLayout.dialog_pagetabitem;
        }

     
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                SetElementColors();
            }
        }

        public override void CreateView(Context context)
        {
            View = DroidResources.LoadPageTabItem(context, LayoutId, out label, out layout);

            Label = label;
            SetElementColors();
        }
       
        protected override void OnViewNulled()
        {
            // Clearing both references makes SetElementColors skip them until CreateView inflates
            // new views.
            label = null;
            layout = null;
        }

        /// <summary>
        /// A selected tab gets the list label text color on a light gray background. An unselected
        /// tab gets the read-only text color on a transparent background. Nothing is painted
        /// without a resource helper, and each view is skipped while it is null.
        /// </summary>
        private void SetElementColors()
        {
            if (_resourceHelper != null)
            {
                if (IsSelected)
                {
                    if (label != null)
                        label.SetTextColor(_resourceHelper.GetColor("dialoglist_label_textcolor"));

                    if (layout != null)
                        layout.SetBackgroundColor(_resourceHelper.GetColor("brimeto_light_gray2"));
                }
                else
                {
                    if (label != null)
                        label.SetTextColor(_resourceHelper.GetColor("dialoglist_readonly_textcolor"));

                    if (layout != null)
                        layout.SetBackgroundColor(Color.Transparent);
                }
            }
        }
            
            protected override void OnDispose()
            {
                // Dropping the child views here matches OnViewNulled, so nothing repaints views
                // that are no longer in use.
                label = null;
                layout = null;
            }
    } 
}
