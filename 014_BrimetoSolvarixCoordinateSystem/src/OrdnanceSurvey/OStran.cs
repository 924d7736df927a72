/*
 * Converts coordinates by adding east, north and height shifts read from a binary grid file. The
 * file holds 701 × 1251 nodes at 1000 m spacing, stored row by row, each node as three 32-bit
 * floats. doalloffsets shifts a point forward using bilinear interpolation of the four surrounding
 * nodes. doalloffsetsinverted finds the point that maps onto the given one by repeated correction.
 * Both depend on an open _stream with its _binaryReader and _fileLength, and return false, leaving
 * the coordinate unchanged, when _stream is null or a lookup fails.
 */
using System;
using System.IO;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.CoordinateSystem.OrdnanceSurvey
{
	public partial class OStran : OrdnanceSurveyParent, IOSTran
	{
		private const double MaxEasting = 700000.0;

		private const double MaxNorthing = 1250000.0;

		/// <summary>
		/// 700000 m at 1000 m spacing gives 700 cells, so 701 nodes including the far edge; rows
		/// follow the same pattern for 1250000 m.
		/// </summary>
		private const int GridColumns = 701;

		private const int GridRows = 1251;

		private const int OriginColumn = 0;

		private const int OriginRow = 0;

		private const double GridSpacing = 1000.0;

		/// <summary>
		/// Three 4-byte floats (east, north, height) make each 12-byte record.
		/// </summary>
		private const int RecordLength = 12;

		private int _columns;

		private int _rows;

		private int _columnOffset;

		private int _rowOffset;

		private double _spacing;

		private int _recordLength;

		/// <summary>
		/// Reads a 4-byte integer from wherever the stream currently points.
		/// </summary>
		public int ReadInteger()
		{
			return _binaryReader.ReadInt32();
		}

		public void errorread()
		{
			close();
		}

		/// <summary>
		/// Returns -1 outside [0, 700000); for example, easting 123456.7 divides to 123.4567, which
		/// truncates to column 123.
		/// </summary>
		private int EastingToColumn(double easting)
		{
			if (easting < 0.0 || easting >= MaxEasting)
			{
				return -1;
			}
			easting /= _spacing;
			return (int)easting - _columnOffset;
		}

		private int NorthingToRow(double northing)
		{
			if (northing < 0.0 || northing >= MaxNorthing)
			{
				return -1;
			}
			northing /= _spacing;
			return (int)northing - _rowOffset;
		}

		private long RecordIndex(int column, int row)
		{
			long index = column;
			// Row-major order: column 3, row 2 gives 2 × 701 + 3 = 1405, so the record starts at
			// 1405 × 12 = 16860 bytes.
			return (long)row * _columns + index;
		}

		private bool ReadShifts(int column, int row, ref double eastShift, ref double northShift, ref double heightShift)
		{
			float east = 0f;
			float north = 0f;
			float height = 0f;
			eastShift = 0.0;
			northShift = 0.0;
			heightShift = 0.0;
			if (_stream == null)
			{
				return false;
			}
			long index = RecordIndex(column, row);
			long offset = _recordLength * index;
			// The whole 12-byte record must lie inside the file, or no shift is read.
			if (offset + _recordLength > _fileLength)
			{
				return false;
			}
			_stream.Seek(offset, SeekOrigin.Begin);
			east = _binaryReader.ReadSingle();
			north = _binaryReader.ReadSingle();
			height = _binaryReader.ReadSingle();
			eastShift = east;
			northShift = north;
			heightShift = height;
			return true;
		}

		private bool InterpolateShifts(double easting, double northing, ref double eastShift, ref double northShift, ref double heightShift)
		{
			double swEast = 0.0;
			double swNorth = 0.0;
			double swHeight = 0.0;
			double seEast = 0.0;
			double seNorth = 0.0;
			double seHeight = 0.0;
			double neEast = 0.0;
			double neNorth = 0.0;
			double neHeight = 0.0;
			double nwEast = 0.0;
			double nwNorth = 0.0;
			double nwHeight = 0.0;
			// These fields must be set before the conversions below, which divide by _spacing and
			// subtract the offsets.
			_columns = GridColumns;
			_rows = GridRows;
			_columnOffset = OriginColumn;
			_rowOffset = OriginRow;
			_spacing = GridSpacing;
			_recordLength = RecordLength;
			eastShift = 0.0;
			northShift = 0.0;
			int column = EastingToColumn(easting);
			int row = NorthingToRow(northing);
			// Because eastings stop below 700000, column is at most 699, so column + 1 stays
			// inside the grid; the same holds for rows.
			if (column < 0 || row < 0 || column > _columns - 1 || row > _rows - 1)
			{
				return false;
			}
			double cellEasting = _spacing * column;
			double cellNorthing = _spacing * row;
			// dx and dy are fractions in [0, 1); easting 123456.7 in column 123 gives dx = 0.4567.
			double dx = (easting - cellEasting) / _spacing;
			double dy = (northing - cellNorthing) / _spacing;
			// A corner that cannot be read, such as one past the end of the file, fails the lookup.
			if (!ReadShifts(column, row, ref swEast, ref swNorth, ref swHeight) || !ReadShifts(column + 1, row, ref seEast, ref seNorth, ref seHeight) || !ReadShifts(column + 1, row + 1, ref neEast, ref neNorth, ref neHeight) || !ReadShifts(column, row + 1, ref nwEast, ref nwNorth, ref nwHeight))
			{
				return false;
			}
			// The four weights sum to 1, so at dx = dy = 0 the result equals the south-west node
			// exactly.
			eastShift = (1.0 - dx) * (1.0 - dy) * swEast + dx * (1.0 - dy) * seEast + dx * dy * neEast + (1.0 - dx) * dy * nwEast;
			northShift = (1.0 - dx) * (1.0 - dy) * swNorth + dx * (1.0 - dy) * seNorth + dx * dy * neNorth + (1.0 - dx) * dy * nwNorth;
			heightShift = (1.0 - dx) * (1.0 - dy) * swHeight + dx * (1.0 - dy) * seHeight + dx * dy * neHeight + (1.0 - dx) * dy * nwHeight;
			return true;
		}

		public bool doalloffsets(ref coord cord)
		{
			double easting = 0.0;
			double northing = 0.0;
			double lj = 0.0;
			double lk = 0.0;
			double ll = 0.0;
			coord cord3 = new coord(cord);
			coord cord2 = new coord(cord);
			if (_stream == null)
			{
				return false;
			}
			easting = cord2.x;
			northing = cord2.y;
			if (!InterpolateShifts(easting, northing, ref lj, ref lk, ref ll))
			{
				return false;
			}
			cord3.x = cord2.x + lj;
			cord3.y = cord2.y + lk;
			// Height is lowered by its shift, while easting and northing are raised by theirs.
			cord3.z = cord2.z - ll;
			cord.copyXYZfrom(cord3);
			return true;
		}

		/// <summary>
		/// Inverse of doalloffsets: the point whose shifted position is source, found by applying
		/// the shifts read at the current estimate until it moves less than 0.1 mm.
		/// </summary>
		private bool InverseOffsets(coord source, ref coord location)
		{
			double eastShift = 0.0;
			double northShift = 0.0;
			double heightShift = 0.0;
			double easting = source.x;
			double northing = source.y;
			// Each pass sets the estimate to source minus the shifts read at the estimate. After
			// 20 passes without reaching the 0.0001 tolerance, the last estimate is still returned
			// as a success.
			for (int i = 0; i < 20; i++)
			{
				if (!InterpolateShifts(easting, northing, ref eastShift, ref northShift, ref heightShift))
				{
					return false;
				}
				double nextEasting = source.x - eastShift;
				double nextNorthing = source.y - northShift;
				bool done = Math.Abs(nextEasting - easting) < 0.0001 && Math.Abs(nextNorthing - northing) < 0.0001;
				easting = nextEasting;
				northing = nextNorthing;
				if (done)
				{
					break;
				}
			}
			location.x = easting;
			location.y = northing;
			// Adding the height shift reverses the subtraction in doalloffsets; the shift used
			// comes from the last interpolation made.
			location.z = source.z + heightShift;
			return true;
		}

		public bool doalloffsetsinverted(ref coord cord)
		{
			// cord is left as it was when InverseOffsets fails; the result keeps cord's type.
			coord source = new coord(cord);
			coord location = new coord(0.0, 0.0, 0.0, cord.type);
			if (_stream == null)
			{
				return false;
			}
			if (!InverseOffsets(source, ref location))
			{
				return false;
			}
			cord.copyXYZfrom(location);
			return true;
		}

		/// <summary>
		/// No setup is done here; the grid layout is set on each lookup.
		/// </summary>
		public OStran()
			: base()
		{
		}
	}
}
