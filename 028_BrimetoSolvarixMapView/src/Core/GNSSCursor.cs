/*
 * Holds one GNSS fix in two separate forms: a geographic Coordinate with its own GNSSHeight, and a
 * PlaneCoordinate of easting, northing and level. The properties only forward reads and writes to
 * those two objects, so neither form is ever converted into the other; each constructor fills the
 * geographic form, the plane form, or both.
 */
namespace Brimeto.Solvarix.MapView.Core
{
	public class GNSSCursor
	{ 
		public Coordinate	Coordinate = new Coordinate();		
		public  int         GNSSMode;
		public  int         GNSSSIdentifier;
		private double      m_GNSSHeight;

		
		public	Droid.VBOGraphicObject	VboGraphicObject = new Droid.VBOGraphicObject();

		public PlaneCoordinate  PlaneCoord = new PlaneCoordinate(0,0,0);

		public double Latitude
		{
			get { return Coordinate.Latitude; }
			set { Coordinate.Latitude = value; }
		}

		public double Longitude
		{
			get { return Coordinate.Longitude; }
			set { Coordinate.Longitude = value; }
		}

		public double GNSSHeight
		{
			get { return m_GNSSHeight; }
			set { m_GNSSHeight = value; }
		}

		public double Easting
		{
			get { return PlaneCoord.easting; }
			set { PlaneCoord.easting = value; }
		}

		public double Northing
		{
			get { return PlaneCoord.northing; }
			set { PlaneCoord.northing = value; }
		}

		/// <summary>
		/// Height is the plane level, kept apart from GNSSHeight, so setting one never changes the
		/// other.
		/// </summary>
		public double Height
		{
			get { return PlaneCoord.level; }
			set { PlaneCoord.level = value; }
		}
				
		public GNSSCursor()
		{
			Latitude = Longitude = 0;
			// -1 marks mode and identifier as not yet known.
			GNSSMode = -1;
			GNSSSIdentifier = -1;
		}

		public GNSSCursor(int identifier, double latitude, double longitude, double height, int mode)
		{
			GNSSSIdentifier = identifier;

			Longitude = longitude;
			GNSSMode = mode;
			GNSSHeight = height;
			Latitude = latitude;
		}
	
		/// <summary>
		/// Fills only the plane form; the float arguments widen to double, while Latitude,
		/// Longitude and GNSSHeight keep their defaults.
		/// </summary>
		public GNSSCursor(int identifier, float east, float north, float level, int mode)
		{
			GNSSSIdentifier = identifier;

			Northing = north;
			Height = level;
			GNSSMode = mode;
			Easting = east;      
		}

		public GNSSCursor(int identifier, double latitude, double longitude, double height, float east, float north, float level, int mode)
		{
			GNSSSIdentifier = identifier;

			Easting = east;
			Latitude = latitude;
			GNSSMode = mode;
			Longitude = longitude;
			Height = level;
			GNSSHeight = height;
			Northing = north;
		}

	}
}
