/*
 * Constructors and in-place helpers for the coord and earthcoord position structs: field-by-field
 * copies, a zero reset, and rounding to three decimals.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public partial struct coord
	{
		/// <summary>
		/// Without a ctype argument, type is 0, which is also the value reset leaves.
		/// </summary>
		public coord(double e, double n, double lv)
		{
			x = e;
			y = n;
			z = lv;
			type = 0;
		}

		public coord(double e, double n, double lv, int ctype)
		{
			x = e;
			y = n;
			z = lv;
			type = ctype;
		}

		public coord(coord c1)
		{
			x = c1.x;
			y = c1.y;
			z = c1.z;
			type = c1.type;
		}

		/// <summary>
		/// Overwrites this value in place. Because coord is a struct, calling it on a copy changes
		/// only that copy.
		/// </summary>
		public void copyfrom(coord c1)
		{
			this.x = c1.x;
			this.y = c1.y;
			this.z = c1.z;
			this.type = c1.type;
		}

		/// <summary>
		/// Rounds the position to the millimetre, so positions that differ only below that compare
		/// as one.
		/// </summary>
		public void Round()
		{
			// Each axis is rounded on its own, so 12.34567 becomes 12.346.
			x = System.Math.Round(x, 3);
			y = System.Math.Round(y, 3);
			z = System.Math.Round(z, 3);
		}

		public void reset()
		{
			x = 0;
			y = 0;
			z = 0;
			type = 0;
		}
	}

	public partial struct earthcoord
	{
		public earthcoord(double st_lat, double st_lon, double st_alt)
		{
			lat = st_lat;
			lon = st_lon;
			alt = st_alt;
		}

		public earthcoord(earthcoord e)
		{
			lat = e.lat;
			lon = e.lon;
			alt = e.alt;
		}
	}
}
