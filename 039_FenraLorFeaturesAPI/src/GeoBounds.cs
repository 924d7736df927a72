/*
 * A bounding box given by its top-left and bottom-right latitude/longitude corners.
 */
namespace FenraLor.Features.API
{
	public class GeoBounds
	{
		public class GeoBoundPoint
		{
			public double Lat { get; set; }
			public double Lon { get; set; }
		}
		public GeoBoundPoint TopLeft { get; set; }
		public GeoBoundPoint BottomRight { get; set; }
	}
}
