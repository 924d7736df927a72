/*
 * Saves and restores the map view's settings through Model.Instance.MapSettingModel, rotates
 * screen points about the view center, switches the tile provider for WMS parameters, and finds
 * the zoom at which a bounding box fits on screen. SaveCurrentMapConfig copies the live view state
 * into the model, writes it out and sets _mapSettingsChanged. RestoreGeneralMapConfigValues reads
 * the same fields back. That flag, together with _loadProject, _crsWasChanged and
 * _lastProjectLocationAvailable, decides which center, rotation and zoom survive the restore.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using OpenTK.Platform.Android;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
	public partial class MapView : AndroidGameView, IMapView
	{
		/// <summary>
		/// Wraps _snapMode, the value SaveCurrentMapConfig stores and RestoreGeneralMapConfigValues
		/// reloads.
		/// </summary>
		public int SnapMode
		{
			get
			{
				return _snapMode;
			}
			set
			{
				_snapMode = value;
			}
		}

		/// <summary>
		/// Rotates by angle degrees about the view center, truncating toward zero. With a 200x100
		/// view, point (150,50) and angle 90, the offset (50,0) becomes (0,50), giving (100,100).
		/// </summary>
		public void RotatePoint(int x, int y, double angle, out int newX, out int newY)
		{
			newX = x;
			// A zero angle returns the input unchanged, without any trigonometry.
			if (angle == 0.0)
			{
				newY = y;
				return;
			}
			int centerX = Width / 2;
			int centerY = Height / 2;
			double rotatedDx = (double)(x - centerX) * Math.Cos(angle * Math.PI / 180.0) - (double)(y - centerY) * Math.Sin(angle * Math.PI / 180.0);
			newX = centerX + (int)rotatedDx;
			double rotatedDy = (double)(x - centerX) * Math.Sin(angle * Math.PI / 180.0) + (double)(y - centerY) * Math.Cos(angle * Math.PI / 180.0);
			newY = centerY + (int)rotatedDy;
		}

		public void SaveCurrentMapConfig()
		{
			MapProvider mapProvider = CurrentLayer;
			// With no current layer, a fixed default provider name is saved and the case is
			// reported to diagnostics.
			string name = ((mapProvider != null) ? mapProvider.Name : "Google Maps");
			if (mapProvider == null)
			{
				_mapDiagnostics.MapDiagnostics("SaveCurrentMapConfig", "object <currentLayer> is not correct saved!");
			}
			Model.Instance.MapSettingModel.currentMapLayer = name;
			Model.Instance.MapSettingModel.smoothZoom = SmoothZoom;
			Model.Instance.MapSettingModel.lastUsedZoomLevel = Zoom;
			Model.Instance.MapSettingModel.snapMode = _snapMode;
			Model.Instance.MapSettingModel.mapCenterLat = Center.Latitude;
			Model.Instance.MapSettingModel.mapCenterLon = Center.Longitude;
			Model.Instance.MapSettingModel.mapOrientation = RotationAngle;
			Model.Instance.MapSettingModel.gnssAutoscroll = GNSSAutoscroll;
			Model.Instance.MapSettingModel.showCommentsInMap = ShowCommentsInMap;
			// A failed write is only reported; the model fields keep their new values and the flag
			// below is still set.
			try
			{
				ModelSerialiser.SaveAndroidMapSettings();
				ModelSerialiser.ForceSaveConfigFile();
			}
			catch (Exception ex)
			{
				_mapDiagnostics.CommonDiagnostics(ex, "SaveGeneralMapConfigValues");
			}
			// Tells RestoreGeneralMapConfigValues to keep the saved center, rotation and zoom
			// instead of the defaults.
			_mapSettingsChanged = true;
		}

		private void RestoreGeneralMapConfigValues()
		{
			// The saved center counts when a project is being loaded or the CRS did not change.
			bool useSavedCenter = _loadProject || !_crsWasChanged;
			// A stored zoom of 0 or less means nothing was saved, so the current Zoom stays.
			if (Model.Instance.MapSettingModel.lastUsedZoomLevel > 0)
			{
				_lastUsedZoomLevel = Model.Instance.MapSettingModel.lastUsedZoomLevel;
				Zoom = Model.Instance.MapSettingModel.lastUsedZoomLevel;
			}
			// NaN marks "no saved center"; double.Equals treats NaN as equal to NaN, so the check
			// further down works.
			double latitude = double.NaN;
			double longitude = double.NaN;
			double elevation = 0.0;
			if ((!_lastProjectLocationAvailable && useSavedCenter) || _mapSettingsChanged)
			{
				latitude = Model.Instance.MapSettingModel.mapCenterLat;
				longitude = Model.Instance.MapSettingModel.mapCenterLon;
			}
			RotationAngle = (float)Model.Instance.MapSettingModel.mapOrientation;
			_currentMapLayer = Model.Instance.MapSettingModel.currentMapLayer;
			_snapMode = Model.Instance.MapSettingModel.snapMode;
			GNSSAutoscroll = Model.Instance.MapSettingModel.gnssAutoscroll;
			ShowCommentsInMap = Model.Instance.MapSettingModel.showCommentsInMap;
			SmoothZoom = Model.Instance.MapSettingModel.smoothZoom;
			// A known last project location wins, and the existing _center is reapplied instead of
			// the saved one.
			if (_lastProjectLocationAvailable)
			{
				RestoreImportantParameter();
			}
			else if (!latitude.Equals(double.NaN) && !longitude.Equals(double.NaN))
			{
				Center = new Coordinate(latitude, longitude, elevation);
			}
			// Unless a save happened or _loadProject is set, rotation and zoom fall back to north-up at
			// zoom 16, overriding the restored values above.
			if (_mapSettingsChanged || _loadProject)
			{
				return;
			}
			RotationAngle = 0f;
			Zoom = 16;
			// After a CRS change, the view falls back to the center kept by
			// SetDefaultCenterCoordinate.
			if (_crsWasChanged)
			{
				Center = _defaultCenter;
			}
		}

		/// <summary>
		/// Looks up a provider named WMSsource; an empty source means the selected provider unless
		/// its type is None. It returns without change if nothing matches. GetMap providers get
		/// format, CRS, layers and style overwritten, but the version only when it is empty.
		/// </summary>
		public void SetCurrentWMSParameter(string WMSsource, string WMSformat, string WMScrs, string WMSlayer, string WMSstyle, string WMSversion)
		{
			TileServiceManager tileServiceManager = new TileServiceManager();
			MapProvider mapProvider = tileServiceManager.SelectedMapProvider;
			if (mapProvider == null)
			{
				return;
			}
			if (string.IsNullOrEmpty(WMSsource) && mapProvider.Type != providerType.None)
			{
				WMSsource = mapProvider.Name;
			}
			if (!string.Equals(mapProvider.Name, WMSsource))
			{
				mapProvider = ((IEnumerable<MapProvider>)tileServiceManager.AllMapProviders).FirstOrDefault((Func<MapProvider, bool>)((MapProvider x) => string.Equals(x.Name, WMSsource)));
			}
			if (mapProvider == null)
			{
				return;
			}
			agf = TileZoomLevel;
			jw = true;
			_previousZoom = -1;
			_hasNoMapProvider = mapProvider.Type == providerType.None;
			_minTileZoom = mapProvider.MinZoomLevel;
			_maxTileZoom = mapProvider.MaxZoomLevel;
			if (mapProvider.Type == providerType.GetMap)
			{
				mapProvider.Format = WMSformat;
				mapProvider.CRS = WMScrs;
				mapProvider.Layers = WMSlayer;
				mapProvider.Style = WMSstyle;
				if (string.IsNullOrEmpty(mapProvider.WMSVersion))
				{
					mapProvider.WMSVersion = WMSversion;
				}
			}
			tileServiceManager.SelectedMapProvider = mapProvider;
		}

		/// <summary>
		/// Raises zoom one level at a time, projecting the box corners to screen pixels around the
		/// screen center. It returns the last level at which the box still fits the view plus 150
		/// pixels. A box with zero width or height returns _maxTileZoom / 2, for example 10 for a
		/// maximum of 20.
		/// </summary>
		private int CalculateZoom(GeographicBoundingBox boundingBox)
		{
			int result = _minTileZoom;
			if (boundingBox.Height == 0.0 || boundingBox.Width == 0.0)
			{
				return _maxTileZoom / 2;
			}
			int zoom = result;
			Point maxCorner = default(Point);
			Point minCorner = default(Point);
			int prevMinX = 0;
			int prevMinY = 0;
			int prevMaxX = 0;
			int prevMaxY = 0;
			double centerX;
			double centerY;
			// Copies both center coordinates under one lock so they come from the same moment.
			lock (_ScreenCenter)
			{
				centerX = _screenCenter.X;
				centerY = _screenCenter.Y;
			}
			// Doubles the center once per level that Zoom exceeds _maxTileZoom, so Zoom 21 with a
			// maximum of 19 multiplies it by 4.
			if (Zoom > _maxTileZoom)
			{
				int extraLevels = Zoom - _maxTileZoom;
				for (zoom = 0; zoom < extraLevels; zoom++)
				{
					centerX *= 2.0;
					centerY *= 2.0;
				}
			}
			// A box smaller than 1e-6 degrees in both directions keeps the current tile zoom.
			if (Math.Abs(boundingBox.Width) < 1E-06 && Math.Abs(boundingBox.Height) < 1E-06)
			{
				return TileZoomLevel;
			}
			while (true)
			{
				// Tile coordinates times 256 give world pixel positions at that zoom.
				double minLatY = 256.0 * Descriptor.LatitudeToTileY(zoom, boundingBox.MinLatitude);
				double maxLatY = 256.0 * Descriptor.LatitudeToTileY(zoom, boundingBox.MaxLatitude);
				double minLonX = 256.0 * Descriptor.LongitudeToTileX(zoom, boundingBox.MinLongitude);
				double maxLonX = 256.0 * Descriptor.LongitudeToTileX(zoom, boundingBox.MaxLongitude);
				minCorner.Y = (int)(minLatY - centerY) + Height / 2;
				maxCorner.Y = (int)(maxLatY - centerY) + Height / 2;
				minCorner.X = (int)(minLonX - centerX) + Width / 2;
				maxCorner.X = (int)(maxLonX - centerX) + Width / 2;
				double boxWidth = Math.Abs(maxCorner.X - minCorner.X);
				double boxHeight = Math.Abs(maxCorner.Y - minCorner.Y);
				// Corners that stopped moving with a zero-size box end the loop, returning at
				// least Zoom.
				if (minCorner.X == prevMinX && minCorner.Y == prevMinY && maxCorner.X == prevMaxX && maxCorner.Y == prevMaxY && boxWidth.Equals(0.0) && boxHeight.Equals(0.0))
				{
					if (result < Zoom)
					{
						result = Zoom;
					}
					return result;
				}
				// Too large at this level, so the previous fitting level is returned, or the start
				// value on the first pass.
				if (boxWidth > (double)(Width + 150) || boxHeight > (double)(Height + 150))
				{
					return result;
				}
				result = zoom;
				prevMinX = minCorner.X;
				prevMinY = minCorner.Y;
				prevMaxX = maxCorner.X;
				prevMaxY = maxCorner.Y;
				zoom++;
			}
		}

		/// <summary>
		/// Returns when _center is null. Otherwise it replaces the backing _center with an empty
		/// Coordinate and clears afx, then assigns the same position through Center.
		/// </summary>
		private void RestoreImportantParameter()
		{
			if (_center == null)
			{
				return;
			}
			double latitude = _center.Latitude;
			double longitude = _center.Longitude;
			double elevation = _center.Elevation;
			_center = new Coordinate();
			afx = null;
			Center = new Coordinate(latitude, longitude, elevation);
		}

		/// <summary>
		/// Invalid coordinates are ignored. preserve also moves the map. The fields are copied into
		/// the existing _defaultCenter object rather than replacing it.
		/// </summary>
		private void SetDefaultCenterCoordinate(Coordinate coordinate, bool preserve=true)
		{
			if (coordinate.IsValid()){
				if (preserve)
				    Center = coordinate;
				_defaultCenter.Latitude = coordinate.Latitude;
				_defaultCenter.Longitude = coordinate.Longitude;
				_defaultCenter.Elevation = coordinate.Elevation;
			}
		}
	}
}
