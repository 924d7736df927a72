/*
 * Converts between latitude/longitude in degrees and UTM northing, easting and zone text, using
 * transverse Mercator series expansions on a fixed ellipsoid. LatLonToUtm picks the zone through
 * LatLonToZone and gets its central meridian from ZoneCentralMeridian. It then adds a latitude
 * band letter from NSZoneLat. UtmToLatLon reverses this by reading the hemisphere and zone number
 * back out of that text. Results come back through ref parameters, both conversions return 0 on
 * every path, and the class keeps no state between calls.
 */
using System;

namespace Brimeto.Solvarix.MapView.Droid
{
    internal class UtmConverter
    {
		const double DegToRad = 0.017453292519943295; //(PI / 180.0);
		const double RadToDeg = 57.29577951308232; // (180.0 / PI);
		const double EccentricitySquared = 0.00669438;
		const double EquatorialRadius = 6378137;
		const double ScaleFactor = 0.9996;

		public int LatLonToUtm(double lat, double lon, ref double Northing, ref double Easting, ref String Zone)
		{
			double LatRad = lat * DegToRad;
			// Wraps longitudes above 180 back into range, e.g. 190 gives 370 - 360 - 180 = -170.
			double LongTemp = (lon + 180) - (int)((lon + 180) / 360) * 360 - 180; // -180.00 .. 179.9;

			int ZoneNumber = LatLonToZone(lat, LongTemp);
			double LongOriginRad = ZoneCentralMeridian(ZoneNumber) * DegToRad;
			double LongTempRad = LongTemp * DegToRad;

			double EccPrimeSquared = 0.006739496752268451;
			double N = EquatorialRadius / Math.Sqrt(1 - EccentricitySquared * Math.Sin(LatRad) * Math.Sin(LatRad));
			double T = Math.Tan(LatRad) * Math.Tan(LatRad);
			double C = EccPrimeSquared * Math.Cos(LatRad) * Math.Cos(LatRad);
			double A = Math.Cos(LatRad) * (LongTempRad - LongOriginRad);
			double M = EquatorialRadius * (0.9983242984503243 * LatRad
					- 0.002514607064228144 * Math.Sin(2 * LatRad)
					+ 2.639046602129982e-06 * Math.Sin(4 * LatRad)
					- 3.418046101696858e-09 * Math.Sin(6 * LatRad));

			Northing = ScaleFactor * (M + N * Math.Tan(LatRad) * (A * A / 2 +
					(5 - T + 9 * C + 4 * C * C) * A * A * A * A / 24 +
					(61 - 58 * T + T * T + 600 * C - 330 * EccPrimeSquared) * A * A * A * A * A * A / 720));
			Easting = ScaleFactor * N * (A + (1 - T + C) * A * A * A / 6 +
					(5 - 18 * T + T * T + 72 * C - 58 * EccPrimeSquared) * A * A * A * A * A / 120) + 500000;
			// Zone text is the zone number followed by the band letter, e.g. lat 45, lon 7 gives
			// zone 32 and band T, so "32T"; UtmToLatLon parses exactly this form.
			Zone = ZoneNumber.ToString() + NSZoneLat(lat);

			// Southern latitudes get a false northing of 10,000,000 added, which UtmToLatLon
			// subtracts again for band letters below 'N'.
			if (lat < 0)
			{
				Northing = Northing + 10000000;
			}

			return 0; //function return code
		}

		public int UtmToLatLon(double Northing, double Easting, string Zone, ref double lat, ref double lon)
		{
			// Band letters N through X are northern, so a final character at or above 'N' counts
			// as north; everything before it is the zone number, e.g. "32T" gives 32.
			bool NorthernHemisphere = Zone[Zone.Length - 1] >= 'N';
			int ZoneNumber = int.Parse(Zone.Substring(0, Zone.Length - 1));
			// Removes the 500000 false easting that LatLonToUtm adds.
			double X = Easting - 500000.0;
			double Y = Northing;
			if (NorthernHemisphere == false)
			{
				Y = Y - 10000000.0;
			}

			// Same meridian as ZoneCentralMeridian, e.g. zone 32 gives 186 - 180 + 3 = 9.
			double LongOrigin = (ZoneNumber - 1) * 6 - 180 + 3;

			double EccPrimeSquared = 0.006739496752268451;
			double E1 = (1 - Math.Sqrt(0.99330562)) / (1 + Math.Sqrt(0.99330562));
			double Mu = Y / ScaleFactor / 6367449.145945056;
			// Footpoint latitude in radians from the meridian distance Mu; the series below
			// correct it using D, the scaled distance from the central meridian.
			double Phi1Rad = Mu + (3 * E1 / 2 - 27 * E1 * E1 * E1 / 32) * Math.Sin(2 * Mu)
					+ (21 * E1 * E1 / 16 - 55 * E1 * E1 * E1 * E1 / 32) * Math.Sin(4 * Mu)
					+ 151 * E1 * E1 * E1 / 96 * Math.Sin(6 * Mu);

			double N1 = EquatorialRadius / Math.Sqrt(1 - EccentricitySquared * Math.Sin(Phi1Rad) * Math.Sin(Phi1Rad));
			double T1 = Math.Tan(Phi1Rad) * Math.Tan(Phi1Rad);
			double C1 = EccPrimeSquared * Math.Cos(Phi1Rad) * Math.Cos(Phi1Rad);
			double R1 = 6335439.32722994 / Math.Pow(1 - EccentricitySquared * Math.Sin(Phi1Rad) * Math.Sin(Phi1Rad), 1.5);
			double D = X / (N1 * ScaleFactor);

			lat = Phi1Rad - N1 * Math.Tan(Phi1Rad) / R1 * (D * D / 2
					- (5 + 3 * T1 + 10 * C1 - 4 * C1 * C1 - 9 * EccPrimeSquared) * D * D * D * D / 24
					+ (61 + 90 * T1 + 298 * C1 + 45 * T1 * T1 - 252 * EccPrimeSquared - 3 * C1 * C1) * D * D * D * D * D * D / 720);
			lat = lat * RadToDeg;

			lon = (D - (1 + 2 * T1 + C1) * D * D * D / 6
					+ (5 - 2 * C1 + 28 * T1 - 3 * C1 * C1 + 8 * EccPrimeSquared + 24 * T1 * T1) * D * D * D * D * D / 120) / Math.Cos(Phi1Rad);
			lon = LongOrigin + lon * RadToDeg;

			return 0;
		}

		public int LatLonToZone(double lat, double lon)
		{
			// Out-of-range longitudes give zone 0, which is not a real zone number.
			if (lon < -180 || lon > 180)
			{
				return 0;
			}

			// Six-degree zones counted from -180, e.g. lon 7 gives 187 / 6 + 1 = 32.2, truncated
			// to 32.
			int ZoneNumber = (int)((180 + lon) / 6 + 1);

			/*Southern Norway*/
			if (lat >= 56 && lat < 64)
			{
				// In this latitude band, longitudes 3 to 12 all go to zone 32.
				if (lon >= 3 && lon < 12)
				{
					return 32;
				}
				return ZoneNumber;
			}

			/*Svalbard*/
			if (lat >= 72 && lat < 84)
			{
				// Only odd zones 31 to 37 are used here, each widened over its even neighbours;
				// longitudes outside 0 to 42 fall through to the plain zone.
				if (lon >= 0 && lon < 9)
				{
					return 31;
				}
				if (lon >= 9 && lon < 21)
				{
					return 33;
				}
				if (lon >= 21 && lon < 33)
				{
					return 35;
				}
				if (lon >= 33 && lon < 42)
				{
					return 37;
				}
			}

			return ZoneNumber;
		}

		private string GetNSZone(double lat)
		{
			if (lat >= 0)
			{
				return "N";
			}
			else
			{
				return "S";
			}
		}

		private string NSZoneLat(double lat)
		{
			char x = 'Z';

			// Eight-degree bands upward from C at -80, except X, which spans 72 to 84 inclusive;
			// latitudes outside -80 to 84 keep 'Z'. E.g. -33 gives H.
			if (84 >= lat && lat >= 72) x = 'X';
			else if (72 > lat && lat >= 64) x = 'W';
			else if (64 > lat && lat >= 56) x = 'V';
			else if (56 > lat && lat >= 48) x = 'U';
			else if (48 > lat && lat >= 40) x = 'T';
			else if (40 > lat && lat >= 32) x = 'S';
			else if (32 > lat && lat >= 24) x = 'R';
			else if (24 > lat && lat >= 16) x = 'Q';
			else if (16 > lat && lat >= 8) x = 'P';
			else if (8 > lat && lat >= 0) x = 'N';
			else if (0 > lat && lat >= -8) x = 'M';
			else if (-8 > lat && lat >= -16) x = 'L';
			else if (-16 > lat && lat >= -24) x = 'K';
			else if (-24 > lat && lat >= -32) x = 'J';
			else if (-32 > lat && lat >= -40) x = 'H';
			else if (-40 > lat && lat >= -48) x = 'G';
			else if (-48 > lat && lat >= -56) x = 'F';
			else if (-56 > lat && lat >= -64) x = 'E';
			else if (-64 > lat && lat >= -72) x = 'D';
			else if (-72 > lat && lat >= -80) x = 'C';

			return x.ToString();
		}

		public double ZoneCentralMeridian(int Zone)
		{
			// Equals 6 * Zone - 183, e.g. zone 32 gives 9 degrees east and zone 1 gives -177.
			return (183 - 6 * Zone) * -1.0;
		}
	}
}
