using Newtonsoft.Json;

using Newtonsoft.Json.Converters;

using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
	/// <summary>
	/// Encapsulates an individual user settings record
	/// </summary>
	public class UserSettingsItem
	{
		/// <summary>
		/// Gets/Sets the specific name of the settings record
		/// </summary>
		[SerializeAs(Name = "name")]
		public string Name { get; set; }

		/// <summary>
		/// Gets/Sets the type of the user settings record
		/// </summary>
		[SerializeAs(Name = "type")]
		[JsonConverter(typeof(StringEnumConverter))]
		public UserSettingsItemItemType Type { get; set; }

		/// <summary>
		/// Gets/Sets the name of the settings specifed
		/// </summary>
		[SerializeAs(Name = "settingsName")]
		public string SettingsName { get; set; }

		/// <summary>
		/// Gets/Sets the value of the user settings record
		/// </summary>
		[SerializeAs(Name = "value")]
		public UserSettingsItemValue Value { get; set; }

		/// <summary>
		/// Gets/Sets the unique ID of the user settings record
		/// </summary>
		[SerializeAs(Name = "id")]
		public string Id { get; set; }

		/// <summary>
		/// Gets/Sets the revision tag
		/// </summary>
		[SerializeAs(Name = "eTag")]
		public string ETag { get; set; }
	}
}
