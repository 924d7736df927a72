namespace FenraLor.Features.API
{
	public class Project
	{
		/// <summary>
		/// Explicit parameterless constructor, so the type can be created without arguments.
		/// </summary>
		public Project()
		{

		}

		/// <summary>
		/// The project id as passed. Only returned and populated if a project id was passed in all lowercase.
		/// </summary>
		public string Id { get; set; }

		public string Name { get; set; }

		public bool HasTenancy { get; set; }
	}
}
