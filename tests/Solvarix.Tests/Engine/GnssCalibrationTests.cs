using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Core.Driver.Droid;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;
using Solvarix.Tests.CoordinateSystem;
using Solvarix.Tests.Storage;
using Xunit;
using SolvarixEngine = Brimeto.Solvarix.Core.Base.Solvarix;
using SolvarixModel = Brimeto.Solvarix.Core.Model.Model;

namespace Solvarix.Tests.Engine
{
    /// <summary>
    /// GNSS site calibration (K3) through the engine as the app drives it: the GNSS picker's
    /// respond_menu_gpscalib opens the workflow, its bar buttons go through
    /// BroadcastMainButtonEvent, the tapped known point through SendCoordinates, the backsight
    /// confirm and results dialogs are answered on their events as the dialogs do, and positions
    /// reach the engine through the program's own Android-GPS unit (018 GPS_Dev_MobileDevice) as
    /// the location service hands them to it. The project's grid is UTM 32 North on WGS 84.
    /// </summary>
    [Collection("DependencyManager")]
    public class GnssCalibrationTests : IDisposable
    {
        private const string Project = "site";
        private readonly ISolvarix _s;
        private readonly TempFolders _folders;

        public GnssCalibrationTests()
        {
            _ = global::Android.App.Application.Context ?? new global::Android.App.Application();
            DependencyManager.ResetService();
            WorkflowTests.RegisterEngineServices();
            DependencyManager.Add<IGnssDeviceFactory, Receivers>();
            DependencyManager.Add<IBrimetoLicensingV2, Brimeto.Solvarix.Core.Driver.Licensing.BrimetoLicensingV2_Android>(InjectionType.SINGLETON);
            foreach (var host in new[] { typeof(INavigationManager), typeof(INotificationManager), typeof(IToastManager), typeof(ISounds), typeof(ICompassUnit), typeof(IGeomagneticField), typeof(IVersionInfo),
                                         typeof(IAuthenticationHandler), typeof(IServiceUrlProvider), typeof(ILicensingPreferencesShared), typeof(IProxyInfoProvider) })
                WorkflowTests.Register(host);
            DependencyManager.Add<ISolvarix, SolvarixEngine>(InjectionType.SINGLETON);

            var settings = DependencyManager.Get<IGNSSSettingManager>();
            settings.Survey_SystemSelected = "1,World wide/UTM";
            settings.Survey_ZoneSelected = "103,32 North";
            settings.Survey_DatumSelected = "1,0,1,WGS 1984";
            settings.Survey_GeoidSelected = "0,None";

            _folders = (TempFolders)DependencyManager.Get<IFolderProvider>();
            _s = DependencyManager.Get<ISolvarix>();
            SolvarixModel.Instance.ApplicationManager.iSolvarix = _s;
        }

        public void Dispose()
        {
            _folders.Dispose();
            DependencyManager.ResetService();
        }

        private async Task CreateAndOpen()
        {
            TestTemplate.WriteGlobal((RecordingDiagnostics)DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>(), _folders, "site");
            await _s.Store.CreateEmptyProject(Project, "site", "calibration", "test");
            await Reopen();
        }

        private Task Reopen()
        {
            return _s.Store.LoadSurvey(new SolvarixProjectModel { Name = Project }, null, false, CancellationToken.None);
        }

        public class Receivers : IGnssDeviceFactory
        {
            public IGNSSUnit GetGnssUnit(ISolvarix solvarix, gpsmanufacturer gnssManufacturer, GpsModel gnssModel, BrimetoPrecisionSDKparams brimetoPrecisionSdKparams)
                => gnssManufacturer == gpsmanufacturer.android ? new GPS_Dev_MobileDevice(solvarix, SolvarixModel.Instance.StakeoutModel, SolvarixModel.Instance.ApplicationManager) : null;
        }

        /// <summary>
        /// The phone's own receiver, chosen as the receiver dialog chooses it and started: it runs once its location
        /// service has connected on the UI loop.
        /// </summary>
        private GPS_Dev_MobileDevice ChooseAndroidReceiver()
        {
            _s.SetGNSSdevice(gpsmanufacturer.android, GpsModel.Emulator, TrotterGnssAntenna.Intern, "", null, null, 0);
            _s.TurnOnGNSS(false);
            global::Android.OS.Looper.MainLooper.RunAndWait(() => { });
            Assert.True(_s.GNSSUnit.Running);
            return Assert.IsType<GPS_Dev_MobileDevice>(_s.GNSSUnit);
        }

        /// <summary>A fix from the location service, handed to the unit on the UI loop.</summary>
        private static void Fix(GPS_Dev_MobileDevice unit, double lat, double lon, double alt)
        {
            var location = new global::Android.Locations.Location("gps") { Latitude = lat, Longitude = lon, Altitude = alt, Accuracy = 0.02f };
            global::Android.OS.Looper.MainLooper.RunAndWait(() => unit.HandleLocationChanged(null, new global::Android.Locations.LocationChangedEventArgs(location)));
        }

        /// <summary>The grid coordinate of a WGS 84 position in the project's system.</summary>
        private coord Grid(double lat, double lon, double alt)
        {
            return _s.CoordinateSystem.DeriveCoordFromWGS84WithNoCalibration(new earthcoord(lat * Math.PI / 180.0, lon * Math.PI / 180.0, alt));
        }

        /// <summary>
        /// One calibration point: the next step's tap on the known point, its confirm as both
        /// plan and height, then the measure button with the receiver at the point's position.
        /// </summary>
        private void Observe(GPS_Dev_MobileDevice unit, int known, (double lat, double lon, double alt) at)
        {
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.nextstep);
            var coords = new List<coord> { _s.Store.coordAtIndex(known) };
            var indices = new List<int> { known };
            _s.SendCoordinates(ref coords, ref indices, messageid.SendBackSightCoords);
            Measure(unit, at);
        }

        private void Measure(GPS_Dev_MobileDevice unit, (double lat, double lon, double alt) at)
        {
            Fix(unit, at.lat, at.lon, at.alt);
            _s.GNSS_Respond_AcceptClick();
        }

        [Fact]
        public async Task SiteCalibration_K3_FitsTheKnownPointsAndIsSavedReportedAndLoaded()
        {
            await CreateAndOpen();
            var unit = ChooseAndroidReceiver();
            // Three positions about 100 m apart; the site grid is the UTM grid moved to a local
            // origin and 5 m up, so the fit is a shift with scale 1 and no rotation.
            var at = new[] { (50.1000, 8.7000, 120.0), (50.1009, 8.7000, 121.0), (50.1000, 8.7014, 119.0) };
            var known = new List<int>();
            foreach (var p in at)
            {
                coord g = Grid(p.Item1, p.Item2, p.Item3);
                known.Add(_s.Store.EnsureNodeExistsAndSendIndex(new coord(g.x - 478000.0, g.y - 5549000.0, g.z + 5.0)));
            }
            _s.MessageBoxEvent += (o, e) =>
            {
                if (e.Id == 2000)
                    e.ReturnCallback(DialogResult.OK, DimValue.DV_3D);
            };
            // The results dialog's save: the calibration file under the typed name, then the
            // report beside it.
            string cal = Path.Combine(_folders.Calibrations, "site.cal");
            string csv = cal + ".csv";
            _s.ShowDialogEvent += (o, e) =>
            {
                if (e.Id != (int)MessageBoxDialogType.ShowCalibrationResultsDialog)
                    return;
                Directory.CreateDirectory(_folders.Calibrations);
                Assert.True(_s.Store.SerializeCalibration(cal, e.intVal1));
                e.ReturnCallback(DialogResult.OK, csv);
            };

            _s.respond_menu_gpscalib();
            Assert.IsType<MBmodal_GNSScalibration>(_s.MBmodal);
            for (int i = 0; i < at.Length; i++)
                Observe(unit, known[i], at[i]);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.calibrationresults);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.finishandsave);

            // Saved with the project: read back, the fit is the shift the site grid was made with.
            Assert.Same(_s.Store.GetGPSCalibration(0), DependencyManager.Get<IGNSSSettingManager>().current_gpscalibrec);
            await Reopen();
            var calibration = _s.Store.GetGPSCalibration(0);
            Assert.True(calibration.gcal.validparams);
            Assert.Equal(3, calibration.obs.Count);
            Assert.Equal(1.0, calibration.gcal.pars[3], 6);
            Assert.Equal(-478000.0, calibration.gcal.centroid.x - calibration.gcal.pars[0], 3);
            Assert.Equal(-5549000.0, calibration.gcal.centroid.y - calibration.gcal.pars[1], 3);
            Assert.Equal(5.0, calibration.gcal.pars[6], 3);
            for (int i = 0; i < at.Length; i++)
            {
                var obs = calibration.obs[i];
                Assert.Equal(known[i], obs.planecoordindex);
                Assert.True(Math.Abs(obs.residual.x) < 0.001 && Math.Abs(obs.residual.y) < 0.001 && Math.Abs(obs.residual.z) < 0.001);
            }
            string[] report = File.ReadAllLines(csv);
            Assert.Equal("_GNSS_CalReport", report[0]);
            // The point rows follow the points heading and the column line.
            Assert.Equal(3, report.Length - Array.IndexOf(report, "_aa_CalibP") - 2);

            // The saved calibration file loads as the project's next session (the chooser's Load).
            _s.PresentLoadCalibration(cal);
            Assert.Equal(1, DependencyManager.Get<IGNSSSettingManager>().gpscalibsession);
            var loaded = _s.Store.GetGPSCalibration(1);
            Assert.Equal(3, loaded.obs.Count);
            Assert.Equal(calibration.gcal.pars[6], loaded.gcal.pars[6], 6);
        }

        [Fact]
        public async Task TiltedPoint_ALongerPole_MovesItsTipDownThePole()
        {
            await CreateAndOpen();
            double lat = 50.1 * Math.PI / 180.0, lon = 8.7 * Math.PI / 180.0;
            var fix = new gpsnode();
            fix.grec.collectionmode = 10;
            fix.grec.antht = 2.0;
            fix.grec.wgs84 = new earthcoord(lat, lon, 120.0);
            fix.grec.tilt.wgs84Phase = new earthcoord(lat, lon, 122.0);
            int node = _s.Store.AddGPSnode(Grid(50.1, 8.7, 120.0), fix, false, false, false, 0, 0, false);

            Assert.True(_s.Store.AlterGPSantennaHeight(node, 3.0));

            var stored = (gpsnode)_s.Store.MoreDataAtPointNumberOK(_s.Store.GetAnyFreenode(node));
            Assert.Equal(119.0, stored.grec.wgs84.alt, 3);
            Assert.Equal(lat, stored.grec.wgs84.lat, 9);
        }

        [Fact]
        public async Task SiteCalibration_K3_ATapOnNoPoint_GivesNoTargetAndTheMeasurementNoObservation()
        {
            await CreateAndOpen();
            var unit = ChooseAndroidReceiver();
            string strip = null;
            _s.TopMessageEvent += (o, e) => strip = e.a_string;
            _s.respond_menu_gpscalib();

            // The search found no point under the tap.
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.nextstep);
            var coords = new List<coord>();
            var indices = new List<int>();
            _s.SendCoordinates(ref coords, ref indices, messageid.SendBackSightCoords);
            Measure(unit, (50.1, 8.7, 120.0));

            Assert.Equal("_messx47", strip);
            // The point is stored as a survey point, but the calibration takes no observation.
            Assert.Equal(1, _s.Store.NODE_FreenodeCount);
            Assert.Empty(_s.Store.GetCurrentGPScalibration().obs);
        }
    }
}
