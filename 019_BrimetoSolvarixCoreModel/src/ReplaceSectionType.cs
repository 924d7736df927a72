using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using System.Linq;
using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Core.Model
{
	// Used for replacing part of a section with another section,
	// starts off with a start node index
	// and an end node index,
	// this is used along with a graphics index for the original section
	// unless we are making a new section, then no gfx index.
	// Two sets of nodes can be set, one for each direction
	// isclosedarea is now used for deciding what type of section we make
	// at the replacement start, if this is true, we just use closed area, default is true,
	// sections doing wind gaps will always set this to false since wind gaps are curve jobs

	public class ReplaceSectionType : EventArgs
	{
		/// <summary>
		/// A value of -1 means the index has not been set.
		/// </summary>
		public int StartNodeIndex = -1;
		public int EndNodeIndex = -1;
		/// <summary>
		/// Stays -1 when the replacement makes a new section rather than changing an existing one.
		/// </summary>
		public int GFXindex = -1;
		public bool reversewind = false;	// used in replace only for determining correct winding

		/// <summary>
		/// Nodes for each direction are kept apart so either winding can be used.
		/// </summary>
		public List<int> StandardNodes = new List<int>(0);
		public List<int> ReversedNodes = new List<int>(0);
		public bool ReplaceIsClosedArea = true; // used to replace only if true - sections doing windgaps are always set to false

		// standard constructor with no graphics index
		public ReplaceSectionType(int start, int end)
		{
			StartNodeIndex = start;
			EndNodeIndex = end;
			GFXindex = -1;
			reversewind = false; // set false in all other cases.
		}

		// used to create instance with args before creating section instance
		public ReplaceSectionType(int start, int end, int gfxindex, bool usereversewind)
		{

			StartNodeIndex = start;
			EndNodeIndex = end;
			GFXindex = gfxindex;
			// set flag to use reveresed winding
			reversewind = usereversewind;
		}

		// used to create instance with args before creating section instance
		public ReplaceSectionType(int start, int end, int gfxindex, bool usereversewind,
			List<int> standard, List<int> reversed, bool isclosedarea)
		{

			StartNodeIndex = start;
			EndNodeIndex = end;
			// set flag to use reveresed winding
			reversewind = usereversewind;
			GFXindex = gfxindex;
			// fill the standard node collection
			StandardNodes.Clear();
			foreach (int a in standard)
			{
				StandardNodes.Add(a);
			}
			// fill the reversed node collection
			ReversedNodes.Clear();
			foreach (int b in reversed)
			{
				ReversedNodes.Add(b);
			}

			// Callers doing wind gaps pass false here, since those are curve jobs and not closed
			// areas.
			ReplaceIsClosedArea = isclosedarea;
		}
		// copy from another instance
		public void CopyFrom(ReplaceSectionType copyfrom)
		{

			StartNodeIndex = copyfrom.StartNodeIndex;
			EndNodeIndex = copyfrom.EndNodeIndex;
			// set flag to use reveresed winding
			reversewind = copyfrom.reversewind;
			GFXindex = copyfrom.GFXindex;
			// fill the standard node collection
			StandardNodes.Clear();
			foreach (int c in copyfrom.StandardNodes)
			{
				StandardNodes.Add(c);
			}
			// fill the reversed node collection
			ReversedNodes.Clear();
			foreach (int d in copyfrom.ReversedNodes)
			{
				ReversedNodes.Add(d);
			}

			ReplaceIsClosedArea = copyfrom.ReplaceIsClosedArea;
		}

	}
}
