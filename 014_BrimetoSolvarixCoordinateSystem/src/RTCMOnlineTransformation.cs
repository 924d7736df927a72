/*
 * Converts positions between WGS84 and a user datum using parameters and a residual grid, which
 * are either fed in through SetParameters and SetResiduals or read back from a JSON file. Each
 * accepted update goes through Keep, which writes both to a file and then sets Initialised. A
 * transformation only runs once Initialised is true and parameters are present. The forward path
 * is area check, earth-centred coordinates on the source ellipsoid, Shift, geodetic coordinates on
 * the target ellipsoid, then grid residuals; the reverse path runs the same steps backwards. State
 * holds the outcome of the last operation for callers to read.
 */
using System;
using System.IO;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Newtonsoft.Json;

namespace Brimeto.Solvarix.CoordinateSystem
{
    /// <summary>
    /// Datum transformation sent by the correction service (RTCM 1021/1022 parameters and the 1023
    /// residual grid) or loaded from the file it was kept in. WGS84 (source) to user (target):
    /// Helmert or Molodensky-Badekas shift between the two ellipsoids in earth-centred
    /// coordinates, then the grid residuals. Positions are radians and ellipsoidal heights; the
    /// valid area and grid are degrees, the residuals arc seconds and metres.
    /// </summary>
    public class RTCMOnlineTransformation : IRtcmOnlineTransformation
    {
        /// <summary>
        /// Converts arc seconds to radians; it is used for both the rotation angles and the grid
        /// residuals.
        /// </summary>
        private const double ArcSecondsToRadians = Math.PI / 180.0 / 3600.0;

        private DatumRTCMParameters _parameters;
        private DatumRTCMResGrid _residuals;

        /// <summary>
        /// FileName is only stored here; InitialiseFromFile takes its path as an argument.
        /// </summary>
        public RTCMOnlineTransformation(bool useRTCMOnlineTrafo, string fileName)
        {
            UseRTCMOnlineTrafo = useRTCMOnlineTrafo;
            FileName = fileName ?? string.Empty;
            State = DatumRTCMState.DATUMRTCM_NeverInitialisedSinceCreation;
        }

        public DatumRTCMState State { get; set; }

        public bool UseRTCMOnlineTrafo { get; set; }

        public bool Initialised { get; set; }

        public string FileName { get; set; }

        public string CurrentFileName { get; private set; } = string.Empty;

        public bool WGS84ToUser(earthcoord wgs84, out earthcoord user)
        {
            // The input is copied to the output first, so every failing return hands back the
            // position unchanged.
            user = wgs84;
            if (!CheckArea(wgs84))
                return false;
            double x, y, z;
            ToXYZ(wgs84, _parameters.SourceSemiMajorAxis, _parameters.SourceSemiMinorAxis, out x, out y, out z);
            Shift(ref x, ref y, ref z, false);
            earthcoord result = FromXYZ(x, y, z, TargetA(), TargetB());
            double dlat, dlon, dhgt;
            // Residuals are taken at the already shifted position, because the grid lies in target
            // coordinates.
            if (!Residuals(result, out dlat, out dlon, out dhgt))
                return false;
            result.lat += dlat;
            result.lon += dlon;
            result.alt += dhgt;
            user = result;
            return true;
        }

        public bool UserToWGS84(earthcoord user, out earthcoord wgs84)
        {
            wgs84 = user;
            if (!CheckArea(user))
                return false;
            double dlat, dlon, dhgt;
            // The residuals are looked up at the user position itself and removed before the shift
            // is undone, the reverse of the forward order.
            if (!Residuals(user, out dlat, out dlon, out dhgt))
                return false;
            earthcoord local = user;
            local.lat -= dlat;
            local.lon -= dlon;
            local.alt -= dhgt;
            double x, y, z;
            ToXYZ(local, TargetA(), TargetB(), out x, out y, out z);
            Shift(ref x, ref y, ref z, true);
            wgs84 = FromXYZ(x, y, z, _parameters.SourceSemiMajorAxis, _parameters.SourceSemiMinorAxis);
            return true;
        }

        /// <summary>Reads parameters and residuals kept by CreateNewRTCMTrafoFile.</summary>
        public bool InitialiseFromFile(string filename)
        {
            // Initialised is cleared first, so after any failure the transforms refuse to run.
            // Parameters from an earlier load stay in memory but go unused.
            Initialised = false;
            if (string.IsNullOrEmpty(filename) || !File.Exists(filename))
            {
                State = DatumRTCMState.DATUMRTCM_FileNotFound;
                return false;
            }
            string text;
            try
            {
                text = File.ReadAllText(filename);
            }
            catch (Exception)
            {
                State = DatumRTCMState.DATUMRTCM_FileReadError;
                return false;
            }
            RtcmTransformationFile content;
            try
            {
                content = JsonConvert.DeserializeObject<RtcmTransformationFile>(text);
            }
            catch (JsonException)
            {
                // Malformed JSON is reported in the same way as a file with no parameters:
                // FileContentsError.
                content = null;
            }
            if (content == null || content.Parameters == null)
            {
                State = DatumRTCMState.DATUMRTCM_FileContentsError;
                return false;
            }
            _parameters = content.Parameters;
            _residuals = content.Residuals;
            CurrentFileName = filename;
            // FileName keeps only the name, while CurrentFileName keeps the full path that Keep
            // will write later updates back to.
            FileName = Path.GetFileName(filename);
            Initialised = true;
            State = DatumRTCMState.DATUMRTCM_Initialised;
            return true;
        }

        /// <summary>Starts over: the parameters and residuals come from the next RTCM messages.</summary>
        public void InitialiseFromRTCM()
        {
            _parameters = null;
            _residuals = null;
            Initialised = false;
            State = DatumRTCMState.DATUMRTCM_ParamsNotYetLoaded;
        }

        public bool CreateNewRTCMTrafoFile(string filename)
        {
            // Without parameters there is nothing to write, and State is set to say so.
            if (_parameters == null || string.IsNullOrEmpty(filename))
            {
                State = DatumRTCMState.DATUMRTCM_ParamsNotYetLoaded;
                return false;
            }
            try
            {
                // The residuals may be null and are written as such; loading accepts that.
                string json = JsonConvert.SerializeObject(new RtcmTransformationFile { Parameters = _parameters, Residuals = _residuals }, Formatting.Indented);
                File.WriteAllText(filename, json);
            }
            catch (Exception)
            {
                State = DatumRTCMState.DATUMRTCM_FileWriteError;
                return false;
            }
            // Success changes neither State nor Initialised; Keep sets those after calling this.
            CurrentFileName = filename;
            FileName = Path.GetFileName(filename);
            return true;
        }

        /// <summary>
        /// Takes the residual grid of the current parameters (same system id); false when it
        /// belongs to another system or has other than 16 values.
        /// </summary>
        public bool SetResiduals(ref DatumRTCMResGrid r)
        {
            if (r == null || r.LatOffsets == null || r.LonOffsets == null || r.HgtOffsets == null ||
                r.LatOffsets.Length != DatumRTCMResGrid.RTCMCoordSys_GridBlockSize ||
                r.LonOffsets.Length != DatumRTCMResGrid.RTCMCoordSys_GridBlockSize ||
                r.HgtOffsets.Length != DatumRTCMResGrid.RTCMCoordSys_GridBlockSize)
            {
                State = DatumRTCMState.DATUMRTCM_GridDimensionError;
                return false;
            }
            // A grid for another system is refused without changing State. With no parameters yet,
            // any system id is accepted and Keep returns true without writing a file.
            if (_parameters != null && _parameters.SystemIDNumber != r.SystemIDNumber)
            {
                return false;
            }
            _residuals = r;
            return Keep();
        }

        /// <summary>Takes new parameters; residuals of an earlier system are dropped.</summary>
        public bool SetParameters(ref DatumRTCMParameters p)
        {
            if (p == null || p.SourceSemiMajorAxis <= 0.0 || p.SourceSemiMinorAxis <= 0.0)
            {
                return false;
            }
            // This is a reference comparison: passing the same instance again while initialised
            // skips the file write.
            if (_parameters != null && _parameters == p && Initialised)
            {
                return true;
            }
            // Residuals whose system id matches the new parameters are kept, so both can arrive in
            // either order.
            if (_residuals != null && _residuals.SystemIDNumber != p.SystemIDNumber)
            {
                _residuals = null;
            }
            _parameters = p;
            return Keep();
        }

        /// <summary>The transformation is kept in a file named after its system id.</summary>
        private bool Keep()
        {
            if (_parameters == null)
            {
                State = DatumRTCMState.DATUMRTCM_ParamsNotYetLoaded;
                return true;
            }
            // Example: with no file in use and system id 5, the name is "RTCMTransformation5.rtcm"
            // in the current directory. Once a file has been loaded or written, its path is reused
            // and overwritten.
            string name = string.IsNullOrEmpty(CurrentFileName) ? "RTCMTransformation" + _parameters.SystemIDNumber + ".rtcm" : CurrentFileName;
            if (!CreateNewRTCMTrafoFile(name))
            {
                return false;
            }
            Initialised = true;
            // Parameters alone are enough to transform; State only records whether a grid has
            // arrived yet.
            State = _residuals == null ? DatumRTCMState.DATUMRTCM_ResidualsNotYetLoaded : DatumRTCMState.DATUMRTCM_Initialised;
            return true;
        }

        private bool CheckArea(earthcoord position)
        {
            if (!Initialised || _parameters == null)
            {
                State = DatumRTCMState.DATUMRTCM_ParamsNotYetLoaded;
                return false;
            }
            // The origin is treated as the centre of the area. Example: origin 47.0 and extents
            // 2.0 accept 46.0 to 48.0 degrees and reject 48.5. When either extent is zero or less,
            // the area is not checked.
            if (_parameters.ValidAreaLatExtents > 0.0 && _parameters.ValidAreaLonExtents > 0.0)
            {
                double lat = position.lat * 180.0 / Math.PI;
                double lon = position.lon * 180.0 / Math.PI;
                if (Math.Abs(lat - _parameters.ValidAreaLatOrigin) > _parameters.ValidAreaLatExtents / 2.0 ||
                    Math.Abs(lon - _parameters.ValidAreaLonOrigin) > _parameters.ValidAreaLonExtents / 2.0)
                {
                    State = DatumRTCMState.DATUMRTCM_CoordOutsideValidArea;
                    return false;
                }
            }
            return true;
        }

        private double TargetA()
        {
            // A missing or non-positive target axis falls back to the WGS84 value.
            return _parameters.TargetSemiMajorAxis > 0.0 ? _parameters.TargetSemiMajorAxis : RTCMOnlineTransformationConstants.WGS84_A;
        }

        private double TargetB()
        {
            return _parameters.TargetSemiMinorAxis > 0.0 ? _parameters.TargetSemiMinorAxis : RTCMOnlineTransformationConstants.WGS84_B;
        }

        /// <summary>
        /// Source to target (or back with inverse): translations in metres, rotations in arc
        /// seconds (coordinate frame convention), scale in ppm; Molodensky-Badekas rotates about
        /// its point, the abridged Molodensky only translates.
        /// </summary>
        private void Shift(ref double x, ref double y, ref double z, bool inverse)
        {
            DatumRTCMParameters p = _parameters;
            double px = 0.0, py = 0.0, pz = 0.0;
            double rx = p.rX * ArcSecondsToRadians;
            double ry = p.rY * ArcSecondsToRadians;
            double rz = p.rZ * ArcSecondsToRadians;
            // Scale is in ppm. Example: SF 2.5 gives m = 1.0000025.
            double m = 1.0 + p.SF * 1e-6;
            if (p.ComputationIndicator == RTCMDatumCalcType.RTCMBadekasMolo)
            {
                // For Molodensky-Badekas, the offsets are applied relative to this point rather
                // than the earth's centre; for Helmert the point stays at zero.
                px = p.MoloBadekasX;
                py = p.MoloBadekasY;
                pz = p.MoloBadekasZ;
            }
            else if (p.ComputationIndicator == RTCMDatumCalcType.RTCMAbridgedMolo)
            {
                rx = 0.0;
                ry = 0.0;
                rz = 0.0;
                m = 1.0;
            }
            if (!inverse)
            {
                double vx = x - px, vy = y - py, vz = z - pz;
                x = px + p.dX + m * (vx + rz * vy - ry * vz);
                y = py + p.dY + m * (-rz * vx + vy + rx * vz);
                z = pz + p.dZ + m * (ry * vx - rx * vy + vz);
            }
            else
            {
                // The inverse removes the translation and pivot, divides by the scale, then
                // rotates with the signs of the angle terms reversed.
                double vx = (x - px - p.dX) / m, vy = (y - py - p.dY) / m, vz = (z - pz - p.dZ) / m;
                x = px + vx - rz * vy + ry * vz;
                y = py + rz * vx + vy - rx * vz;
                z = pz - ry * vx + rx * vy + vz;
            }
        }

        /// <summary>
        /// Residuals at a target position, bilinear in the 4 x 4 grid (rows from the grid origin
        /// northwards, columns eastwards); none without a grid. False outside the grid.
        /// </summary>
        private bool Residuals(earthcoord position, out double dlat, out double dlon, out double dhgt)
        {
            dlat = 0.0;
            dlon = 0.0;
            dhgt = 0.0;
            DatumRTCMResGrid g = _residuals;
            // A missing grid, or one with spacing of zero or less, means no residuals; this counts
            // as success and the shift alone is used.
            if (g == null || g.GridAreaLatSpacing <= 0.0 || g.GridAreaLonSpacing <= 0.0)
            {
                State = DatumRTCMState.DATUMRTCM_CoordsTransformedOkNoGrid;
                return true;
            }
            int side = DatumRTCMResGrid.RTCMCoordSys_GridBlockSide;
            // Row and column are fractional grid indices from the origin. Example: origin 46.0
            // degrees, spacing 0.5 and latitude 46.75 give row 1.5.
            double row = (position.lat * 180.0 / Math.PI - g.GridAreaLatOrigin) / g.GridAreaLatSpacing;
            double col = (position.lon * 180.0 / Math.PI - g.GridAreaLonOrigin) / g.GridAreaLonSpacing;
            // Positions are accepted from 0 to side - 1 inclusive on each axis, which is 0 to 3
            // for the 4 x 4 grid.
            if (row < 0.0 || col < 0.0 || row > side - 1 || col > side - 1)
            {
                State = DatumRTCMState.DATUMRTCM_CoordOutsideProvidedData;
                return false;
            }
            // Clamping to side - 2 keeps the last edge in the last cell. Example: row 3.0 gives r0
            // = 2 and fr = 1.0, which reads the top row exactly.
            int r0 = Math.Min((int)Math.Floor(row), side - 2);
            int c0 = Math.Min((int)Math.Floor(col), side - 2);
            double fr = row - r0;
            double fc = col - c0;
            double lat = 0.0, lon = 0.0, hgt = 0.0;
            // Each of the three grids must have all four corners present, or the position counts
            // as outside the data.
            if (!Bilinear(g.LatOffsets, r0, c0, fr, fc, out lat) || !Bilinear(g.LonOffsets, r0, c0, fr, fc, out lon) || !Bilinear(g.HgtOffsets, r0, c0, fr, fc, out hgt))
            {
                State = DatumRTCMState.DATUMRTCM_CoordOutsideProvidedData;
                return false;
            }
            // The two indicators switch the horizontal and vertical parts on separately; a part
            // that is switched off stays zero. Each part is its mean offset plus the interpolated
            // value.
            if (g.HorizontalShiftIndicator)
            {
                dlat = (g.MeanLatOffset + lat) * ArcSecondsToRadians;
                dlon = (g.MeanLonOffset + lon) * ArcSecondsToRadians;
            }
            if (g.VerticalShiftIndicator)
            {
                dhgt = g.MeanHgtOffset + hgt;
            }
            State = DatumRTCMState.DATUMRTCM_CoordsTransformedOkWithGrid;
            return true;
        }

        private static bool Bilinear(double[] values, int r0, int c0, double fr, double fc, out double value)
        {
            int side = DatumRTCMResGrid.RTCMCoordSys_GridBlockSide;
            // Values are stored row by row. Example: r0 = 1 and c0 = 2 read indices 6, 7, 10 and
            // 11.
            double v00 = values[r0 * side + c0];
            double v01 = values[r0 * side + c0 + 1];
            double v10 = values[(r0 + 1) * side + c0];
            double v11 = values[(r0 + 1) * side + c0 + 1];
            value = 0.0;
            if (IsMissing(v00) || IsMissing(v01) || IsMissing(v10) || IsMissing(v11))
                return false;
            value = (1.0 - fr) * (1.0 - fc) * v00 + (1.0 - fr) * fc * v01 + fr * (1.0 - fc) * v10 + fr * fc * v11;
            return true;
        }

        private static bool IsMissing(double value)
        {
            // A value within the tolerance of either of the two marker constants counts as
            // missing.
            return Math.Abs(value - RTCMOnlineTransformationConstants.RTCMCoordSys_GridMissing) < RTCMOnlineTransformationConstants.RTCMCoordSys_GridPointTolerance ||
                   Math.Abs(value - RTCMOnlineTransformationConstants.RTCM_NULL_VALUE) < RTCMOnlineTransformationConstants.RTCMCoordSys_GridPointTolerance;
        }

        private static void ToXYZ(earthcoord position, double a, double b, out double x, out double y, out double z)
        {
            // e2 is the squared first eccentricity, derived from the two semi-axes.
            double e2 = 1.0 - b * b / (a * a);
            double s = Math.Sin(position.lat);
            double n = a / Math.Sqrt(1.0 - e2 * s * s);
            x = (n + position.alt) * Math.Cos(position.lat) * Math.Cos(position.lon);
            y = (n + position.alt) * Math.Cos(position.lat) * Math.Sin(position.lon);
            z = (n * (1.0 - e2) + position.alt) * s;
        }

        private static earthcoord FromXYZ(double x, double y, double z, double a, double b)
        {
            double e2 = 1.0 - b * b / (a * a);
            double p = Math.Sqrt(x * x + y * y);
            // The first latitude guess ignores height; each pass refines it with the radius of
            // curvature n. The loop always runs ten passes and does not stop early.
            double lat = Math.Atan2(z, p * (1.0 - e2));
            double n = a;
            for (int i = 0; i < 10; i++)
            {
                double s = Math.Sin(lat);
                n = a / Math.Sqrt(1.0 - e2 * s * s);
                lat = Math.Atan2(z + e2 * n * s, p);
            }
            earthcoord result = default(earthcoord);
            result.lat = lat;
            result.lon = Math.Atan2(y, x);
            double sl = Math.Sin(lat);
            n = a / Math.Sqrt(1.0 - e2 * sl * sl);
            // Height is the distance along the normal minus n, using the final latitude.
            result.alt = p / Math.Cos(lat) - n;
            return result;
        }

        /// <summary>
        /// Holds the JSON layout that is written and read: the parameters plus the optional
        /// residual grid.
        /// </summary>
        private class RtcmTransformationFile
        {
            public DatumRTCMParameters Parameters { get; set; }

            public DatumRTCMResGrid Residuals { get; set; }
        }
    }
}
