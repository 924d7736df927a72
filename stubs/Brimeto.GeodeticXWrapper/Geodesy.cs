// Stand-in for the ellipsoid and datum arithmetic of the native geodetic engine behind Brimeto.GeodeticXWrapper:
// geographic <-> cartesian on an ellipsoid and 7-parameter (position vector) Helmert transformations.
using System;

namespace Brimeto.GeodeticXWrapper
{
    internal sealed class Ellipsoid
    {
        internal static readonly Ellipsoid Wgs84 = new Ellipsoid(6378137.0, 298.257223563);

        internal readonly double A;
        internal readonly double E2;

        internal Ellipsoid(double a, double inverseFlattening)
        {
            A = a;
            var f = 1.0 / inverseFlattening;
            E2 = f * (2.0 - f);
        }

        /// <summary>Latitude/longitude in radians, height in metres to earth-centred X, Y, Z.</summary>
        internal void ToCartesian(double lat, double lon, double h, out double x, out double y, out double z)
        {
            var sinLat = Math.Sin(lat);
            var n = A / Math.Sqrt(1.0 - E2 * sinLat * sinLat);
            x = (n + h) * Math.Cos(lat) * Math.Cos(lon);
            y = (n + h) * Math.Cos(lat) * Math.Sin(lon);
            z = (n * (1.0 - E2) + h) * sinLat;
        }

        /// <summary>Earth-centred X, Y, Z to latitude/longitude (radians) and height (iterated to below 1e-12 rad).</summary>
        internal void ToGeographic(double x, double y, double z, out double lat, out double lon, out double h)
        {
            lon = Math.Atan2(y, x);
            var p = Math.Sqrt(x * x + y * y);
            lat = Math.Atan2(z, p * (1.0 - E2));
            h = 0.0;
            for (int i = 0; i < 20; i++)
            {
                var sinLat = Math.Sin(lat);
                var n = A / Math.Sqrt(1.0 - E2 * sinLat * sinLat);
                h = p / Math.Cos(lat) - n;
                var next = Math.Atan2(z, p * (1.0 - E2 * n / (n + h)));
                if (Math.Abs(next - lat) < 1e-12)
                {
                    lat = next;
                    break;
                }
                lat = next;
            }
            var s = Math.Sin(lat);
            var nn = A / Math.Sqrt(1.0 - E2 * s * s);
            h = Math.Abs(lat) < 1.0 ? p / Math.Cos(lat) - nn : z / s - nn * (1.0 - E2);
        }
    }

    /// <summary>
    /// Helmert transformation X' = T + (1 + s) R X (position vector convention, small angles), with its exact
    /// inverse.
    /// </summary>
    internal sealed class Helmert
    {
        private readonly double _tx, _ty, _tz, _m;
        private readonly double[,] _r;
        private readonly double[,] _rInverse;

        /// <param name="rx">rotations in radians</param>
        /// <param name="scalePpm">scale in ppm</param>
        internal Helmert(double tx, double ty, double tz, double rx, double ry, double rz, double scalePpm)
        {
            _tx = tx;
            _ty = ty;
            _tz = tz;
            _m = 1.0 + scalePpm * 1e-6;
            _r = new[,] { { 1.0, -rz, ry }, { rz, 1.0, -rx }, { -ry, rx, 1.0 } };
            _rInverse = Invert(_r);
        }

        internal void Forward(ref double x, ref double y, ref double z)
        {
            Apply(_r, x, y, z, out var rx, out var ry, out var rz);
            x = _tx + _m * rx;
            y = _ty + _m * ry;
            z = _tz + _m * rz;
        }

        internal void Inverse(ref double x, ref double y, ref double z)
        {
            Apply(_rInverse, (x - _tx) / _m, (y - _ty) / _m, (z - _tz) / _m, out x, out y, out z);
        }

        private static void Apply(double[,] m, double x, double y, double z, out double ox, out double oy, out double oz)
        {
            ox = m[0, 0] * x + m[0, 1] * y + m[0, 2] * z;
            oy = m[1, 0] * x + m[1, 1] * y + m[1, 2] * z;
            oz = m[2, 0] * x + m[2, 1] * y + m[2, 2] * z;
        }

        private static double[,] Invert(double[,] m)
        {
            var det = m[0, 0] * (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1])
                    - m[0, 1] * (m[1, 0] * m[2, 2] - m[1, 2] * m[2, 0])
                    + m[0, 2] * (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]);
            var inv = new double[3, 3];
            inv[0, 0] = (m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1]) / det;
            inv[0, 1] = (m[0, 2] * m[2, 1] - m[0, 1] * m[2, 2]) / det;
            inv[0, 2] = (m[0, 1] * m[1, 2] - m[0, 2] * m[1, 1]) / det;
            inv[1, 0] = (m[1, 2] * m[2, 0] - m[1, 0] * m[2, 2]) / det;
            inv[1, 1] = (m[0, 0] * m[2, 2] - m[0, 2] * m[2, 0]) / det;
            inv[1, 2] = (m[0, 2] * m[1, 0] - m[0, 0] * m[1, 2]) / det;
            inv[2, 0] = (m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0]) / det;
            inv[2, 1] = (m[0, 1] * m[2, 0] - m[0, 0] * m[2, 1]) / det;
            inv[2, 2] = (m[0, 0] * m[1, 1] - m[0, 1] * m[1, 0]) / det;
            return inv;
        }
    }
}
