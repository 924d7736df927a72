/*
 * Pairs a node index with a coordinate; the constructor sets both, and both stay writable
 * afterwards through public setters.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Core.Model
{
	// moving a node in a section

	public class MoveNodeType
	{
		public int nodeIndex { get; set; }
		public coord nodeCoord { get; set; }

		public MoveNodeType(int nodeIdx, coord node)
		{
			nodeIndex = nodeIdx;
			nodeCoord = node;
		}

	}
}
