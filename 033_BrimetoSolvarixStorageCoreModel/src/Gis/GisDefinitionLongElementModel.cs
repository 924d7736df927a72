/*
 * Describes a whole-number element. The default is a nullable long, while the range bounds are
 * nullable ints, so a bound must fit in int even though the default need not.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisDefinitionLongElementModel : GisDefinitionElementModel
	{
		private long? defaultTo;

		private int? numberType;

		private int? rangeFrom;

		private int? rangeTo;

		public long? DefaultTo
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

		public int? NumberType
		{
			get
			{
				return numberType;
			}
			set
			{
				numberType = value;
			}
		}

		public int? RangeFrom
		{
			get
			{
				return rangeFrom;
			}
			set
			{
				rangeFrom = value;
			}
		}

		public int? RangeTo
		{
			get
			{
				return rangeTo;
			}
			set
			{
				rangeTo = value;
			}
		}
	}
}
