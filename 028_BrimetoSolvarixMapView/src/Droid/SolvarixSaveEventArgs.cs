using System;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// Saves the actions peformed on a MapView.
    /// </summary>
    public class SolvarixSaveEventArgs : EventArgs
    {
        #region public properties

        /// <summary>
        /// Returns the MapView which generated the event
        /// </summary>
        public IMapView SolvarixMap;

        /// <summary>
        /// World position of the event.
        /// </summary>
        public Coordinate Position;

        #endregion public properties

        /// <summary>
        /// Position is a world coordinate, not a screen pixel; the map is stored as given without a
        /// null check.
        /// </summary>
        public SolvarixSaveEventArgs(IMapView mapView, Coordinate coord)
        {
            SolvarixMap = mapView;
            Position = coord;
        }
    }
}
