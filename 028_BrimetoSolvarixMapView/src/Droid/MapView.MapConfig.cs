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
		/// Rotates (x, y) about the view centre by angle degrees; positive angles turn clockwise on
		/// screen because the y axis points down. Offsets are truncated to int, so repeated
		/// rotations drift by up to a pixel.
		/// </summary>
		public void RotatePoint(int x, int y, double angle, out int newX, out int newY)
		{
			// With a zero angle the point is returned unchanged and the centre is never read.
			newX = x;
			if (angle == 0.0)
			{
				newY = y;
				return;
			}
			int num = Width / 2;
			int num2 = Height / 2;
			double num3 = (double)(x - num) * Math.Cos(angle * Math.PI / 180.0) - (double)(y - num2) * Math.Sin(angle * Math.PI / 180.0);
			newX = num + (int)num3;
			double num4 = (double)(x - num) * Math.Sin(angle * Math.PI / 180.0) + (double)(y - num2) * Math.Cos(angle * Math.PI / 180.0);
			newY = num2 + (int)num4;
		}

		public void SaveCurrentMapConfig()
		{
			string text = "Google Maps";
			MapProvider mapProvider = CurrentLayer;
			string name = ((mapProvider != null) ? mapProvider.Name : text);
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
			try
			{
				ModelSerialiser.SaveAndroidMapSettings();
				ModelSerialiser.ForceSaveConfigFile();
			}
			catch (Exception ex)
			{
				_mapDiagnostics.CommonDiagnostics(ex, "SaveGeneralMapConfigValues");
			}
			_mapSettingsChanged = true;
		}

		private void RestoreGeneralMapConfigValues()
		{
			// Centre values are taken from settings only on this condition or after a save in this
			// session; otherwise they stay NaN and Center is left alone.
			bool flag = _loadProject || !_crsWasChanged;
			if (Model.Instance.MapSettingModel.lastUsedZoomLevel > 0)
			{
				_lastUsedZoomLevel = Model.Instance.MapSettingModel.lastUsedZoomLevel;
				Zoom = Model.Instance.MapSettingModel.lastUsedZoomLevel;
			}
			// NaN marks "no saved centre"; NaN never equals itself, but double.Equals treats NaN
			// as equal to NaN, so the check below works.
			double num = double.NaN;
			double num2 = double.NaN;
			double num3 = 0.0;
			if ((!_lastProjectLocationAvailable && flag) || _mapSettingsChanged)
			{
				num = Model.Instance.MapSettingModel.mapCenterLat;
				num2 = Model.Instance.MapSettingModel.mapCenterLon;
			}
			RotationAngle = (float)Model.Instance.MapSettingModel.mapOrientation;
			_currentMapLayer = Model.Instance.MapSettingModel.currentMapLayer;
			_snapMode = Model.Instance.MapSettingModel.snapMode;
			GNSSAutoscroll = Model.Instance.MapSettingModel.gnssAutoscroll;
			ShowCommentsInMap = Model.Instance.MapSettingModel.showCommentsInMap;
			SmoothZoom = Model.Instance.MapSettingModel.smoothZoom;
			if (_lastProjectLocationAvailable)
			{
				RestoreImportantParameter();
			}
			else if (!num.Equals(double.NaN) && !num2.Equals(double.NaN))
			{
				Center = new Coordinate(num, num2, num3);
			}
			// Unless a save happened or _loadProject is set, rotation and zoom fall back to north-up at
			// zoom 16, overriding the restored values above.
			if (_mapSettingsChanged || _loadProject)
			{
				return;
			}
			RotationAngle = 0f;
			Zoom = 16;
			if (_crsWasChanged)
			{
				Center = _defaultCenter;
			}
		}

		public void SetCurrentWMSParameter(string WMSsource, string WMSformat, string WMScrs, string WMSlayer, string WMSstyle, string WMSversion)
		{
			TileServiceManager tileServiceManager = new TileServiceManager();
			MapProvider mapProvider = tileServiceManager.SelectedMapProvider;
			if (mapProvider == null)
			{
				return;
			}
			// An empty source keeps the selected provider, except when its type is None.
			if (string.IsNullOrEmpty(WMSsource) && mapProvider.Type != providerType.None)
			{
				WMSsource = mapProvider.Name;
			}
			if (!string.Equals(mapProvider.Name, WMSsource))
			{
				// Falls back to a lookup by exact, case-sensitive name; no match leaves the
				// current selection untouched.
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
				// A version already set on the provider wins over the one passed in.
				if (string.IsNullOrEmpty(mapProvider.WMSVersion))
				{
					mapProvider.WMSVersion = WMSversion;
				}
			}
			tileServiceManager.SelectedMapProvider = mapProvider;
		}

		/// <summary>
		/// Steps up from the minimum zoom and returns the last level whose projected box still fits
		/// within the view plus 150 pixels per axis.
		/// </summary>
		private int CalculateZoom(GeographicBoundingBox boundingBox)
		{
			int result = _minTileZoom;
			// A degenerate box gives half the maximum zoom, e.g. 9 when the maximum is 19.
			if (boundingBox.Height == 0.0 || boundingBox.Width == 0.0)
			{
				return _maxTileZoom / 2;
			}
			int num = result;
			Point point = default(Point);
			Point point2 = default(Point);
			int num2 = 0;
			int num3 = 0;
			int num4 = 0;
			int num5 = 0;
			double num6;
			double num7;
			lock (_ScreenCenter)
			{
				num6 = _screenCenter.X;
				num7 = _screenCenter.Y;
			}
			// Above the provider's maximum zoom the screen centre is doubled once per extra level,
			// so it matches pixel coordinates at that maximum.
			if (Zoom > _maxTileZoom)
			{
				int num8 = Zoom - _maxTileZoom;
				for (num = 0; num < num8; num++)
				{
					num6 *= 2.0;
					num7 *= 2.0;
				}
			}
			if (Math.Abs(boundingBox.Width) < 1E-06 && Math.Abs(boundingBox.Height) < 1E-06)
			{
				return TileZoomLevel;
			}
			while (true)
			{
				// Tile coordinates times 256 give world pixel positions at zoom num.
				double num10 = 256.0 * Descriptor.LatitudeToTileY(num, boundingBox.MinLatitude);
				double num12 = 256.0 * Descriptor.LatitudeToTileY(num, boundingBox.MaxLatitude);
				double num13 = 256.0 * Descriptor.LongitudeToTileX(num, boundingBox.MinLongitude);
				double num11 = 256.0 * Descriptor.LongitudeToTileX(num, boundingBox.MaxLongitude);
				point2.Y = (int)(num10 - num7) + Height / 2;
				point.Y = (int)(num12 - num7) + Height / 2;
				point2.X = (int)(num13 - num6) + Width / 2;
				point.X = (int)(num11 - num6) + Width / 2;
				double num15 = Math.Abs(point.X - point2.X);
				double num16 = Math.Abs(point.Y - point2.Y);
				// The box projects to a single unchanged pixel, so further zooming gains nothing;
				// the result is then at least the current zoom.
				if (point2.X == num2 && point2.Y == num3 && point.X == num4 && point.Y == num5 && num15.Equals(0.0) && num16.Equals(0.0))
				{
					if (result < Zoom)
					{
						result = Zoom;
					}
					return result;
				}
				if (num15 > (double)(Width + 150) || num16 > (double)(Height + 150))
				{
					return result;
				}
				result = num;
				num2 = point2.X;
				num3 = point2.Y;
				num4 = point.X;
				num5 = point.Y;
				num++;
			}
		}

		private void RestoreImportantParameter()
		{
			if (_center == null)
			{
				return;
			}
			double latitude = _center.Latitude;
			double longitude = _center.Longitude;
			double elevation = _center.Elevation;
			// Clearing _center first makes the Center setter see a change and apply the same
			// position again.
			_center = new Coordinate();
			afx = null;
			Center = new Coordinate(latitude, longitude, elevation);
		}

		/// <summary>
		/// Invalid coordinates are ignored; with preserve false only the default is updated and the
		/// map does not move.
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
