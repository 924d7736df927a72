/*
 * GeoIPData wraps one GeoIP record, which holds a country, city, region and a latitude/longitude
 * pair, all as plain settable properties.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public class GeoIPData
	{

		public GeoIP geoip { get; set; }
	}

	public class GeoIP
	{
		public string country_code { get; set; }
		public string country { get; set; }
		public string city { get; set; }
		public string region { get; set; }
		public double latitude { get; set; }
		public double longitude { get; set; }
	}
}//end of namespace
