using System;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// MapView Gesture Events.
    /// Indicates a gesture clicked event in the MapView.
    /// </summary>
    public class MapViewGestureEventArgs : EventArgs
    {
        #region Constructors
        /// <summary>
        /// Arguments are stored without checks; either event may be null when the gesture supplies
        /// only one.
        /// </summary>
        public MapViewGestureEventArgs(MapViewMotionEventArgs e1, MapViewMotionEventArgs e2, double x, double y)
        {
            // e1 is the first motion of the gesture and e2 the current one, in that order;
            // swapping them reverses direction-based handling.
            Event1 = e1;
            Event2 = e2;
            XValue = x;
            YValue = y;
        }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// MapView motion
        /// </summary>
        private MapViewMotionEventArgs _event1;
        /// <summary>
        /// MapView motion 1
        /// </summary>
        public MapViewMotionEventArgs Event1
        {
            get
            {
                return _event1;
            }
            private set
            {
                _event1 = value;
            }
        }

        /// <summary>
        /// MapView motion Event 2
        /// </summary>
        private MapViewMotionEventArgs _event2;
        /// <summary>
        /// MapView motion 2
        /// </summary>
        public MapViewMotionEventArgs Event2
        {
            get
            {
                return _event2;
            }
            private set
            {
                _event2 = value;
            }
        }

        /// <summary>
        /// XValue and YValue hold whatever x and y the gesture passed, e.g. fling velocity or
        /// scroll distance; this class attaches no unit.
        /// </summary>
        private double _xValue;
        /// <summary>
        /// X velocity
        /// </summary>
        public double XValue
        {
            get
            {
                return _xValue;
            }
            private set
            {
                _xValue = value;
            }
        }

        private double _yValue;
        /// <summary>
        /// Y velocity
        /// </summary>
        public double YValue
        {
            get
            {
                return _yValue;
            }
            private set
            {
                _yValue = value;
            }
        }
        #endregion Properties
    }
}
