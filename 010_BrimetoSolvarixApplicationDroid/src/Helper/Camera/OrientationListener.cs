/*
 * Turns raw orientation degrees from the sensor into quarter-turn steps. OrientationChanged is
 * raised only when the step differs from the previous one.
 */
using System;
using Android.App;
using Android.Hardware;
using Android.Runtime;
using Android.Views;

namespace Brimeto.Solvarix.Application.Droid.Helper.Camera
{
    public class OrientationListener : OrientationEventListener
    {
        #region Events

        public event EventHandler<SurfaceOrientation> OrientationChanged;

        #endregion

        #region Constructor

        public OrientationListener(Activity activity, [GeneratedEnum] SensorDelay delay) :
            base(activity, delay)
        {
        }

        #endregion

        #region Fields

        /// <summary>
        /// Starts at -1, outside the 0–3 step range, so the first reading always raises the event.
        /// </summary>
        private int _lastOrientation = -1;

        #endregion

        #region Methods

        public override void OnOrientationChanged(int orientation)
        {
            // This rounds to the nearest quarter turn. For example, 44 gives 0, 45 gives 1, and
            // 330 gives 375 / 90 = 4, which % 4 wraps to 0.
            int rounded = ((orientation + 45) / 90 % 4);

            if(rounded == _lastOrientation)
            {
                return;
            }

            _lastOrientation = rounded;
            // Steps 0–3 line up with SurfaceOrientation Rotation0 through Rotation270.
            OnOrientationChanged((SurfaceOrientation)rounded);
        }

        protected virtual void OnOrientationChanged(SurfaceOrientation newOrientation)
        {
            OrientationChanged?.Invoke(this, newOrientation);
        }

        #endregion
    }
}
