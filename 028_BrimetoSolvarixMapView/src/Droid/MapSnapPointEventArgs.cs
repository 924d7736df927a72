/*
 * Event data for map snapping: the map view, a core coordinate and a snap radius, plus an optional
 * pixels-per-metre value, context-menu flag and query mode. The four constructors take
 * progressively more of these, and any field a constructor does not take stays at its default (0
 * or false).
 */
using System;
using Brimeto.Solvarix.MapView.Droid.Interface;
namespace Brimeto.Solvarix.MapView.Droid
{
	public class MapSnapPointEventArgs : EventArgs
	{
		public IMapView SolvarixMap;
		public Brimeto.Solvarix.MapView.Core.Coordinate Position;
		public double SnapMapRadius;
		public double pixpermetre;
		/// <summary>
		/// Has a private setter, so it can only become true through the two constructors that take
		/// contextMenu.
		/// </summary>
		public bool ContextMenu { get; private set; }

		/// <summary>
		/// Only the six-argument constructor sets this; with the other three it stays 0.
		/// </summary>
		public int querygismode;
		public MapSnapPointEventArgs(IMapView mapView, Brimeto.Solvarix.MapView.Core.Coordinate coord, double snapRadius)
		{
			SolvarixMap = mapView;
			Position = coord;
			SnapMapRadius = snapRadius;
			ContextMenu = false;
		}

		public MapSnapPointEventArgs(IMapView mapView, Brimeto.Solvarix.MapView.Core.Coordinate coord, double snapRadius,
			double pixelspermetre, bool contextMenu)
		{
			SolvarixMap = mapView;
			Position = coord;
			SnapMapRadius = snapRadius;
			pixpermetre = pixelspermetre;
			ContextMenu = contextMenu;
		}

		public MapSnapPointEventArgs(IMapView mapView, Brimeto.Solvarix.MapView.Core.Coordinate coord, double snapRadius, double pixelspermetre)
		{
			SolvarixMap = mapView;
			Position = coord;
			SnapMapRadius = snapRadius;
			pixpermetre = pixelspermetre;
			ContextMenu = false;
		}
		public MapSnapPointEventArgs(IMapView mapView, Brimeto.Solvarix.MapView.Core.Coordinate coord, double snapRadius, double pixelspermetre, bool contextMenu,int querymode)
		{
			SolvarixMap = mapView;
			Position = coord;
			SnapMapRadius = snapRadius;
			pixpermetre = pixelspermetre;
			ContextMenu = contextMenu;
			querygismode = querymode;
		}
	}
}
