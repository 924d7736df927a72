/*
 * Adds a string default, an optional maximum length and an optional multiple-images flag to the
 * base element. It is also the base of the date-time, list, extended-list and relationship
 * elements.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisDefinitionStringElementModel : GisDefinitionElementModel
	{
		private string defaultTo;

		private int? maxLength;

		private bool? allowMultipleImages;

		public string DefaultTo
		{
			get
			{
				return defaultTo;
			}
			set
			{
				defaultTo = value;
			}
		}

		public int? MaxLength
		{
			get
			{
				return maxLength;
			}
			set
			{
				maxLength = value;
			}
		}

		public bool? AllowMultipleImages
		{
			get
			{
				return allowMultipleImages;
			}
			set
			{
				allowMultipleImages = value;
			}
		}
	}
}
