/*
 * Holds magvar, track speed, track bearing and UTC time; the first three start at -1000, and Clone
 * fills a new record through CopyFrom.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public partial class trackrec
	{
		public double magvar = -1000.0;

		public double trackspeed = -1000.0;

		public double trackbearing = -1000.0;

		public double utctime;

		public trackrec Clone()
		{
			trackrec trackrec = new trackrec();
			trackrec.CopyFrom(this);
			return trackrec;
		}
	}
}
