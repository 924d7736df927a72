/*
 * Runs receiver jobs against a dependency container that the constructor fills fresh for each test
 * and Dispose clears again. The jobs cover licence requests, saving and reloading the chosen
 * receiver connection, creating, starting and stopping the GNSS unit, taking fixes into an open
 * project, stakeout verify tolerance, averaging and continuous logging, and NTRIP source-table
 * fetches from a local HTTP server. A few small checks cover compass smoothing, antenna height and
 * the elevation mask. Tests that store points call OpenProject first, then ChooseRover, and only
 * then turn the receiver on. The "DependencyManager" collection keeps these tests from running
 * alongside other tests that use the same static container.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Core.Driver.Licensing;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Ssi;
using Solvarix.Tests.Cloud;
using Solvarix.Tests.CoordinateSystem;
using Solvarix.Tests.Engine;
using Solvarix.Tests.Storage;
using Xunit;
using SolvarixEngine = Brimeto.Solvarix.Core.Base.Solvarix;

namespace Solvarix.Tests.Driver
{
    /// <summary>
    /// Receiver jobs through the engine and the driver part (018) as SolvarixApplication joins
    /// them: the GNSS device factory and the licence client of 018, the engine of 015, the host's
    /// screens and devices answering defaults, the stand-in receiver answering with the setting.
    /// </summary>
    [Collection("DependencyManager")]
    public class ReceiverJobTests : IDisposable
    {
        private readonly ISolvarix _s;
        /// <summary>
        /// Disposed in Dispose; the cast needs the container's folder provider to be a TempFolders,
        /// or the constructor throws.
        /// </summary>
        private readonly TempFolders _folders;

        public ReceiverJobTests()
        {
            // The host's application object, as the Android host creates it before OnCreate.
            _ = global::Android.App.Application.Context ?? new global::Android.App.Application();
            // Clears every registration left by an earlier test before this test registers its
            // own.
            DependencyManager.ResetService();
            WorkflowTests.RegisterEngineServices();
            // The real device factory and licence client are registered here, so the tests reach
            // the same driver code the app uses.
            DependencyManager.Add<IGnssDeviceFactory, GnssDeviceFactory>();
            DependencyManager.Add<IBrimetoLicensingV2, BrimetoLicensingV2_Android>(InjectionType.SINGLETON);
            // As a singleton, every service that resolves the authentication handler gets the same
            // signed-in user.
            DependencyManager.Add<IAuthenticationHandler, SignedInUser>(InjectionType.SINGLETON);
            foreach (Type host in new[] { typeof(INavigationManager), typeof(INotificationManager), typeof(IToastManager), typeof(ISounds),
                                          typeof(ICompassUnit), typeof(IGeomagneticField), typeof(IVersionInfo),
                                          typeof(IServiceUrlProvider), typeof(ILicensingPreferencesShared), typeof(IProxyInfoProvider) })
                ProjectJobTests.Register(host);
            // The engine is registered last and resolved only after all registrations, so any
            // service it asks the container for while it is built is already there.
            DependencyManager.Add<ISolvarix, SolvarixEngine>(InjectionType.SINGLETON);

            _folders = (TempFolders)DependencyManager.Get<IFolderProvider>();
            _s = DependencyManager.Get<ISolvarix>();
            // Code that reaches the engine through the model singleton gets this test's instance
            // rather than one left from an earlier test.
            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix = _s;
        }

        /// <summary>
        /// Teardown runs in reverse order of setup: the static receiver setting goes first, so a
        /// setting made by one test cannot answer the next.
        /// </summary>
        public void Dispose()
        {
            // ReceiverStart sets this static; if it were left set, later tests would meet a
            // receiver that answers.
            ReceiverSetting.Current = null;
            _folders.Dispose();
            DependencyManager.ResetService();
        }

        private static BrimetoPrecisionSDKparams Bluetooth()
        {
            // The address is the value the round-trip test expects to read back after saving and
            // reloading.
            return new BrimetoPrecisionSDKparams { Connection = TrmConnectionType.Bluetooth, BTAdress = "00:11:22:33:44:55" };
        }

        /// <summary>
        /// Returns what SetGNSSdevice reports; ChosenReceiver_L1 asserts true, and the other tests
        /// call it for its side effect of setting _s.GNSSUnit.
        /// </summary>
        private bool ChooseRover()
        {
            return _s.SetGNSSdevice(gpsmanufacturer.brimeto, GpsModel.GPS_Model_Datatypes_AllTypes_Brimeto_RSeries, TrotterGnssAntenna.Intern, "", null, Bluetooth(), 0);
        }

        /// <summary>
        /// WriteGlobal puts the template named "site" into the test folders before
        /// CreateEmptyProject names that template. LoadSurvey then opens the new project, so
        /// accepted fixes have a store to go into.
        /// </summary>
        private async Task OpenProject()
        {
            TestTemplate.WriteGlobal((RecordingDiagnostics)DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>(), _folders, "site");
            await _s.Store.CreateEmptyProject("rover", "site", "receiver jobs", "test");
            await _s.Store.LoadSurvey(new SolvarixProjectModel { Name = "rover" }, null, false, CancellationToken.None);
        }

        [Fact]
        public void LicenceStep_A1_Refuses()
        {
            // The call blocks on .Result, so the licence outcome is known before the driver list
            // is read.
            LicensingResult result = DependencyManager.Get<IBrimetoLicensingV2>().GetLicenseAsync().Result;

            Assert.True(result.IsError);
            Assert.StartsWith("No licence available", Assert.Single(result.MessageList));
            // No receiver driver is offered to a user the licence server refused.
            Assert.Empty(DependencyManager.Get<IGNSSDriverModel>().Drivers);
        }

        [Fact]
        public void LicenceStep_A1_OfflineWithoutACachedUser_ReportsTheHeartBeatExpired()
        {
            // The current network is saved and then cleared, so the licence request runs as if the
            // device were offline.
            var network = global::Android.Net.ConnectivityManager.Network;
            global::Android.Net.ConnectivityManager.Network = null;
            try
            {
                LicensingResult result = DependencyManager.Get<IBrimetoLicensingV2>().GetLicenseAsync().Result;

                Assert.True(result.IsError);
                Assert.Equal("HeartBeatExpired", Assert.Single(result.MessageList));
            }
            finally
            {
                // Restored in finally, so a failing assertion cannot leave the static network
                // cleared for later tests.
                global::Android.Net.ConnectivityManager.Network = network;
            }
        }

        [Fact]
        public void ChosenReceiverConnection_IsStoredAndReadBackWithTheSettings()
        {
            // Round trip of the rover's manufacturer, model, connection and external antenna
            // through ModelSerialiser.
            var model = DependencyManager.Get<IGNSSDriverModel>();
            model.gps7_manu = gpsmanufacturer.brimeto;
            model.gps7_model = GpsModel.GPS_Model_Datatypes_AllTypes_Brimeto_RSeries;
            model.TrmPSDK_GNSS = Bluetooth();
            model.gps7_extAntenna = TrotterGnssAntenna.ASH111660;

            Brimeto.Solvarix.Core.Base.ModelSerialiser.Save(_s);
            // With the connection cleared, the assertions below pass only if
            // loadSolvarixGNSSDevice builds it back from what Save wrote.
            model.TrmPSDK_GNSS = null;
            Brimeto.Solvarix.Core.Base.ModelSerialiser.loadSolvarixGNSSDevice();

            Assert.Equal(TrmConnectionType.Bluetooth, model.TrmPSDK_GNSS.Connection);
            Assert.Equal("00:11:22:33:44:55", model.TrmPSDK_GNSS.BTAdress);
            // The rover's external antenna survives the base device's load that follows it.
            Assert.Equal(TrotterGnssAntenna.ASH111660, model.gps7_extAntenna);
        }

        [Fact]
        public void RoverAndBaseOfTheSameReceiver_KeepTheirOwnConnection()
        {
            var model = DependencyManager.Get<IGNSSDriverModel>();
            // Rover and base share manufacturer and model but get different connections: Bluetooth
            // for the rover, radio for the base.
            model.gps7_manu = model.gps7_basemanu = gpsmanufacturer.brimeto;
            model.gps7_model = model.gps7_basemodel = GpsModel.GPS_Model_Datatypes_AllTypes_Brimeto_RSeries;
            model.TrmPSDK_GNSS = Bluetooth();
            model.TrmPSDK_BaseGNSS = new BrimetoPrecisionSDKparams { Connection = TrmConnectionType.Radio };

            Brimeto.Solvarix.Core.Base.ModelSerialiser.Save(_s);
            Brimeto.Solvarix.Core.Base.ModelSerialiser.loadSolvarixGNSSDevice();

            // Comparing both values as one tuple shows which side went wrong if either connection
            // is taken from the other.
            Assert.Equal((TrmConnectionType.Bluetooth, TrmConnectionType.Radio), (model.TrmPSDK_GNSS.Connection, model.TrmPSDK_BaseGNSS.Connection));
        }

        [Fact]
        public void ChosenReceiver_L1_ComesFromTheFactory()
        {
            // The factory builds the unit named in the assertion below; choosing it does not start
            // it, so Running stays false until TurnOnGNSS.
            Assert.True(ChooseRover());

            Assert.IsType<GPSBrimetoRxxSSI>(_s.GNSSUnit);
            Assert.Equal(GpsModel.GPS_Model_Datatypes_AllTypes_Brimeto_RSeries, _s.GNSSUnit.GPS_model());
            Assert.False(_s.GNSSUnit.Running);
        }

        [Fact]
        public void ReceiverStart_L1_WithoutALicensedDriver_DoesNotConnect()
        {
            // A receiver that would answer; the licence step offers no driver to reach it.
            ReceiverSetting.Current = new ReceiverSetting { Name = "R", Model = "R10", Latitude = 47.0, Longitude = 8.0, Height = 500 };
            // Waits for the licence request to finish before the receiver is chosen and started,
            // so the start sees the licence step's outcome.
            DependencyManager.Get<IBrimetoLicensingV2>().GetLicenseAsync().Wait();
            ChooseRover();

            _s.TurnOnGNSS(false);

            Assert.False(_s.GNSSUnit.Running);
        }

        [Fact]
        public void NoMaker_L1_GivesNoReceiver()
        {
            // With manufacturer none, SetGNSSdevice leaves no unit at all, rather than an idle
            // one.
            _s.SetGNSSdevice(gpsmanufacturer.none, GpsModel.Unknown, TrotterGnssAntenna.Intern, "", null, Bluetooth(), 0);

            Assert.Null(_s.GNSSUnit);
        }

        [Fact]
        public void StoppingAReceiver_L2_ThatIsOff_RunsTheCallback()
        {
            ChooseRover();
            bool called = false;

            // The unit was never started, yet the callback has already run by the time TurnOffGNSS
            // returns.
            _s.TurnOffGNSS(() => called = true);

            Assert.True(called);
            Assert.False(_s.GNSSUnit.Running);
        }

        [Fact]
        public async Task Measuring_E1_StoresTheHandedFixAndRefusesAnEmptyOne()
        {
            await OpenProject();
            ChooseRover();
            _s.TurnOnGNSS(false);
            string toast = null;
            // Each notification overwrites the captured text, so the assertion sees the most
            // recent one.
            _s.NotificationEvent += (o, e) => toast = e.Text;
            var fix = new gpsnode();
            // Only the new coordinate is set on the fix; everything else on its record stays at
            // its default.
            fix.grec.newc = new coord(500.0, 600.0, 45.0);

            // The measure button while the receiver has reported no position, then a fix handed to
            // the unit as the photo and waypoint paths do.
            _s.GNSS_Respond_AcceptClick();
            // With no position reported yet, the measure button answers with this notification
            // text and stores nothing.
            Assert.Equal("PositionOutOfBounds", toast);
            Assert.Equal(0, _s.Store.NODE_FreenodeCount);
            // This hands the fix straight to the unit, skipping the receiver, and one point is
            // stored at (500, 600).
            _s.GNSSUnit.AcceptPosition(fix, false, false, false, 0, 0);

            Assert.Equal(1, _s.Store.NODE_FreenodeCount);
            coord stored = new coord(0, 0, 0);
            Assert.True(_s.Store.coordAtIndex(ref stored, 0));
            Assert.Equal(500.0, stored.x, 6);
            Assert.Equal(600.0, stored.y, 6);
            // After acceptance the flags on the handed fix's record are all set; they were not set
            // when it was built.
            Assert.True(fix.grec.withinlimits && fix.grec.ageok && fix.grec.pointageok);
        }

        [Fact]
        public async Task PointVerify_J2_JudgesAFixByTheVerifyTolerance()
        {
            await OpenProject();
            ChooseRover();
            _s.TurnOnGNSS(false);
            // Events are collected in the order they fire, one per accepted fix, so index 0
            // belongs to 500.02 and index 1 to 500.035.
            var stakeoutArgs = new System.Collections.Generic.List<StakeoutAcceptEventArgs>();
            _s.StakeoutAccept_Event += (o, e) => stakeoutArgs.Add(e);
            // A point verify on a target at (500, 600) as the GNSS stakeout starts it.
            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.mainButtonMode = MainButtonMode.stakeoutGPS;
            _s.Stakeout.SetMode(true);
            _s.Stakeout.VerifyMode = true;
            _s.Stakeout.C1 = new coord(500.0, 600.0, 0.0);
            _s.Stakeout.StartPointMode();

            // Fixes 2 cm and 3.5 cm east: within and beyond the verify tolerance (3 cm), both within the stakeout one (4 cm).
            foreach (double east in new[] { 500.02, 500.035 })
            {
                var fix = new gpsnode();
                fix.grec.newc = new coord(east, 600.0, 0.0);
                _s.GNSSUnit.AcceptPosition(fix, false, false, false, 0, 0);
            }

            // Rounding to four places removes the floating-point rest of the subtraction; 500.035
            // − 500 is not exactly 0.035 as a double.
            Assert.Equal(new[] { 0.02, 0.035 }, stakeoutArgs.Select(e => Math.Round(e.h_err, 4)));
            Assert.Equal(new[] { true, false }, stakeoutArgs.Select(e => e.h_ok));
        }

        [Fact]
        public async Task Averaging_E2_StoppedBeforeAnyEpoch_StoresNoPoint()
        {
            await OpenProject();
            ChooseRover();
            _s.TurnOnGNSS(false);

            // Starting epoch collection puts the unit into averaging right away, before any epoch
            // has arrived.
            _s.StartEpochCollection(CollectionMode.Fourhz);
            Assert.True(_s.GNSSUnit.Averaging);
            // Stopping with no epochs collected ends averaging. It leaves the collection count at
            // -1 and stores no node.
            _s.GNSSUnit.StopAveragingUseData();

            Assert.False(_s.GNSSUnit.Averaging);
            Assert.Equal(-1, DependencyManager.Get<IGNSSDriverModel>().MeasureModeSettings.gpscoll_count);
            Assert.Equal(0, _s.Store.NODE_FreenodeCount);
        }

        [Fact]
        public void ContinuousLogging_E3_StartsAndStopsOnTheUnit()
        {
            ChooseRover();
            _s.TurnOnGNSS(false);

            // The interval is set before StartGNSSContinuous, so the run starts with it already
            // set.
            DependencyManager.Get<IGNSSDriverModel>().MeasureModeSettings.gpscoll_cont_interval = 5;

            _s.StartGNSSContinuous(ContinuousMode.byTime);
            Assert.Equal(ContinuousMode.byTime, _s.GNSSUnit.Continuous);
            // Stopping sets the unit's mode back to none and the collection count back to -1.
            _s.StopGNSSContinuous();

            Assert.Equal(ContinuousMode.none, _s.GNSSUnit.Continuous);
            Assert.Equal(-1, DependencyManager.Get<IGNSSDriverModel>().MeasureModeSettings.gpscoll_count);
        }

        [Fact]
        public void NtripSourceTable_L3_IsFetchedFromTheCasterAndParsed()
        {
            // Semicolon-separated NTRIP source-table records: two STR stream records, one CAS
            // caster record and the ENDSOURCETABLE terminator. The format field "RTCM 3.2" is
            // expected to map to RTCM_3 and "CMRx" to CMRX.
            const string table = "STR;MOUNT1;Zurich;RTCM 3.2;1004(1),1012(1);2;GPS+GLO;NET1;CHE;47.38;8.54;1;0;sNTRIP;none;B;N;9600;\n"
                               + "STR;CMRX2;Bern;CMRx;;2;GPS;NET1;CHE;46.95;7.45;0;0;sNTRIP;none;B;Y;4800;\n"
                               + "CAS;127.0.0.1;2101;Local;Op;0;CHE;47.00;8.00;0.0.0.0;0;\n"
                               + "ENDSOURCETABLE\n";
            // The local server answers every request with the table and records each request, so
            // the headers the client sent can be checked.
            using (var caster = new LocalHttpServer(r => new LocalHttpServer.Response { Body = table, ContentType = "text/plain" }))
            {
                SourceTable parsed = new Internet().GetSourceTable("127.0.0.1", caster.BaseUri.Port.ToString(), "user", "secret");

                Assert.Equal(new[] { "MOUNT1", "CMRX2" }, parsed.DataStreams.Select(s => s.MountPoint));
                Assert.Equal(SourceTable.DataFormatType.RTCM_3, parsed.DataStreams[0].DataFormat);
                Assert.Equal(SourceTable.DataFormatType.CMRX, parsed.DataStreams[1].DataFormat);
                Assert.Equal(47.38f, parsed.DataStreams[0].Latitude, 3);
                Assert.Single(parsed.Casters);
                // The client must send HTTP Basic authorization: "user:password" in ASCII,
                // Base64-encoded, after "Basic ".
                Assert.Equal("Basic " + Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("user:secret")), caster.Requests.Single().Headers["Authorization"]);
            }
        }

        [Fact]
        public void EmptyCasterReply_L3_GivesNoTable()
        {
            using (var caster = new LocalHttpServer(r => new LocalHttpServer.Response { Body = "", ContentType = "text/plain" }))
            {
                // A reply with an empty body gives null rather than an empty table.
                Assert.Null(new Internet().GetSourceTable("127.0.0.1", caster.BaseUri.Port.ToString(), "", ""));
            }
        }

        // A fetch that starts the receiver and finds no correction link on it stops the receiver again.
        [Fact]
        public void ReceiverSourceTable_L3_StartedForTheFetchWithoutALink_StopsAgain()
        {
            // A unit built outside the factory, so it needs no licensed driver to start.
            var unit = new FetchReceiver(_s);

            // Running is false only if the fetch, after starting the unit, stopped it again when
            // it found no link.
            Assert.Null(unit.GetSourceTable("127.0.0.1", "2101"));
            Assert.False(unit.Running);
        }

        /// <summary>
        /// The precision-SDK unit whose start, which needs a licensed driver, only marks it running
        /// and whose stop marks it stopped.
        /// </summary>
        private sealed class FetchReceiver : GPS_Dev_BrimetoPrecisionSDKParent
        {
            /// <summary>
            /// Passes the model singleton's stakeout model and application manager, the same ones
            /// the engine's other code reaches.
            /// </summary>
            public FetchReceiver(ISolvarix s) : base(s, Brimeto.Solvarix.Core.Model.Model.Instance.StakeoutModel, Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager) { }
            /// <summary>
            /// The assignment's value is returned, so a start always reports true.
            /// </summary>
            public override bool StartGPS() => Running = true;
            public override void StopGPS(bool sendShutdownGnss) => Running = false;
        }

        // Source-table positions are written with a decimal point whatever the device's locale.
        [Fact]
        public void NtripSourceTable_PositionsReadTheSameUnderACommaDecimalCulture()
        {
            // InvariantCulture is read-only, so a clone is changed instead. With a comma decimal
            // separator and a dot group separator, a culture-dependent parse would not read
            // "47.38" as 47.38.
            var comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
            comma.NumberFormat.NumberDecimalSeparator = ",";
            comma.NumberFormat.NumberGroupSeparator = ".";
            var saved = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = comma;
            try
            {
                var stream = SourceTable.NTRIPDataStream.ParseFromString("STR;MOUNT1;Zurich;RTCM 3.2;1004(1);2;GPS;NET1;CHE;47.38;8.54;1;0;sNTRIP;none;B;N;9600;");
                var caster = SourceTable.NTRIPCaster.ParseFromString("CAS;127.0.0.1;2101;Local;Op;0;CHE;47.00;8.25;0.0.0.0;0;");

                Assert.Equal(47.38f, stream.Latitude, 3);
                Assert.Equal(8.54f, stream.Longitude, 3);
                Assert.Equal(47.0, caster.Latitude, 6);
                Assert.Equal(8.25, caster.Longitude, 6);
            }
            finally
            {
                // CurrentCulture belongs to the thread, so it is restored in finally before the
                // thread runs other tests.
                System.Globalization.CultureInfo.CurrentCulture = saved;
            }
        }

        // The compass heading is smoothed the short way round north: from 350 a reading of 20
        // moves the heading a fifth of the 30 degrees, to 356.
        [Fact]
        public void CompassFilter_CrossingNorthTakesTheShortWay()
        {
            Assert.Equal(356.0, new CompassFilter().Smooth(20.0, 350.0), 6);
        }

        /// <summary>
        /// LowPass is reached only through a subclass of ECompass, so this subclass exposes it as
        /// Smooth. The new reading comes first and the current heading second.
        /// </summary>
        private sealed class CompassFilter : Brimeto.Solvarix.Core.Driver.Droid.ECompass
        {
            public double Smooth(double input, double output) => LowPass(input, output);
        }

        [Fact]
        public void AntennaHeight_L5_GoesToTheRoverPole()
        {
            ChooseRover();

            // The height given to the engine goes into the driver model's RoverPoleHeight.
            _s.UpdateAntennaHeight(1.85);

            Assert.Equal(1.85, DependencyManager.Get<IGNSSDriverModel>().RoverPoleHeight, 6);
        }

        [Fact]
        public void ElevationMask_L6_IsKeptWholeDegreesByTheReceiver()
        {
            ChooseRover();

            // 12.7 reads back as 12.0: the fraction is cut off, not rounded, since rounding would
            // give 13.
            _s.ElevationMask = 12.7;

            Assert.Equal(12.0, _s.ElevationMask, 6);
        }

        /// <summary>
        /// The sign-in of the host (OAuth, 009): a user who has signed in and holds tokens.
        /// </summary>
        private sealed class SignedInUser : IAuthenticationHandler
        {
            /// <summary>
            /// Fixed answers: always authenticated, with constant tokens and no credentials
            /// provider. GetCredential always returns null, and SetCredentials keeps nothing.
            /// </summary>
            public Brimeto.Connect.Client.ICredentialsProvider CredentialsProvider => null;
            public Task<string> GetAccessToken() => Task.FromResult("access");
            public Task<string> GetIdTokenRefreshed() => Task.FromResult("id");
            public Task<bool> GetAuthenticated() => Task.FromResult(true);
            public Task<string> GetUserTid() => Task.FromResult("tid-1");
            public Task<string> GetRefreshToken() => Task.FromResult("refresh");
            public Task<string> GetIdToken() => Task.FromResult("id");
            public Task<string> GetUserEMail() => Task.FromResult("user@example.org");
            public Task Logout() => Task.CompletedTask;
            public System.Net.NetworkCredential WebDavNetworkCredential { get; set; }
            public System.Net.NetworkCredential GetCredential(CloudMode cloudMode) => null;
            public void SetCredentials(CloudMode cloudMode, System.Net.NetworkCredential networkCredential) { }
        }
    }
}
