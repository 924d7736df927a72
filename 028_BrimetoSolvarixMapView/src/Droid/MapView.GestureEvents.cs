/*
 * Exposes the map view's public events through private delegate fields and handles long-press and
 * confirmed single-tap gestures. A touch inside the compass touch area changes rotation and
 * compass state between setting RenderingStopped to true and back to false, then reports the new
 * status through OnECompassAccess. Any other touch is converted to a geodetic coordinate and
 * forwarded, with SnapPointRadiusMeter, to MapViewOnLongPress or MapViewOnDown.
 */
using System;
using System.Drawing;
using Android.Views;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : AndroidGameView, IMapView
    {
        /// <summary>
        /// Subscribers are combined into the private _onGetWMSConfigParameters delegate, and the
        /// four events below follow the same pattern with their own fields.
        /// </summary>
        public event EventHandler<EventArgs> OnGetWMSConfigParameters
        {
            add { _onGetWMSConfigParameters += value; }
            remove { _onGetWMSConfigParameters -= value; }
        }

        public event EventHandler<SolvarixSaveMapParameterEventArgs> OnSaveMapParameters
        {
            add { _onSaveMapParameters += value; }
            remove { _onSaveMapParameters -= value; }
        }

        public event EventHandler<SolvarixConvertEventArgs> OnGetCenterFromNodes
        {
            add { _onGetCenterFromNodes += value; }
            remove { _onGetCenterFromNodes -= value; }
        }

        public event EventHandler<SolvarixRenderEventArgs> OnSolvarixRender
        {
            add { _onSolvarixRender += value; }
            remove { _onSolvarixRender -= value; }
        }

        public event EventHandler<SolvarixRenderIDEventArgs> OnSolvarixRenderSpecificGraphic
        {
            add { _onSolvarixRenderSpecificGraphic += value; }
            remove { _onSolvarixRenderSpecificGraphic -= value; }
        }

        public void OnLongPress(MotionEvent motionEvent)
        {
            // Haptic feedback fires before the compass hit test, so a long press on the compass
            // vibrates too.
            if (HapticFeedback)
                PerformHapticFeedback(FeedbackConstants.LongPress);

            // Touches inside the _compassTouchArea rectangle are consumed here and never reach the MapViewOnLongPress handler;
            // the coordinates are truncated to whole pixels before the hit test.
            if (_compassTouchArea.Contains((int)motionEvent.GetX(), (int)motionEvent.GetY()))
            {
                RenderingStopped = true;
                // Rotation goes back to zero and manual rotation is allowed again, whatever the
                // compass state was.
                RotationAngle = 0;
                DisableManualMapRotation = false;
                MapECompassStatusChange(false);
                RenderingStopped = false;
                // Long press always switches the compass mode off, but _compassModeOn is left as it was, so
                // the next tap toggles from its earlier value.
                _verticesChanged = true;
                return;
            }

            // Unlike a single tap, a long press passes no screen Point, only the motion event, the
            // converted coordinate and the snap radius.
            MapViewOnLongPress?.Invoke(this, new MapViewMotionEventArgs(
                motionEvent,
                ScreenPointToPMGeodeticCoordinate((int)motionEvent.GetX(), (int)motionEvent.GetY(), false),
                SnapPointRadiusMeter));
        }

        public void OnSingleTapConfirmed(MotionEvent motionEvent)
        {
            if (_compassTouchArea.Contains((int)motionEvent.GetX(), (int)motionEvent.GetY()))
            {
                // _compassModeOn flips on every tap inside _compassTouchArea and drives both DisableManualMapRotation and
                // the compass event.
                _compassModeOn = !_compassModeOn;
                RenderingStopped = true;
                // Manual rotation is disabled exactly while compass mode is on.
                DisableManualMapRotation = _compassModeOn;
                MapECompassStatusChange(_compassModeOn);
                RenderingStopped = false;
                return;
            }

            // When no handler is attached, the tap is dropped after the compass check.
            MapViewOnDown?.Invoke(this, new MapViewMotionEventArgs(
                motionEvent,
                ScreenPointToPMGeodeticCoordinate((int)motionEvent.GetX(), (int)motionEvent.GetY(), false),
                new Point((int)motionEvent.GetX(), (int)motionEvent.GetY()),
                SnapPointRadiusMeter));
        }

        /// <summary>
        /// Raises OnECompassAccess only when it has subscribers. Taps pass the toggled mode, and
        /// long presses always pass false.
        /// </summary>
        private void MapECompassStatusChange(bool status)
        {
            if (OnECompassAccess != null)
                OnECompassAccess(this, new MapECompassEventArgs(status));
        }
    }
}
