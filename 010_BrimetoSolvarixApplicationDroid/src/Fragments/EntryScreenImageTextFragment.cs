/*
 * Shows one entry-screen page: an image resource from the view model, scaled to the display, with
 * the view model's text below it. OnCreateView inflates the layout, fills the injected views and
 * then loads the image. Loading first reads only the resource's dimensions and derives a requested
 * size from the display height and the image's aspect ratio. It then decodes a subsampled bitmap
 * with the same options object. The bitmap stays in a field until OnDestroy recycles it, and any
 * failure while loading is shown as an error notification and logged.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.ViewModels.EntryPage;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    public partial class EntryScreenImageTextFragment : Fragment
    {
        private readonly IDiagnostics.IDiagnostics mDiagnostics;
        #region ui resource

        [InjectView(Resource.Id.editMeAsButtonImage)]
        private ImageView mButtonImageView;

        [InjectView(Resource.Id.yourMapTypeWillBeText)]
        private TextView mButtonTextView;

        #endregion

        /// <summary>
        /// The decoded image is kept so OnDestroy can free its pixel memory; it is null before
        /// loading and after destruction.
        /// </summary>
        private Bitmap mBitmap;

        private readonly Core.Model.Interfaces.ISolvarix mSolvarix;

        /// <summary>
        /// Set only by Create; a fragment built through the bare constructor has none, so loading
        /// fails inside the try block and is reported.
        /// </summary>
        protected EntryPageImageTextViewModel EntryPageImageTextViewModel { get; set; }

        public EntryScreenImageTextFragment()
        {
            mDiagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            mSolvarix = DependencyManager.Get<Core.Model.Interfaces.ISolvarix>();
        }

        public static Fragment Create(EntryPageImageTextViewModel entryPageImageTextViewModel)
        {
            return new EntryScreenImageTextFragment{EntryPageImageTextViewModel = entryPageImageTextViewModel};
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_entry_screen, container, false);
            // Must run before LoadScalledImageInUi, which writes to the two injected views.
            Cheeseknife.Inject(this, view);
            LoadScalledImageInUi();
            return view;
        }

        private void LoadScalledImageInUi()
        {
            BitmapFactory.Options dimensionOptions = default(BitmapFactory.Options);

            try
            {
                var display = ((Android.App.Activity)Activity)!.WindowManager!.DefaultDisplay;
                var size = new Point();
                display.GetSize(size);

                //Decode image size
                dimensionOptions = GetDecodingOption(Resources!, EntryPageImageTextViewModel.ImageId);
                double originalWidth = dimensionOptions.OutWidth;
                double originalHeight = dimensionOptions.OutHeight;
                var aspectRatio = originalWidth / originalHeight;

                //Calculating the equivalent width of the window height
                size.X = (int)(size.Y * aspectRatio);

                // Because size.X was just set to size.Y times the aspect ratio, this holds for
                // images at least as wide as they are tall. Either branch passes the smaller side
                // as reqWidth and the larger as reqHeight; for a 1600x800 image on a display 1200
                // pixels high, size.X is 2400, giving 1200 and 2400.
                if (size.X >= size.Y)
                {
                    mBitmap = DecodeImage(Resources!, EntryPageImageTextViewModel.ImageId, dimensionOptions, size.Y, size.X);
                }
                else
                {
                    mBitmap = DecodeImage(Resources!, EntryPageImageTextViewModel.ImageId, dimensionOptions, size.X, size.Y);
                }

                //Load up the image
                mButtonImageView.SetImageBitmap(mBitmap);

                mButtonTextView.Text = EntryPageImageTextViewModel.Text;
            }
            catch (Exception e)
            {
                // The views keep whatever was set before the failure; the user sees an error toast
                // and the exception is logged.
                mSolvarix.SendNotification(e.Message, ToastType.Error);
                mDiagnostics.CommonDiagnostics(e.Message, e.StackTrace);
            }
        }

        private BitmapFactory.Options GetDecodingOption(Android.Content.Res.Resources r, int id)
        {
            var dimensionOptions = new BitmapFactory.Options();

            // With bounds-only decoding, the call fills OutWidth and OutHeight without allocating
            // pixels, and its returned bitmap is ignored.
            dimensionOptions.InJustDecodeBounds = true;

            BitmapFactory.DecodeResource(r, id, dimensionOptions);

            return dimensionOptions;
        }

        /// <summary>
        /// The largest power of two that keeps both stored sides at least as large as requested.
        /// </summary>
        private static int CalculateInSampleSize(BitmapFactory.Options o, int reqWidth, int reqHeight)
        {
            // Halving the sides before the test stops the loop one step before the first factor
            // that would undershoot. Example: a 2000x1000 image with 400x200 requested passes with
            // 1 and 2 and stops at 4, decoding to 500x250.
            int inSampleSize = 1;
            int halfHeight = o.OutHeight / 2;
            int halfWidth = o.OutWidth / 2;
            while (halfHeight / inSampleSize >= reqHeight && halfWidth / inSampleSize >= reqWidth)
            {
                inSampleSize *= 2;
            }
            return inSampleSize;
        }

        private Bitmap DecodeImage(Android.Content.Res.Resources r, int id, BitmapFactory.Options o, int reqWidth, int reqHeight)
        {
            // The sample size must be computed while OutWidth and OutHeight still hold the
            // resource's real dimensions, before they are overwritten below.
            o.InSampleSize = CalculateInSampleSize(o, reqWidth, reqHeight);

            // RGB 565 stores two bytes per pixel and no alpha channel, half the memory of ARGB
            // 8888.
            o.InPreferredConfig = Bitmap.Config.Rgb565;
            // Cleared so this decode returns pixels rather than only bounds.
            o.InJustDecodeBounds = false;
            o.InDensity = 160;
            o.InDither = true;
            o.OutHeight = reqHeight;
            o.OutWidth = reqWidth;

            return BitmapFactory.DecodeResource(r, id, o);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();

            //Recycling the memory
            try
            {
                // The IsRecycled check avoids recycling a bitmap twice, and clearing the field
                // makes a later call do nothing.
                if (mBitmap != null)
                {
                    if (!mBitmap.IsRecycled)
                    {
                        mBitmap.Recycle();
                        mBitmap.Dispose();
                    }
                }

                mBitmap = null;
            }
            catch (Exception e)
            {
                // Only logged here; no notification is shown while the fragment is being
                // destroyed.
                mDiagnostics.CommonDiagnostics(e.Message, e.StackTrace);
            }
        }
    }
}
