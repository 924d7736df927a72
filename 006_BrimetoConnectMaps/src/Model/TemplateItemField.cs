using Newtonsoft.Json;

using Newtonsoft.Json.Converters;

using RestSharp.Serializers;

using System;

using System.Collections.Generic;

namespace Brimeto.Connect.Maps.Model
{
	/// <summary>
	/// Encapsulates a field object
	/// </summary>
	public class TemplateItemField
	{
		/// <summary>
		/// Gets/Sets whether the date is specified in UTC
		/// </summary>
		[SerializeAs(Name = "isUtc")]
		public bool? IsUtc { get; set; }

		/// <summary>
		/// Gets/Sets the unit of the field
		/// </summary>
		[SerializeAs(Name = "unit")]
		[JsonConverter(typeof(StringEnumConverter))]
		public TemplateItemFieldUnit? Unit { get; set; }

		/// <summary>
		/// Gets/Sets the model type of the field
		/// </summary>
		[SerializeAs(Name = "modelType")]
		[JsonConverter(typeof(StringEnumConverter))]
		public TemplateFieldModelType? ModelType { get; set; }

		/// <summary>
		/// Gets/Sets the start value for multiple field records
		/// </summary>
		[SerializeAs(Name = "startValue")]
		public string StartValue { get; set; }

		/// <summary>
		/// Gets/Sets if the value is decremented
		/// </summary>
		[SerializeAs(Name = "decrement")]
		public bool? Decrement { get; set; }

		/// <summary>
		/// Gets/Sets if the value is visible
		/// </summary>
		[SerializeAs(Name = "isVisible")]
		public bool? IsVisible { get; set; }

		/// <summary>
		/// Gets/Sets the unique ID of the field
		/// </summary>
		[SerializeAs(Name = "uuid")]
		public Guid Uuid { get; set; }

		/// <summary>
		/// Gets/Sets the display name of the field
		/// </summary>
		[SerializeAs(Name = "displayName")]
		public string DisplayName { get; set; }

		/// <summary>
		/// Gets/Sets the name of the field
		/// </summary>
		[SerializeAs(Name = "name")]
		public string Name { get; set; }

		/// <summary>
		/// Gets/Sets the type of the field
		/// </summary>
		[SerializeAs(Name = "type")]
		[JsonConverter(typeof(StringEnumConverter))]
		public TemplateFieldTypeEnum Type { get; set; }

		/// <summary>
		/// Gets/Sets the collection to be used when the Type of the field is domain
		/// </summary>
		[SerializeAs(Name = "values")]
		public List<TemplateItemValue> Values { get; set; }

		/// <summary>
		/// Gets/Sets if multiselect is allowed
		/// </summary>
		[SerializeAs(Name = "allowMultiSelect")]
		public bool? AllowMultiSelect { get; set; }

		/// <summary>
		/// Gets/Sets if the domain is only available for the specific fields or not
		/// </summary>
		[SerializeAs(Name = "allowNonDomainValues")]
		public bool? AllowNonDomainValues { get; set; }

		/// <summary>
		/// Gets/Sets the length if the field is text
		/// </summary>
		[SerializeAs(Name = "length")]
		public long? Length { get; set; }

		/// <summary>
		/// Gets/Sets the ordering
		/// </summary>
		[SerializeAs(Name = "ordinal")]
		public object Ordinal { get; set; }

		/// <summary>
		/// Gets/Sets the group id of the field
		/// </summary>
		[SerializeAs(Name = "groupid")]
		public string GroupId { get; set; }

		/// <summary>
		/// Gets/Sets whether the field is required or not
		/// </summary>
		[SerializeAs(Name = "required")]
		public bool Required { get; set; }

		/// <summary>
		/// Gets/Sets whether the field is read only or not
		/// </summary>
		[SerializeAs(Name = "readOnly")]
		public bool ReadOnly { get; set; }

		/// <summary>
		/// Gets/Sets if the field is required or not if update is available
		/// </summary>
		[SerializeAs(Name = "requiredForUpdate")]
		public bool? RequiredForUpdate { get; set; }

		/// <summary>
		/// Gets/Sets if the field is readonly or not if update is available
		/// </summary>
		[SerializeAs(Name = "readOnlyForUpdate")]
		public bool? ReadOnlyForUpdate { get; set; }

		/// <summary>
		/// Gets/Sets if the field is repeatable or not
		/// </summary>
		[SerializeAs(Name = "repeatField")]
		public bool? RepeatField { get; set; }

		/// <summary>
		/// Gets/Sets the increment repeat value
		/// </summary>
		[SerializeAs(Name = "incrementrepeatvalue")]
		public object IncrementRepeatValue { get; set; }

		/// <summary>
		/// Gets/Sets the scale value of the field
		/// </summary>
		[SerializeAs(Name = "scale")]
		public long? Scale { get; set; }

		/// <summary>
		/// Gets/Sets the default value
		/// </summary>
		[SerializeAs(Name = "defaultValue")]
		public object DefaultValue { get; set; }

		/// <summary>
		/// Gets/Sets the minimum value
		/// </summary>
		[SerializeAs(Name = "minimum")]
		public object Minimum { get; set; }

		/// <summary>
		/// Gets/Sets the maximum value
		/// </summary>
		[SerializeAs(Name = "maximum")]
		public object Maximum { get; set; }

		/// <summary>
		/// Gets/Sets the number of the field
		/// </summary>
		[SerializeAs(Name = "numberType")]
		[JsonConverter(typeof(StringEnumConverter))]
		public TemplateNumberType? NumberType { get; set; }

		/// <summary>
		/// Gets/Sets the distance
		/// </summary>
		[SerializeAs(Name = "distanceUnit")]
		public string DistanceUnit { get; set; }

		/// <summary>
		/// Gets/Sets the angle unit
		/// </summary>
		[SerializeAs(Name = "angleUnit")]
		public string AngleUnit { get; set; }

		/// <summary>
		/// Gets/Sets the device used when taking the measurements
		/// </summary>
		[SerializeAs(Name = "measuringdevice")]
		public string MeasuringDevice { get; set; }

		/// <summary>
		/// Gets/Sets if the current date should be used or not
		/// </summary>
		[SerializeAs(Name = "useCurrentDate")]
		public bool? UseCurrentDate { get; set; }

		/// <summary>
		/// Gets/Sets if multiple images are allowed or not
		/// </summary>
		[SerializeAs(Name = "allowMultipleImages")]
		public bool? AllowMultipleImages { get; set; }
	}
}
