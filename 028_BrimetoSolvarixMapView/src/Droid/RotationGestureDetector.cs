/*
 * Tracks a two-finger twist from touch events. It reports, through a listener, the signed angle in
 * degrees between the line joining the two pointers when the second finger touched and the line
 * joining them now. Down records the first pointer id. PointerDown records the second, resets the
 * angle and captures both start positions. Each Move with both ids known recomputes the angle,
 * keeps the prior one in mPreviousAngle and calls the listener. Up, PointerUp and Cancel clear
 * ids, which stops Move handling.
 */
using Android.Views;
using OpenTK;

namespace Brimeto.Solvarix.MapView.Droid
{
    public class RotationGestureDetector
    {
        private const int INVALID_POINTER_ID = -1;
        /// <summary>
        /// Set at PointerDown: sX and sY from the first pointer, fX and fY from the second. Every
        /// Move measures against these, so the angle is cumulative from the start, not per event.
        /// </summary>
        private float fX, fY, sX, sY;
        private int ptrID1, ptrID2;
        private float mAngle;

        public float mPreviousAngle;

        public float getCurrentAngle()
        {
            return mAngle;
        }

        public float getPreviousAngle()
        {
            return mPreviousAngle;
        }

        private readonly OnRotationGestureListener mListener;

        public RotationGestureDetector(OnRotationGestureListener listener)
        {
            mListener = listener;
            ptrID1 = INVALID_POINTER_ID;
            ptrID2 = INVALID_POINTER_ID;
        }

        public bool onTouchEvent(MotionEvent e)
        {
            switch (e.ActionMasked)
            {
                case MotionEventActions.Down:
                    ptrID1 = e.GetPointerId(e.ActionIndex);
                    break;
                case MotionEventActions.PointerDown:
                {
                    mAngle = 0;
                    ptrID2 = e.GetPointerId(e.ActionIndex);
                    if (ptrID1 != INVALID_POINTER_ID && ptrID2 != INVALID_POINTER_ID)
                    {
                        var firstIndex = e.FindPointerIndex(ptrID1);
                        var secondIndex = e.FindPointerIndex(ptrID2);
                        if (firstIndex > -1 && secondIndex > -1)
                        {
                            sX = e.GetX(firstIndex);
                            sY = e.GetY(firstIndex);
                            fX = e.GetX(secondIndex);
                            fY = e.GetY(secondIndex);
                        }
                    }

                    break;
                }
                // The when clause leaves Move events with a missing id unmatched, so one-finger
                // moves are ignored.
                case MotionEventActions.Move when ptrID1 != INVALID_POINTER_ID && ptrID2 != INVALID_POINTER_ID:
                {
                    var pCount = e.FindPointerIndex(ptrID1);
                    var fCount = e.FindPointerIndex(ptrID2);
                    if (pCount > -1 && fCount > -1)
                    {
                        var nsX = e.GetX(pCount);
                        var nsY = e.GetY(pCount);
                        var nfX = e.GetX(fCount);
                        var nfY = e.GetY(fCount);
                        // After PointerDown, the first Move sees a previous angle of zero because
                        // mAngle was reset there.
                        mPreviousAngle = mAngle;
                        mAngle = angleBetweenLines(fX, fY, sX, sY, nfX, nfY, nsX, nsY);

                        if (mListener != null)
                        {
                            mListener.OnRotation(this);
                        }
                    }

                    break;
                }
                case MotionEventActions.Up:
                    ptrID1 = INVALID_POINTER_ID;
                    break;
                case MotionEventActions.PointerUp:
                    // This clears only ptrID2, whichever finger lifted, until another PointerDown
                    // sets it again.
                    ptrID2 = INVALID_POINTER_ID;
                    break;
                case MotionEventActions.Cancel:
                    ptrID1 = INVALID_POINTER_ID;
                    ptrID2 = INVALID_POINTER_ID;
                    break;
            }

            // Returns true for every event, including those it ignores.
            return true;
        }

        private float angleBetweenLines(float fx, float fy, float sx, float sy, float nfx, float nfy, float nsx, float nsy)
        {
            float angle1 = (float)System.Math.Atan2(fy - sy, fx - sx);
            float angle2 = (float)System.Math.Atan2(nfy - nsy, nfx - nsx);

            // Atan2 gives each line's direction. The difference is converted to degrees and folded
            // into the range -180 to 180. Example: a start line at 0 and a current line at 90
            // degrees give -90, and a raw difference of 350 folds to -10.
            float angle = (float)MathHelper.RadiansToDegrees(angle1 - angle2) % 360f;
            if (angle < -180f) angle += 360.0f;
            if (angle > 180f) angle -= 360.0f;


            return angle;
        }

        public interface OnRotationGestureListener
        {
            void OnRotation(RotationGestureDetector rotationDetector);
        }

    }


}
