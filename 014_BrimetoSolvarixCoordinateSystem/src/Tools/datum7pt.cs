using System;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Tools
{
    /// <summary>
    /// Geographic (radians, ellipsoidal height) to earth-centred X, Y, Z on WGS84 or a datum's
    /// ellipsoid, the seven-parameter datum shift between WGS84 and a local datum, and the small
    /// matrix helpers (1-based 3x3 in a 4x4 array) of the topocentric projection.
    /// </summary>
    public static class datum7pt
    {
        private const double Wgs84A = 6378137.0;
        private const double Wgs84F = 1.0 / 298.257223563;
        private static readonly double Wgs84E2 = Wgs84F * (2.0 - Wgs84F);

        public static bool GetXYZFromLatLonAlt(ref double x, ref double y, ref double z, double lat, double lon, double alt)
        {
            return ToXYZ(Wgs84A, Wgs84E2, lat, lon, alt, ref x, ref y, ref z);
        }

        public static bool GetLatLonAltFromXYZ(double x, double y, double z, ref double lat, ref double lon, ref double alt)
        {
            return FromXYZ(Wgs84A, Wgs84E2, x, y, z, ref lat, ref lon, ref alt);
        }

        public static bool GetXYZFromLatLonAltWGS84(ref coord xyz, earthcoord wgs84)
        {
            return GetXYZFromLatLonAlt(ref xyz.x, ref xyz.y, ref xyz.z, wgs84.lat, wgs84.lon, wgs84.alt);
        }

        public static bool GetLatLonAltFromXYZWGS84(coord xyz, ref earthcoord wgs84)
        {
            return GetLatLonAltFromXYZ(xyz.x, xyz.y, xyz.z, ref wgs84.lat, ref wgs84.lon, ref wgs84.alt);
        }

        /// <summary>
        /// grec.wgs84 into grec.newobs on the datum's ellipsoid. The datum holds the local to
        /// WGS84 shift (translations in metres, rotations in radians, M the scale factor), which is
        /// taken back here. False without a datum.
        /// </summary>
        public static bool ConverttoLocalDatum(ref gpsnode gps, datumrec dtm)
        {
            if (dtm == null)
                return false;
            double x = 0.0, y = 0.0, z = 0.0;
            if (!GetXYZFromLatLonAlt(ref x, ref y, ref z, gps.grec.wgs84.lat, gps.grec.wgs84.lon, gps.grec.wgs84.alt))
                return false;
            double m = dtm.M == 0.0 ? 1.0 : dtm.M;
            double rx = Rotation(dtm, dtm.alpha), ry = Rotation(dtm, dtm.beta), rz = Rotation(dtm, dtm.gamma);
            double dx = x - dtm.dx, dy = y - dtm.dy, dz = z - dtm.dz;
            // The transposed rotation undoes the small-angle rotation of the local to WGS84 shift.
            double lx = (dx + rz * dy - ry * dz) / m;
            double ly = (-rz * dx + dy + rx * dz) / m;
            double lz = (ry * dx - rx * dy + dz) / m;
            earthcoord local = gps.grec.wgs84;
            if (!FromXYZ(EllipsoidA(dtm), EllipsoidE2(dtm), lx, ly, lz, ref local.lat, ref local.lon, ref local.alt))
                return false;
            gps.grec.newobs = local;
            return true;
        }

        /// <summary>grec.newobs on the datum's ellipsoid into grec.wgs84.</summary>
        public static bool ConvertFromLocalDatum(ref gpsnode gps, datumrec dtm)
        {
            if (dtm == null)
                return false;
            double x = 0.0, y = 0.0, z = 0.0;
            if (!ToXYZ(EllipsoidA(dtm), EllipsoidE2(dtm), gps.grec.newobs.lat, gps.grec.newobs.lon, gps.grec.newobs.alt, ref x, ref y, ref z))
                return false;
            double m = dtm.M == 0.0 ? 1.0 : dtm.M;
            double rx = Rotation(dtm, dtm.alpha), ry = Rotation(dtm, dtm.beta), rz = Rotation(dtm, dtm.gamma);
            double wx = dtm.dx + m * (x - rz * y + ry * z);
            double wy = dtm.dy + m * (rz * x + y - rx * z);
            double wz = dtm.dz + m * (-ry * x + rx * y + z);
            earthcoord wgs84 = gps.grec.newobs;
            if (!GetLatLonAltFromXYZ(wx, wy, wz, ref wgs84.lat, ref wgs84.lon, ref wgs84.alt))
                return false;
            gps.grec.wgs84 = wgs84;
            return true;
        }

        /// <summary>Determinant of the 3x3 matrix held in rows and columns 1 to 3.</summary>
        public static decimal MatrixDeterminant(decimal[,] m)
        {
            return m[1, 1] * (m[2, 2] * m[3, 3] - m[2, 3] * m[3, 2])
                 - m[1, 2] * (m[2, 1] * m[3, 3] - m[2, 3] * m[3, 1])
                 + m[1, 3] * (m[2, 1] * m[3, 2] - m[2, 2] * m[3, 1]);
        }

        /// <summary>Replaces the matrix (rows and columns 1 to 3) by its adjoint.</summary>
        public static void MatrixAdjoint(ref decimal[,] m)
        {
            decimal[,] a = new decimal[4, 4];
            a[1, 1] = m[2, 2] * m[3, 3] - m[2, 3] * m[3, 2];
            a[1, 2] = m[1, 3] * m[3, 2] - m[1, 2] * m[3, 3];
            a[1, 3] = m[1, 2] * m[2, 3] - m[1, 3] * m[2, 2];
            a[2, 1] = m[2, 3] * m[3, 1] - m[2, 1] * m[3, 3];
            a[2, 2] = m[1, 1] * m[3, 3] - m[1, 3] * m[3, 1];
            a[2, 3] = m[1, 3] * m[2, 1] - m[1, 1] * m[2, 3];
            a[3, 1] = m[2, 1] * m[3, 2] - m[2, 2] * m[3, 1];
            a[3, 2] = m[1, 2] * m[3, 1] - m[1, 1] * m[3, 2];
            a[3, 3] = m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1];
            m = a;
        }

        /// <summary>v (elements 0 to 2) becomes the matrix (rows and columns 1 to 3) times v.</summary>
        public static void MatrixMultiply(ref decimal[] v, decimal[,] m)
        {
            decimal[] r = new decimal[v.Length];
            for (int i = 1; i <= 3; i++)
            {
                r[i - 1] = m[i, 1] * v[0] + m[i, 2] * v[1] + m[i, 3] * v[2];
            }
            v = r;
        }

        /// <summary>rottype 1 is the position vector convention; other types are coordinate frame rotations.</summary>
        private static double Rotation(datumrec dtm, double angle)
        {
            return dtm.rottype == 1 ? angle : -angle;
        }

        private static double EllipsoidA(datumrec dtm)
        {
            return dtm.a > 0.0 ? dtm.a : Wgs84A;
        }

        private static double EllipsoidE2(datumrec dtm)
        {
            return dtm.a > 0.0 ? dtm.e_squared : Wgs84E2;
        }

        private static bool ToXYZ(double a, double e2, double lat, double lon, double alt, ref double x, ref double y, ref double z)
        {
            double s = Math.Sin(lat);
            double w = 1.0 - e2 * s * s;
            if (w <= 0.0)
                return false;
            double n = a / Math.Sqrt(w);
            x = (n + alt) * Math.Cos(lat) * Math.Cos(lon);
            y = (n + alt) * Math.Cos(lat) * Math.Sin(lon);
            z = (n * (1.0 - e2) + alt) * s;
            return !double.IsNaN(x + y + z);
        }

        private static bool FromXYZ(double a, double e2, double x, double y, double z, ref double lat, ref double lon, ref double alt)
        {
            double p = Math.Sqrt(x * x + y * y);
            if (p < 1e-9 && Math.Abs(z) < 1e-9)
                return false;
            lon = Math.Atan2(y, x);
            double phi = Math.Atan2(z, p * (1.0 - e2));
            double n = a;
            for (int i = 0; i < 10; i++)
            {
                double s = Math.Sin(phi);
                n = a / Math.Sqrt(1.0 - e2 * s * s);
                double next = Math.Atan2(z + e2 * n * s, p);
                bool done = Math.Abs(next - phi) < 1e-14;
                phi = next;
                if (done)
                    break;
            }
            lat = phi;
            double sl = Math.Sin(phi);
            n = a / Math.Sqrt(1.0 - e2 * sl * sl);
            alt = Math.Abs(Math.Cos(phi)) > 1e-10 ? p / Math.Cos(phi) - n : Math.Abs(z) - n * (1.0 - e2);
            return !double.IsNaN(lat + lon + alt);
        }
    }
}
