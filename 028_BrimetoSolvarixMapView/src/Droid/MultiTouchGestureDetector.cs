/*
 * Sets a map view's two-finger, zoom and rotation flags as a second finger touches or leaves it.
 */
using Android.Views;
namespace Brimeto.Solvarix.MapView.Droid
{
	public partial class MultiTouchGestureDetector 
	{
		readonly MapView _paintingView;

		long t1Start;
		long t2Start;


		public MultiTouchGestureDetector(MapView p)
		{
			_paintingView = p;
		}



		public void OnTouchEvent(MotionEvent e)
		{
			var eventa = e.Action;
			// Only actions exactly equal to Pointer2Down or Pointer2Up are handled; every other
			// action is ignored.
			if (eventa == MotionEventActions.Pointer2Down)
			{
				OnSecondPointerDown(e);
			}
			else if (eventa == MotionEventActions.Pointer2Up)
			{
				OnSecondPointerUp(e);
			}
		}

		/// <summary>
		/// The second finger going down starts the two-finger state that zoom and rotation need.
		/// </summary>
		void OnSecondPointerDown(MotionEvent e)
		{
			this._paintingView._twoFingerTouchstarted = true;
		}

		/// <summary>
		/// Lifting the second finger clears all three flags, so a new zoom or rotation needs a
		/// fresh two-finger touch.
		/// </summary>
		void OnSecondPointerUp(MotionEvent e)
		{
			this._paintingView._twoFingerTouchstarted = false;
			this._paintingView._zoomStarted = false;
			this._paintingView._rotationStarted = false;
		}



	}




}
