/*
 * Adds a choice list to the decimal element, with the options held as strings in Selection.
 * Selection is null until assigned, and SortList reads false until set.
 */
using System.Collections.Generic;
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisDefinitionDecimalListElementModel : GisDefinitionDecimalElementModel
	{
		private List<string> selection;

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
