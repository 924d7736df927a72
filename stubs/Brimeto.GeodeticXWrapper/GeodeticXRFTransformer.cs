// Stand-in for the native reference frame transformer behind Brimeto.GeodeticXWrapper.IGeodeticXRFTransformer:
// built from an RFTIB, it moves earth-centred coordinates from one reference frame to another with the
// 14-parameter (time dependent) Helmert transformations of both frames relative to ITRF2014, taken at the
// current epoch; coordinates of a static frame are moved between the frame epoch and the current epoch with
// the rotation pole of the current tectonic plate.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Brimeto.GeodeticXWrapper
{
    internal sealed class GeodeticXRFTransformer : IGeodeticXRFTransformer
    {
        private readonly Frame _source, _target;
        private readonly XElement[] _plates;
        private string _plateName;
        private double _wx, _wy, _wz;

        private GeodeticXRFTransformer(Frame source, Frame target, XElement[] plates)
        {
            _source = source;
            _target = target;
            _plates = plates;
        }

        internal static GeodeticXRFTransformer Create(byte[] rftib)
        {
            try
            {
                var block = XElement.Parse(Encoding.UTF8.GetString(rftib));
                var source = block.Element("Source");
                var target = block.Element("Target");
                if (block.Name != "RFTIB" || source == null || target == null)
                {
                    return null;
                }
                return new GeodeticXRFTransformer(new Frame(source), new Frame(target),
                    block.Elements("PlateModel").SelectMany(m => m.Elements("Plate")).ToArray());
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void SetCurrentTectonicPlate(string plateName)
        {
            if (string.IsNullOrEmpty(plateName))
            {
                _plateName = null;
                _wx = _wy = _wz = 0.0;
                return;
            }
            var plate = _plates.FirstOrDefault(p => (string)p.Attribute("name") == plateName);
            if (plate == null)
            {
                throw new ArgumentException("unknown tectonic plate " + plateName, nameof(plateName));
            }
            var lat = Frame.N(plate, "poleLatitude") * Math.PI / 180.0;
            var lon = Frame.N(plate, "poleLongitude") * Math.PI / 180.0;
            // degrees per million years -> radians per year
            var rate = Frame.N(plate, "rate") * Math.PI / 180.0 / 1e6;
            _wx = rate * Math.Cos(lat) * Math.Cos(lon);
            _wy = rate * Math.Cos(lat) * Math.Sin(lon);
            _wz = rate * Math.Sin(lat);
            _plateName = plateName;
        }

        public string GetCurrentTectonicPlateName()
        {
            return _plateName;
        }

        public geoErrorCode Transform(out double sourceEpoch, double x, double y, double z, out double targetEpoch, out double targetX, out double targetY, out double targetZ)
        {
            var now = DecimalYear(DateTime.UtcNow);
            sourceEpoch = _source.Static ? _source.Epoch : now;
            targetEpoch = _target.Static ? _target.Epoch : now;
            targetX = targetY = targetZ = 0.0;
            if ((_source.Static || _target.Static) && _plateName == null)
            {
                return geoErrorCode.ErrorTransformationNotPossible;
            }
            if (_source.Static)
            {
                MoveOnPlate(ref x, ref y, ref z, now - _source.Epoch);
            }
            _source.ToItrf2014(now, ref x, ref y, ref z);
            _target.FromItrf2014(now, ref x, ref y, ref z);
            if (_target.Static)
            {
                MoveOnPlate(ref x, ref y, ref z, _target.Epoch - now);
            }
            targetX = x;
            targetY = y;
            targetZ = z;
            return geoErrorCode.Success;
        }

        /// <summary>Moves a point by the plate velocity (pole vector cross position) over the given years.</summary>
        private void MoveOnPlate(ref double x, ref double y, ref double z, double years)
        {
            double vx = _wy * z - _wz * y, vy = _wz * x - _wx * z, vz = _wx * y - _wy * x;
            x += vx * years;
            y += vy * years;
            z += vz * years;
        }

        private static double DecimalYear(DateTime time)
        {
            var start = new DateTime(time.Year, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            var days = DateTime.IsLeapYear(time.Year) ? 366.0 : 365.0;
            return time.Year + (time - start).TotalDays / days;
        }

        /// <summary>A reference frame: ITRF2014 -> frame parameters (mm, ppb, mas and their yearly rates at t0).</summary>
        private sealed class Frame
        {
            internal readonly double Epoch;
            internal readonly bool Static;
            private readonly double _t0;
            private readonly double[] _p, _rate;

            internal Frame(XElement e)
            {
                Epoch = N(e, "epoch");
                Static = (string)e.Attribute("static") == "true";
                _t0 = N(e, "t0");
                _p = new[] { N(e, "tx"), N(e, "ty"), N(e, "tz"), N(e, "scale"), N(e, "rx"), N(e, "ry"), N(e, "rz") };
                _rate = new[] { N(e, "dtx"), N(e, "dty"), N(e, "dtz"), N(e, "dscale"), N(e, "drx"), N(e, "dry"), N(e, "drz") };
            }

            internal static double N(XElement e, string name)
            {
                var s = (string)e.Attribute(name);
                return string.IsNullOrEmpty(s) ? 0.0 : double.Parse(s, CultureInfo.InvariantCulture);
            }

            private void At(double epoch, out double tx, out double ty, out double tz, out double d, out double r1, out double r2, out double r3)
            {
                const double mas = Math.PI / 180.0 / 3600.0 / 1000.0;
                var dt = epoch - _t0;
                tx = (_p[0] + _rate[0] * dt) * 1e-3;
                ty = (_p[1] + _rate[1] * dt) * 1e-3;
                tz = (_p[2] + _rate[2] * dt) * 1e-3;
                d = (_p[3] + _rate[3] * dt) * 1e-9;
                r1 = (_p[4] + _rate[4] * dt) * mas;
                r2 = (_p[5] + _rate[5] * dt) * mas;
                r3 = (_p[6] + _rate[6] * dt) * mas;
            }

            /// <summary>IERS convention: X_frame = X + T + D X + R X, R = [[0,-R3,R2],[R3,0,-R1],[-R2,R1,0]].</summary>
            internal void FromItrf2014(double epoch, ref double x, ref double y, ref double z)
            {
                At(epoch, out var tx, out var ty, out var tz, out var d, out var r1, out var r2, out var r3);
                double nx = x + tx + d * x - r3 * y + r2 * z;
                double ny = y + ty + r3 * x + d * y - r1 * z;
                double nz = z + tz - r2 * x + r1 * y + d * z;
                x = nx;
                y = ny;
                z = nz;
            }

            internal void ToItrf2014(double epoch, ref double x, ref double y, ref double z)
            {
                At(epoch, out var tx, out var ty, out var tz, out var d, out var r1, out var r2, out var r3);
                double nx = x - tx - d * x + r3 * y - r2 * z;
                double ny = y - ty - r3 * x - d * y + r1 * z;
                double nz = z - tz + r2 * x - r1 * y - d * z;
                x = nx;
                y = ny;
                z = nz;
            }
        }
    }
}
