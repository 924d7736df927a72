using System;
using Android.Runtime;
using Android.Views;
using Brimeto.Solvarix.MapView.Core;

namespace Brimeto.Solvarix.MapView.Droid
{
	public class MyOnGestureListener :Java.Lang.Object,  GestureDetector.IOnGestureListener, GestureDetector.IOnDoubleTapListener
	{
		readonly MapView _paintingView;
		double lastX;
		double lastY;
		/// <summary>
		/// Maps the zoom gap between tile level and display zoom to 2^gap, used to scale scroll
		/// distances.
		/// </summary>
		readonly System.Collections.Generic.Dictionary<int, int> zoomToScaleModeValue;

		public MyOnGestureListener(MapView paintingView)
		{
			zoomToScaleModeValue = new System.Collections.Generic.Dictionary<int, int>();
			zoomToScaleModeValue.Add(1, 2);
			zoomToScaleModeValue.Add(2, 4);
			zoomToScaleModeValue.Add(3, 8);
			zoomToScaleModeValue.Add(4, 16);
			zoomToScaleModeValue.Add(5, 32);
			zoomToScaleModeValue.Add(6, 64);
			zoomToScaleModeValue.Add(7, 128);
			zoomToScaleModeValue.Add(8, 256);
			zoomToScaleModeValue.Add(9, 512);
			zoomToScaleModeValue.Add(10, 1024);
			zoomToScaleModeValue.Add(11, 2048);

			this._paintingView = paintingView;
		}

		#region IOnGestureListener Members

		/// <summary>
		/// Notified when a tap occurs with the down <see cref="MotionEvent" />
		///             that triggered it. This will be triggered immediately for
		///             every down event. All other events should be preceded by this.
		/// </summary>
		/// <param name="e">The down motion event.</param>
		public bool OnDown(MotionEvent e)
		{

			// Returning true claims the down event; the detector then goes on to report scrolls,
			// taps and long presses.
			return true;
		}

		/// <summary>
		/// The user has performed a down <see cref="MotionEvent" /> and not performed
		///             a move or up yet. This event is commonly used to provide visual
		///             feedback to the user to let them know that their action has been
		///             recognized i.e. highlight an element.
		/// </summary>
		/// <param name="e">The down motion event</param>
		public void OnShowPress(MotionEvent e)
		{
			this._paintingView.OnShowPress(e);
		}

		/// <summary>
		/// Notified when a tap occurs with the up <see cref="MotionEvent" />
		///             that triggered it.
		/// </summary>
		/// <param name="e">The up motion event that completed the first tap.</param>
		public bool OnSingleTapUp(MotionEvent e)
		{
			return true;
		}

		/// <summary>
		/// Notified when a fling event occurs.
		/// </summary>
		/// <param name="e1">The first down motion event that started the fling.</param>
		/// <param name="e2">The move motion event that triggered the current onFling.</param>
		/// <param name="velocityX">The velocity of this fling measured in pixels per second along the x axis.</param>
		/// <param name="velocityY">The velocity of this fling measured in pixels per second along the y axis.</param>
		public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
		{
			return true;
		}

		/// <summary>
		/// Notified when a long press occurs with the initial on down <see cref="MotionEvent" />
		///             that trigged it.
		/// </summary>
		/// <param name="e">The initial on down motion event that started the longpress.</param>
		public void OnLongPress(MotionEvent e)
		{
			_paintingView.OnLongPress(e);
		}

		/// <summary>
		/// Notified when scroll events occur.
		/// </summary>
		/// <param name="e1">The first down motion event that started the scrolling.</param>
		/// <param name="e2">The move motion event that triggered the current onScroll.</param>
		/// <param name="distanceX">The distance along the X axis that has been scrolled since the last call to onScroll. 
		/// This is NOT the distance between e1 and e2.</param>
		/// <param name="distanceY">The distance along the Y axis that has been scrolled since the last call to onScroll.
		/// This is NOT the distance between e1 and e2.</param>
		public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
		{


			// Only single-finger drags pan here; two-finger touches are left to the scale and
			// multi-touch handlers.
			if (e2.PointerCount != 1) return true;

			var angle = _paintingView.RotationAngle;

			//bei 0 findet keine Änderung statt
			if (!angle.Equals(0))
			{
				// With a rotated map, the screen delta is rotated into map axes by rotating both
				// the previous and current finger positions and taking their difference.
				this._paintingView.RotatePoint((int)e2.GetX() + (int)distanceX, (int)e2.GetY() + (int)distanceY
					, _paintingView.RotationAngle, out int ypos1, out int ypos2);

				this._paintingView.RotatePoint((int)e2.GetX(), (int)e2.GetY(), _paintingView.RotationAngle, out int xpos1, out int xpos2);

				distanceX = ypos1 - xpos1;
				distanceY = ypos2 - xpos2;
			}
			// When display zoom differs from tile zoom, one screen pixel covers a different number
			// of tile pixels, so the delta is divided by 2^gap. For example, a gap of 2 turns a 40
			// px drag into 10. Gaps above 11 have no entry and go unscaled.
			if (this._paintingView.TileZoomLevel != this._paintingView.Zoom)
			{
				int x = Math.Abs(this._paintingView.TileZoomLevel - this._paintingView.Zoom);

				if (zoomToScaleModeValue.ContainsKey(x))
				{
					distanceX /= zoomToScaleModeValue[x];
					distanceY /= zoomToScaleModeValue[x];
				}
			}

			double centerX;
			double centerY;
			// The centre is updated under the screen-centre lock, and the OSM-space centre is
			// reset to match the screen centre, so the two always leave the lock equal.
			lock (_paintingView._ScreenCenter)
			{
				_paintingView._centerOsmSpace.X += distanceX;
				_paintingView._screenCenter.X += distanceX;

				_paintingView._centerOsmSpace.Y += distanceY;
				_paintingView._screenCenter.Y += distanceY;

				centerX = _paintingView._screenCenter.X;
				centerY = _paintingView._screenCenter.Y;
				_paintingView._centerOsmSpace.X = centerX;
				_paintingView._centerOsmSpace.Y = centerY;
			}
			// The centre is in tile-pixel space at TileZoomLevel; dividing by 256 gives tile units
			// for the longitude and latitude conversion.
			var lon = Brimeto.Solvarix.MapView.Core.Descriptor.TileXToLongitude(_paintingView.TileZoomLevel, centerX / 256d);


			var lat = Brimeto.Solvarix.MapView.Core.Descriptor.TileYToLatitude(_paintingView.TileZoomLevel, centerY / 256d);

			var pc = _paintingView.CalculateMercator(lat, lon);

			// The projected camera position is written under CameraLock so that a reader never
			// sees a new easting paired with an old northing.
			lock (_paintingView.CameraLock)
			{
				_paintingView.LonProjection = (float)pc.easting;
				_paintingView.LatProjection = (float)pc.northing;
			}

			// Tiles are reloaded only after the centre has drifted past a threshold since the last
			// reload, not on every scroll step. Despite the name meters, the distances are in the
			// same pixel space as the centre.
			var distanceMovedX = Math.Abs(centerX - lastX);
			var distanceMovedY = Math.Abs(centerY - lastY);

			var meters = 250;

			// Deeper zooms use a smaller threshold: 75 from zoom 23 and 125 from zoom 20,
			// otherwise 250.
			if (_paintingView.Zoom >= 23)
			{
				meters = 75;
			}
			else if (_paintingView.Zoom >= 20)
			{
				meters = 125;
			}

			if (distanceMovedX > meters || distanceMovedY > meters)
			{
				// force load all tiles


				_paintingView.StartLoadTilesThreading(false);
				_paintingView.StartRasterRendering(true);

				// The reference point is moved only when a reload fires, so small drags add up
				// until the threshold is crossed.
				lastX = centerX;
				lastY = centerY;
			}

			_paintingView.MapMovedByUser();
			return true;
		}
		#endregion
		#region IOnDoubleTapListener Members
		/// <summary>
		/// Notified when a double-tap occurs.
		/// </summary>
		/// <param name="e">The down motion event of the first tap of the double-tap.</param>
		/// <returns>
		/// true if the event is consumed, else false
		/// </returns>
		public bool OnDoubleTap(MotionEvent e)
		{
			MapView MapViewX1 = this._paintingView;
			// The pre-zoom level is recorded before zooming in.
			MapViewX1.LastUsedZoomBeforeScale = this._paintingView.Zoom;

			// Without smooth zoom, the map steps one level in; with smooth zoom, it only animates
			// when SmoothZoomMode is 0, and any other mode does nothing on a double tap.
			if (!this._paintingView.SmoothZoom)
			{
				this._paintingView.ZoomIn(true);
				return true;
			}
			if ((int)this._paintingView.SmoothZoomMode == 0)
			{
				this._paintingView.ZoomInSmooth();
			}

			return true;
		}

		/// <summary>
		/// Notified when an event within a double-tap gesture occurs, including
		///             the down, move, and up events.
		/// </summary>
		/// <param name="e">The motion event that occurred during the double-tap gesture.</param>
		/// <returns>
		/// true if the event is consumed, else false.
		/// </returns>
		public bool OnDoubleTapEvent(MotionEvent e)
		{
			return true;
		}



		/// <summary>
		/// Notified when a single-tap occurs.
		/// </summary>
		/// <param name="e">The down motion event of the single-tap.</param>
		/// <returns>
		/// true if the event is consumed, else false.
		/// </returns>
		public bool OnSingleTapConfirmed(MotionEvent e)
		{
			this._paintingView.OnSingleTapConfirmed(e);
			return true;
		}
		#endregion
	}

}
