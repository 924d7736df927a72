/*
 * Describes a string element chosen from keyed options, where Selection maps one string to
 * another. Flags limit entry to the list, sort it and allow several picks, and a display mode is
 * also kept.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisDefinitionStringExtListElementModel : GisDefinitionStringElementModel
	{
		/// <summary>
		/// Null until assigned, and because Dictionary rejects duplicate keys, each option key can
		/// appear only once.
		/// </summary>
		private Dictionary<string, string> selection;

		private bool limitToList;

		private bool sort;

		private ListExtDisplayValueType showValueAndDescription;

		private bool? allowMultiSelect;

		public Dictionary<string, string> Selection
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

		public bool LimitToList
		{
			get
			{
				return limitToList;
			}
			set
			{
				limitToList = value;
			}
		}

		public bool Sort
		{
			get
			{
				return sort;
			}
			set
			{
				sort = value;
			}
		}

		public ListExtDisplayValueType ShowValueAndDescription
		{
			get
			{
				return showValueAndDescription;
			}
			set
			{
				showValueAndDescription = value;
			}
		}

		public bool? AllowMultiSelect
		{
			get
			{
				return allowMultiSelect;
			}
			set
			{
				allowMultiSelect = value;
			}
		}
	}
}
