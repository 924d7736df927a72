using System;
using Android.Views;
using Brimeto.Solvarix.MapView.Core;
using Point = System.Drawing.Point;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// MapView Motion Events.
    /// Contains the information of the MapView motion event.
    /// </summary>
    public class MapViewMotionEventArgs : EventArgs
    {
        #region Constructors
        /// <summary>
        /// PixelCood (-1, -1) and SearchRadius -1 mark "not supplied"; receivers must test for
        /// these values rather than treat them as real pixels or a zero radius.
        /// </summary>
        public MapViewMotionEventArgs(MotionEvent e1, Coordinate worldCoord)
        {
            MotionEvent = e1;
            WorldCoord = worldCoord;
            PixelCood = new Point(-1, -1);
            SearchRadius = -1;
        }

        /// <summary>
        /// Only the pixel position is unknown here, so it keeps the (-1, -1) marker.
        /// </summary>
        public MapViewMotionEventArgs(MotionEvent e1, Coordinate worldCoord, double searchRadius)
        {
            MotionEvent = e1;
            WorldCoord = worldCoord;
            PixelCood = new Point(-1, -1);
            SearchRadius = searchRadius;
        }

        /// <summary>
        /// Full form: pixel and world position both known.
        /// </summary>
        public MapViewMotionEventArgs(MotionEvent e1, Coordinate worldCoord, Point pixelCoord, double searchRadius)
        {
            MotionEvent = e1;
            WorldCoord = worldCoord;
            PixelCood = pixelCoord;
            SearchRadius = searchRadius;
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Android Motion Event
        /// </summary>
        private MotionEvent _MotionEvent;
        /// <summary>
        /// Android Motion Event
        /// </summary>
        public MotionEvent MotionEvent
        {
            get
            {
                return _MotionEvent;
            }
            private set
            {
                _MotionEvent = value;
            }
        }

        /// <summary>
        /// World Coordinate of motion event
        /// </summary>
        private Coordinate _WorldCoord;
        /// <summary>
        /// World Coordinate of motion event
        /// </summary>
        public Coordinate WorldCoord
        {
            get
            {
                return _WorldCoord;
            }
            private set
            {
                _WorldCoord = value;
            }
        }

        /// <summary>
        /// Pixel Coordinate of motion event
        /// </summary>
        private Point _pixelCood;
        /// <summary>
        /// Pixel Coordinate of motion event
        /// </summary>
        public Point PixelCood
        {
            get
            {
                return _pixelCood;
            }
            // Unlike MotionEvent and WorldCoord, PixelCood and SearchRadius have public setters,
            // so a handler can fill them in after construction and later handlers see the change.
            set
            {
                _pixelCood = value;
            }
        }

        /// <summary>
        /// Search Radius for snapping to items
        /// </summary>
        private double _searchRadius;
        /// <summary>
        /// Search Radius for snapping to items
        /// </summary>
        public double SearchRadius
        {
            get
            {
                return _searchRadius;
            }
            // -1 means no radius was given; 0 is a real radius of zero.
            set
            {
                _searchRadius = value;
            }
        }
        #endregion Properties
    }
}
