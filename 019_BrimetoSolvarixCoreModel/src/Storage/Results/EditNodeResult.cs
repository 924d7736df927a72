/*
 * Two result carriers pass lists of integer ids back from node edits and removals. The lists are
 * null until assigned, and the setters store the caller's list instance.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Core.Model.Storage.Results
{
	public class EditNodeResult
	{
		private List<int> changedNodes;

		public List<int> ChangedNodes
		{
			get
			{
				return changedNodes;
			}
			set
			{
				changedNodes = value;
			}
		}
	}

	/// <summary>
	/// Keeps removed node ids apart from fixed and normal graphics ids, in three separate lists.
	/// </summary>
	public class RemoveNodeResult
	{
		private List<int> fixedGraphicsList;

		private List<int> normalGraphicsList;

		private List<int> nodeList;

		public List<int> FixedGraphicsList
		{
			get
			{
				return fixedGraphicsList;
			}
			set
			{
				fixedGraphicsList = value;
			}
		}

		public List<int> NormalGraphicsList
		{
			get
			{
				return normalGraphicsList;
			}
			set
			{
				normalGraphicsList = value;
			}
		}

		public List<int> NodeList
		{
			get
			{
				return nodeList;
			}
			set
			{
				nodeList = value;
			}
		}
	}


}
