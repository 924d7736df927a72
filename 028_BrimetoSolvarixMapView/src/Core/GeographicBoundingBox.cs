/*
 * Tracks a latitude/longitude extent that grows as points are added, and reports containment, size
 * in degrees and in WGS84 meters, its center, and a comma-separated bbox string. The min fields
 * start at double.MaxValue and the max fields at double.MinValue, so the first Add sets both
 * bounds to that point and turns Valid true. Reset returns to this state. Setting a corner
 * property also widens the extent through Add.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace Brimeto.Solvarix.MapView.Core
{
	public class GeographicBoundingBox
	{
		private Coordinate  m_UpperLeft	= null;
		private Coordinate  m_LowerLeft	= null;
		private Coordinate  m_UpperRight = null;
		private Coordinate  m_LowerRight = null;

		public Coordinate UpperLeft
		{ 
			get 
			{
				// An unset corner yields a new Coordinate on every read, so changes made to that
				// returned object are not stored.
				if (m_UpperLeft == null)
					return new Coordinate();

				return m_UpperLeft;
			}
			set
			{
				this.Add(value.Latitude, value.Longitude);
				m_UpperLeft = value;
			}
		}
		public Coordinate LowerLeft
		{ 
			get 
			{
				if (this.m_LowerLeft == null)
					return new Coordinate(); 

				return this.m_LowerLeft; 
			} 
			set 
			{
				this.Add(value.Latitude, value.Longitude);
				this.m_LowerLeft = value;
			}
		}
		public Coordinate UpperRight
		{ 
			get 
			{ 
				if (this.m_UpperRight == null)
					return new Coordinate();

				return this.m_UpperRight; 
			} 
			set 
			{
				this.Add(value.Latitude, value.Longitude);
				this.m_UpperRight = value;
			}
		}
		public Coordinate LowerRight
		{ 
			get 
			{
				if (this.m_LowerRight == null)
					return new Coordinate();
				
				return this.m_LowerRight; 
			} 
			set 
			{
				this.Add(value.Latitude, value.Longitude);
				this.m_LowerRight = value;
			}
		}



		public double MinLatitude = double.MaxValue;
		public double MaxLatitude = double.MinValue;
		public double MinLongitude = double.MaxValue;
		public double MaxLongitude = double.MinValue;
		public bool Valid = false;
		public string CRS = "";
		public string SystemID = string.Empty;

		public GeographicBoundingBox()
		{
		}

		public GeographicBoundingBox(double latitude, double longitude)
		{
			MinLatitude = MaxLatitude = latitude;
			MinLongitude = MaxLongitude = longitude;
			Valid = true;
		}

		public void Add(double latitude, double longitude)
		{
			MinLatitude = Math.Min(MinLatitude, latitude);
			MaxLatitude = Math.Max(MaxLatitude, latitude);
			MinLongitude = Math.Min(MinLongitude, longitude);
			MaxLongitude = Math.Max(MaxLongitude, longitude);
			Valid = true;
		}

		/// <summary>
		/// True when the point lies inside the extent or on its edge.
		/// </summary>
		public bool Contains(double latitude, double longitude)
		{
			// Edges count as inside. After Reset or the parameterless constructor no finite point
			// passes, since MinLatitude is double.MaxValue.
			return latitude >= MinLatitude && latitude <= MaxLatitude
				&& longitude >= MinLongitude && longitude <= MaxLongitude;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			GeographicBoundingBox sec = obj as GeographicBoundingBox;

			// Compares the extent, Valid and CRS only; SystemID and the stored corners are
			// ignored.
			return (sec != null) &&
				(sec.MaxLatitude.Equals(MaxLatitude)) &&
				(sec.MinLatitude.Equals(MinLatitude)) &&
				(sec.MaxLongitude.Equals(MaxLongitude)) &&
				(sec.MinLongitude.Equals(MinLongitude)) &&
				(sec.Valid.Equals(Valid)) &&
				(sec.CRS == CRS);

		}

		public double Width { get { return Math.Abs(MaxLongitude - MinLongitude); } }
		public double Height { get { return Math.Abs(MaxLatitude - MinLatitude); } }

		public double WidthMeters
		{
			get
			{
				// Measured along the middle latitude because a degree of longitude spans fewer
				// meters toward the poles; for latitudes 40 to 60 the distance is taken at 50,
				// from MinLongitude to MaxLongitude.
				double lat = (MaxLatitude + MinLatitude) / 2;

				return Datum.WGS84.Distance(lat,MinLongitude, lat, MaxLongitude);
			}
		}

		public double HeightMeters
		{
			get
			{
				// Measured along the MinLongitude meridian, from MinLatitude to MaxLatitude.
				return Datum.WGS84.Distance(MinLatitude, MinLongitude, MaxLatitude, MinLongitude);
			}
		}

		override public string ToString()
		{
			// Longitude comes first (min x, min y, max x, max y), and the invariant culture keeps
			// '.' as the decimal mark; latitudes 40..60 with longitudes 10..20 give "10,40,20,60".
			return String.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", MinLongitude, MinLatitude, MaxLongitude, MaxLatitude);
		}

		public string ToString(string WMSVersion)
		{
			// WMS 1.3.0 puts latitude first for geographic CRSs, so the same box gives
			// "40,10,60,20"; any other version string uses longitude first.
			if (WMSVersion == "1.3.0")
			{
				return String.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", MinLatitude, MinLongitude, MaxLatitude, MaxLongitude);
			}
			else
			{
				return String.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", MinLongitude, MinLatitude, MaxLongitude, MaxLatitude);
			}
		}


		public override int GetHashCode()
		{
			// Uses only fields that Equals compares, so equal boxes hash alike.
			return (int)(MinLatitude * 10000000 + MinLongitude * 13777777 + (MaxLatitude - MinLatitude) * 10000000);
		}

		public Coordinate Center
		{
			get { return new Coordinate((MaxLatitude + MinLatitude) / 2, (MaxLongitude + MinLongitude) / 2); }
		}


		public void Reset()
		{
			// Clears only the extent and Valid; the corner fields, CRS and SystemID keep their
			// values.
			MinLongitude = Double.MaxValue;
			MinLatitude = Double.MaxValue;
			MaxLongitude = Double.MinValue;
			MaxLatitude = Double.MinValue;
			Valid = false;
		}
	}
}
