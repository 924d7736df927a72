/*
 * Stores a latitude, longitude and altitude triple, where all zeros means empty.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public partial struct earthcoord
	{
		public double lat ;
		public double lon ;
		public double alt ;

		public static earthcoord Empty
		{
			get {return new earthcoord(0,0,0);}
		}
		public void copyfrom(earthcoord e)
		{
			this.lat = e.lat ;
			this.lon = e.lon ;
			this.alt = e.alt ;
		}
		public void reset()
		{
			this.lat = 0 ;
			this.lon = 0 ;
			this.alt = 0 ;
		}
		public void setto(double st_lat,double st_lon,double st_alt)
		{
			this.lat = st_lat ;
			this.lon = st_lon ;
			this.alt = st_alt ;
		}

		public bool isEmpty()
		{
			// A genuine point at latitude 0, longitude 0 and altitude 0 also reads as empty.
			return (lat.Equals(0.0) && lon.Equals(0) && alt.Equals(0)) ;
		}

	}
}
