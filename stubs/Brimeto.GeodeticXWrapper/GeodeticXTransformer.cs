// Stand-in for the native coordinate transformer behind Brimeto.GeodeticXWrapper.IGeodeticXTransformer: built
// from a CSIB, it converts between global (WGS 1984) and local datum coordinates (Molodensky, 7-parameter
// Helmert, lat/lon shift grids), projects with ProjNET (Transverse Mercator, Lambert conformal conic, Mercator,
// Cassini), applies the geoid model and the system's horizontal/vertical adjustments.
using System;
using System.Collections.Generic;
using System.IO;
using Brimeto.CsdManagementWrapper;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

namespace Brimeto.GeodeticXWrapper
{
    internal sealed class GeodeticXTransformer : IGeodeticXTransformer
    {
        private const double Deg = 180.0 / Math.PI;

        private readonly CoordinateSystemRecord _cs;
        private readonly Ellipsoid _local;
        private readonly Helmert _helmert;
        private readonly GeodataGrid _geoid, _latShift, _lonShift, _hgtShift;
        private readonly MathTransform _project, _unproject;
        private readonly bool _southOrientated;
        private readonly double _lambertScale = 1.0;

        private GeodeticXTransformer(CoordinateSystemRecord cs, string geodataPath)
        {
            _cs = cs;
            _local = new Ellipsoid(cs.ellipseA, cs.ellipseInverseFlat);
            switch (cs.datumType)
            {
                case csmDatumTypes.cdtWgs84:
                    break;
                case csmDatumTypes.cdtMolodensky:
                    _helmert = new Helmert(cs.tx, cs.ty, cs.tz, 0, 0, 0, 0);
                    break;
                case csmDatumTypes.cdtSevenParameter:
                    _helmert = new Helmert(cs.tx, cs.ty, cs.tz, cs.rx, cs.ry, cs.rz, cs.scalePpm);
                    break;
                case csmDatumTypes.cdtGridDatum:
                    _latShift = Grid(geodataPath, cs.latGridFile);
                    _lonShift = Grid(geodataPath, cs.lonGridFile);
                    _hgtShift = cs.hasHeightGrid ? Grid(geodataPath, cs.hgtGridFile) : null;
                    break;
                default:
                    throw new NotSupportedException("datum type " + cs.datumType);
            }
            if (!string.IsNullOrEmpty(cs.geoidName))
            {
                _geoid = Grid(geodataPath, cs.geoidFile);
            }

            var factory = new CoordinateSystemFactory();
            var ellipsoid = factory.CreateFlattenedSphere(cs.ellipseName, cs.ellipseA, cs.ellipseInverseFlat, LinearUnit.Metre);
            var datum = factory.CreateHorizontalDatum(cs.datumName, DatumType.HD_Geocentric, ellipsoid, null);
            var geographic = factory.CreateGeographicCoordinateSystem(cs.datumName, AngularUnit.Degrees, datum, PrimeMeridian.Greenwich,
                new AxisInfo("Lon", AxisOrientationEnum.East), new AxisInfo("Lat", AxisOrientationEnum.North));
            var parameters = new List<ProjectionParameter>
            {
                new ProjectionParameter("latitude_of_origin", cs.originLatitude * Deg),
                new ProjectionParameter("central_meridian", cs.originLongitude * Deg),
                new ProjectionParameter("false_easting", 0.0),
                new ProjectionParameter("false_northing", 0.0),
            };
            string method;
            switch (cs.zoneType)
            {
                case csmZoneTypes.TransverseCylinrNorth:
                case csmZoneTypes.TransverseCylinrSouth:
                case csmZoneTypes.ctzBritishNational:
                    method = "transverse_mercator";
                    parameters.Add(new ProjectionParameter("scale_factor", cs.originScale));
                    _southOrientated = cs.zoneType == csmZoneTypes.TransverseCylinrSouth;
                    break;
                case csmZoneTypes.LambertConical2Std:
                case csmZoneTypes.Lccnp:
                case csmZoneTypes.LambertConical1Std:
                case csmZoneTypes.Lccsp:
                    method = "lambert_conformal_conic_2sp";
                    if (cs.hasNorthParallel && cs.hasSouthParallel)
                    {
                        parameters.Add(new ProjectionParameter("standard_parallel_1", cs.northParallel * Deg));
                        parameters.Add(new ProjectionParameter("standard_parallel_2", cs.southParallel * Deg));
                    }
                    else
                    {
                        // One standard parallel at the origin; its scale factor scales the whole projection.
                        parameters.Add(new ProjectionParameter("standard_parallel_1", cs.originLatitude * Deg));
                        parameters.Add(new ProjectionParameter("standard_parallel_2", cs.originLatitude * Deg));
                        _lambertScale = cs.originScale;
                    }
                    break;
                case csmZoneTypes.Mercator1Std:
                    method = "mercator_1sp";
                    parameters.Add(new ProjectionParameter("scale_factor", cs.originScale));
                    break;
                case csmZoneTypes.SingleParallelEqDist:
                    method = "cassini_soldner";
                    break;
                default:
                    throw new NotSupportedException("zone type " + cs.zoneType);
            }
            var projection = factory.CreateProjection(cs.zoneName, method, parameters);
            var projected = factory.CreateProjectedCoordinateSystem(cs.zoneName, geographic, projection, LinearUnit.Metre,
                new AxisInfo("East", AxisOrientationEnum.East), new AxisInfo("North", AxisOrientationEnum.North));
            _project = new CoordinateTransformationFactory().CreateFromCoordinateSystems(geographic, projected).MathTransform;
            _unproject = _project.Inverse();
        }

        private static GeodataGrid Grid(string geodataPath, string file)
        {
            var grid = string.IsNullOrEmpty(file) ? null : GeodataGrid.Load(Path.Combine(geodataPath, file));
            if (grid == null)
            {
                throw new FileNotFoundException("grid file not readable", file);
            }
            return grid;
        }

        /// <summary>Creates the transformer; null when the system's datum, zone or grid files cannot be used.</summary>
        internal static GeodeticXTransformer Create(CoordinateSystemRecord cs, string geodataPath)
        {
            try
            {
                return new GeodeticXTransformer(cs, geodataPath);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public geoErrorCode Transform(geoCoordinateTypes sourceType, double source1, double source2, double source3, geoCoordinateTypes targetType, out double target1, out double target2, out double target3)
        {
            target1 = target2 = target3 = 0.0;
            try
            {
                ToGlobal(sourceType, source1, source2, source3, out var lat, out var lon, out var h);
                FromGlobal(targetType, lat, lon, h, out target1, out target2, out target3);
            }
            catch (Exception)
            {
                return geoErrorCode.Error;
            }
            if (double.IsNaN(target1) || double.IsNaN(target2) || double.IsNaN(target3) ||
                double.IsInfinity(target1) || double.IsInfinity(target2) || double.IsInfinity(target3))
            {
                target1 = target2 = target3 = 0.0;
                return geoErrorCode.Error;
            }
            return geoErrorCode.Success;
        }

        #region Pipeline
        private void ToGlobal(geoCoordinateTypes type, double a, double b, double c, out double lat, out double lon, out double h)
        {
            double latL, lonL;
            switch (type)
            {
                case geoCoordinateTypes.gctReferenceGlobalXYZ:
                    Ellipsoid.Wgs84.ToGeographic(a, b, c, out lat, out lon, out h);
                    return;
                case geoCoordinateTypes.gctReferenceGlobalLLH:
                    lat = a; lon = b; h = c;
                    return;
                case geoCoordinateTypes.gctReferenceGlobalLLE:
                    lat = a; lon = b;
                    if (_geoid != null)
                    {
                        h = c + Undulation(lat, lon);
                    }
                    else
                    {
                        LocalFromGlobal(lat, lon, 0.0, out latL, out lonL, out _);
                        GlobalFromLocal(latL, lonL, c, out _, out _, out h);
                    }
                    return;
                case geoCoordinateTypes.gctLocalXYZ:
                    _local.ToGeographic(a, b, c, out latL, out lonL, out var hL);
                    GlobalFromLocal(latL, lonL, hL, out lat, out lon, out h);
                    return;
                case geoCoordinateTypes.gctLocalLLH:
                    GlobalFromLocal(a, b, c, out lat, out lon, out h);
                    return;
                case geoCoordinateTypes.gctLocalLLE:
                    GlobalFromLocalElevation(a, b, c, out lat, out lon, out h);
                    return;
                case geoCoordinateTypes.gctNormalizedNEH:
                    Unproject(a, b, out latL, out lonL);
                    GlobalFromLocal(latL, lonL, c, out lat, out lon, out h);
                    return;
                case geoCoordinateTypes.gctNormalizedNEE:
                    Unproject(a, b, out latL, out lonL);
                    GlobalFromLocalElevation(latL, lonL, c, out lat, out lon, out h);
                    return;
                case geoCoordinateTypes.gctOrientatedNEH:
                    RemoveHorizontalAdjustment(a, b, out var n, out var e);
                    Unproject(n, e, out latL, out lonL);
                    GlobalFromLocal(latL, lonL, c, out lat, out lon, out h);
                    return;
                case geoCoordinateTypes.gctOrientatedNEE:
                    var elevation = c - VerticalAdjustment(a, b);
                    RemoveHorizontalAdjustment(a, b, out n, out e);
                    Unproject(n, e, out latL, out lonL);
                    GlobalFromLocalElevation(latL, lonL, elevation, out lat, out lon, out h);
                    return;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        private void FromGlobal(geoCoordinateTypes type, double lat, double lon, double h, out double a, out double b, out double c)
        {
            double latL, lonL, hL;
            switch (type)
            {
                case geoCoordinateTypes.gctReferenceGlobalXYZ:
                    Ellipsoid.Wgs84.ToCartesian(lat, lon, h, out a, out b, out c);
                    return;
                case geoCoordinateTypes.gctReferenceGlobalLLH:
                    a = lat; b = lon; c = h;
                    return;
                case geoCoordinateTypes.gctReferenceGlobalLLE:
                    LocalFromGlobal(lat, lon, h, out _, out _, out hL);
                    a = lat; b = lon; c = Elevation(lat, lon, h, hL);
                    return;
                case geoCoordinateTypes.gctLocalXYZ:
                    LocalFromGlobal(lat, lon, h, out latL, out lonL, out hL);
                    _local.ToCartesian(latL, lonL, hL, out a, out b, out c);
                    return;
                case geoCoordinateTypes.gctLocalLLH:
                    LocalFromGlobal(lat, lon, h, out a, out b, out c);
                    return;
                case geoCoordinateTypes.gctLocalLLE:
                    LocalFromGlobal(lat, lon, h, out a, out b, out hL);
                    c = Elevation(lat, lon, h, hL);
                    return;
                case geoCoordinateTypes.gctNormalizedNEH:
                case geoCoordinateTypes.gctNormalizedNEE:
                case geoCoordinateTypes.gctOrientatedNEH:
                case geoCoordinateTypes.gctOrientatedNEE:
                    LocalFromGlobal(lat, lon, h, out latL, out lonL, out hL);
                    Project(latL, lonL, out var n, out var e);
                    var elevated = type == geoCoordinateTypes.gctNormalizedNEE || type == geoCoordinateTypes.gctOrientatedNEE;
                    c = elevated ? Elevation(lat, lon, h, hL) : hL;
                    if (type == geoCoordinateTypes.gctOrientatedNEH || type == geoCoordinateTypes.gctOrientatedNEE)
                    {
                        ApplyHorizontalAdjustment(n, e, out n, out e);
                        if (elevated)
                        {
                            c += VerticalAdjustment(n, e);
                        }
                    }
                    a = n;
                    b = e;
                    return;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        /// <summary>Geoid height when the system has a geoid, else the local ellipsoidal height.</summary>
        private double Elevation(double lat, double lon, double h, double hLocal)
        {
            return _geoid != null ? h - Undulation(lat, lon) : hLocal;
        }

        private double Undulation(double lat, double lon)
        {
            return _geoid.Interpolate(lat * Deg, lon * Deg);
        }

        private void GlobalFromLocalElevation(double latL, double lonL, double elevation, out double lat, out double lon, out double h)
        {
            if (_geoid == null)
            {
                GlobalFromLocal(latL, lonL, elevation, out lat, out lon, out h);
                return;
            }
            GlobalFromLocal(latL, lonL, elevation, out lat, out lon, out _);
            h = elevation + Undulation(lat, lon);
            // The local height feeds the datum shift; one more pass with it settles the position.
            LocalFromGlobal(lat, lon, h, out _, out _, out var hL);
            GlobalFromLocal(latL, lonL, hL, out lat, out lon, out _);
            h = elevation + Undulation(lat, lon);
        }
        #endregion

        #region Datum
        private void LocalFromGlobal(double lat, double lon, double h, out double latL, out double lonL, out double hL)
        {
            switch (_cs.datumType)
            {
                case csmDatumTypes.cdtWgs84:
                    latL = lat; lonL = lon; hL = h;
                    return;
                case csmDatumTypes.cdtGridDatum:
                    Shift(lat, lon, out var dLat, out var dLon, out var dH);
                    latL = lat + dLat; lonL = lon + dLon; hL = h + dH;
                    return;
                default:
                    Ellipsoid.Wgs84.ToCartesian(lat, lon, h, out var x, out var y, out var z);
                    _helmert.Inverse(ref x, ref y, ref z);
                    _local.ToGeographic(x, y, z, out latL, out lonL, out hL);
                    return;
            }
        }

        private void GlobalFromLocal(double latL, double lonL, double hL, out double lat, out double lon, out double h)
        {
            switch (_cs.datumType)
            {
                case csmDatumTypes.cdtWgs84:
                    lat = latL; lon = lonL; h = hL;
                    return;
                case csmDatumTypes.cdtGridDatum:
                    // The grids are indexed by the global position: iterate from the local one.
                    lat = latL; lon = lonL; h = hL;
                    for (int i = 0; i < 4; i++)
                    {
                        Shift(lat, lon, out var dLat, out var dLon, out var dH);
                        lat = latL - dLat; lon = lonL - dLon; h = hL - dH;
                    }
                    return;
                default:
                    _local.ToCartesian(latL, lonL, hL, out var x, out var y, out var z);
                    _helmert.Forward(ref x, ref y, ref z);
                    Ellipsoid.Wgs84.ToGeographic(x, y, z, out lat, out lon, out h);
                    return;
            }
        }

        /// <summary>Global-to-local shifts from the grids: latitude/longitude grids in arc seconds, height grid in metres.</summary>
        private void Shift(double lat, double lon, out double dLat, out double dLon, out double dH)
        {
            double latDeg = lat * Deg, lonDeg = lon * Deg;
            dLat = _latShift.Interpolate(latDeg, lonDeg) / 3600.0 / Deg;
            dLon = _lonShift.Interpolate(latDeg, lonDeg) / 3600.0 / Deg;
            dH = _hgtShift != null ? _hgtShift.Interpolate(latDeg, lonDeg) : 0.0;
        }
        #endregion

        #region Projection and adjustments
        private void Project(double latL, double lonL, out double north, out double east)
        {
            var p = _project.Transform(new[] { lonL * Deg, latL * Deg });
            var x = p[0] * _lambertScale;
            var y = p[1] * _lambertScale;
            if (_southOrientated)
            {
                x = -x;
                y = -y;
            }
            east = _cs.originEast + x;
            north = _cs.originNorth + y;
        }

        private void Unproject(double north, double east, out double latL, out double lonL)
        {
            var x = east - _cs.originEast;
            var y = north - _cs.originNorth;
            if (_southOrientated)
            {
                x = -x;
                y = -y;
            }
            var p = _unproject.Transform(new[] { x / _lambertScale, y / _lambertScale });
            lonL = p[0] / Deg;
            latL = p[1] / Deg;
        }

        private void ApplyHorizontalAdjustment(double n, double e, out double north, out double east)
        {
            if (!_cs.hasHoriz)
            {
                north = n;
                east = e;
                return;
            }
            double dn = n - _cs.hOriginNorth, de = e - _cs.hOriginEast;
            double cos = Math.Cos(_cs.hRotation), sin = Math.Sin(_cs.hRotation);
            north = _cs.hOriginNorth + _cs.hTransNorth + _cs.hScale * (dn * cos - de * sin);
            east = _cs.hOriginEast + _cs.hTransEast + _cs.hScale * (de * cos + dn * sin);
        }

        private void RemoveHorizontalAdjustment(double n, double e, out double north, out double east)
        {
            if (!_cs.hasHoriz)
            {
                north = n;
                east = e;
                return;
            }
            double dn = (n - _cs.hOriginNorth - _cs.hTransNorth) / _cs.hScale;
            double de = (e - _cs.hOriginEast - _cs.hTransEast) / _cs.hScale;
            double cos = Math.Cos(_cs.hRotation), sin = Math.Sin(_cs.hRotation);
            north = _cs.hOriginNorth + dn * cos + de * sin;
            east = _cs.hOriginEast + de * cos - dn * sin;
        }

        /// <summary>Height correction of the inclined plane at an orientated grid position (slopes in ppm).</summary>
        private double VerticalAdjustment(double north, double east)
        {
            if (!_cs.hasVert)
            {
                return 0.0;
            }
            return _cs.vConstant + _cs.vSlopeNorth * 1e-6 * (north - _cs.vOriginNorth) + _cs.vSlopeEast * 1e-6 * (east - _cs.vOriginEast);
        }
        #endregion
    }
}
