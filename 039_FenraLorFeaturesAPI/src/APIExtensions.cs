/*
 * Extension helpers over features and collections for reading and writing metadata entries, for
 * flattening, counting and rewriting coordinates across features, and for gathering geometry
 * validation errors. ListCoordinates and ReplaceCoordinates both walk features in list order, so a
 * coordinate list can be read out, edited and written back in the same sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenraLor.Features.API
{
	public static class APIExtensions
	{
		/// <summary>
		/// Returns null when the feature, its Metadata or the key is missing.
		/// </summary>
		public static object GetMetaData(this Feature feature, string propertyName) => feature?.Metadata?.ContainsKey(propertyName) == true ? feature.Metadata[propertyName] : default;
		/// <summary>
		/// Creates Metadata on first use; an existing key is removed and then re-added, so the new
		/// value replaces the old one.
		/// </summary>
		public static void SetMetaData(this Feature feature, string fieldName, object fieldValue)
		{
			feature.Metadata ??= new Dictionary<string, dynamic>();
			if (feature.Metadata.ContainsKey(fieldName)) feature.Metadata.Remove(fieldName);
			feature.Metadata.Add(fieldName, fieldValue);
		}
		public static void SetMetaData(this FeatureCollection featureCollection, string fieldName, object fieldValue)
		{
			featureCollection.Metadata ??= new Dictionary<string, dynamic>();
			if (featureCollection.Metadata.ContainsKey(fieldName)) featureCollection.Metadata.Remove(fieldName);
			featureCollection.Metadata.Add(fieldName, fieldValue);
		}
		public static IEnumerable<double[]> ListCoordinates(this IEnumerable<Feature> features) => features.Select(ff => ff.Geometry).SelectMany(gg => gg.ListCoordinates());

		/// <summary>
		/// Returns 0 when the collection, its Features or every geometry is null; otherwise it sums
		/// only the non-null geometries.
		/// </summary>
		public static int CoordinateCount(this FeatureCollection fc) => fc?.Features?.Any(ff => ff.Geometry != null) != true ? 0 : fc.Features.Where(ff => ff.Geometry != null).Sum(ff => ff.Geometry.CoordinateCount());
		/// <summary>
		/// Each non-null geometry gets the next slice of coordinateList, sized by its own count;
		/// with counts 3 and 2, the first geometry gets items 0–2 and the second gets items 3–4.
		/// </summary>
		public static void ReplaceCoordinates(this IEnumerable<Feature> features, IEnumerable<double[]> coordinateList)
		{
			int c = 0;
			foreach (var geom in features.Select(ff=>ff.Geometry))
			{
				if (geom == default) continue;
				geom.ReplaceCoordinates(coordinateList.Skip(c).Take(geom.CoordinateCount()));
				c += geom.CoordinateCount();
			}
		}
		public static string GetName(this NamedCRS namedCRS) => namedCRS?.Properties?.Name;

		/// <summary>
		/// Skips null features and geometries, collects every ArgumentException message, and then
		/// throws one ArgumentException with the messages joined by newlines; any other exception
		/// type escapes at once.
		/// </summary>
		public static void ValidateGeometries(this FeatureCollection featureCollection)
		{
			List<string> messages = new List<string>();
			featureCollection?.Features?.ForEach(feature =>
			{
				try
				{
					if (feature == default) return;
					var g = feature.Geometry;
					if (g == default) return;
					g.Validate();
				}
				catch (ArgumentException ex)
				{
					messages.Add(ex.Message);
				}
			});
			if (messages.Count > 0)
			{
				throw new ArgumentException(string.Join(Environment.NewLine, messages));
			}
		}
	}
}
