/*
 * Copies the four track fields of another trackrec into this one.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public partial class trackrec
	{
		public void CopyFrom(trackrec t)
		{
			magvar = t.magvar;
			trackspeed = t.trackspeed;
			trackbearing = t.trackbearing;
			utctime = t.utctime;
		}
	}
}
