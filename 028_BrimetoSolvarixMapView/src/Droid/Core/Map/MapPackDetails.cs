/*
 * Mutable record of a map pack's tile count, sizes, layer, zoom range and bounds; holds no logic.
 */
using Brimeto.Solvarix.MapView.Core;

namespace Brimeto.Solvarix.MapView.Droid.Core.Map
{
	public class MapPackDetails
	{
		public int TotalTiles;
		public long ProximitySize;
		public string LayerName = string.Empty;
		/// <summary>
		/// Both zoom fields stay at -1 until assigned.
		/// </summary>
		public int MinZoom = -1;
		public int MaxZoom = -1;
		public GeographicBoundingBox BoundingBox = new GeographicBoundingBox();
		public double Width;
		public double Height;
	}
}
