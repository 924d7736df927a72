using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Types;
using Xunit;

namespace Solvarix.Tests.Tools
{
    public class TimeBombTests
    {
        // The start checks the time bomb; its expiry date plus grace period lies in the past, so the
        // app counts as expired (the reminder branch before the date is not reachable today).
        [Fact]
        public void TimeBombHasExpired()
        {
            Assert.True(TimeBomb.Expired());
        }
    }

    [Collection("DependencyManager")]
    public class CalibrationAdjustmentTests : IDisposable
    {
        public CalibrationAdjustmentTests()
        {
            DependencyManager.ResetService();
            DependencyManager.Add<IGNSSSettingManager, GnssSettingValues>(InjectionType.SingleInstance);
        }

        public void Dispose() { DependencyManager.ResetService(); }

        // A grid point of a site calibration; its constructor reads the GNSS driver, so the
        // test fills the fields the plane adjustment reads.
        private static calibobsrec Point(double px, double py, double ax, double ay)
        {
            var ob = (calibobsrec)RuntimeHelpers.GetUninitializedObject(typeof(calibobsrec));
            ob.planecoordindex = 0;
            ob.idtype = 3;
            ob.wt = 1.0;
            ob.planecoord = new coord(px, py, 0);
            ob.adjustcoord = new coord(ax, ay, 0);
            return ob;
        }

        // K3: the horizontal site calibration by least squares. Hand-worked: x' = 100 - py and
        // y' = 200 + px (shift 100/200, a quarter turn, scale 1) fits the three points exactly.
        [Fact]
        public void PlaneAdjustmentFindsTheHandWorkedSimilarity()
        {
            var calib = new gpscalibrec();
            calib.gcal.ctype = CalibrationType.Localized;
            calib.obs.Add(Point(0, 0, 100, 200));
            calib.obs.Add(Point(10, 0, 100, 210));
            calib.obs.Add(Point(0, 10, 90, 200));

            Assert.True(new adjustplane().doleastsquares(ref calib));

            Assert.True(calib.gcal.validparams);
            Assert.Equal(100.0, calib.gcal.pars[0], 6);
            Assert.Equal(200.0, calib.gcal.pars[1], 6);
            Assert.Equal(1.0, calib.gcal.pars[3], 6);
            Assert.Equal(0.0, calib.gcal.pars[4], 6);
            Assert.Equal(1.0, calib.gcal.pars[5], 6);
            Assert.Equal(90.0, calib.gcal.pars[2], 6);
            Assert.Equal(0.0, calib.gcal.s0, 6);
            Assert.All(calib.obs, ob => Assert.Equal(0.0, ob.residual.x, 6));
        }

        // With one point there are more unknowns than observations: no solution is stored.
        [Fact]
        public void PlaneAdjustmentWithTooFewPointsFails()
        {
            var calib = new gpscalibrec();
            calib.gcal.ctype = CalibrationType.Localized;
            calib.obs.Add(Point(0, 0, 100, 200));

            Assert.False(new adjustplane().doleastsquares(ref calib));
        }
    }

    public class ResectionTests
    {
        private static readonly coord Station = new coord(1000, 2000, 50);

        // Observations to known targets from the station at (1000, 2000, 50); each horizontal
        // reading is the grid bearing less the orientation; zenith 90 and no distances when angleOnly.
        private static resnode Setup(out IStore store, StationCalcs calctype, bool angleOnly, double orientation = 0.0)
        {
            var targets = new Dictionary<int, coord>
            {
                [0] = new coord(1000, 2100, 50),
                [1] = new coord(1080, 1950, 50),
                [2] = new coord(930, 1960, 50),
            };
            store = TargetStore.Create(targets);
            var node = new resnode();
            node.resheader.calctype = calctype;
            node.resheader.scale_factor = 1.0;
            node.resheader.theoht = 1.5;
            foreach (var target in targets)
            {
                double dx = target.Value.x - Station.x, dy = target.Value.y - Station.y;
                double bearing = Math.Atan2(dx, dy) * 180.0 / Math.PI - orientation;
                var ob = new resobstype();
                ob.target_number = target.Key;
                ob.valid = true;
                ob.obsextra_index = 0;
                ob.Hz_Ang = bearing < 0 ? bearing + 360.0 : bearing;
                ob.V_Ang = 90.0;
                ob.Dist = angleOnly ? 0.0 : Math.Sqrt(dx * dx + dy * dy);
                node.resobs.Add(ob);
            }
            return node;
        }

        // M1: free station by Helmert from distances and directions, as RecalcResec runs it.
        [Fact]
        public void HelmertResectionFindsTheStation()
        {
            var node = Setup(out var store, StationCalcs.Helmert, false, 30.0);

            Assert.True(resec.RecalcResec(store, ref node, 0));

            Assert.True(node.resheader.coordvalid);
            Assert.Equal(Station.x, node.resheader.c.x, 2);
            Assert.Equal(Station.y, node.resheader.c.y, 2);
            Assert.Equal(30.0, node.resheader.orientation, 3);
            // Level sights to targets at 50: the instrument is at 50, its mark 1.5 below.
            Assert.Equal(48.5, node.resheader.c.z, 3);
        }

        // The least-squares free station iterates from the Helmert start to the station and the
        // orientation of the horizontal circle.
        [Fact]
        public void LeastSquaresResectionFindsStationAndOrientation()
        {
            var node = Setup(out var store, StationCalcs.LeastSquares, false, 30.0);

            Assert.True(resec.RecalcResec(store, ref node, 0));

            Assert.True(node.resheader.coordvalid);
            Assert.Equal(Station.x, node.resheader.c.x, 2);
            Assert.Equal(Station.y, node.resheader.c.y, 2);
            Assert.Equal(30.0, node.resheader.orientation, 3);
        }

        // Helmert needs distances: with directions only there is nothing to fit.
        [Fact]
        public void HelmertResectionWithoutDistancesFails()
        {
            var node = Setup(out var store, StationCalcs.Helmert, true);

            Assert.False(resec.RecalcResec(store, ref node, 0));
            Assert.False(node.resheader.coordvalid);
        }

        // Three directions alone fix the station by Tienstra's weights.
        [Fact]
        public void TienstraResectionFromDirectionsOnly()
        {
            var node = Setup(out var store, StationCalcs.Tienstra, true);

            Assert.True(resec.RecalcResec(store, ref node, 0));

            Assert.Equal(Station.x, node.resheader.c.x, 2);
            Assert.Equal(Station.y, node.resheader.c.y, 2);
        }
    }

    public class MeasurementCorrectionTests
    {
        // The corrected sight the resections rest on: a slope distance of 100 at zenith 60 gives
        // a horizontal distance of 100 sin 60 and a height difference of 100 cos 60; the grid
        // scale applies to the horizontal distance only.
        [Fact]
        public void SlopeSightGivesHorizontalDistanceAndHeightDifference()
        {
            var settings = Brimeto.Solvarix.Storage.Core.Model.ObservationExtraPropertyModel.Default;
            settings.Scale = 0.9996;

            Assert.True(tollim.CorrectMeasurement(ref settings, 100.0, 45.0, 60.0, 0.0, 0.0,
                out double slope, out double hz, out double zenith, out double horizontal, out double dH));

            Assert.Equal(100.0, slope, 9);
            Assert.Equal(45.0, hz, 9);
            Assert.Equal(60.0, zenith, 9);
            Assert.Equal(100.0 * Math.Sin(Math.PI / 3) * 0.9996, horizontal, 9);
            Assert.Equal(50.0, dH, 9);

            // Without scaling the caller's scale is set aside for the call and put back.
            tollim.CorrectMeasurementWithoutScaling(ref settings, 100.0, 45.0, 60.0, 0.0, 0.0,
                out _, out _, out _, out horizontal, out _);
            Assert.Equal(100.0 * Math.Sin(Math.PI / 3), horizontal, 9);
            Assert.Equal(0.9996, settings.Scale);
        }
    }

    [Collection("DependencyManager")]
    public class CoordinateSystemFilterTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "solvarix-crs-" + Guid.NewGuid().ToString("N"));
        private readonly CoordinateSystemManagerValues _manager = new CoordinateSystemManagerValues();

        public CoordinateSystemFilterTests()
        {
            Directory.CreateDirectory(_folder);
            DependencyManager.ResetService();
            DependencyManager.Add<ICoordinateSystemManager, CoordinateSystemManagerValues>(InjectionType.SingleInstance);
        }

        public void Dispose()
        {
            DependencyManager.ResetService();
            Directory.Delete(_folder, true);
        }

        // The coordinate-system bounding boxes file in the fixed folder: entries written, read
        // back, filtered by position, and the default map position set from a system's box.
        [Fact]
        public void BoundingBoxEntriesAreReadAndFilterByPosition()
        {
            File.WriteAllText(Path.Combine(_folder, "CRSBoundingBoxes.xml"),
                "<CRSBoundingBoxes>" +
                "<CRS><Name>Netherlands RD</Name><SystemId>28992</SystemId><MinimumLatitude>50.7</MinimumLatitude><MaximumLatitude>53.7</MaximumLatitude><MinimumLongitude>3.2</MinimumLongitude><MaximumLongitude>7.3</MaximumLongitude></CRS>" +
                "<CRS><Name>Belgian Lambert 72</Name><SystemId>31370</SystemId><MinimumLatitude>49.5</MinimumLatitude><MaximumLatitude>51.5</MaximumLatitude><MinimumLongitude>2.5</MinimumLongitude><MaximumLongitude>6.4</MaximumLongitude></CRS>" +
                "</CRSBoundingBoxes>");
            var filter = new CRSFilter();

            filter.LoadBoundingBoxes(_folder);

            Assert.Equal(new List<string> { "Netherlands RD" }, filter.FilterCRSForName(52.1, 5.1));
            Assert.Equal(new List<string> { "28992", "31370" }, filter.FilterCRSForId(51.0, 4.0));
            Assert.Empty(filter.FilterCRSForName(40.0, 4.0));

            filter.SetDefaultMapLatLon("31370");
            var manager = DependencyManager.Get<ICoordinateSystemManager>();
            Assert.Equal(50.5, manager.latitude_default, 6);
            Assert.Equal(4.45, manager.longitude_default, 6);
        }

        // The splash page builds the bounding boxes file from the coordinate system database:
        // one entry per system, spanning its zones' extents.
        [Fact]
        public void BoundingBoxFileIsBuiltFromTheDatabaseAndFoundByPosition()
        {
            File.WriteAllText(Path.Combine(_folder, "CoordSystemDatabase.xml"),
                "<CoordSystemDatabase databaseVersion=\"1\">" +
                "<ZoneGroup id=\"3\" name=\"Germany\">" +
                "<Zone id=\"301\" name=\"Gauss-Krueger Zone 3\" box=\"7.5 47.3 10.5 55.1\" />" +
                "<Zone id=\"302\" name=\"Gauss-Krueger Zone 4\" box=\"10.5 47.3 13.5 54.7\" />" +
                "</ZoneGroup>" +
                "<ZoneGroup id=\"4\" name=\"France\"><Zone id=\"401\" name=\"Lambert-93\" box=\"-5.2 41.3 9.6 51.1\" /></ZoneGroup>" +
                "<ZoneGroup id=\"5\" name=\"Spain\"><Zone id=\"501\" name=\"ED50 UTM 30 North\" /></ZoneGroup>" +
                "</CoordSystemDatabase>");

            new CRSFilter().CreateCRSBoundingBoxXML(_folder).Save(Path.Combine(_folder, "CRSBoundingBoxes.xml"));
            var filter = new CRSFilter();
            filter.LoadBoundingBoxes(_folder);

            Assert.Equal(2, filter.CrsBoundingBoxes.Count);
            Assert.Equal(new List<string> { "Germany" }, filter.FilterCRSForName(48.1, 11.6));
            Assert.Equal(new List<string> { "3", "4" }, filter.FilterCRSForId(49.0, 8.0));
            Assert.Empty(filter.FilterCRSForName(40.4, -3.7));
        }

        [Fact]
        public void MissingBoundingBoxFileLeavesNoEntries()
        {
            var filter = new CRSFilter();

            filter.LoadBoundingBoxes(_folder);

            Assert.Empty(filter.CrsBoundingBoxes);
            Assert.Empty(filter.FilterCRSForName(52.1, 5.1));
        }
    }

    public class SkyplotTests
    {
        // The skyplot dialog counts satellites per system from the receiver's satellite data.
        [Fact]
        public void SkyplotCountsSatellitesPerSystemAndKeepsThePdop()
        {
            var skyplot = new Skyplot();
            var sats = new List<satrec>
            {
                new satrec { type = sattype.gps, satno = 1 },
                new satrec { type = sattype.gps, satno = 2 },
                new satrec { type = sattype.galileo, satno = 11 },
            };

            skyplot.OnNext(new GNSSSatelliteData(sats, 1.8f));

            Assert.Equal(2, skyplot.SatelliteCount(sattype.gps));
            Assert.Equal(1, skyplot.SatelliteCount(sattype.galileo));
            Assert.Equal(0, skyplot.SatelliteCount(sattype.beidou));
            Assert.Equal(1.8f, skyplot.Pdop());

            // With one system selected, only its satellites are kept on the next update.
            skyplot.SatelliteType(sattype.galileo);
            skyplot.OnNext(new GNSSSatelliteData(sats, 2.0f));
            Assert.Equal(0, skyplot.SatelliteCount(sattype.gps));
            Assert.Equal(1, skyplot.SatelliteCount(sattype.galileo));
        }
    }

    public class CurbSplineTests
    {
        // A closed spline through the corners of a square ends where it starts.
        [Fact]
        public void ClosedSplineEndsWhereItStarts()
        {
            var anchors = new List<coord> { new coord(0, 0, 0), new coord(10, 0, 0), new coord(10, 10, 0), new coord(0, 10, 0) };
            var pts = new List<coord>();

            Assert.True(curbspline.GetCurbSpline(anchors, ref pts, 1.0, true));

            Assert.Equal(pts[0].x, pts[pts.Count - 1].x, 6);
            Assert.Equal(pts[0].y, pts[pts.Count - 1].y, 6);
        }
    }
}
