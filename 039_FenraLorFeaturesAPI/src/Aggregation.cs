/*
 * One aggregation request: an Operator applied to Field, optionally narrowed by Filter clauses and
 * coerced by Type when it is set.
 */
using System.Diagnostics.CodeAnalysis;

namespace FenraLor.Features.API
{
	[SuppressMessage("Usage", "CA2227:Collection properties should be read only")]
	public class Aggregation
	{
		public AggregationOperator Operator { get; set; }
		public string Field { get; set; }
		public Clause[] Filter { get; set; }
		public CoerceType? Type { get; set; }
	}
}
