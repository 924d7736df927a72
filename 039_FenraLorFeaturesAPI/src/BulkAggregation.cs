/*
 * Groups Aggregation requests under string keys; the matching result holds dynamic values in a
 * dictionary, also keyed by strings.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace FenraLor.Features.API
{
	[SuppressMessage("Usage", "CA2227:Collection properties should be read only")]
	public class BulkAggregation
	{
		public Dictionary<string, Aggregation> Aggregations { get; set; }
	}
	[SuppressMessage("Usage", "CA2227:Collection properties should be read only")]
	public class BulkAggregationResult
	{
		public Dictionary<string, dynamic> Aggregations { get; set; }
	}
}
