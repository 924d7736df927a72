/*
 * Decodes image files into bitmaps for display. FromFile shrinks large files while decoding and
 * turns the result upright from its EXIF orientation. The Crop and Fit entry points decode for a
 * target size, scale to it, and hand back only the scaled copy. The sample-size and
 * destination-rectangle helpers work out, for each scaling mode, how much to shrink the source and
 * what area the scaled image covers.
 */
using Android.Graphics;
using Brimeto.OBVANEX.Dialog.Common;
using System.IO;
using Java.Lang;
using Android.Widget;

//Changes Made
//BitmapFactory.Options -=https://developer.xamarin.com/recipes/android/resources/general/decode_bitmap_subsampling/
//		-=https://stackoverflow.com/questions/37611561/how-to-use-inpurgeable-option-for-bitmap-factory

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public partial class BitmapHelper
    {
	    /// <summary>
	    /// Returns null for a null or missing path, or when the data cannot be decoded; otherwise
	    /// returns the decoded bitmap, rotated if EXIF asks for it.
	    /// </summary>
	    public static Bitmap FromFile(string fileName)
	    {
		    if (fileName == null || !File.Exists(fileName))
		    {
			    return null;
		    }

		    var fileInfo = new FileInfo(fileName);
		    // Files under 102400 bytes decode at full size, and larger ones at a quarter of each
		    // side; a 4000x3000 photo over that size decodes to 1000x750.
		    var options = new BitmapFactory.Options
		    {
			    InSampleSize = fileInfo.Length < 102400 /* 100Kb */ ? 1 : 4,
			    InPurgeable = true
		    };

		    // DecodeFile gives null when the data cannot be decoded, so rotation is attempted only
		    // on a real bitmap.
		    var bm = BitmapFactory.DecodeFile(fileName, options);
		    if (bm != null)
		    {
			    return PreRotateBitmap(fileName, bm);
		    }

		    return null;
	    }
	    
	    /// <summary>
        /// Utility function for decoding an image file. The decoded bitmap will
        /// be optimized for further scaling to the requested destination dimensions
        /// and scaling logic.
        /// </summary>
        /// <returns>
        /// The decoded bitmap, or null if the image data could not be decoded, or
        /// if the image data could only be partially decoded
        /// </returns>
        /// <param name='pathname'>
        /// The pathname of the image file
        /// </param>
        /// <param name='dstWidth'>
        /// Width of destination rectangle.
        /// </param>
        /// <param name='dstHeight'>
        /// Height of destination rectangle.
        /// </param>
        public static Bitmap CreateScaledBitmapCrop(string pathname, int dstWidth, int dstHeight)
        {
            return createScaledBitmap(pathname, dstWidth, dstHeight, ScalingLogic.Crop);
        }

        public static Bitmap CreateScaledBitmapFit(string pathname, int dstWidth, int dstHeight)
        {
            return createScaledBitmap(pathname, dstWidth, dstHeight, ScalingLogic.Fit);
        }

        /// <summary>
        /// Decodes with the target size and mode, builds the scaled bitmap from that intermediate,
        /// then releases the intermediate, so the caller owns only the scaled result.
        /// </summary>
        private static Bitmap createScaledBitmap(string pathname, int dstWidth, int dstHeight, ScalingLogic scalingLogic)
		{
			Bitmap unscaledBitmap = DecodeFile(pathname, dstWidth, dstHeight, scalingLogic);
            Bitmap scaledBitmap = CreateScaledBitmap(unscaledBitmap, dstWidth, dstHeight, scalingLogic);
			// Recycling must come after the scaled copy is made, because scaling reads the
			// intermediate's pixels.
			unscaledBitmap.Recycle();
			return scaledBitmap;
		}

	    /// <summary>
	    /// Returns the input bitmap itself when no rotation is needed; otherwise returns a new copy
	    /// rotated by the EXIF angle, with width and height swapped for 90 and 270 degrees.
	    /// </summary>
	    private static Bitmap PreRotateBitmap(string filePath, Bitmap bitmap)
	    {
		    var rotateBy = GetRotateByValue(filePath);
		    if (rotateBy == 0) return bitmap;

		    Matrix matrix = new Matrix();
		    matrix.PostRotate(rotateBy);
		    return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, false);
	    }

		private static int GetRotateByValue(string filePath)
		{
			int rotate = 0;
			using (var exifInterface = new Android.Media.ExifInterface(filePath))
			{
				// A missing orientation tag reads as Normal, so files without EXIF data are left
				// unrotated.
				var orientation = (Android.Media.Orientation)exifInterface.GetAttributeInt(Android.Media.ExifInterface.TagOrientation, (int)Android.Media.Orientation.Normal);

				switch (orientation)
				{
					case Android.Media.Orientation.Rotate90:  //Portrait
						rotate = 90;
						break;
					case Android.Media.Orientation.Rotate180:
						rotate = 180;
						break;
					case Android.Media.Orientation.Rotate270:
						rotate = 270;
						break;
					case Android.Media.Orientation.Normal:  //Horizontal
					case Android.Media.Orientation.Undefined:
					// Mirrored and transposed orientations also land here and get no rotation.
					default:
						rotate = 0; //No rotation needed;
						break;
				}
			}

			return rotate;
		}

		public enum ScalingLogic
        {
            Crop, Fit
        }

        /// <summary>
        /// Uses integer division, so a source smaller than the target yields 0. Example: source
        /// 4000x2000 (aspect 2) and target 400x400 (aspect 1): Fit divides the wider side, 4000/400
        /// = 10, so the whole image fits; Crop divides the shorter side, 2000/400 = 5, so the
        /// target is covered and the excess is left to be cut.
        /// </summary>
        private static int CalculateSampleSize(int srcWidth, int srcHeight, int dstWidth, int dstHeight,
                                            ScalingLogic scalingLogic)
        {
            switch (scalingLogic)
            {
                case ScalingLogic.Fit:
                    {
                        float srcAspect = (float)srcWidth / (float)srcHeight;
                        float dstAspect = (float)dstWidth / (float)dstHeight;

                        return srcAspect > dstAspect ?
                            srcWidth / dstWidth :
                            srcHeight / dstHeight;
                    }
                case ScalingLogic.Crop:
                    {
                        float srcAspect = (float)srcWidth / (float)srcHeight;
                        float dstAspect = (float)dstWidth / (float)dstHeight;

                        return srcAspect > dstAspect ?
                            srcHeight / dstHeight :
                            srcWidth / dstWidth;
                    }
            }
            // Reached only for values outside the two enum members.
            return 1;
        }

        /// <summary>
        /// Fit keeps the source aspect inside the target: 4000x2000 into 400x400 gives a 400x200
        /// rectangle, and a taller source keeps full height instead. Crop always fills the whole
        /// target.
        /// </summary>
        private static Rect CalculateDstRect(int srcWidth, int srcHeight, int dstWidth, int dstHeight,
                                             ScalingLogic scalingLogic)
        {
            switch (scalingLogic)
            {
                case ScalingLogic.Fit:
                    {
                        float srcAspect = (float)srcWidth / (float)srcHeight;
                        float dstAspect = (float)dstWidth / (float)dstHeight;

                        if (srcAspect > dstAspect)
                        {
                            return new Rect(0, 0, dstWidth, (int)(dstWidth / srcAspect));
                        }

                        return new Rect(0, 0, (int)(dstHeight * srcAspect), dstHeight);
                    }
                case ScalingLogic.Crop:
                default:
                    {
                        return new Rect(0, 0, dstWidth, dstHeight);
                    }
            }
        }
    }
}
