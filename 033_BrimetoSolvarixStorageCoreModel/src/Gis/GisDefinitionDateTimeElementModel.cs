/*
 * Extends the string element with a date-time format, a current-date flag and an optional date
 * range. Through the string element it also carries a string DefaultTo and MaxLength.
 */
using System;
namespace Brimeto.Solvarix.Storage.Core.Model.Gis
{
	public class GisDefinitionDateTimeElementModel : GisDefinitionStringElementModel
	{
		private string dateTimeFormat;

		private bool? useCurrentDate;

		/// <summary>
		/// Either bound may stay null, and nothing here compares RangeFrom with RangeTo.
		/// </summary>
		private DateTime? rangeFrom;

		private DateTime? rangeTo;

		public string DateTimeFormat
		{
			get
			{
				return dateTimeFormat;
			}
			set
			{
				dateTimeFormat = value;
			}
		}

		public bool? UseCurrentDate
		{
			get
			{
				return useCurrentDate;
			}
			set
			{
				useCurrentDate = value;
			}
		}

		public DateTime? RangeFrom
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

		public DateTime? RangeTo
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
