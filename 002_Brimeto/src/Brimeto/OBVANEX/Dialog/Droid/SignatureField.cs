/*
 * Shows a signature element's thumbnail in a dialog row on Android. CreateView inflates the layout
 * and keeps its child views, then OnValueChanged loads the bitmap from ThumbnailCache, puts it
 * into the image view and sets visibility. The ImageDownloaded handler, subscribed in the
 * constructor, replaces the bitmap once the file arrives. The static DownloadingPhotoBitmap is
 * shown while an item still needs downloading, and OnViewResize tells listeners after each
 * refresh.
 */
using Brimeto.OBVANEX.Dialog.Common;
using System;
using Brimeto.OBVANEX.Elements;
using Android.Graphics;
using Android.Views;
using Android.Content;
using Android.App;
using Android.Widget;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public class SignatureField : Field
    {
        private Bitmap signatureBitmap = null;

        private View thumbnailBackground;
        private ImageView signatureImageView;
        private View imageMissingWarning;
        private TextView imageMissingText;

        /// <summary>
        /// Static, so one bitmap is shared by every SignatureField and must be assigned before
        /// views are created to appear.
        /// </summary>
        private static Bitmap downloadingPhotoBitmap;

        public static Bitmap DownloadingPhotoBitmap
        {
            get
            {
                return downloadingPhotoBitmap;
            }
            set
            {
                downloadingPhotoBitmap = value;
            }
        }

        /// <summary>
        /// Raised only when the image view exists, after the image and visibility have been
        /// updated.
        /// </summary>
        public event EventHandler OnViewResize;

        public Brimeto.OBVANEX.Elements.SignatureElement SignatureElement
        {
            get { return (Brimeto.OBVANEX.Elements.SignatureElement)Element; }
        }

        public SignatureField(Brimeto.OBVANEX.Elements.Element element)
            : base(element)
        {
            LayoutId = 16;
            // Subscribed for the field's lifetime, so downloads that finish while no view exists
            // still store the bitmap for the next CreateView.
            SignatureElement.ImageDownloaded += SignatureElement_ImageDownloaded;
        }

        public override void CreateView(Android.Content.Context context)
        {
            var view = DroidResources.LoadSignatureElementLayout(context, LayoutId, out imageMissingText, out thumbnailBackground, out signatureImageView, out imageMissingWarning);
            View = view;
            Label = imageMissingText;
            if (SignatureElement.Item != null)
            {
                // An item still downloading shows the shared downloading bitmap; otherwise the
                // earlier bitmap stays until OnValueChanged reloads it from the cache.
                signatureBitmap = SignatureElement.Item.ImageNeedsDownloading ? DownloadingPhotoBitmap : signatureBitmap;
            }
            
            SetTextReadOnlyColor(imageMissingText, _resourceHelper.GetColor("dialoglist_label_textcolor"));

            // Called after the child views are captured, so the image and visibility are applied
            // to the new view.
            OnValueChanged();
        }

        void SignatureElement_ImageDownloaded()
        {
            var thumb = ThumbnailCache.Instance.GetThumbnail(ThumbnailType.Signature, SignatureElement.Item.FileName);

            signatureBitmap = thumb;
            
            // The image view is null before CreateView or after OnViewNulled; the bitmap is kept
            // for later.
            if (signatureImageView != null)
            {
                signatureImageView.SetImageBitmap(signatureBitmap);
            }
        }

        protected override void OnViewNulled()
        {
            thumbnailBackground = null;
            signatureImageView = null;
            imageMissingWarning = null;
        }

        private void updateVisibility()
        {
            // Callers must ensure the child views are non-null. Gone removes the views from
            // layout, so a null bitmap collapses the row.
            if (signatureBitmap != null)
            {
                thumbnailBackground.Visibility = ViewStates.Visible;
                signatureImageView.Visibility = ViewStates.Visible;
                imageMissingWarning.Visibility = ViewStates.Visible;
            }
            else
            {
                thumbnailBackground.Visibility = ViewStates.Gone;
                signatureImageView.Visibility = ViewStates.Gone;
                imageMissingWarning.Visibility = ViewStates.Gone;
            }

            View.RequestLayout();
        }

        protected override void OnValueChanged()
        {
            base.OnValueChanged();

            // While downloading, signatureBitmap is left untouched, keeping the downloading bitmap
            // set in CreateView.
            if (SignatureElement.Item != null && SignatureElement.Item.ImageNeedsDownloading == false)
            {
                signatureBitmap = ThumbnailCache.Instance.GetThumbnail(ThumbnailType.Signature, SignatureElement.Item.FileName);
            }

            if (signatureImageView != null)
            {
                signatureImageView.SetImageBitmap(signatureBitmap);

                updateVisibility();

                if (OnViewResize != null)
                {
                    OnViewResize(this, EventArgs.Empty);
                }
            }
        }

        protected override void OnReadOnlyChanged()
        {
            base.OnReadOnlyChanged();
            if (imageMissingText != null)
            {
                // imageMissingText survives OnViewNulled, so View is checked as well.
                if (View != null)
                {
                    SetTextReadOnlyColor(imageMissingText, _resourceHelper.GetColor("dialoglist_label_textcolor"));
                }
            }
        }
    }
}
