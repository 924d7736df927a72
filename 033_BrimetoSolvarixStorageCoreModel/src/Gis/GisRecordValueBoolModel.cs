/*
 * Holds one record field value as a nullable bool, so the value can be left null.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisRecordValueBoolModel : GisRecordValueModel
	{
		private bool? value;

		public bool? Value
		{
			get
			{
				return value;
			}
			set
			{
				this.value = value;
			}
		}
	}
}
