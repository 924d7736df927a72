/*
 * Adds a nullable bool default to a definition element, so null leaves the default unset.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisDefinitionBoolElementModel : GisDefinitionElementModel
	{
		private bool? defaultTo;

		public bool? DefaultTo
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
	}
}
