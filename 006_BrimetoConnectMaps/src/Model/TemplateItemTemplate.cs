using Newtonsoft.Json;

using Newtonsoft.Json.Converters;

using RestSharp.Serializers;

using System.Collections.Generic;

namespace Brimeto.Connect.Maps.Model
{
	/// <summary>
	/// Template to be sent when creating or updating a <see cref="Theme"/>
	/// </summary>
	public class TemplateItemTemplate
	{
		/// <summary>
		/// Gets/Sets the name of the theme
		/// </summary>
		[SerializeAs(Name = "name")]
		public string Name { get; set; }

		/// <summary>
		/// Gets/Sets the geometry type of the theme
		/// </summary>
		[SerializeAs(Name = "geometryType")]
		[JsonConverter(typeof(StringEnumConverter))]
		public TemplateGeometrytype GeometryType { get; set; }

		/// <summary>
		/// Gets/Sets the color of the theme in HTML notation
		/// </summary>
		[SerializeAs(Name = "geometryColorHexRGB")]
		public string GeometryColorHexRgb { get; set; }

		/// <summary>
		/// Gets/Sets whether a geometry is required for the theme
		/// </summary>
		[SerializeAs(Name = "geometryCollectionRequired")]
		public bool GeometryCollectionRequired { get; set; }

		/// <summary>
		/// Gets/Sets the accuracy level for the theme
		/// </summary>
		[SerializeAs(Name = "accuracyLimit")]
		public double AccuracyLimit { get; set; }

		/// <summary>
		/// Gets/Sets whether it is allowed for the user to override the accuracy limit
		/// </summary>
		[SerializeAs(Name = "allowOverrideForAccuracyLimit")]
		public bool AllowOverrideForAccuracyLimit { get; set; }

		/// <summary>
		/// Gets/Sets if the schema is locked for editing
		/// </summary>
		[SerializeAs(Name = "lockedSchema")]
		public bool LockedSchema { get; set; }

		/// <summary>
		/// Gets/Sets the fields (if any) to be assigned for the template
		/// </summary>
		[SerializeAs(Name = "fields")]
		public List<TemplateItemField> Fields { get; set; }

		/// <summary>
		/// Gets/Sets the groups (if any) to be assigned for the template
		/// </summary>
		[SerializeAs(Name = "groups")]
		public List<object> Groups { get; set; }

		/// <summary>
		/// Gets/Sets the rules (if any) to be assigned for the template
		/// </summary>
		[SerializeAs(Name = "rules")]
		public List<object> Rules { get; set; }

		/// <summary>
		/// Gets/Sets the review of the template
		/// </summary>
		[SerializeAs(Name = "review")]
		public TemplateItemReview Review { get; set; }

		/// <summary>
		/// Gets/Sets if the template is separately able to be updated or not
		/// </summary>
		[SerializeAs(Name = "useSeparateUpdateWorkflow")]
		public bool UseSeparateUpdateWorkflow { get; set; }

		/// <summary>
		/// Gets/Sets if the template fields should be repeated automatically
		/// </summary>
		[SerializeAs(Name = "repeatFieldsAutomatically")]
		public bool? RepeatFieldsAutomatically { get; set; }

		/// <summary>
		/// Gets/Sets the status for the uploaded record
		/// </summary>
		[SerializeAs(Name = "status")]
		[JsonConverter(typeof(StringEnumConverter))]
		public TemplateItemStatus Status { get; set; }
	}
}
