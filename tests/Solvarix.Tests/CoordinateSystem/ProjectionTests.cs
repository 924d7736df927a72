/*
 * Checks the projection routines against published grid coordinates and against their own
 * inverses. Each test builds a projection on an ellipsoid, fills its origin, meridian and parallel
 * fields, and puts a geographic point into a gpsnode's grec. The forward call writes the grid
 * result into grec.newc. Round-trip tests then clear the geographic field, run the inverse and
 * expect the point back to nine decimal places of radians. The constructor registers the
 * coordinate system and unit managers in the shared DependencyManager, which the UTM test changes
 * through its settings, and Dispose resets the container; the collection attribute keeps tests
 * that share it from running at once.
 */
using System;
using Brimeto.Solvarix.CoordinateSystem.Projection;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Types;
using Xunit;

namespace Solvarix.Tests.CoordinateSystem
{
    /// <summary>
    /// Projections of 014's own projection library (metres, no grid orientation flags), with the
    /// coordinate system and unit managers it asks for.
    /// </summary>
    [Collection("DependencyManager")]
    public class ProjectionTests : IDisposable
    {
        /// <summary>
        /// Builds a fresh container for each test: it resets first so registrations from another
        /// test do not linger, adds both managers as singletons, and closes with
        /// FinishInitialization.
        /// </summary>
        public ProjectionTests()
        {
            DependencyManager.ResetService();
            DependencyManager.Add<ICoordinateSystemManager, CoordinateSystemManager>(InjectionType.SINGLETON);
            DependencyManager.Add<IUnitManager, UnitManager>(InjectionType.SINGLETON);
            DependencyManager.FinishInitialization();
        }

        public void Dispose()
        {
            DependencyManager.ResetService();
        }

        /// <summary>
        /// Turns degrees, minutes and seconds into radians; e.g. Dms(46, 57, 8.66) = 46 + 0.95 +
        /// 0.0024056 = 46.9524056 degrees ≈ 0.81947 rad. Fractional degrees also work with zero
        /// minutes and seconds, as in Dms(48.8566, 0, 0).
        /// </summary>
        private static double Dms(double d, double m, double s) => (d + m / 60.0 + s / 3600.0) * Math.PI / 180.0;

        /// <summary>
        /// Builds a bare projection from the semi-major axis and inverse flattening.
        /// DefineAnyEllipsoid takes the flattening itself, so 298.257222101 is passed as
        /// 1/298.257222101. The datum record it fills is stored in dRec.
        /// </summary>
        private static projection OnEllipsoid(double a, double inverseFlattening)
        {
            var p = new projection();
            var datum = new datumrec();
            p.DefineAnyEllipsoid(a, 1.0 / inverseFlattening, ref datum);
            p.dRec = datum;
            return p;
        }

        [Fact]
        public void SwissObliqueMercatorGivesTheLv03CoordinatesOfRigiAndBack()
        {
            // Swiss LV03 on the Bessel ellipsoid, origin Bern; swisstopo's example point Rigi is
            // E 679520.05, N 212273.44 (false origin 600000 / 200000).
            var p = OnEllipsoid(6377397.155, 299.1528128);
            p.originLatitude = Dms(46, 57, 8.66);
            p.meridianLongitude = Dms(7, 26, 22.50);
            p.distortFactor = 1.0;
            var node = new gpsnode();
            node.grec.newobs = new earthcoord(Dms(47, 3, 28.956559), Dms(8, 29, 11.111272), 0.0);
            // Kept so it can be compared with what the inverse writes into newobs.
            var rigi = node.grec.newobs;

            Assert.True(p.ObliqueMercatorSwiss(ref node));
            // The expected values are Rigi's coordinates less the false origin: 679520.05 − 600000
            // = 79520.05 and 212273.44 − 200000 = 12273.44, so this routine's output carries no
            // false origin.
            Assert.Equal(79520.05, node.grec.newc.x, 2);
            Assert.Equal(12273.44, node.grec.newc.y, 2);

            // The inverse reads the newc just written on the same node.
            Assert.True(p.InverseObliqueMercatorSwiss(ref node));
            Assert.Equal(rigi.lat, node.grec.newobs.lat, 9);
            Assert.Equal(rigi.lon, node.grec.newobs.lon, 9);
        }

        [Fact]
        public void SwissObliqueMercatorAndStereographicShiftAWgs84PointOnALocalDatumAndGoBack()
        {
            // iswgs84 false on a local datum: grec.wgs84 is shifted to the datum, projected, and
            // the inverse gives the same WGS84 point back, as for the transverse Mercator.
            var wgs84 = new earthcoord(Dms(47, 3, 28.0), Dms(8, 29, 7.0), 1000.0);
            projection[] projections = { new obliquemercswiss(), new stereographic() };
            foreach (var p in projections)
            {
                var datum = new datumrec();
                p.DefineAnyEllipsoid(6377397.155, 1.0 / 299.1528128, ref datum);
                datum.dx = 674.374;
                datum.dy = 15.056;
                datum.dz = 405.346;
                p.dRec = datum;
                p.Datum = "CH1903";
                // Both field sets, originLatitude/meridianLongitude/distortFactor and
                // phi0/L0/sFactor, get the same origin, so each projection class finds it
                // whichever set it reads.
                p.originLatitude = p.phi0 = Dms(46, 57, 8.66);
                p.meridianLongitude = p.L0 = Dms(7, 26, 22.50);
                p.distortFactor = p.sFactor = 1.0;
                var node = new gpsnode();
                node.grec.wgs84 = wgs84;

                Assert.True(p.transform(ref node, false, null));
                // Zeroing wgs84 makes the asserts depend on the inverse writing the point back,
                // not on the input left in place; the later round trips clear newobs for the same
                // reason.
                node.grec.wgs84 = new earthcoord(0.0, 0.0, 0.0);
                Assert.True(p.inversetransform(ref node, null));
                Assert.Equal(wgs84.lat, node.grec.wgs84.lat, 9);
                Assert.Equal(wgs84.lon, node.grec.wgs84.lon, 9);
            }
        }

        [Fact]
        public void LambertWithTwoStandardParallelsGivesLambert93()
        {
            // Lambert-93 (GRS 1980, parallels 44 and 49 N, origin 46.5 N 3 E, false origin 700000 /
            // 6600000): 48.8566 N 2.3522 E is E 652469.023, N 6862035.259.
            var p = OnEllipsoid(6378137.0, 298.257222101);
            p.originLatitude = Dms(46.5, 0, 0);
            p.meridianLongitude = Dms(3, 0, 0);
            p.southParallel = Dms(44, 0, 0);
            p.northParallel = Dms(49, 0, 0);
            p.falseEasting = 700000.0;
            p.falseNorthing = 6600000.0;
            // Runs after both parallels and the origin are set, ahead of the forward call.
            p.LambertDoubleConformalOriginLength();
            var node = new gpsnode();
            node.grec.newobs = new earthcoord(Dms(48.8566, 0, 0), Dms(2.3522, 0, 0), 0.0);

            Assert.True(p.LambertDoubleConformal(ref node));
            // The asserts are read after this call, and they include the 700000 / 6600000 false
            // origin.
            p.LambertConformalAddMapOffset(ref node, false);

            Assert.Equal(652469.023, node.grec.newc.x, 3);
            Assert.Equal(6862035.259, node.grec.newc.y, 3);
        }

        [Fact]
        public void UtmWithTheEastingSignFlagNegatesTheGridEastingOnceAndGoesBack()
        {
            var settings = DependencyManager.Get<ICoordinateSystemManager>();
            // Set once before both runs, so the two projections differ only in ENegate.
            settings.UseBrimetoGeodeticLibrary = false;
            var p = OnEllipsoid(6378137.0, 298.257223563);
            var point = new earthcoord(Dms(52, 0, 0), Dms(5, 0, 0), 0.0);
            var node = new gpsnode();
            node.grec.newobs = point;
            Assert.True(p.UniversalMercator(ref node));
            // The unflagged result, the reference for the flagged run.
            var plain = node.grec.newc;

            settings.ENegate = true;
            node = new gpsnode();
            node.grec.newobs = point;
            Assert.True(p.UniversalMercator(ref node));
            // With ENegate the easting changes sign and the northing does not: an easting x
            // becomes −x, to three places.
            Assert.Equal(-plain.x, node.grec.newc.x, 3);
            Assert.Equal(plain.y, node.grec.newc.y, 3);

            node.grec.newobs = new earthcoord(0.0, 0.0, 0.0);
            // The inverse starts from the negated easting, so a match shows it undoes the sign
            // exactly once.
            Assert.True(p.InverseUniversalMercator(ref node));
            Assert.Equal(point.lat, node.grec.newobs.lat, 8);
            Assert.Equal(point.lon, node.grec.newobs.lon, 8);
        }

        [Fact]
        public void InverseLambertAndAlbersReturnThePointTheyProjected()
        {
            var point = new earthcoord(Dms(48.8566, 0, 0), Dms(2.3522, 0, 0), 0.0);
            var lambert = OnEllipsoid(6378137.0, 298.257222101);
            // One standard parallel here, against the two of Lambert-93 above.
            lambert.baseParallel = Dms(46, 0, 0);
            lambert.meridianLongitude = Dms(3, 0, 0);
            lambert.distortFactor = 1.0;
            var node = new gpsnode();
            node.grec.newobs = point;
            Assert.True(lambert.LambertConformal(ref node));
            node.grec.newobs = new earthcoord(0.0, 0.0, 0.0);
            Assert.True(lambert.InverseLambertConformal(ref node));
            Assert.Equal(point.lat, node.grec.newobs.lat, 9);
            Assert.Equal(point.lon, node.grec.newobs.lon, 9);

            // Albers on GRS 1980, standard parallels 29.5 and 45.5 N, origin 23 N 96 W.
            var albers = OnEllipsoid(6378137.0, 298.257222101);
            albers.southParallel = Dms(29.5, 0, 0);
            albers.northParallel = Dms(45.5, 0, 0);
            albers.originLatitude = Dms(23, 0, 0);
            // West longitudes are negative, so 96 W is −Dms(96, 0, 0).
            albers.meridianLongitude = -Dms(96, 0, 0);
            var north = new earthcoord(Dms(47, 0, 0), -Dms(100, 0, 0), 0.0);
            node = new gpsnode();
            node.grec.newobs = north;
            Assert.True(albers.AlbersEqualArea(ref node, false));
            node.grec.newobs = new earthcoord(0.0, 0.0, 0.0);
            Assert.True(albers.InverseAlbersEqualArea(ref node, false));
            Assert.Equal(north.lat, node.grec.newobs.lat, 9);
            Assert.Equal(north.lon, node.grec.newobs.lon, 9);
        }

        [Fact]
        public void CalibratedLocalGridGoesBackToTheWgs84PointItProjected()
        {
            // A plane calibration that shifts, turns 1 degree and scales by 1.0001, on a grid with
            // a false easting of 500000.
            var p = new localgrid { meridianLongitude = Dms(5, 0, 0), distortFactor = 1.0, falseEasting = 500000.0 };
            p.calib = new gpscalibrec();
            p.calib.gcal.validparams = true;
            p.calib.gcal.ctype = CalibrationType.CalibPlane;
            // pars[0] and pars[1] carry the shift, and pars[4] and pars[5] carry scale times the
            // cosine and sine of the turn: 1.0001·cos 1° ≈ 0.99995 and 1.0001·sin 1° ≈ 0.017454.
            p.calib.gcal.pars[0] = 100.0;
            p.calib.gcal.pars[1] = -50.0;
            p.calib.gcal.pars[4] = 1.0001 * Math.Cos(Math.PI / 180.0);
            p.calib.gcal.pars[5] = 1.0001 * Math.Sin(Math.PI / 180.0);
            var point = new earthcoord(Dms(52, 0, 0), Dms(5, 10, 0), 0.0);
            var node = new gpsnode();
            node.grec.wgs84 = point;

            Assert.True(p.transform(ref node, true, null));
            node.grec.newobs = new earthcoord(0.0, 0.0, 0.0);
            Assert.True(p.inversetransform(ref node, null));
            Assert.Equal(point.lat, node.grec.newobs.lat, 9);
            Assert.Equal(point.lon, node.grec.newobs.lon, 9);
        }

        [Fact]
        public void TopocentricKeepsTheHeightOfAPointOnTheBaseHeightAndGoesBack()
        {
            var p = new topocentric();
            p.baseGeog = new earthcoord(Dms(52, 0, 0), Dms(5, 0, 0), 0.0);
            p.basePlane = new coord(1000.0, 2000.0, 10.0);
            // About 1 km east of the base, on the same ellipsoidal height.
            var point = new earthcoord(Dms(52, 0, 0), Dms(5, 0, 0) + 1000.0 / (6391000.0 * Math.Cos(Dms(52, 0, 0))), 0.0);
            // The longitude offset is 1000 m over the parallel's radius, 6391000·cos 52° ≈ 3.93
            // million m, which gives about 0.000254 rad.
            var node = new gpsnode();
            node.grec.newobs = point;

            Assert.True(p.transform(ref node, false, null));
            // The point lies due east of the base, so the northing stays at the base's 2000 to the
            // metre. The height stays at the base's 10 to the centimetre, since the point has the
            // base's ellipsoidal height.
            Assert.Equal(2000.0, node.grec.newc.y, 0);
            Assert.Equal(10.0, node.grec.newc.z, 2);

            node.grec.newobs = new earthcoord(0.0, 0.0, 0.0);
            Assert.True(p.inversetransform(ref node, null));
            Assert.Equal(point.lat, node.grec.newobs.lat, 9);
            Assert.Equal(point.lon, node.grec.newobs.lon, 9);
            // The ellipsoidal height comes back as the input's 0, to the millimetre.
            Assert.Equal(0.0, node.grec.newobs.alt, 3);
        }
    }
}
