using System;
using System.Collections.Generic;

namespace FenraLor.Features.API
{
	public class ImportResult
	{
		/// <summary>
		/// The ID of the Brimeto Cloud Services API request
		/// </summary>
		public string ApiRequestId { get; set; }

		/// <summary>
		/// The filename of the imported file.
		/// </summary>
		public string Filename { get; set; }

		/// <summary>
		/// The file version ID, if set.
		/// </summary>
		public string FileVersionId { get; set; }

		/// <summary>
		/// The server date and time at the time the imported file was processed.
		/// </summary>
		public DateTime ServerDateTime { get; set; }

		/// <summary>
		/// Returns true if the import operation completed.
		/// </summary>
		public bool IsComplete { get; set; }

		/// <summary>
		/// Layer names as found in the source file.
		/// </summary>
		public string[] SourceLayerNames { get; set; }

		public string[] LayerStyles { get; set; }

		/// <summary>
		/// A unique identifier of the import. If this value is not null, the import was processed asynchronously.
		/// </summary>
		public string ImportId { get; set; }

		/// <summary>
		/// The list of warnings and errors which occurred while processing the file import.
		/// </summary>
		public List<CodedError> Messages { get; set; } = new List<CodedError>();
	}
}
