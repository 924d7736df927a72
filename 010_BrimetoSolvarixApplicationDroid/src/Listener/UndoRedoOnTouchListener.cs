using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.Droid;


namespace Brimeto.Solvarix.Application.Droid.Listener
{
    /// <summary>
    /// Listener for Undo and Redo buttons on screen.
    /// </summary>
    public class UndoRedoOnTouchListener : Java.Lang.Object, View.IOnTouchListener
    {
        // Top of the area in which a swipe is accepted
        protected static float RawWithinTop = 0;
        // Bottom of the area in which a swipe is accepted
        protected static float RawWithinBottom = 0;

        /// <summary>
        /// How much do we have to swipe horizontally, this includes >RawWithinTop and <RawWithinBottom
        /// </summary>
        protected static float MinSwipe = 10000f;

        /// <summary>
        /// Shared by every instance, so a Down on one listened view and an Up on another are
        /// measured against each other.
        /// </summary>
        protected static float downRawX = 0;
        private MainActivity _mainActivity;

        public UndoRedoOnTouchListener(MainActivity ma)
        {
            _mainActivity = ma;
        }

        /// <summary>
        /// Update the swipe area and the minimal swipe distance from the parent of the given view.
        /// </summary>
        /// <param name="view"></param>
        public void GetSizes(View view)
        {
            {
                // The loop body runs at most once because of the break. With no parent, the swipe
                // area and MinSwipe keep their previous values.
                View parent = (View)view.Parent;
                while (parent != null)
                {
                    if (isPortrait())
                    {
                        // Integer division of the parent width. For example, 1080 px gives a 270
                        // px swipe threshold.
                        MinSwipe = parent.Width / 4; // Portrait mode visible to 25% width
                    }
                    else
                    {
                        MinSwipe = parent.Width / 3; // Landscape mode visible to 33% width
                    }
                    int[] location = new int[2];
                    parent.GetLocationOnScreen(location);
                    // A release counts only when RawY is above RawWithinTop (exclusive) and at or
                    // below RawWithinBottom (inclusive).
                    RawWithinTop = parent.Top + location[1];
                    RawWithinBottom = parent.Bottom + location[1];
                    break;
                }
            }
        }

        /// <summary>
        /// A leftward swipe of more than MinSwipe triggers undo and a rightward one triggers redo.
        /// Only Down and Up are handled, and true is returned only when an action ran.
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {

            switch (e.Action)
            {

                // The start X is recorded only for the listed button ids. For other views downRawX
                // keeps the value from an earlier touch.
                case MotionEventActions.Down:

                    // to be able to calculate how much we have swipt we need to save the starting point
                    {
                        int id = v.Id;
                        switch (id)
                        {

                            case Resource.Id.imageUndo:
                            case Resource.Id.imageRedo:
                            case Resource.Id.imageFeatOkCross:
                            case Resource.Id.imageFeatTrashbin:
                            case Resource.Id.imageSnapmode:
                            case Resource.Id.imageSnapTargets:
                            case Resource.Id.loc_value: {

                                // Set the starting point
                                downRawX = e.RawX;
                            }
                            break;
                        }
                    }
                    break;

                // The sizes are refreshed on every release before testing, so the
                // orientation-dependent threshold follows the current layout. Until this first
                // runs, MinSwipe stays at 10000 and no swipe can qualify.
                case MotionEventActions.Up:
                    // Make sure that the dimension are known
                    GetSizes(v);

                    // The pointer must be released within the swipe area
                    if (e.RawY > RawWithinTop && e.RawY <= RawWithinBottom)
                    {
                        // A positive value means the finger moved left. For example, a Down at 800
                        // and an Up at 500 give 300, which exceeds a 270 threshold, so undo runs.
                        float dw = downRawX - e.RawX;
                        // When the button was released see how far we have swept
                        if (dw > MinSwipe)
                        {
                            // To the left
                            _mainActivity.iFeatUndo();
                            return true;
                        }
                        else if (dw < -MinSwipe)
                        {
                            // To the right
                            _mainActivity.iFeatRedo();
                            return true;
                        }
                    }
                    break;
            }
            // Returning false leaves the event to the view's own handling, so an ordinary tap
            // still reaches the button.
            return false;
        }

        private bool isPortrait()
        {
            DisplayMetrics dm = new DisplayMetrics();
            Android.Views.SurfaceOrientation ORIENTATION =
                ((Activity)_mainActivity).WindowManager.DefaultDisplay.Rotation;
                ((Activity)_mainActivity).WindowManager.DefaultDisplay.GetMetrics(dm);
            // The rotation alone does not decide the result. It is combined with the current pixel
            // dimensions of the display.
            if (ORIENTATION == SurfaceOrientation.Rotation0 || ORIENTATION == SurfaceOrientation.Rotation180)
            {
                if (dm.HeightPixels > dm.WidthPixels)
                {
                    return false; //portrait
                }
                else
                {
                    return true; //landscape
                }
            }
            else
            {
                if ((ORIENTATION == SurfaceOrientation.Rotation90 || ORIENTATION == SurfaceOrientation.Rotation270) &&
                    dm.WidthPixels > dm.HeightPixels)
                {
                    switch (ORIENTATION)
                    {
                        case SurfaceOrientation.Rotation0:
                            return false;
                        case SurfaceOrientation.Rotation90:
                            return true;
                        case SurfaceOrientation.Rotation180:
                            return false;
                        case SurfaceOrientation.Rotation270:
                            return true;
                    }
                }
                else
                {
                    switch (ORIENTATION)
                    {
                        case SurfaceOrientation.Rotation0:
                            return true;
                        case SurfaceOrientation.Rotation90:
                            return false;
                        case SurfaceOrientation.Rotation180:
                            return true;
                        case SurfaceOrientation.Rotation270:
                            return false;
                    }
                }
            }
            // Reached only when no branch above returned. This happens for a rotation value
            // outside the four handled ones.
            return true;
        }
    }
}
