using RestSharp.Serializers;

namespace Brimeto.Connect.Maps.Model
{
	/// <summary>
	/// Encapsulates a value for a <see cref="TemplateItemField" />
	/// </summary>
	public class TemplateItemValue
	{
		/// <summary>
		/// Gets/Sets the text of the value
		/// </summary>
		[SerializeAs(Name = "text")]
		public string Text { get; set; }

		/// <summary>
		/// Gets/Sets whether the value is considered the default
		/// </summary>
		[SerializeAs(Name = "default")]
		public bool Default { get; set; }
	}
}
