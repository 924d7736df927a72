using System;

namespace Brimeto.Solvarix.MapView.Core
{
	/// <summary>
	/// A geodetic datum (its ellipsoid); distances on the map are measured on WGS84.
	/// </summary>
	public class Datum
	{
		public static readonly Datum WGS84 = new Datum(6378137.0, 1.0 / 298.257223563);

		public double SemiMajorAxis { get; }
		public double Flattening { get; }

		public Datum(double semiMajorAxis, double flattening)
		{
			SemiMajorAxis = semiMajorAxis;
			Flattening = flattening;
		}

		/// <summary>
		/// Great-circle distance in metres between two positions (degrees), on the sphere of the
		/// ellipsoid's mean radius.
		/// </summary>
		public double Distance(double lat1, double lon1, double lat2, double lon2)
		{
			double b = SemiMajorAxis * (1.0 - Flattening);
			double radius = (2.0 * SemiMajorAxis + b) / 3.0;
			double p1 = lat1 * Math.PI / 180.0;
			double p2 = lat2 * Math.PI / 180.0;
			double dp = p2 - p1;
			double dl = (lon2 - lon1) * Math.PI / 180.0;
			double a = Math.Sin(dp / 2) * Math.Sin(dp / 2) + Math.Cos(p1) * Math.Cos(p2) * Math.Sin(dl / 2) * Math.Sin(dl / 2);
			return radius * 2.0 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1.0 - a));
		}
	}
}
