/*
 * Turns a Geometry into Well-Known Text by appending the upper-cased type name and then nested
 * parenthesised lists to one StringBuilder. Every shape goes through WriteList, which writes
 * either EMPTY or comma-separated items produced by a callback. Nesting depth comes from passing
 * WriteList itself as the callback, down to WritePosition for single positions. Collection members
 * recurse into the protected Write with the same builder, so the whole text ends up in one buffer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
namespace FenraLor.Features.API.Utilities
{
    /// <summary>
    /// A fresh writer is created per call, so no state is shared between calls.
    /// </summary>
    public static class WKTExtensions
    {
        /// <summary>
        /// Writes the Well-Known Text (WKT) representation of the geometry, e.g. "POINT (1 2)".
        /// </summary>
        public static string AsWKT(this FenraLor.Features.API.Geometry geometry)
            => new WKTWriter().Write(geometry);
    }

    /// <summary>
    /// Serializes geometries to Well-Known Text. Positions are written with every value they hold
    /// (X Y or X Y Z) in invariant culture and round-trip precision; missing coordinate arrays
    /// are written as EMPTY.
    /// </summary>
    internal class WKTWriter
    {
        public virtual string Write(FenraLor.Features.API.Geometry geometry)
        {
            var builder = new StringBuilder();
            Write(geometry, builder);
            return builder.ToString();
        }
        protected void Write(FenraLor.Features.API.Geometry geometry, StringBuilder builder)
        {
            // A space always follows the name, so an empty geometry reads like "POINT EMPTY" when
            // Type is "Point".
            builder.Append(geometry.Type.ToUpperInvariant()).Append(' ');
            switch (geometry)
            {
                case Point point:
                    // The single position is wrapped into a one-item list so it gets parentheses:
                    // [1, 2] gives "(1 2)".
                    WriteList(point.Coordinates == null ? null : new[] { point.Coordinates }, WritePosition, builder);
                    break;
                case LineString lineString:
                    WriteList(lineString.Coordinates, WritePosition, builder);
                    break;
                case Polygon polygon:
                    WriteList(polygon.Coordinates, (ring, b) => WriteList(ring, WritePosition, b), builder);
                    break;
                case MultiPoint multiPoint:
                    // Each position gets its own parentheses: [[1, 2], [3, 4]] gives "((1 2), (3
                    // 4))".
                    WriteList(multiPoint.Coordinates, (position, b) => WriteList(new[] { position }, WritePosition, b), builder);
                    break;
                case MultiLineString multiLineString:
                    WriteList(multiLineString.Coordinates, (line, b) => WriteList(line, WritePosition, b), builder);
                    break;
                case MultiPolygon multiPolygon:
                    // Three list levels (polygons, rings, positions): one triangle ring gives
                    // "(((0 0, 1 0, 0 0)))".
                    WriteList(multiPolygon.Coordinates, (poly, b) => WriteList(poly, (ring, bb) => WriteList(ring, WritePosition, bb), b), builder);
                    break;
                case GeometryCollection geometryCollection:
                    // Members go back through Write, so each prints its own type name, e.g.
                    // "GEOMETRYCOLLECTION (POINT (1 2))".
                    WriteList(geometryCollection.Geometries, Write, builder);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }
        private static void WriteList<T>(IEnumerable<T> items, Action<T, StringBuilder> writeItem, StringBuilder builder)
        {
            // This check applies at every level, so an empty ring inside a polygon prints "POLYGON
            // (EMPTY)".
            if (items == null || !items.Any())
            {
                builder.Append("EMPTY");
                return;
            }
            builder.Append('(');
            var first = true;
            foreach (var item in items)
            {
                if (!first)
                    builder.Append(", ");
                writeItem(item, builder);
                first = false;
            }
            builder.Append(')');
        }
        private static void WritePosition(double[] position, StringBuilder builder)
        {
            // With "R", 0.1 prints as "0.1" and very large values use exponent form such as
            // "1E+21".
            builder.Append(string.Join(" ", position.Select(v => v.ToString("R", CultureInfo.InvariantCulture))));
        }
    }
}
