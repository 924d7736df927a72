/*
 * Serializes the library's Geometry objects into little-endian Well-Known Binary byte arrays. The
 * public Write opens a memory stream and dispatches on the runtime type to a type-specific
 * overload. Each overload writes a header, made of a byte-order flag and a type code, and then its
 * counts and coordinates. Multi-geometries and collections recurse, so every member gets its own
 * full header. X and Y pass through optional transforms set at construction, and when writeZ is
 * true every type code gets the Z offset and every coordinate gets a third double.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace FenraLor.Features.API.Utilities
{
    internal class WKBWriter
    {
        /// <summary>
        /// These default to the identity function. The constructor replaces each one only when a
        /// non-null function is passed, so X and Y can be transformed independently.
        /// </summary>
        private readonly Func<double, double> xTransformFunc = x => x;
        private readonly Func<double, double> yTransformFunc = y => y;
        /// <summary>
        /// This is fixed for the writer's lifetime and applies to every header and coordinate, so
        /// every geometry written by one instance has the same dimension.
        /// </summary>
        private readonly bool writeZ;
        private readonly double defaultZValue;
        public WKBWriter(bool writeZ, double defaultZValue, Func<double, double> xTransformFunc=null, Func<double, double> yTransformFunc=null)
        {
            this.writeZ = writeZ;
            this.defaultZValue = defaultZValue;
            if (xTransformFunc != null)
                this.xTransformFunc = xTransformFunc;
            if (yTransformFunc != null)
                this.yTransformFunc = yTransformFunc;
        }
        /// <summary>
        /// Any geometry type other than the seven handled by the dispatch throws
        /// NotSupportedException, and no bytes are returned.
        /// </summary>
        public virtual byte[] Write(FenraLor.Features.API.Geometry geometry)
        {
            using (var memoryStream = new MemoryStream())
            using (var binaryWriter = new BinaryWriter(memoryStream))
            {
                Write(geometry, binaryWriter);
                return memoryStream.ToArray();
            }
        }
        private void WriteHeader(BinaryWriter writer, FenraLor.Features.API.Geometry geom)
        {
            WriteByteOrder(writer);
            WKBGeometryTypes wkbgeometryTypes;
            switch (geom)
            {
                case Point _:
                    wkbgeometryTypes = WKBGeometryTypes.WKBPoint;
                    break;
                case LineString _:
                    wkbgeometryTypes = WKBGeometryTypes.WKBLineString;
                    break;
                case Polygon _:
                    wkbgeometryTypes = WKBGeometryTypes.WKBPolygon;
                    break;
                case MultiPoint _:
                    wkbgeometryTypes = WKBGeometryTypes.WKBMultiPoint;
                    break;
                case MultiPolygon _:
                    wkbgeometryTypes = WKBGeometryTypes.WKBMultiPolygon;
                    break;
                case MultiLineString _:
                    wkbgeometryTypes = WKBGeometryTypes.WKBMultiLineString;
                    break;
                case GeometryCollection _:
                    wkbgeometryTypes = WKBGeometryTypes.WKBGeometryCollection;
                    break;
                default:
                    throw new NotSupportedException();
            }
            // The code is masked to its low byte and raised by 1000 when Z is written. For
            // example, LineString 2 becomes 1002 when writeZ is true. It is written as a 4-byte
            // unsigned integer directly after the one-byte order flag.
            var num = (uint) wkbgeometryTypes & byte.MaxValue;
            if (writeZ)
                num += 1000U;
            writer.Write(num);
        }
        protected void Write(FenraLor.Features.API.Geometry geometry, BinaryWriter writer)
        {
            switch (geometry)
            {
                case Point point:
                    this.Write(point, writer);
                    break;
                case LineString lineString:
                    this.Write(lineString, writer);
                    break;
                case Polygon polygon:
                    this.Write(polygon, writer);
                    break;
                case MultiPoint multiPoint:
                    this.Write(multiPoint, writer);
                    break;
                case MultiLineString multiLineString:
                    this.Write(multiLineString, writer);
                    break;
                case MultiPolygon multiPolygon:
                    this.Write(multiPolygon, writer);
                    break;
                case GeometryCollection geomCollection:
                    this.Write(geomCollection, writer);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }
        protected void WriteByteOrder(BinaryWriter writer)
        {
            // A value of 1 marks little-endian (NDR) order, which matches how BinaryWriter emits
            // the counts and doubles that follow.
            writer.Write((byte) 1);
        }
        /// <summary>
        /// The array needs at least two elements, and Z is taken from it only when its length is
        /// exactly 3; otherwise defaultZValue is used. Z is never transformed. For example, [10,
        /// 20] with writeZ set and defaultZValue 0 writes xTransform(10), yTransform(20), 0.
        /// </summary>
        protected void Write(double[] coordinate, BinaryWriter writer)
        {
            writer.Write(xTransformFunc(coordinate[0]));
            writer.Write(yTransformFunc(coordinate[1]));
            if (!this.writeZ)
                return;
            var value = coordinate.Length == 3 ? coordinate[2] : defaultZValue;
            writer.Write(value);
        }
        /// <summary>
        /// When emitSize is true, a 4-byte count is written first. Count() walks the sequence once
        /// before the loop walks it again, so the sequence must yield the same items both times.
        /// </summary>
        protected void Write(IEnumerable<double[]> sequence, bool emitSize, BinaryWriter writer)
        {
            if (emitSize)
                writer.Write(sequence.Count());
            foreach (var coordinate in sequence)
                Write(coordinate, writer);
        }
        protected void Write(Point point, BinaryWriter writer)
        {
            WriteHeader(writer, point);
            // A WKB point has no count field, so its single coordinate is written with no size
            // prefix.
            Write(new[] {point.Coordinates}, false, writer);
        }
        protected void Write(LineString lineString, BinaryWriter writer)
        {
            WriteHeader(writer, lineString);
            Write(lineString.Coordinates, true, writer);
        }
        /// <summary>
        /// A ring has no header of its own; it is written as a counted list of coordinates.
        /// </summary>
        protected void Write(IEnumerable<double[]> ring, BinaryWriter writer)
        {
            Write(ring, true, writer);
        }
        protected void Write(Polygon polygon, BinaryWriter writer)
        {
            WriteHeader(writer, polygon);
            // The ring count comes first, then each ring as its own count followed by its
            // coordinates, all under the polygon's single header.
            writer.Write(polygon.Coordinates.Length);
            foreach (var ring in polygon.Coordinates)
                Write(ring, writer);
        }
        protected void Write(MultiPoint multiPoint, BinaryWriter writer)
        {
            WriteHeader(writer, multiPoint);
            writer.Write(multiPoint.Coordinates.Length);
            // Each member is wrapped in a temporary Point so that it gets its own byte-order flag
            // and type code, which WKB requires for the members of a multi-geometry.
            foreach (var coordinates in multiPoint.Coordinates)
                Write(new Point {Coordinates = coordinates}, writer);
        }
        protected void Write(MultiLineString multiLineString, BinaryWriter writer)
        {
            WriteHeader(writer, multiLineString);
            writer.Write(multiLineString.Coordinates.Length);
            // Each member line goes through the LineString overload, so it gets its own header and
            // point count.
            foreach (var coordinates in multiLineString.Coordinates)
                Write(new LineString {Coordinates = coordinates}, writer);
        }
        protected void Write(MultiPolygon multiPolygon, BinaryWriter writer)
        {
            WriteHeader(writer, multiPolygon);
            writer.Write(multiPolygon.Coordinates.Length);
            // Each member polygon is written with its own header, ring count and rings.
            foreach (var coordinates in multiPolygon.Coordinates)
                Write(new Polygon {Coordinates = coordinates}, writer);
        }
        protected void Write(GeometryCollection geomCollection, BinaryWriter writer)
        {
            WriteHeader(writer, geomCollection);
            // Members can be of any supported type, including nested collections, because each one
            // goes back through the type dispatch. An unsupported member throws partway through,
            // and the partial stream is discarded.
            writer.Write(geomCollection.Geometries.Length);
            foreach (var geometry in geomCollection.Geometries)
                Write(geometry, writer);
        }
    }
}
