/*
 * Extension methods that dispatch on the concrete geometry subtype with a pattern switch. Every
 * switch throws NotSupportedException for any other subtype. WKB encoding and decoding hand off to
 * WKBWriter and WKBReader, and the writer's Z flag comes from HasZValues. ListCoordinates flattens
 * positions in nesting order: parts, then rings, then positions. CoordinateCount counts them in
 * that same order, and ReplaceCoordinates cuts a flat list back into the existing shape by those
 * counts. Clone, EqualsExact and Validate build on the same per-subtype layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenraLor.Features.API.Utilities;

namespace FenraLor.Features.API
{
	public static class GeometryExtensions
	{
		#region - convert to and from WKB

		/// <summary>
		/// True when any position has exactly three values; a four-value position does not count. A
		/// null array at any level counts as having no Z. For example, the LineString
		/// [[1,2],[1,2,5]] gives true. Collections recurse into their children.
		/// </summary>
		public static bool HasZValues(this Geometry geometry)
		{
			switch (geometry)
			{
				case Point point:
					return point.Coordinates?.Length == 3;

				case LineString lineString:
					return lineString.Coordinates?.Any(x => x.Length == 3) == true;

				case Polygon polygon:
					return polygon.Coordinates?.Any(ring => ring?.Any(c => c.Length == 3) == true) == true;

				case MultiPoint multiPoint:
					return multiPoint.Coordinates?.Any(c => c.Length == 3) == true;

				case MultiLineString multiLineString:
					return multiLineString.Coordinates?.Any(ls => ls?.Any(c => c.Length == 3) == true) == true;

				case MultiPolygon multiPolygon:
					return multiPolygon.Coordinates?.Any(poly => poly?.Any(ring => ring?.Any(c => c.Length == 3) == true) == true) == true;

				case GeometryCollection geometryCollection:
					return geometryCollection.Geometries?.Any(g => HasZValues(g)) == true;

				default:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Writes the Well-Known Binary (WKB) (ISO 13249-3) representation of the geometry
		/// </summary>
		/// <param name="geometry">the geometry to encode using WKB</param>
		/// <param name="xTransformFunc">optional, function to transform X coordinate values before encoding in WKB</param>
		/// <param name="yTransformFunc">optional, function to transform Y coordinate values before encoding in WKB</param>
		/// <returns>the underlying byte array</returns>
		public static byte[] AsWKB(this Geometry geometry, double defaultZValue, Func<double, double> xTransformFunc = null, Func<double, double> yTransformFunc = null)
		{
			// HasZValues is evaluated over the whole geometry before writing. A single three-value
			// position anywhere therefore sets the writer's Z flag for the entire geometry, with
			// defaultZValue passed alongside.
			var writer = new WKBWriter(geometry.HasZValues(), defaultZValue, xTransformFunc, yTransformFunc);
			return writer.Write(geometry);
		}

		/// <summary>
		/// Converts this byte array from Well-Known Binary (WKB) (ISO 13249-3) format
		/// </summary>
		/// <param name="wkb">the Well-Known Binary (WKB) (ISO 13249-3) representation of the geometry</param>
		/// <param name="xTransformFunc">optional, function to transform X coordinate values after decoding from WKB</param>
		/// <param name="yTransformFunc">optional, function to transform Y coordinate values after decoding from WKB</param>
		/// <returns>the decoded geometry</returns>
		public static Geometry FromWKB(this byte[] wkb, Func<double, double> xTransformFunc = null, Func<double, double> yTransformFunc = null)
		{
			var reader = new WKBReader(xTransformFunc, yTransformFunc);
			return reader.Read(wkb);
		}

		#endregion

		/// <summary>
		/// Returns the geometry's coordinates as a flat list
		/// </summary>
		public static IEnumerable<double[]> ListCoordinates(this Geometry geometry)
		{
			// A null geometry yields a sequence holding one empty position, not an empty sequence.
			// A null coordinate array inside a shape makes the ?. chain return null instead of a
			// sequence.
			if (geometry == null)
				return new[] { new double[] { } };

			switch (geometry)
			{
				// The Point's array is wrapped even when it is null, so the sequence then holds
				// one null item.
				case Point point:
					return new[] { point.Coordinates };

				case LineString lineString:
					return lineString.Coordinates;

				case Polygon polygon:
					return polygon.Coordinates?.SelectMany(ring => ring);

				case MultiPoint multiPoint:
					return multiPoint.Coordinates;

				case MultiLineString multiLineString:
					return multiLineString.Coordinates?.SelectMany(ls => ls);

				case MultiPolygon multiPolygon:
					return multiPolygon.Coordinates?.SelectMany(poly => poly?.SelectMany(ring => ring));

				case GeometryCollection geometryCollection:
					return geometryCollection.Geometries?.SelectMany(g => ListCoordinates(g));

				default:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Returns the geometry's coordinate count.
		/// </summary>
		public static int CoordinateCount(this Geometry geometry)
		{
			// Counts follow the same nesting as ListCoordinates. For example, a Polygon with rings
			// of 5 and 4 positions gives 9. A Point counts 1 whenever its array is non-null,
			// whatever its length.
			if (geometry == null)
				return 0;

			switch (geometry)
			{
				case Point point:
					return point.Coordinates == null ? 0 : 1;

				case LineString lineString:
					return lineString.Coordinates?.Length ?? 0;

				case Polygon polygon:
					return polygon.Coordinates?.Sum(ring => ring?.Length ?? 0) ?? 0;

				case MultiPoint multiPoint:
					return multiPoint.Coordinates?.Length ?? 0;

				case MultiLineString multiLineString:
					return multiLineString.Coordinates?.Sum(ls => ls?.Length ?? 0) ?? 0;

				case MultiPolygon multiPolygon:
					// The inner Sum yields int?, so a null polygon adds nothing to the outer Sum,
					// which skips null values.
					return multiPolygon.Coordinates?.Sum(poly => poly?.Sum(ring => ring?.Length ?? 0)) ?? 0;

				case GeometryCollection geometryCollection:
					return geometryCollection.Geometries?.Sum(g => CoordinateCount(g)) ?? 0;

				default:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Replaces the geometry's coordinates with the items in the specified flat list. The number of items specified in the coordinate list must match CoordinateCount().
		/// </summary>
		public static void ReplaceCoordinates(this Geometry geometry, IEnumerable<double[]> coordinateList)
		{
			// A null geometry returns before the list is touched, so a null list is accepted in
			// that case.
			if (geometry == null)
				return;

			// The replacement list must have exactly as many items as the current shape holds. On
			// a mismatch, both inputs are attached to the exception's Data.
			if (coordinateList.Count() != geometry.CoordinateCount())
			{
				var ex = new InvalidOperationException("Number of replacement coordinates is mismatched with the current coordinate count");
				ex.Data.Add("geometry", geometry);
				ex.Data.Add("coordinateList", coordinateList);
				throw ex;
			}

			switch (geometry)
			{
				case Point point:
					// The count check leaves exactly one item here when the Point had a non-null
					// array.
					point.Coordinates = coordinateList?.First();
					break;

				case LineString lineString:
					lineString.Coordinates = coordinateList.ToArray();
					break;

				case Polygon polygon:
					{
						var list = new List<double[][]>();

						var currentIndex = 0;
						// The existing ring lengths decide how the flat list is cut. With rings of
						// 5 and 4 positions and 9 items, items 0–4 become ring 0 and items 5–8
						// become ring 1. The shape is kept and new arrays replace the old ones.
						foreach (var current in polygon.Coordinates)
						{
							list.Add(coordinateList.Skip(currentIndex).Take(current.Length).ToArray());
							currentIndex += current.Length;
						}
						polygon.Coordinates = list.ToArray();
					}
					break;

				case MultiPoint multiPoint:
					multiPoint.Coordinates = coordinateList.ToArray();
					break;

				case MultiLineString multiLineString:
					{
						var list = new List<double[][]>();

						var currentIndex = 0;
						foreach (var current in multiLineString.Coordinates)
						{
							list.Add(coordinateList.Skip(currentIndex).Take(current.Length).ToArray());
							currentIndex += current.Length;
						}

						multiLineString.Coordinates = list.ToArray();
					}
					break;

				case MultiPolygon multiPolygon:
					{
						var list = new List<double[][][]>();
						var currentIndex = 0;

						foreach (var polygon in multiPolygon.Coordinates)
						{
							var polygonList = new List<double[][]>();
							foreach (var ring in polygon)
							{
								// currentIndex runs across all polygons, so every ring takes the
								// next slice of the flat list in order.
								polygonList.Add(coordinateList.Skip(currentIndex).Take(ring.Length).ToArray());
								currentIndex += ring.Length;
							}

							list.Add(polygonList.ToArray());
						}

						multiPolygon.Coordinates = list.ToArray();
					}
					break;

				case GeometryCollection geometryCollection:
					// Each child receives the slice sized by its own CoordinateCount and is
					// updated in place, recursively; the Geometries array itself is kept. The
					// position advances by the count taken after replacement, which is unchanged
					// because replacement keeps lengths.
					var position = 0;
					foreach (var childGeometry in geometryCollection.Geometries)
					{
						childGeometry.ReplaceCoordinates(coordinateList.Skip(position).Take(childGeometry.CoordinateCount()).ToArray());
						position += childGeometry.CoordinateCount();
					}
					break;

				default:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Evaluates if both geometries are exact matches.
		/// </summary>
		public static bool EqualsExact(this Geometry geometry, Geometry that)
		{
			// Type names must match, then counts, then positions pairwise. Only X and Y are
			// compared, with double.Equals. So [1,2,3] and [1,2,7] match, and NaN equals NaN.
			if (ReferenceEquals(geometry, that))
				return true;

			if (geometry.Type != that.Type)
				return false;

			// compare coordinate count
			if (geometry.CoordinateCount() != that.CoordinateCount())
				return false;

			// compare coordinates
			var coordinates1 = geometry.ListCoordinates().ToArray();
			var coordinates2 = that.ListCoordinates().ToArray();
			// The bound is the shared count, which also matches the length of both flattened
			// arrays.
			for (var i = 0; i < geometry.CoordinateCount(); i++)
			{
				// don't compare the Z-coordinate as that's a workaround anomaly for simple geom (2D) API
				if (!coordinates1[i][0].Equals(coordinates2[i][0]) || !coordinates1[i][1].Equals(coordinates2[i][1]))
					return false;
			}

			return true;
		}

		/// <summary>
		/// Copies the geometry
		/// </summary>
		public static Geometry Copy(this Geometry geometry)
			=> geometry.Clone();

		/// <summary>
		/// Clones the geometry.
		/// </summary>
		public static Geometry Clone(this Geometry geometry)
		{
			// Null returns null. Otherwise every level gets a new array and each position array is
			// cloned, so changing the copy never touches the source's positions. Only the Point
			// case uses ?. on its coordinates.
			if (geometry == null)
				return geometry;

			switch (geometry)
			{
				case Point point:
					return new Point
					{
						Coordinates = (double[])point.Coordinates?.Clone()
					};

				case LineString lineString:
					return new LineString
					{
						Coordinates = lineString.Coordinates.Select(pp => (double[])pp.Clone()).ToArray()
					};

				case Polygon polygon:
					return new Polygon
					{
						Coordinates = polygon.Coordinates.Select(ls => ls.Select(pp => (double[])pp.Clone()).ToArray()).ToArray()
					};

				case MultiPoint multiPoint:
					return new MultiPoint
					{
						Coordinates = multiPoint.Coordinates.Select(pp => (double[])pp.Clone()).ToArray()
					};

				case MultiLineString multiLineString:
					return new MultiLineString
					{
						Coordinates = multiLineString.Coordinates.Select(ls => ls.Select(pp => (double[])pp.Clone()).ToArray()).ToArray()
					};

				case MultiPolygon multiPolygon:
					return new MultiPolygon
					{
						Coordinates = multiPolygon.Coordinates.Select(ring => ring.Select(ls => ls.Select(pp => (double[])pp.Clone()).ToArray()).ToArray()).ToArray()
					};

				// Children are cloned recursively through this same method.
				case GeometryCollection geometryCollection:
					return new GeometryCollection
					{
						Geometries = geometryCollection.Geometries.Select(gg => gg.Clone()).ToArray()
					};

				default:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Geometry validation - throws an ArgumentException on invalid geometries; doesn't attempt to handle all cases which Geometry Server would reject.
		/// </summary>
		public static void Validate(this Geometry geometry)
		{
			// A null geometry passes validation without error.
			if (geometry == null)
				return;

			switch (geometry)
			{
				case Point point:
					// A point needs at least two values; the error reports the actual count, or 0
					// when the array is null.
					if (point.Coordinates != null && point.Coordinates.Length >= 2)
						return;

					throw new ArgumentException(string.Format("Invalid Point geometry. Position has {0} elements when 2 or more are expected.", point.Coordinates?.Length ?? 0));

				case LineString lineString:
					// At least two positions are needed, and each must carry at least two values.
					if (lineString.Coordinates != null && lineString.Coordinates.Length > 1)
					{
						if (!lineString.Coordinates.All(coordinate => coordinate.Length >= 2))
							throw new ArgumentException("Invalid LineString geometry. All positions are expected to have 2 or more elements.");
					}
					else
					{
						throw new ArgumentException(string.Format("Invalid LineString geometry. Found {0} positions when two or more are expected.", lineString.Coordinates?.Length ?? 0));
					}
					break;

				case Polygon polygon:
					// There must be at least one ring, and each ring needs at least four positions
					// of at least two values. Each ring must also be closed: its first position
					// equals its last by SequenceEqual, Z included. For example,
					// [0,0],[1,0],[1,1],[0,0] passes, but a ring ending in [0,1] fails.
					if (polygon.Coordinates != null && polygon.Coordinates.Any() && polygon.Coordinates.All(lr => lr.Length >= 4))
					{
						if (!polygon.Coordinates.SelectMany(lr => lr).All(coordinate => coordinate.Length >= 2))
						{
							throw new ArgumentException("Invalid Polygon geometry. All positions are expected to have 2 or more elements.");
						}

						var coordinates = polygon.Coordinates.Select(lr => lr);
						if (!coordinates.All(coordinate => coordinate.First().SequenceEqual(coordinate.Last())))
						{
							throw new ArgumentException("Invalid Polygon geometry. Not all Linear rings are closed.");
						}
					}
					else
					{
						throw new ArgumentException("Invalid Polygon geometry. Linear rings are expected to have 4 or more positions");
					}
					break;

				case MultiPoint multiPoint:
					// There must be at least one point, and each point needs at least two values.
					if (multiPoint.Coordinates != null && multiPoint.Coordinates.Any() && multiPoint.Coordinates.All(coordinate => coordinate.Length >= 2))
						return;

					throw new ArgumentException("Invalid MultiPoint geometry. All point Positions are expected to have 2 or more elements.");

				case MultiLineString multiLineString:
					// There must be at least one line, and each line needs at least two positions.
					if (multiLineString.Coordinates != null && multiLineString.Coordinates.Any() && multiLineString.Coordinates.All(lineString => lineString.Length > 1))
					{
						if (!multiLineString.Coordinates.SelectMany(ls => ls).All(coordinate => coordinate.Length >= 2))
							throw new ArgumentException("Invalid MultiLineString geometry. All positions are expected to have 2 or more elements.");
					}
					else
					{
						throw new ArgumentException("Invalid MultiLineString geometry. All LineString are expected to have 2 or more position.");
					}
					break;

				case MultiPolygon multiPolygon:
					if (multiPolygon.Coordinates != null && multiPolygon.Coordinates.Any())
					{
						try
						{
							// Each part is checked as a temporary Polygon, and the first failure
							// stops the loop. Its message is re-thrown with the MultiPolygon
							// prefix in front of the Polygon text.
							Array.ForEach(multiPolygon.Coordinates, polygon => new Polygon { Coordinates = polygon }.Validate());
						}
						catch (ArgumentException ex)
						{
							throw new ArgumentException("Invalid MultiPolygon geometry. " + ex.Message);
						}
					}
					else
					{
						throw new ArgumentException("Invalid MultiPolygon geometry. Linear rings are expected to have 4 or more positions");
					}
					break;

				case GeometryCollection geometryCollection:
					// Children are validated recursively, and the first invalid child's exception
					// propagates unchanged.
					Array.ForEach(geometryCollection.Geometries, gg => gg.Validate());
					break;

				default:
					throw new NotSupportedException();
			}
		}
	}
}
