using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;


namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// Args when MapView is clicked at a given World Coordinate.
    /// </summary>
    public class SolvarixMapClickedEventArgs : SolvarixSaveEventArgs
    {
        /// <summary>
        /// Screen X position of event
        /// </summary>
        public int X;

        /// <summary>
        /// Screen Y position of event
        /// </summary>
        public int Y;

        /// <summary>
        /// Search radius for snapping to items
        /// </summary>
        public double SearchRadius;

        /// <summary>
        /// The Coordinate is built as (latitude, longitude), so latitude must be passed before
        /// longitude; swapping them sends the click to the wrong world point.
        /// </summary>
        public SolvarixMapClickedEventArgs(IMapView mapView, int x, int y, double latitude, double longitude, double searchRadius)
            : base(mapView, new Coordinate(latitude, longitude))
        {
            // X and Y are screen pixels, while Position from the base class is the world point of
            // the same click.
            X = x;
            Y = y;
            // This SearchRadius is a plain field and is separate from the one on
            // MapViewMotionEventArgs; it does not use the -1 marker.
            SearchRadius = searchRadius;
        }
    }
}
