using System.Collections.Generic;

using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
	/// <summary>
	/// Encapsulates the user settings record
	/// </summary>
	public class UserSettings
	{
		/// <summary>
		/// Gets/Sets the total number of records
		/// </summary>
		[SerializeAs(Name = "total")]
		public long Total { get; set; }

		/// <summary>
		/// Gets/Sets the collection of individual user settings
		/// </summary>
		[SerializeAs(Name = "items")]
		public List<UserSettingsItem> Items { get; set; }

		/// <summary>
		/// Gets/Sets the revision tag
		/// </summary>
		[SerializeAs(Name = "eTag")]
		public string ETag { get; set; }
	}
}
