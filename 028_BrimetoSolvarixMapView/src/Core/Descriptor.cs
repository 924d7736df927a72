using System;
using Brimeto.Solvarix.SpatialIndex.Common;

namespace Brimeto.Solvarix.MapView.Core
{
	/// <summary>
	/// One map tile: column X, row Y at a zoom level of the web-Mercator tile pyramid (256 pixel
	/// tiles), and for WMS requests the user box the tile covers.
	/// </summary>
	public class Descriptor
	{
		public int X { get; set; }
		public int Y { get; set; }
		public int Zoom { get; set; }

		public int TileX { get { return X; } }
		public int TileY { get { return Y; } }
		public int ZoomLevel { get { return Zoom; } }

		public GeographicBoundingBox BBoxUser { get; set; }

		public Descriptor(int x, int y, int zoom)
		{
			X = x;
			Y = y;
			Zoom = zoom;
			BBoxUser = new GeographicBoundingBox(TileYToLatitude(zoom, y + 1), TileXToLongitude(zoom, x));
			BBoxUser.Add(TileYToLatitude(zoom, y), TileXToLongitude(zoom, x + 1));
		}

		public static double LongitudeToTileX(int zoom, double longitude)
		{
			return (longitude + 180.0) / 360.0 * Math.Pow(2.0, zoom);
		}

		public static double LatitudeToTileY(int zoom, double latitude)
		{
			double lat = latitude * Math.PI / 180.0;
			return (1.0 - Math.Log(Math.Tan(lat) + 1.0 / Math.Cos(lat)) / Math.PI) / 2.0 * Math.Pow(2.0, zoom);
		}

		public static double TileXToLongitude(int zoom, double x)
		{
			return x / Math.Pow(2.0, zoom) * 360.0 - 180.0;
		}

		public static double TileYToLatitude(int zoom, double y)
		{
			double n = Math.PI - 2.0 * Math.PI * y / Math.Pow(2.0, zoom);
			return 180.0 / Math.PI * Math.Atan(0.5 * (Math.Exp(n) - Math.Exp(-n)));
		}

		/// <summary>
		/// Tile position at fromZoom to world pixels (256 per tile) at toZoom.
		/// </summary>
		public static PointD ToWorld(double tileX, double tileY, int fromZoom, int toZoom)
		{
			double scale = 256.0 * Math.Pow(2.0, toZoom - fromZoom);
			return new PointD(tileX * scale, tileY * scale);
		}

		public override string ToString()
		{
			return Zoom + "/" + X + "/" + Y;
		}
	}
}
