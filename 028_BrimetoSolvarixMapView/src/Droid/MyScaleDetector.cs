/*
 * Pinch-scale listener for a map view: when a pinch begins it stores the current zoom as the
 * view's last zoom before scaling, and when it ends it hands control to the view's OnScaleEnd. The
 * double-tap handler in MyOnGestureListener writes the same field before zooming in.
 */
using System.Collections.Generic;
using Android.Runtime;
using Android.Views;

namespace Brimeto.Solvarix.MapView.Droid
{
	public class MyScaleDetector : ScaleGestureDetector.SimpleOnScaleGestureListener
	{
		/// <summary>
		/// Filled with keys 1 to 28 once per detector; Dictionary.Add throws on a repeated key, so
		/// each key may appear only once.
		/// </summary>
		readonly Dictionary<int, int> zoomValues;
		readonly MapView mapView;

		public MyScaleDetector(MapView p)
		{
			zoomValues = new Dictionary<int, int>();
			zoomValues.Add(1, 200);
			zoomValues.Add(2, 140);
			zoomValues.Add(3, 90);
			zoomValues.Add(4, 60);
			zoomValues.Add(5, 30);
			zoomValues.Add(6, 15);
			zoomValues.Add(7, 10);
			zoomValues.Add(8, 6);
			zoomValues.Add(9, 4);
			zoomValues.Add(10, 1);
			zoomValues.Add(11, 1);
			zoomValues.Add(12, 2);
			zoomValues.Add(13, 2);
			zoomValues.Add(14, 4);
			zoomValues.Add(15, 4);
			zoomValues.Add(16, 6);
			zoomValues.Add(17, 6);
			zoomValues.Add(18, 6);
			zoomValues.Add(19, 10);
			zoomValues.Add(20, 15);
			zoomValues.Add(21, 20);
			zoomValues.Add(22, 30);
			zoomValues.Add(23, 50);
			zoomValues.Add(24, 70);
			zoomValues.Add(25, 90);
			zoomValues.Add(26, 120);
			zoomValues.Add(27, 160);
			zoomValues.Add(28, 200);
			this.mapView = p;
		}

		public override bool OnScaleBegin(ScaleGestureDetector detector)
		{
			mapView.LastUsedZoomBeforeScale = mapView.Zoom;


			// Returning true tells the ScaleGestureDetector to keep reporting this gesture.
			return true;
		}
		public override void OnScaleEnd(ScaleGestureDetector detector)
		{
			base.OnScaleEnd(detector);
			mapView.OnScaleEnd();
		}
	}
}
