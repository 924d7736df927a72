/*
 * Applies two-finger rotation gestures to the map view's RotationAngle, frame by frame, once
 * rotation has started and no zoom is under way.
 */
namespace Brimeto.Solvarix.MapView.Droid
{
	public class MyRotationDetector : RotationGestureDetector.OnRotationGestureListener
	{
		private readonly MapView _mapView;

		public MyRotationDetector(MapView mapView)
		{
			this._mapView = mapView;
		}


		public void OnRotation(RotationGestureDetector rotationDetector) 
		{
			float threshold = 2f;
			if (this._mapView.DisableManualMapRotationGeneral || this._mapView.DisableManualMapRotation || !this._mapView._twoFingerTouchstarted)
			{
				return;
			}

			float currentAngle = rotationDetector.getCurrentAngle();
			float previousAngle = rotationDetector.getPreviousAngle();
			float angleDelta = currentAngle - previousAngle;

			// Later checks override earlier ones: zoom 10 needs more than 4 degrees per frame,
			// zoom 5 more than 5.
			if (this._mapView.Zoom <18)
			{
				threshold = 3f;
			}
			if (this._mapView.Zoom <12)
			{
				threshold = 4f;
			}
			if (this._mapView.Zoom <6)
			{
				threshold = 5f;
			}
			
			// The flag is never cleared here, so later small deltas still apply.
			if (!this._mapView._zoomStarted && System.Math.Abs(angleDelta) > threshold)
			{
				this._mapView._rotationStarted = true;
			}
			
			if (!this._mapView._zoomStarted && this._mapView._rotationStarted)
			{
				this._mapView.RotationAngle += angleDelta;
				// Resets rather than wraps: 361 becomes 0.
				if (System.Math.Abs(this._mapView.RotationAngle) > 360f)
				{
					this._mapView.RotationAngle = 0f;
				}
			}
		}

	}
}
