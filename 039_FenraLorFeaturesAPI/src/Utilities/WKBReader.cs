/*
 * Decodes a WKB byte array into the library's Geometry objects by recursive descent. Read(byte[])
 * wraps the bytes in a BinaryReader. The protected Read then takes one header (an order byte and a
 * type code) and hands off to ReadCoordinate, ReadSequence or ReadRings, or, for multi-part types,
 * to ReadParts, which calls Read again for every member. The byte order is passed down as an
 * argument rather than stored, so the only state is the two transform delegates fixed in the
 * constructor. The helpers consume the stream strictly in sequence, so they must be called in the
 * order the bytes appear.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace FenraLor.Features.API.Utilities
{
    /// <summary>
    /// Reads Well-Known Binary back into geometries, the counterpart of WKBWriter. Each part's own
    /// byte-order flag is honoured, Z/M/ZM codes give positions of 3 or 4 values, and the per-axis
    /// transforms apply to X and Y only.
    /// </summary>
    internal class WKBReader
    {
        /// <summary>
        /// Identity defaults. The constructor replaces them only with non-null delegates, so
        /// passing null leaves that axis unchanged.
        /// </summary>
        private readonly Func<double, double> xTransformFunc = x => x;
        private readonly Func<double, double> yTransformFunc = y => y;
        public WKBReader(Func<double, double> xTransformFunc = null, Func<double, double> yTransformFunc = null)
        {
            if (xTransformFunc != null)
                this.xTransformFunc = xTransformFunc;
            if (yTransformFunc != null)
                this.yTransformFunc = yTransformFunc;
        }
        /// <summary>
        /// Only one geometry is read from the array, and any trailing bytes are ignored. An array
        /// cut short makes BinaryReader throw EndOfStreamException.
        /// </summary>
        public virtual FenraLor.Features.API.Geometry Read(byte[] wkb)
        {
            using (var memoryStream = new MemoryStream(wkb))
            using (var binaryReader = new BinaryReader(memoryStream))
                return Read(binaryReader);
        }
        protected FenraLor.Features.API.Geometry Read(BinaryReader reader)
        {
            // Byte order 0 is big-endian, 1 little-endian; it holds for the rest of this part.
            var bigEndian = reader.ReadByte() == 0;
            // ReadUInt32 swaps the four bytes when the declared order differs from the machine's.
            var code = ReadUInt32(reader, bigEndian);
            // 1000 marks Z, 2000 M, 3000 both, e.g. 1003 is a Polygon with heights.
            var dimensions = code / 1000U == 3U ? 4 : code / 1000U == 0U ? 2 : 3;
            // The remainder picks the base type, e.g. 3002 % 1000 = 2, a LineString. Any base not
            // listed below throws NotSupportedException.
            switch ((WKBGeometryTypes)(code % 1000U))
            {
                case WKBGeometryTypes.WKBPoint:
                    return new Point { Coordinates = ReadCoordinate(reader, bigEndian, dimensions) };
                case WKBGeometryTypes.WKBLineString:
                    return new LineString { Coordinates = ReadSequence(reader, bigEndian, dimensions) };
                case WKBGeometryTypes.WKBPolygon:
                    return new Polygon { Coordinates = ReadRings(reader, bigEndian, dimensions) };
                case WKBGeometryTypes.WKBMultiPoint:
                    // Members are read as full geometries and then cast, so a member of another
                    // type (say a LineString inside a MultiPoint) makes Cast throw
                    // InvalidCastException. Each member takes its dimensions from its own header.
                    return new MultiPoint { Coordinates = ReadParts(reader, bigEndian).Cast<Point>().Select(p => p.Coordinates).ToArray() };
                case WKBGeometryTypes.WKBMultiLineString:
                    return new MultiLineString { Coordinates = ReadParts(reader, bigEndian).Cast<LineString>().Select(l => l.Coordinates).ToArray() };
                case WKBGeometryTypes.WKBMultiPolygon:
                    return new MultiPolygon { Coordinates = ReadParts(reader, bigEndian).Cast<Polygon>().Select(p => p.Coordinates).ToArray() };
                case WKBGeometryTypes.WKBGeometryCollection:
                    // Members stay whole geometries here, so nested collections recurse to any
                    // depth.
                    return new GeometryCollection { Geometries = ReadParts(reader, bigEndian) };
                default:
                    throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Members of a multi-part or collection are whole geometries, each with its own header.
        /// </summary>
        private FenraLor.Features.API.Geometry[] ReadParts(BinaryReader reader, bool bigEndian)
        {
            // The count is read in the parent's order, but every member then reads its own order
            // byte. A count above int.MaxValue turns negative, and the array allocation throws
            // OverflowException.
            var count = (int)ReadUInt32(reader, bigEndian);
            var parts = new FenraLor.Features.API.Geometry[count];
            for (var i = 0; i < count; i++)
                parts[i] = Read(reader);
            return parts;
        }
        private double[][][] ReadRings(BinaryReader reader, bool bigEndian, int dimensions)
        {
            // A polygon with zero rings yields an empty array, not null.
            var count = (int)ReadUInt32(reader, bigEndian);
            var rings = new double[count][][];
            for (var i = 0; i < count; i++)
                rings[i] = ReadSequence(reader, bigEndian, dimensions);
            return rings;
        }
        private double[][] ReadSequence(BinaryReader reader, bool bigEndian, int dimensions)
        {
            var count = (int)ReadUInt32(reader, bigEndian);
            var sequence = new double[count][];
            for (var i = 0; i < count; i++)
                sequence[i] = ReadCoordinate(reader, bigEndian, dimensions);
            return sequence;
        }
        private double[] ReadCoordinate(BinaryReader reader, bool bigEndian, int dimensions)
        {
            // Values are read in file order: X, Y, then Z and/or M.
            var coordinate = new double[dimensions];
            for (var i = 0; i < dimensions; i++)
                coordinate[i] = ReadDouble(reader, bigEndian);
            // The transforms run after all values are read. For example, x => x * 2 turns [1, 2,
            // 5] into [2, 2, 5], leaving the third value untouched.
            coordinate[0] = xTransformFunc(coordinate[0]);
            coordinate[1] = yTransformFunc(coordinate[1]);
            return coordinate;
        }
        private static uint ReadUInt32(BinaryReader reader, bool bigEndian)
        {
            var value = reader.ReadUInt32();
            // On a little-endian machine, a big-endian part (bigEndian true) matches
            // IsLittleEndian, so the bytes are reversed. A little-endian part is returned as read.
            return bigEndian == BitConverter.IsLittleEndian ? System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(value) : value;
        }
        private static double ReadDouble(BinaryReader reader, bool bigEndian)
        {
            // The eight bytes are read as an integer so ReverseEndianness can swap them.
            // Int64BitsToDouble then reinterprets the bits without any numeric conversion.
            var value = reader.ReadInt64();
            if (bigEndian == BitConverter.IsLittleEndian)
                value = System.Buffers.Binary.BinaryPrimitives.ReverseEndianness(value);
            return BitConverter.Int64BitsToDouble(value);
        }
    }
}
