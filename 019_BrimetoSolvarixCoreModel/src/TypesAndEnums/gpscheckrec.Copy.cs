/*
 * Copies every field of another gpscheckrec into this one, building both earthcoord positions
 * afresh through their copy constructor.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public partial class gpscheckrec
	{
		public void CopyFrom(gpscheckrec c)
		{
			startsession = c.startsession;
			chkcoord = new earthcoord(c.chkcoord);
			haschkpos = c.haschkpos;
			actcoord = new earthcoord(c.actcoord);
			hasactpos = c.hasactpos;
			avebas = c.avebas;
			aveob = c.aveob;
			maxcheck = c.maxcheck;
			actualcheck = c.actualcheck;
		}
	}
}
