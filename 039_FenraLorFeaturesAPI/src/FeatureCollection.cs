/*
 * Holds a page of features with the collection's metadata, schema, coordinate system, paging
 * counts and per-Id ETags, and can clone itself feature by feature.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;

namespace FenraLor.Features.API
{
	[SuppressMessage("Usage", "CA2227:Collection properties should be read only")]
	public class FeatureCollection
	{
		public FeatureCollection Clone()
		{
			// Metadata, Schema, ETags and Crs are shared by reference with the source, not copied.
			var c = new FeatureCollection(){ Crs = Crs, ETags = ETags, Metadata = Metadata, Schema = Schema, PageSize = PageSize, StartIndex = StartIndex, Total = Total };
			var clonedFeatures = new Feature[Features.Count];
			// Cloning runs in parallel into slots by index, so the clone's feature order
			// matches the source. A null Features list throws.
			Parallel.ForEach(Features, (f, state, i) =>
			{
				var clone = f.Clone();
				clonedFeatures[i] = clone;
			});
			c.Features = clonedFeatures.ToList();
			return c;
		}

		public string Type { get => "FeatureCollection"; }
		public IDictionary<string, dynamic> Metadata { get; set; }
		/// <summary>
		/// Starts as an empty list, so a new collection can be cloned or filled without first
		/// assigning Features.
		/// </summary>
		public List<Feature> Features { get; set; } = new List<Feature>();
		public NamedCRS Crs { get; set; }
		public IDictionary<string, dynamic> Schema { get; set; }
		/// <summary>
		/// Total, StartIndex and PageSize are nullable, so null means the value was not given.
		/// </summary>
		public int? Total { get; set; }
		public int? StartIndex { get; set; }
		public int? PageSize { get; set; }
		public Guid? ScrollId { get; set; }
		public IDictionary<Guid, string> ETags { get; set; }
	}
}
