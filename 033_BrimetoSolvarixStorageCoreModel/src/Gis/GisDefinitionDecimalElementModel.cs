/*
 * Describes a numeric element whose default and range bounds are kept as nullable doubles. It also
 * holds a units string and nullable ints for number type and decimal places. Setters store values
 * as given, with no checks.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisDefinitionDecimalElementModel : GisDefinitionElementModel
	{
		private double? defaultTo;

		private int? numberType;

		private double? rangeFrom;

		private double? rangeTo;

		private string units;

		/// <summary>
		/// Stays null until set, where a plain int would read as 0.
		/// </summary>
		private int? decimalPlaces;

		public double? DefaultTo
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

		public double? RangeFrom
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

		public double? RangeTo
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

		public string Units
		{
			get
			{
				return units;
			}
			set
			{
				units = value;
			}
		}

		public int? DecimalPlaces
		{
			get
			{
				return decimalPlaces;
			}
			set
			{
				decimalPlaces = value;
			}
		}
	}
}
