// Stand-in for the grid file reader of the native geodetic engine behind Brimeto.GeodeticXWrapper (geoid
// models and datum shift grids). The stand-in reads grids as ESRI ASCII grids: a header of ncols, nrows,
// xllcorner (or xllcenter), yllcorner (or yllcenter), cellsize and an optional nodata_value, then nrows lines
// of ncols values, northernmost row first; x is longitude and y latitude in decimal degrees, the corner
// values are the first grid nodes. Values are interpolated bilinearly.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Brimeto.GeodeticXWrapper
{
    internal sealed class GeodataGrid
    {
        private readonly int _cols, _rows;
        private readonly double _west, _south, _cell, _noData;
        private readonly double[] _values;

        private GeodataGrid(int cols, int rows, double west, double south, double cell, double noData, double[] values)
        {
            _cols = cols;
            _rows = rows;
            _west = west;
            _south = south;
            _cell = cell;
            _noData = noData;
            _values = values;
        }

        /// <summary>Reads a grid; null when the file is missing or no ESRI ASCII grid.</summary>
        internal static GeodataGrid Load(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                var tokens = File.ReadAllText(path).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                var header = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);
                int i = 0;
                while (i + 1 < tokens.Length && char.IsLetter(tokens[i][0]))
                {
                    header[tokens[i]] = double.Parse(tokens[i + 1], CultureInfo.InvariantCulture);
                    i += 2;
                }
                int cols = (int)header["ncols"];
                int rows = (int)header["nrows"];
                double west = header.TryGetValue("xllcorner", out var x) ? x : header["xllcenter"];
                double south = header.TryGetValue("yllcorner", out var y) ? y : header["yllcenter"];
                double cell = header["cellsize"];
                double noData = header.TryGetValue("nodata_value", out var nd) ? nd : double.NaN;
                if (cols < 2 || rows < 2 || cell <= 0 || tokens.Length - i < cols * rows)
                {
                    return null;
                }
                var values = new double[cols * rows];
                for (int k = 0; k < values.Length; k++)
                {
                    values[k] = double.Parse(tokens[i + k], CultureInfo.InvariantCulture);
                }
                return new GeodataGrid(cols, rows, west, south, cell, noData, values);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Value at a position in decimal degrees; NaN outside the grid or next to a no-data node.</summary>
        internal double Interpolate(double latitude, double longitude)
        {
            var fx = (longitude - _west) / _cell;
            var fy = (latitude - _south) / _cell;
            if (fx < 0 || fy < 0 || fx > _cols - 1 || fy > _rows - 1)
            {
                return double.NaN;
            }
            int c = Math.Min((int)Math.Floor(fx), _cols - 2);
            int r = Math.Min((int)Math.Floor(fy), _rows - 2);
            double dx = fx - c, dy = fy - r;
            double v00 = Node(c, r), v10 = Node(c + 1, r), v01 = Node(c, r + 1), v11 = Node(c + 1, r + 1);
            if (double.IsNaN(v00) || double.IsNaN(v10) || double.IsNaN(v01) || double.IsNaN(v11))
            {
                return double.NaN;
            }
            return v00 * (1 - dx) * (1 - dy) + v10 * dx * (1 - dy) + v01 * (1 - dx) * dy + v11 * dx * dy;
        }

        /// <summary>Node value; row 0 is the southernmost row (the file's last line).</summary>
        private double Node(int col, int rowFromSouth)
        {
            var v = _values[(_rows - 1 - rowFromSouth) * _cols + col];
            return v == _noData ? double.NaN : v;
        }
    }
}
