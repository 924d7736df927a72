/*
 * Shows a captured position in the dialog: geometry type, status and accuracy texts, an image, and
 * a GNSS state button with its own accuracy. Each property setter stores its value in a field and
 * pushes it to the matching view only if that view already exists. CreateView inflates the layout
 * through DroidResources and then copies every stored value across, so callers may set values
 * before or after the view is built. The card background and the status text color follow
 * GeometryIsValid.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;
using Brimeto.OBVANEX.Elements;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public class PositionField : Field
    {
        private Drawable drawable;
        private TextView location;
        private TextView accuracy;
        private TextView status;
        private ImageView image;
        private ImageButton gnssState;
        private TextView gnssAccuracy;
        private LinearLayout layout;
        private LinearLayout gnssItem;
        
        
        /// <summary>
        /// This handler is attached to the GNSS item's Click only inside CreateView. It must
        /// therefore be set before the view is created, because assigning it later does not hook it
        /// to a view that already exists.
        /// </summary>
        private EventHandler gnssItemDelegate;
        /// <summary>
        /// Shown in the GNSS accuracy view until a real value is set, because CreateView copies
        /// this field into the view.
        /// </summary>
        private string gnssAccuracyText = "?";
        private string accuracyText;
        private string saveButtonText;

        public PositionElement PositionElement
        {
            get { return (PositionElement) Element; }
        }

        private string statusText = string.Empty;
        private string geometryType = string.Empty;
        private bool geometryIsValid = true;

        public PositionField(Element element) : base(element)
        {
            LayoutId = (int) DialogLayout.PositionItem;

            IsPositionField = true;
        }
      
        public ImageButton GnssStateButton
        {
            get { return gnssState; }
        }

        public string GnssAccuracyText
        {
            set
            {
                gnssAccuracyText = value;
                if (gnssAccuracy != null)
                    gnssAccuracy.Text = value;
            }
        }

        public TextView GnssAccuracyTextView => gnssAccuracy;


        public string AccuracyText
        {
            set
            {
                accuracyText = value;
                if (accuracy != null)
                    accuracy.Text = value;
            }
        }

        public string StatusText
        {
            set
            {
                saveButtonText = value;
                if (status != null)
                    status.Text = value;
            }
        }

        public string GeometryType
        {
            get { return geometryType; }
            set
            {
                geometryType = value;
                if (location != null)
                    location.Text = geometryType;
            }
        }

        public bool GeometryIsValid
        {
            get { return geometryIsValid; }
            set
            {
                geometryIsValid = value;
                SetCardViewColors();
            }
        }

        public Drawable Drawable
        {
            get { return drawable; }
            set
            {
                drawable = value;
                if (image != null)
                    image.SetImageDrawable(drawable);
            }
        }

        public override void CreateView(Context context)
        {
            // One call inflates the layout and returns every child view through out parameters.
            // Each use below checks its view for null before touching it.
            View = DroidResources.LoadPositionElementLayout(context, LayoutId, out location, out status, out image,
                out gnssState, out gnssAccuracy, out accuracy, out gnssItem, out layout);

            // This subscription is the only point where the stored delegate reaches the view.
            if (gnssItem != null)
                gnssItem.Click += gnssItemDelegate;

            if (gnssAccuracy != null)
                gnssAccuracy.Text = gnssAccuracyText;

            if (accuracy != null)
                accuracy.Text = accuracyText;

            if (status != null)
                status.Text = saveButtonText;


            if (location != null)
                location.Text = geometryType;

            if (drawable != null && image != null)
                image.SetImageDrawable(drawable);

            // Colors are applied last, so the card reflects any GeometryIsValid value that was set
            // before the view existed.
            SetCardViewColors();
        }

        public EventHandler GnssItemDelegate
        {
            set { gnssItemDelegate = value; }
        }

        public LinearLayout GnssItem => gnssItem;

        /// <summary>
        /// Extends the base coloring so the geometry-type text also takes the field's TextColor.
        /// </summary>
        protected override void SetElementColors()
        {
            base.SetElementColors();

            if (location != null)
                location.SetTextColor(TextColor);
        }

        /// <summary>
        /// Invalid geometry gives a light gray card, with the selected-label color on the status
        /// text. Valid geometry gives a dark blue card with white status text. Until both the view
        /// and the layout exist nothing changes, and CreateView calls this again once they do.
        /// </summary>
        private void SetCardViewColors()
        {
            if (layout != null && View != null && !geometryIsValid)
            {
                layout.SetBackgroundColor(_resourceHelper.GetColor("brimeto_light_gray"));
                status?.SetTextColor(_resourceHelper.GetColor("dialoglist_selected_label_textcolor"));
            }
            else if (layout != null && View != null)
            {
                layout.SetBackgroundColor(_resourceHelper.GetColor("brimeto_dark_blue"));
                status?.SetTextColor(_resourceHelper.GetColor("brimeto_white"));
            }
        }
    }
}
