/*
 * Holds one record field value as a nullable double, the same type decimal elements use for
 * defaults.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisRecordValueDoubleModel : GisRecordValueModel
	{
		private double? value;

		public double? Value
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
