/*
 * Holds one record field value as a nullable long, matching the default type of the whole-number
 * element.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisRecordValueLongModel : GisRecordValueModel
	{
		private long? value;

		public long? Value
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
