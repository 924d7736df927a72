/*
 * One feature with an optional Id, geometry, properties, tags, metadata and coordinate system;
 * Type always reads "Feature".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace FenraLor.Features.API
{
	[SuppressMessage("Usage", "CA2227:Collection properties should be read only")]
	public class Feature
	{
		/// <summary>
		/// Shares Properties, Tags, Metadata and Crs with the source; only Geometry goes through
		/// its own Clone.
		/// </summary>
		internal Feature Clone() => new Feature(){ Id = Id, Crs = Crs, Metadata = Metadata, Properties = Properties, Tags = Tags, Geometry = Geometry?.Clone() };

		public string Type { get => "Feature"; }
		public Guid? Id { get; set; }
		public Geometry Geometry { get; set; }
		public IDictionary<string, object> Properties { get; set; }
		public string[] Tags { get; set; }
		public IDictionary<string, dynamic> Metadata { get; set; }
		public NamedCRS Crs { get; set; }
	}
}
