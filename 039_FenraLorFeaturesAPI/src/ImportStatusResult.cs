namespace FenraLor.Features.API
{
	/// <summary>
	/// Progress result of asynchronous import.
	/// </summary>
	public class ImportStatusResult
	{
		/// <summary>
		/// Count of geometry in original CRS successfully imported so far
		/// </summary>
		public int CountOfOriginalGeometries { get; set; }

		/// <summary>
		/// Count of geometry in WGS 84 successfully imported so far
		/// </summary>
		public int CountOfGlobalGeometries { get; set; }
	}
}
