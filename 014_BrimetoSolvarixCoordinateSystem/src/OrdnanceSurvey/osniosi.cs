/*
 * Corrects Irish positions in two ways: a latitude/longitude shift from a 4×4 polynomial whose
 * coefficients are parsed from a text file, and a height bilinearly interpolated from a binary
 * grid of 32-bit floats read through the inherited stream. The grid (OSNI small or OSI large) is
 * chosen from projadj on each InterpolateHeight call, which sets the shared fields that
 * EastingIndex, NorthingIndex and GetCellIndex then read. getOSGM02ht first projects ETRS89 to ITM
 * and then interpolates. The grid file must be opened before heights can be read, and at least 16
 * coefficients must be loaded before IGtoETRS can succeed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.CoordinateSystem.Projection;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.StringExtension;

namespace Brimeto.Solvarix.CoordinateSystem.OrdnanceSurvey
{
    public partial class osniosi : OrdnanceSurveyParent, IOsniosi
    {
        /// <summary>
        /// Polynomial origin in degrees and its scale; U and V repeat these values as literals, so
        /// any change must be made in both places.
        /// </summary>
        private const double _originLatitude = 53.5;

        private const double _originLongitude = -7.7;

        private const double _scale = 0.1;

        /// <summary>
        /// OSI grid: 351×501 cells of 1 km, whose first cell starts at easting 400 km and northing
        /// 500 km.
        /// </summary>
        private const double _largeGridMaxEasting = 760000.0;

        private const double _largeGridMaxNorthing = 1001000.0;

        private const int _largeGridColumns = 351;

        private const int _largeGridRows = 501;

        private const int _largeGridEastingOffset = 400;

        private const int _largeGridNorthingOffset = 500;

        /// <summary>
        /// OSNI grid: 251×201 cells of 1 km, whose first cell starts at easting 550 km and northing
        /// 800 km.
        /// </summary>
        private const double _smallGridMaxEasting = 800000.0;

        private const double _smallGridMaxNorthing = 1001000.0;

        private const int _smallGridColumns = 251;

        private const int _smallGridRows = 201;

        private const int _smallGridEastingOffset = 550;

        private const int _smallGridNorthingOffset = 800;

        private const double _gridSpacing = 1000.0;

        private const int _coefficientsPerRow = 4;

        /// <summary>
        /// The active grid's shape; these stay zero until InterpolateHeight sets them, and keep the
        /// previous values if projadj matches neither case.
        /// </summary>
        private int _columns;

        private int _rows;

        private int _eastingOffset;

        private int _northingOffset;

        private double _maxEasting;

        private double _maxNorthing;

        public projectionadjustment projadj;

        private List<string> _lines = new List<string>();

        /// <summary>
        /// Each entry packs one coefficient pair: lat holds a(i, j) and lon holds b(i, j), in arc
        /// seconds.
        /// </summary>
        private readonly List<earthcoord> _geoid = new List<earthcoord>();

        public osniosi(projectionadjustment projadj)
        {
            this.projadj = projadj;
        }

        private bool LoadGeoid(string fileName)
        {
            _lines.Clear();
            SolvarixStringExtension.ReadTextListFromFile(fileName, ref _lines);
            if (_lines.Count > 0)
            {
                // The first line is dropped as a header before parsing.
                _lines.RemoveAt(0);
            }

            return ParseGeoid();
        }

        private bool ParseGeoid()
        {
            // The polynomial needs 16 coefficient pairs. A line with fewer than 4 fields stops
            // parsing, but pairs already appended stay in _geoid.
            if (_lines.Count < 16)
            {
                return false;
            }

            foreach (string line in _lines)
            {
                string[] fields = line.Split(',');
                if (fields.Length < 4)
                {
                    return false;
                }

                earthcoord earthcoord = default(earthcoord);
                // Only fields 2 and 3 are read.
                earthcoord.lat = SolvarixStringExtension.getdouble(fields[2]);
                earthcoord.lon = SolvarixStringExtension.getdouble(fields[3]);
                earthcoord.alt = 0.0;
                _geoid.Add(earthcoord);
            }

            return true;
        }

        /// <summary>
        /// Example: 54.5° gives 0.1 × 1.0 = 0.1.
        /// </summary>
        public double U(double lat)
        {
            return 0.1 * (lat - 53.5);
        }

        /// <summary>
        /// Example: -6.7° gives 0.1 × (−6.7 + 7.7) = 0.1.
        /// </summary>
        public double V(double lon)
        {
            return 0.1 * (lon - -7.7);
        }

        /// <summary>
        /// i is the power of U and j the power of V, stored row-major at 4j+i; for example, a(1, 2)
        /// reads entry 9. An index past the list gives 0.
        /// </summary>
        public double a(int i, int j)
        {
            int index;
            while (true)
            {
                index = 4 * j + i;
                if (index < _geoid.Count)
                {
                    break;
                }

                return 0.0;
            }

            return _geoid[index].lat;
        }

        public double b(int i, int j)
        {
            int index;
            while (true)
            {
                index = 4 * j + i;
                if (index < _geoid.Count)
                {
                    break;
                }

                return 0.0;
            }

            return _geoid[index].lon;
        }

        /// <summary>
        /// Latitude and longitude shift at a position (radians) from the loaded polynomial: the
        /// coefficients a(i, j) and b(i, j) give arc seconds for the powers of U and V; the shift
        /// is returned in radians. False while no coefficients are loaded.
        /// </summary>
        private bool deltachange(earthcoord position, ref double dlat, ref double dlon)
        {
            dlat = 0.0;
            dlon = 0.0;
            if (_geoid.Count < 16)
            {
                return false;
            }

            // Positions arrive in radians, but U and V expect degrees.
            double u = U(SolvarixUnits.RadiansToDegrees(position.lat));
            double v = V(SolvarixUnits.RadiansToDegrees(position.lon));
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    // This sums all 16 terms u^i·v^j.
                    double term = Math.Pow(u, i) * Math.Pow(v, j);
                    dlat += a(i, j) * term;
                    dlon += b(i, j) * term;
                }
            }

            // The sums are in arc seconds: divide by 3600 to get degrees, then convert to radians.
            dlat = SolvarixUnits.DegreesToRadians(dlat / 3600.0);
            dlon = SolvarixUnits.DegreesToRadians(dlon / 3600.0);
            return true;
        }

        public bool IGtoETRS(ref gpsnode gps)
        {
            double dlat = 0.0;
            double dlon = 0.0;
            // wgs84 is seeded with newobs first, so on failure it holds the uncorrected position.
            gps.grec.wgs84 = gps.grec.newobs;
            if (!deltachange(gps.grec.newobs, ref dlat, ref dlon))
            {
                return false;
            }

            gps.grec.wgs84.lat = gps.grec.newobs.lat + dlat;
            gps.grec.wgs84.lon = gps.grec.newobs.lon + dlon;
            return true;
        }

        public bool ETRStoIG(ref gpsnode gps)
        {
            return true;
        }

        public int ReadInteger()
        {
            return _binaryReader.ReadInt32();
        }

        public void errorread()
        {
            close();
        }

        /// <summary>
        /// Example with the OSI offset: easting 612345 becomes 612.345, truncates to 612, and gives
        /// column 212. Values outside [0, max) give -1.
        /// </summary>
        private int EastingIndex(double easting)
        {
            if (easting < 0.0 || easting >= _maxEasting)
            {
                return -1;
            }

            easting /= _gridSpacing;
            return (int)easting - _eastingOffset;
        }

        private int NorthingIndex(double northing)
        {
            if (northing < 0.0 || northing >= _maxNorthing)
            {
                return -1;
            }

            northing /= _gridSpacing;
            return (int)northing - _northingOffset;
        }

        private long GetCellIndex(int column, int row)
        {
            // The grid file is row-major, one row of _columns values after another.
            return (long)row * (long)_columns + (long)column;
        }

        private bool ReadGridValue(int column, int row, ref double value)
        {
            value = 0.0;
            if (_stream == null)
            {
                return false;
            }

            long index = GetCellIndex(column, row);
            // Each value is a 4-byte float; a cell whose bytes would pass the end of the file
            // fails rather than throwing.
            long offset = 4L * index;
            if (offset + 4L > _fileLength)
            {
                return false;
            }

            // Each read seeks first because the position is shared with every other read on the
            // stream.
            _stream.Seek(offset, SeekOrigin.Begin);
            value = _binaryReader.ReadSingle();
            return true;
        }

        private bool InterpolateHeight(double easting, double northing, ref double height)
        {
            double value00 = 0.0;
            double value10 = 0.0;
            double value11 = 0.0;
            double value01 = 0.0;

            // The grid shape must be set here before the index helpers run, because they read
            // these fields.
            switch (projadj)
            {
                case projectionadjustment.OSNI:
                    _columns = _smallGridColumns;
                    _rows = _smallGridRows;
                    _eastingOffset = _smallGridEastingOffset;
                    _northingOffset = _smallGridNorthingOffset;
                    _maxEasting = _smallGridMaxEasting;
                    _maxNorthing = _smallGridMaxNorthing;
                    break;
                case projectionadjustment.OSI:
                    _columns = _largeGridColumns;
                    _rows = _largeGridRows;
                    _eastingOffset = _largeGridEastingOffset;
                    _northingOffset = _largeGridNorthingOffset;
                    _maxEasting = _largeGridMaxEasting;
                    _maxNorthing = _largeGridMaxNorthing;
                    break;
            }

            int column = EastingIndex(easting);
            int row = NorthingIndex(northing);
            // Only the lower-left cell is bounds-checked here; its +1 neighbours are limited only
            // by the file-length check in ReadGridValue.
            if (column < 0 || row < 0 || column > _columns - 1 || row > _rows - 1)
            {
                return false;
            }

            double cellEasting = _gridSpacing * (double)(column + _eastingOffset);
            double cellNorthing = _gridSpacing * (double)(row + _northingOffset);
            double eastingInCell = easting - cellEasting;
            double northingInCell = northing - cellNorthing;
            // fx and fy are the fractions of a cell, in [0, 1), east and north of the lower-left
            // corner.
            double fx = eastingInCell / _gridSpacing;
            double fy = northingInCell / _gridSpacing;
            // The corners are read in the order lower-left, lower-right, upper-right, upper-left;
            // any failed read aborts and leaves height untouched.
            if (!ReadGridValue(column, row, ref value00) || !ReadGridValue(column + 1, row, ref value10) || !ReadGridValue(column + 1, row + 1, ref value11) || !ReadGridValue(column, row + 1, ref value01))
            {
                return false;
            }
            // Bilinear weights always sum to 1; for example, fx=0.25 and fy=0.5 weight the corners
            // 0.375, 0.125, 0.125 and 0.375.
            height = (1.0 - fx) * (1.0 - fy) * value00 + fx * (1.0 - fy) * value10 + fx * fy * value11 + (1.0 - fx) * fy * value01;
            return true;
        }

        public bool getOSGM02ht(ref double ht, earthcoord etrs89)
        {
            ht = 0.0;
            IrishTransverseMercator irishTransverseMercator = new IrishTransverseMercator();
            coord coord = default(coord);
            // The projected x and y are used as easting and northing in metres for the grid
            // lookup.
            irishTransverseMercator.GetITM(etrs89, ref coord);
            if (!InterpolateHeight(coord.x, coord.y, ref ht))
            {
                return false;
            }

            return true;
        }
    }
}
