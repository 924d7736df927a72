/*
 * Event data for a latitude and longitude bounding box plus a flag for saving these min and max
 * values; the constructor leaves the easting and northing fields at 0.
 */
using System;

namespace Brimeto.Solvarix.MapView.Droid
{
	public class SolvarixConvertEventArgs : EventArgs
	{ public double minLatitude;
		public double maxLatitude;
		public double minLongitude;
		public double maxLongitude;
		public double minEasting;
		public double maxEasting;
		public double minNorthing;
		public double maxNorthing;
		public bool saveMinMaxValues;

		public SolvarixConvertEventArgs(double minLat, double maxLat, double minLon, double maxLon, bool saveValues)
		{
			minLongitude = minLon;
			maxLatitude = maxLat;
			maxLongitude = maxLon;
			minLatitude = minLat;
			saveMinMaxValues = saveValues;
		}
	}
}
