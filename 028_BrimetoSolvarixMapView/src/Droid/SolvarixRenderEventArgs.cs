using System;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// Arguments for the creation a new graphical object
    /// </summary>
    public class SolvarixRenderEventArgs : EventArgs
    {
        #region Properties

        #region public properties  

        /// <summary>
        /// contains the MapView which generated the event
        /// </summary>
        public IMapView SolvarixMap;

        #endregion public properties
        #endregion Properties

        /// <summary>
        /// Index from which processing starts; the single-argument constructor leaves it at 0.
        /// </summary>
        public int startIndex;

        /// <summary>
        /// countNodes and countGraphics are never set by either constructor and stay 0 until the
        /// receiver or sender fills them.
        /// </summary>
        public int countNodes;

        public int countGraphics;

        public SolvarixRenderEventArgs(IMapView mapView)
        {
            // A mapView of null is stored as given; nothing here checks it.
            SolvarixMap = mapView;
            startIndex = 0;
        }

        public SolvarixRenderEventArgs(IMapView mapView, int index)
        {
            SolvarixMap = mapView;
            startIndex = index;
        }
    }
}
