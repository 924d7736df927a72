/*
 * Declares the map view's public events for plane-coordinate conversion, touch gestures (down,
 * long press, show press, move) and errors, plus a private helper that raises the error event for
 * the rest of the partial class.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Java.IO;
using static Android.Graphics.Bitmap;
using Brimeto.Solvarix.Tools;
using File = System.IO.File;

namespace Brimeto.Solvarix.MapView.Droid
{
    public partial class MapView : OpenTK.Platform.Android.AndroidGameView, Interface.IMapView
    {
        #region Events   

        public event EventHandler<SolvarixConvertEventArgs> OnMapConvertPlaneCoordinates;

        public event EventHandler<MapViewMotionEventArgs> MapViewOnDown;
		
		public event EventHandler<MapViewMotionEventArgs> MapViewOnLongPress;
		
		public event EventHandler<MapViewMotionEventArgs> MapViewOnShowPress;
		
		public event EventHandler<MapViewMotionEventArgs> MapViewOnMove;

        public event EventHandler<MapViewErrorEventArgs> OnMapViewError;
        
        /// <summary>
        /// Callers that pass only the exception get an error code of -1 in the event arguments.
        /// </summary>
        private void RaiseOnMapViewError(Exception error, int errorCode = -1)
        {
            // With no subscribers the error is dropped silently; nothing is rethrown.
            if (OnMapViewError != null)
                OnMapViewError(this, new MapViewErrorEventArgs(error, errorCode));
        }

        #endregion
    }
}
