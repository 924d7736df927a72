/*
 * Loads a feature-list thumbnail for a file on a background thread through AsyncTask, then shows
 * it in an image view that is held only weakly, so a discarded view is not kept alive.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using Brimeto.OBVANEX.Dialog.Common;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public class BitmapWorkerTask : AsyncTask
    {
		private readonly WeakReference imageViewReference;
		public string FileName { get; set; }
        private readonly int dimension;

        public BitmapWorkerTask( ImageView imageView, string fileName, int dimension)
        {
            this.imageViewReference = new WeakReference(imageView);
            this.dimension = dimension;
			FileName = fileName;
		}

		protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
		{
			return ThumbnailCache.Instance.GetThumbnail(ThumbnailType.FeatureList, FileName);
		}

		protected override void OnPostExecute(Java.Lang.Object result)
		{
			base.OnPostExecute(result);
		    var bitmap = (Bitmap)result;
			
			// Nothing is shown when no thumbnail came back or the view has already been collected.
			if (imageViewReference != null && bitmap != null)
			{
                var imageView = (imageViewReference.Target as ImageView);
                if (imageView != null)
                    imageView.SetImageBitmap(bitmap);
			}
		}
	}
}
