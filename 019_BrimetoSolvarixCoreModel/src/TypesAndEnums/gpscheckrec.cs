/*
 * Holds a GPS check: check and actual coordinates with their presence flags, two averaging flags,
 * and maximum against actual check values.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
	public partial class gpscheckrec
	{
		public int startsession = -1;

		public earthcoord chkcoord;

		public bool haschkpos = true;

		public earthcoord actcoord;

		public bool hasactpos = true;

		public bool avebas;

		public bool aveob;

		public double maxcheck;

		public double actualcheck;
	}
}
