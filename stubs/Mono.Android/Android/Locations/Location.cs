// Stand-in for the Android platform API (Android.Locations.Location): a fix holding its values.
using System;
using Android.Runtime;

namespace Android.Locations
{
	[Register ("android/location/Location", DoNotGenerateAcw = true)]
	public partial class Location : global::Java.Lang.Object, global::Android.OS.IParcelable
	{
		public Location (string provider) { Provider = provider; }
		public Location (Location l) { Set (l); }
		protected Location (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		double altitude;
		float accuracy, bearing, speed;

		public string Provider { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public double Altitude { get => altitude; set { altitude = value; HasAltitude = true; } }
		public float Accuracy { get => accuracy; set { accuracy = value; HasAccuracy = true; } }
		public float Bearing { get => bearing; set { bearing = value; HasBearing = true; } }
		public float Speed { get => speed; set { speed = value; HasSpeed = true; } }
		public long Time { get; set; }
		public long ElapsedRealtimeNanos { get; set; }
		public bool HasAltitude { get; private set; }
		public bool HasAccuracy { get; private set; }
		public bool HasBearing { get; private set; }
		public bool HasSpeed { get; private set; }
		public global::Android.OS.Bundle Extras { get; set; }
		public bool IsFromMockProvider { get; set; }

		public void Set (Location l)
		{
			Provider = l.Provider; Latitude = l.Latitude; Longitude = l.Longitude; Time = l.Time; ElapsedRealtimeNanos = l.ElapsedRealtimeNanos;
			altitude = l.altitude; HasAltitude = l.HasAltitude; accuracy = l.accuracy; HasAccuracy = l.HasAccuracy;
			// Extras is shared rather than copied, and IsFromMockProvider is not copied, unlike
			// Android, whose Set copies the bundle and the mock flag.
			bearing = l.bearing; HasBearing = l.HasBearing; speed = l.speed; HasSpeed = l.HasSpeed; Extras = l.Extras;
		}

		public void RemoveAltitude () { altitude = 0; HasAltitude = false; }
		public void RemoveAccuracy () { accuracy = 0; HasAccuracy = false; }
		public void RemoveBearing () { bearing = 0; HasBearing = false; }
		public void RemoveSpeed () { speed = 0; HasSpeed = false; }

		// WGS84 great-circle distance and initial bearing (Vincenty's inverse formula, as Android computes it).
		public float DistanceTo (Location dest) { var r = new float [2]; ComputeDistanceAndBearing (Latitude, Longitude, dest.Latitude, dest.Longitude, r); return r [0]; }
		public float BearingTo (Location dest) { var r = new float [2]; ComputeDistanceAndBearing (Latitude, Longitude, dest.Latitude, dest.Longitude, r); return r [1]; }

		public static void DistanceBetween (double startLatitude, double startLongitude, double endLatitude, double endLongitude, float [] results)
		{
			if (results == null || results.Length < 1)
				throw new global::Java.Lang.IllegalArgumentException ("results is null or has length < 1");
			var r = new float [3];
			ComputeDistanceAndBearing (startLatitude, startLongitude, endLatitude, endLongitude, r);
			Array.Copy (r, results, Math.Min (results.Length, 3));
		}

		static void ComputeDistanceAndBearing (double lat1, double lon1, double lat2, double lon2, float [] results)
		{
			const int MAXITERS = 20;
			lat1 *= Math.PI / 180.0; lat2 *= Math.PI / 180.0; lon1 *= Math.PI / 180.0; lon2 *= Math.PI / 180.0;
			double a = 6378137.0, b = 6356752.3142, f = (a - b) / a, aSqMinusBSqOverBSq = (a * a - b * b) / (b * b);
			double L = lon2 - lon1, A = 0.0, U1 = Math.Atan ((1.0 - f) * Math.Tan (lat1)), U2 = Math.Atan ((1.0 - f) * Math.Tan (lat2));
			double cosU1 = Math.Cos (U1), cosU2 = Math.Cos (U2), sinU1 = Math.Sin (U1), sinU2 = Math.Sin (U2);
			double cosU1cosU2 = cosU1 * cosU2, sinU1sinU2 = sinU1 * sinU2;
			double sigma = 0.0, deltaSigma = 0.0, cosSqAlpha, cos2SM, cosSigma = 0, sinSigma = 0, cosLambda = 0, sinLambda = 0;
			double lambda = L;
			for (int iter = 0; iter < MAXITERS; iter++) {
				double lambdaOrig = lambda;
				cosLambda = Math.Cos (lambda); sinLambda = Math.Sin (lambda);
				double t1 = cosU2 * sinLambda, t2 = cosU1 * sinU2 - sinU1 * cosU2 * cosLambda;
				double sinSqSigma = t1 * t1 + t2 * t2;
				sinSigma = Math.Sqrt (sinSqSigma);
				cosSigma = sinU1sinU2 + cosU1cosU2 * cosLambda;
				sigma = Math.Atan2 (sinSigma, cosSigma);
				double sinAlpha = (sinSigma == 0) ? 0.0 : cosU1cosU2 * sinLambda / sinSigma;
				cosSqAlpha = 1.0 - sinAlpha * sinAlpha;
				cos2SM = (cosSqAlpha == 0) ? 0.0 : cosSigma - 2.0 * sinU1sinU2 / cosSqAlpha;
				double uSquared = cosSqAlpha * aSqMinusBSqOverBSq;
				A = 1 + (uSquared / 16384.0) * (4096.0 + uSquared * (-768 + uSquared * (320.0 - 175.0 * uSquared)));
				double B = (uSquared / 1024.0) * (256.0 + uSquared * (-128.0 + uSquared * (74.0 - 47.0 * uSquared)));
				double C = (f / 16.0) * cosSqAlpha * (4.0 + f * (4.0 - 3.0 * cosSqAlpha));
				double cos2SMSq = cos2SM * cos2SM;
				deltaSigma = B * sinSigma * (cos2SM + (B / 4.0) * (cosSigma * (-1.0 + 2.0 * cos2SMSq) - (B / 6.0) * cos2SM * (-3.0 + 4.0 * sinSigma * sinSigma) * (-3.0 + 4.0 * cos2SMSq)));
				lambda = L + (1.0 - C) * f * sinAlpha * (sigma + C * sinSigma * (cos2SM + C * cosSigma * (-1.0 + 2.0 * cos2SM * cos2SM)));
				double delta = (lambda - lambdaOrig) / lambda;
				if (Math.Abs (delta) < 1.0e-12)
					break;
			}
			results [0] = (float) (b * A * (sigma - deltaSigma));
			if (results.Length > 1) {
				results [1] = (float) (Math.Atan2 (cosU2 * sinLambda, cosU1 * sinU2 - sinU1 * cosU2 * cosLambda) * 180.0 / Math.PI);
				if (results.Length > 2)
					results [2] = (float) (Math.Atan2 (cosU1 * sinLambda, -sinU1 * cosU2 + cosU1 * sinU2 * cosLambda) * 180.0 / Math.PI);
			}
		}

		public int DescribeContents () => 0;
		/// <summary>
		/// Only the provider, latitude and longitude are written in this stub; Android parcels
		/// every field, including time, altitude, accuracy, bearing, speed and extras.
		/// </summary>
		public void WriteToParcel (global::Android.OS.Parcel dest, global::Android.OS.ParcelableWriteFlags flags) { dest.WriteString (Provider); dest.WriteDouble (Latitude); dest.WriteDouble (Longitude); }
	}
}
