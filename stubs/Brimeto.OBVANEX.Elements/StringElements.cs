// Stand-in for Brimeto.OBVANEX.Elements (outside library): text, number, list, date and yes/no elements.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Brimeto.OBVANEX.Elements
{
	/// <summary>An element shown as text; StringValue is its value as text.</summary>
	public class StringElement : Element
	{
		public StringElement (string caption) : base (caption) { }
		public StringElement (string caption, string value) : base (caption) { Value = value; }

		public bool ShowChoiceIndicator { get; set; }

		public virtual string StringValue {
			get => Value is IEnumerable<object> list ? string.Join (",", list) : Convert.ToString (Value, CultureInfo.InvariantCulture);
			set => Value = value;
		}
	}

	/// <summary>A text or number entry.</summary>
	public class EntryElement : StringElement
	{
		public enum Type { Plain, Numeric, Password, MultiLine, Double, Number, numeric1 }
		public enum NumericFormat { None, Distance, Area, Volume, Angle, Integer }

		public EntryElement (string tableName, string caption) : base (caption) { TableName = tableName; }
		public EntryElement (string tableName, string caption, string value) : base (caption, value) { TableName = tableName; }

		public string TableName { get; }
		public Type EntryType { get; set; }
		public string Hint { get; set; }
		public int MaxLength { get; set; }
		public bool AllowDecimalNumbers { get; set; }
		public string NumberFormat { get; set; }
		public NumericFormat NumberType { get; set; }
		public double RangeFrom { get; set; } = double.MinValue;
		public double RangeTo { get; set; } = double.MaxValue;
		/// <summary>Keeps the value entered among the values offered while typing.</summary>
		public void SaveValueToHistory ()
		{
			string text = StringValue;
			if (!string.IsNullOrEmpty (text) && (PredictionList == null || !PredictionList.Contains (text)))
				PredictionList = new List<string> (PredictionList ?? new List<string> ()) { text };
		}
		public bool IsNumeric => EntryType == Type.Numeric || EntryType == Type.Double || EntryType == Type.Number || EntryType == Type.numeric1;

		/// <summary>Text being typed, not yet the value.</summary>
		public string TemporaryValue { get; set; }

		List<string> predictionList;
		public List<string> PredictionList { get => predictionList; set { predictionList = value; RaisePredictionChanged (); } }
	}

	/// <summary>A choice from a list of values, or several with AllowMultiSelect; a value outside the list
	/// with AllowNonDomainValues is kept as OtherTextValue.</summary>
	public class ListElement : StringElement
	{
		public ListElement (string caption, string value, List<string> items) : base (caption)
		{
			StringChoices = items ?? new List<string> ();
			ObjectChoices = StringChoices.Cast<object> ().ToList ();
			Value = value;
		}

		public List<string> StringChoices { get; }
		public List<object> ObjectChoices { get; }
		public bool AllowMultiSelect { get; set; }
		public bool AllowNonDomainValues { get; set; }
		public int OtherMaximumLength { get; set; } = -1;
		public string OtherTextValue { get; set; }
	}

	/// <summary>A date and time with optional bounds.</summary>
	public class DateTimeElement : StringElement
	{
		public DateTimeElement (string caption, DateTime? value, string format, DateTime? minimum, DateTime? maximum, bool mayEdit) : base (caption)
		{
			Format = format;
			DateTimeMinimum = minimum;
			DateTimeMaximum = maximum;
			ReadOnly = !mayEdit;
			Value = value;
		}

		public string Format { get; }
		public DateTime? DateTimeMinimum { get; }
		public DateTime? DateTimeMaximum { get; }
		public DateTime? DateTimeValue { get => Value as DateTime?; set => Value = value; }

		public override string StringValue {
			get => DateTimeValue?.ToString (string.IsNullOrEmpty (Format) ? "g" : Format, CultureInfo.CurrentCulture) ?? string.Empty;
			set => DateTimeValue = string.IsNullOrEmpty (value) ? (DateTime?) null : DateTime.Parse (value, CultureInfo.CurrentCulture);
		}
	}

	public class DateElement : DateTimeElement
	{
		public DateElement (string caption, DateTime? value, string format, DateTime? minimum, DateTime? maximum, bool mayEdit) : base (caption, value, format, minimum, maximum, mayEdit) { }
	}

	public class TimeElement : DateTimeElement
	{
		public TimeElement (string caption, DateTime? value, string format, DateTime? minimum, DateTime? maximum, bool mayEdit) : base (caption, value, format, minimum, maximum, mayEdit) { }
	}

	/// <summary>A yes/no answer; no value until answered.</summary>
	public class YesNoElement : Element
	{
		public YesNoElement (string caption) : base (caption) { }
		public bool? BooleanValue { get => Value as bool?; set => Value = value; }
	}

	public class CheckboxElement : Element
	{
		public CheckboxElement (string caption, bool? value) : base (caption) { Value = value; }
		public bool? BooleanValue { get => Value as bool?; set => Value = value; }
	}
}
