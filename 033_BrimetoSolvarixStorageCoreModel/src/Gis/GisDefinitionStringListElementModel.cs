/*
 * Adds a plain string choice list to the string element. Selection is null until assigned, and
 * SortList reads false until set.
 */
using System.Collections.Generic;
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisDefinitionStringListElementModel : GisDefinitionStringElementModel
	{
		private List<string> selection;

		/// <summary>
		/// Kept as text, not as a bool.
		/// </summary>
		private string radioButtonList;

		private bool sortList;

		public List<string> Selection
		{
			get
			{
				return selection;
			}
			set
			{
				selection = value;
			}
		}

		public string RadioButtonList
		{
			get
			{
				return radioButtonList;
			}
			set
			{
				radioButtonList = value;
			}
		}

		public bool SortList
		{
			get
			{
				return sortList;
			}
			set
			{
				sortList = value;
			}
		}
	}
}
