using System;

namespace FenraLor.Features.API
{
	/// <summary>
	/// Represents a query for features.
	/// </summary>
	public class Query
	{
		/// <summary>
		/// Filtering clauses
		/// </summary>
		public Clause[] Filter { get; set; }

		/// <summary>
		/// Specifies how the query results should be sorted
		/// </summary>
		public SortBy[] SortBy { get; set; }

		/// <summary>
		/// Specifies the attribute columns to return and their expected names. By default all fields are included
		/// </summary>
		public string[] Fields { get; set; }

		/// <summary>
		/// Specifies the type of coordinates to return with the feature geometries
		/// </summary>
		public CoordinateType CoordinateType { get; set; }

		/// <summary>
		/// The InitialScrolledRequestCrs specifies the spatial reference to be applied to all subsequent GET requests performed on the Query ID.
		/// Added for TCMAPS-2643; will be removed in future.
		/// </summary>
		[Obsolete("Added for TCMAPS-2643; will be removed in future.")]
		public NamedCRS InitialScrolledRequestCrs { get; set; }

		/// <summary>
		/// Specifies whether field schema information should be returned with features
		/// </summary>
		public bool IncludeSchema { get; set; }

		/// <summary>
		/// The start index of the scroll
		/// </summary>
		public int? StartIndex { get; set; }

		/// <summary>
		/// The number of records per page for the scroll query. This is an estimate and may change for scroll queries performed without end time. Final page will have the remaining feature count.
		/// </summary>
		public int? PageSize { get; set; }
	}

	/// <summary>
	/// The simple geometry server endpoints allow the primitive data types to be queried and sorted.
	/// </summary>
	public class SortBy
	{
		/// <summary>
		/// The field to be coerced for sorting. Has to be Boolean, DateTime, Integer, Real or String. 
		/// </summary>
		public string Field { get; set; }

		/// <summary>
		/// Specifies whether to sort in ascending or descending order
		/// </summary>
		public SortOrder Order { get; set; }

		/// <summary>
		/// The data type to coerce the value in the field into for sorting
		/// </summary>
		public CoerceType Type { get; set; }
	}
}
