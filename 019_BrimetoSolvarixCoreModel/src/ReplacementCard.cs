using Brimeto.Solvarix.Core.Model.Storage;

namespace Brimeto.Solvarix.Core.Model
{
	// card for storing a replacement job for a section
	public class ReplacementCard
	{
		/// <summary>
		/// Both graphics are kept so the job can refer to the original and its replacement
		/// together.
		/// </summary>
		public graphics gold;
		public graphics gnew;
		public int originalindex = -1; // the index of the original gfx
		/// <summary>
		/// Stays -1 until set, since the constructor fills only the original index.
		/// </summary>
		public int newindex = -1; // the index of the replacement gfx

		public ReplacementCard(graphics gfxold, graphics gfxnew, int oldindex)
		{
			gold = gfxold;
			originalindex = oldindex;
			gnew = gfxnew;
		}
	}
}
