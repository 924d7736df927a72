/*
 * Loads an image file at reduced cost and then fits it to a target size. DecodeFile reads the
 * bounds first and the pixels second, with a sample size worked out from those bounds.
 * CreateScaledBitmap optionally cuts a centred region before it scales.
 */
using Android.Graphics;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public partial class BitmapHelper
    {
        /// <summary>
        /// Decodes the file sampled down to about the target size; null when it cannot be read.
        /// </summary>
        public static Bitmap DecodeFile(string pathName, int dstWidth, int dstHeight, ScalingLogic scalingLogic)
        {
            // With InJustDecodeBounds set, Android fills in only OutWidth and OutHeight and
            // allocates no pixels.
            var options = new BitmapFactory.Options { InJustDecodeBounds = true };
            BitmapFactory.DecodeFile(pathName, options);
            // A missing or undecodable file leaves both sizes at zero or negative, which makes the
            // method return null.
            if (options.OutWidth <= 0 || options.OutHeight <= 0)
                return null;

            options.InJustDecodeBounds = false;
            // The same options object is reused for the real decode, and Max(1, …) keeps the
            // sample size at 1 or more.
            options.InSampleSize = System.Math.Max(1, CalculateSampleSize(options.OutWidth, options.OutHeight, dstWidth, dstHeight, scalingLogic));
            return BitmapFactory.DecodeFile(pathName, options);
        }

        /// <summary>
        /// Scales the bitmap to the target: Fit keeps it whole inside, Crop fills the target from
        /// its centre.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap unscaledBitmap, int dstWidth, int dstHeight, ScalingLogic scalingLogic)
        {
            if (unscaledBitmap == null)
                return null;

            Rect dstRect = CalculateDstRect(unscaledBitmap.Width, unscaledBitmap.Height, dstWidth, dstHeight, scalingLogic);
            Rect srcRect = new Rect(0, 0, unscaledBitmap.Width, unscaledBitmap.Height);
            if (scalingLogic == ScalingLogic.Crop)
            {
                float srcAspect = (float)unscaledBitmap.Width / unscaledBitmap.Height;
                float dstAspect = (float)dstWidth / dstHeight;
                // When the source is wider than the target: a 400x200 source and a 100x100 target
                // give width 200 and left 100, so the source rect is 100..300 by 0..200.
                if (srcAspect > dstAspect)
                {
                    int width = (int)(unscaledBitmap.Height * dstAspect);
                    int left = (unscaledBitmap.Width - width) / 2;
                    srcRect = new Rect(left, 0, left + width, unscaledBitmap.Height);
                }
                else
                {
                    // When the source is taller than the target: a 200x400 source and a 100x100
                    // target give height 200 and top 100, so the source rect is 0..200 by
                    // 100..300.
                    int height = (int)(unscaledBitmap.Width / dstAspect);
                    int top = (unscaledBitmap.Height - height) / 2;
                    srcRect = new Rect(0, top, unscaledBitmap.Width, top + height);
                }
            }

            // The source region is copied first and then scaled to the size of dstRect. The
            // position of dstRect is not used.
            return Bitmap.CreateScaledBitmap(Bitmap.CreateBitmap(unscaledBitmap, srcRect.Left, srcRect.Top, srcRect.Width(), srcRect.Height()), dstRect.Width(), dstRect.Height(), true);
        }
    }
}
