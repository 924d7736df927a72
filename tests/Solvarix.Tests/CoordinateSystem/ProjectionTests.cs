using System;
using Brimeto.Solvarix.CoordinateSystem.Projection;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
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

        private static double Dms(double d, double m, double s) => (d + m / 60.0 + s / 3600.0) * Math.PI / 180.0;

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
            var rigi = node.grec.newobs;

            Assert.True(p.ObliqueMercatorSwiss(ref node));
            Assert.Equal(79520.05, node.grec.newc.x, 2);
            Assert.Equal(12273.44, node.grec.newc.y, 2);

            Assert.True(p.InverseObliqueMercatorSwiss(ref node));
            Assert.Equal(rigi.lat, node.grec.newobs.lat, 9);
            Assert.Equal(rigi.lon, node.grec.newobs.lon, 9);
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
            p.LambertDoubleConformalOriginLength();
            var node = new gpsnode();
            node.grec.newobs = new earthcoord(Dms(48.8566, 0, 0), Dms(2.3522, 0, 0), 0.0);

            Assert.True(p.LambertDoubleConformal(ref node));
            p.LambertConformalAddMapOffset(ref node, false);

            Assert.Equal(652469.023, node.grec.newc.x, 3);
            Assert.Equal(6862035.259, node.grec.newc.y, 3);
        }
    }
}
