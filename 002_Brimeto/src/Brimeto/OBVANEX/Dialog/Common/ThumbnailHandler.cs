/*
 * Builds and stores JPEG thumbnails at a fixed size for each thumbnail kind, given in
 * density-independent units and turned into device pixels. A thumbnail comes either from a source
 * file, first decoded near the target size, or from a bitmap already in memory. Both paths scale
 * to the pixel size and write the result to disk.
 */
using System.IO;
using System.Drawing;
using Android.App;
using Android.Graphics;
using Brimeto.OBVANEX.Dialog.Droid;
using Bitmap = Android.Graphics.Bitmap;

namespace Brimeto.OBVANEX.Dialog.Common
{
    public partial class ThumbnailHandler : IThumbnailHandler 
    {
        /// <summary>
        /// These sizes are in dip. GetSize reports them unchanged, while CreateThumbnail converts
        /// them to pixels.
        /// </summary>
        private Size m_FeatureSize = new Size(20, 20);
        private Size m_ElementSize = new Size(250, 160);
        private Size m_SignatureSize = new Size(120,25);
        private Size m_SketchSize = new Size(120, 120);

        private int GetPixelsFromDip(int size)
        {
            var displaymetrics = Application.Context.Resources.DisplayMetrics;
            // Rounds to nearest: at density 1.5, 25 dip gives 37.5 + 0.5 = 38 pixels; at 2.0, 250
            // dip gives 500.
            var value = (int)((size * displaymetrics.Density) + 0.5);

            return value;
        }

        public string FileExtension => ".jpg";

        public Size GetSize(ThumbnailType type)
        {
            switch (type)
            {
                case ThumbnailType.FeatureList:
                    return m_FeatureSize;
                case ThumbnailType.ImageElement:
                    return m_ElementSize;
                case ThumbnailType.Signature:
                    return m_SignatureSize;
                case ThumbnailType.Sketch:
                    return m_SketchSize;
                // A kind without a case gets 0 by 0, which also appears in the thumbnail file
                // name.
                default:
                    return new Size(0, 0);
            }
        }

        public Bitmap FromFile(string thumbnailFileName)
        {
            var options = new BitmapFactory.Options { InPurgeable = true };

            return BitmapFactory.DecodeFile(thumbnailFileName, options);
        }

        public Bitmap CreateThumbnail(ThumbnailType type, string imageFileName, string thumbnailFileName)
        {
            var size = GetSize(type);

            Bitmap imageBitmap = null;

            // Signatures are decoded with crop scaling and other kinds with fit. The decode target
            // uses dip values, and the final pixel size is set by the overload below.
            imageBitmap = BitmapHelper.DecodeFile(imageFileName, size.Width, size.Height,
                type == ThumbnailType.Signature
                    ? BitmapHelper.ScalingLogic.Crop
                    : BitmapHelper.ScalingLogic.Fit);
           

            return CreateThumbnail(type, imageBitmap, thumbnailFileName);
        }

        /// <summary>
        /// Scales the source to the size of its kind, keeps the preview in thumbnailFileName and
        /// returns it.
        /// </summary>
        public Bitmap CreateThumbnail(ThumbnailType type, Bitmap source, string thumbnailFileName)
        {
            // A null source, such as a failed decode, returns null and writes no file.
            if (source == null)
                return null;

            var size = GetSize(type);
            var thumbnail = Bitmap.CreateScaledBitmap(source, GetPixelsFromDip(size.Width), GetPixelsFromDip(size.Height), true);
            SaveImage(thumbnail, thumbnailFileName);

            return thumbnail;
        }

        private void SaveImage(Bitmap source, string imagePath)
        {
            // FileMode.Create overwrites an older thumbnail. The JPEG output matches
            // FileExtension.
            using (FileStream stream = new FileStream(imagePath, FileMode.Create))
            {
                source.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
            }
        }
    }
}
