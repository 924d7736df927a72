using System.Collections.Generic;

namespace Brimeto.Connect.Maps.Model
{
	/// <summary>
	/// Encapsulates a review status
	/// </summary>
	public class TemplateItemReview : Dictionary<string, string>
	{

	}
}
