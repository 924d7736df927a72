/*
 * Bitmap drawable that holds only a weak reference to the worker task loading its image, so the
 * drawable never keeps that task alive; GetBitmapWorkerTask returns null once it is collected.
 */
using System;
using Android.Content.Res;
using Android.Graphics.Drawables;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public class AsyncDrawable : BitmapDrawable
    {
	    private readonly WeakReference bitmapWorkerTaskReference;

		public AsyncDrawable(Resources res, BitmapWorkerTask bitmapWorkerTask) : base(res, string.Empty)
		{
			bitmapWorkerTaskReference = new WeakReference( bitmapWorkerTask );
		}

	    public BitmapWorkerTask GetBitmapWorkerTask()
	    {
		    return (BitmapWorkerTask)bitmapWorkerTaskReference.Target;
	    }
    }
}
