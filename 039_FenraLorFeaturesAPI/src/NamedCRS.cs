namespace FenraLor.Features.API
{
	public class Property
	{
		public string Name { get; set; }
	}

	/// <summary>
	/// Represents the coordinate reference system as described by:https://en.wikipedia.org/wiki/GeoJSON#Specification
	/// </summary>
	public class NamedCRS
	{
		/// <summary>
		/// Always "name", the only CRS type this class represents.
		/// </summary>
		public string Type => "name";

		public Property Properties { get; set; }

		/// <summary>
		/// WGS84's name below starts with this prefix followed by the CRS identifier.
		/// </summary>
		public static string BrimetoCrsUrnPrefix = "urn:brimeto:def:crs:ID::";

		/// <summary>
		/// The coordinate system for all Brimeto Cloud services and APIs: WGS 84, which corresponds to EPSG 4326
		/// </summary>
		public static NamedCRS WGS84 => new NamedCRS
		{
			Properties = new Property
			{
				Name = "urn:brimeto:def:crs:ID::8W0G000ZHC400000000002GBY7SN2W0EYST640036M3GH38B60173E3VP21A39C51689AQWMJEHE17MTKY95N4MSNG85RPAWJAD0Q5830A3PA88HHRBTFJW83JRRYW34RNQK00KWP13TAW8315ESF46ZH8ZZEGV89R3JHQRYRSKG80V6K3S701KQGSG0C1868C34P1GB0T817GRSY8CRM63J319818QE1JMM0QGAJ0P63J349038M11KAGS180VSN46BJA5TP0100MJGS5DME08000"
			}
		};
	}
}
