using System;

namespace Brimeto.Solvarix.MapView.Core
{
	/// <summary>
	/// A WGS84 position (latitude and longitude in degrees, elevation in metres) on the map.
	/// A coordinate made without values is unset (NaN) and not valid.
	/// </summary>
	public class Coordinate
	{
		private const double EarthRadius = 6378137.0;

		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double Elevation { get; set; }

		public Coordinate()
		{
			Latitude = double.NaN;
			Longitude = double.NaN;
			Elevation = 0.0;
		}

		public Coordinate(double latitude, double longitude)
			: this(latitude, longitude, 0.0)
		{
		}

		public Coordinate(double latitude, double longitude, double elevation)
		{
			Latitude = latitude;
			Longitude = longitude;
			Elevation = elevation;
		}

		public bool IsValid()
		{
			return !double.IsNaN(Latitude) && !double.IsNaN(Longitude) && Math.Abs(Latitude) <= 90.0 && Math.Abs(Longitude) <= 180.0;
		}

		public bool IsNonZero()
		{
			return IsValid() && (Latitude != 0.0 || Longitude != 0.0);
		}

		public bool IsEqual(Coordinate other)
		{
			return other != null && Latitude == other.Latitude && Longitude == other.Longitude && Elevation == other.Elevation;
		}

		/// <summary>
		/// Great-circle distance in metres between two positions (haversine).
		/// </summary>
		public static double CalcDistance(double lat1, double lon1, double lat2, double lon2)
		{
			double dLat = ToRadians(lat2 - lat1);
			double dLon = ToRadians(lon2 - lon1);
			double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(ToRadians(lat1)) * Math.Cos(ToRadians(lat2)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
			return EarthRadius * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
		}

		/// <summary>
		/// The position reached from (latitude, longitude) going distance metres along the bearing
		/// (degrees from north) on the sphere.
		/// </summary>
		public static Coordinate Project(double latitude, double longitude, double bearing, double distance)
		{
			double d = distance / EarthRadius;
			double b = ToRadians(bearing);
			double lat1 = ToRadians(latitude);
			double lon1 = ToRadians(longitude);
			double lat2 = Math.Asin(Math.Sin(lat1) * Math.Cos(d) + Math.Cos(lat1) * Math.Sin(d) * Math.Cos(b));
			double lon2 = lon1 + Math.Atan2(Math.Sin(b) * Math.Sin(d) * Math.Cos(lat1), Math.Cos(d) - Math.Sin(lat1) * Math.Sin(lat2));
			return new Coordinate(ToDegrees(lat2), ToDegrees(lon2));
		}

		/// <summary>
		/// Project on a local flat earth: good enough for the short distances drawn on screen.
		/// </summary>
		public static Coordinate ProjectApprox(double latitude, double longitude, double bearing, double distance)
		{
			double b = ToRadians(bearing);
			double dLat = distance * Math.Cos(b) / EarthRadius;
			double dLon = distance * Math.Sin(b) / (EarthRadius * Math.Cos(ToRadians(latitude)));
			return new Coordinate(latitude + ToDegrees(dLat), longitude + ToDegrees(dLon));
		}

		private static double ToRadians(double deg)
		{
			return deg * Math.PI / 180.0;
		}

		private static double ToDegrees(double rad)
		{
			return rad * 180.0 / Math.PI;
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", Latitude, Longitude, Elevation);
		}
	}
}
