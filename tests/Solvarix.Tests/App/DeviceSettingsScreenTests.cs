using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The main map's drawer entries for the licence page, the receiver, its settings and the coordinate system (A5, K1, L1, L6), on projects made from
    /// the project list behind the licence check (drawer rows: header, section, Settings, TerraFlex, Tolerances,
    /// GNSS, Application, Point manager, Layer manager, GIS manager, Display, section, Connect, Disconnect, Connectsettings,
    /// Gpssource, Corr disconnect, Inclinometer, divider, Help, Support, Licensing, iFeature); the sketch pad from a GIS form's sketch field (E8).
    /// </summary>
    [Collection("DependencyManager")]
    public class DeviceSettingsScreenTests
    {
        internal const string Gnss = "item recyclerview_navigationdrawer 5\nwait 1000\n", Connect = "item recyclerview_navigationdrawer 12\nwait 2000\n";

        [Fact]
        public void CoordinateSystem_ChosenOnTheGnssPage_IsStored()
        {
            string dir = null;
            // The chooser opens on the program's default system (Germany/UTM, UTM Zone 32); the user picks
            // France (Lambert-93) with its datum and no geoid.
            var output = HostRun.Run(MainMapScreenTests.OpenProject + Gnss + "click GNSScrs\nwait 2000\n" +
                "item spinnerSystem 0\nwait 1000\nitem spinnerDatum 1\nwait 1000\nitem spinnerGeoid 0\nwait 2000\nclick CRS_OK\nwait 2000\n",
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); });

            Assert.Contains("Spinner #spinnerZone selected 0: UTM Zone 32", output);
            Assert.Contains("Spinner #spinnerZone selected 0: Lambert-93", output);
            Assert.DoesNotContain("[dialog] \"Sc CRS\"", HostRun.LastScreen(output, "MainActivity"));
            var config = SettingsScreenTests.Config(dir);
            Assert.Contains("TGL_System=4,France", config);
            Assert.Contains("TGL_Zone=401,Lambert-93", config);
        }

        [Fact]
        public void Connect_InTheDrawer_OpensTheReceiverChoice()
        {
            // The splash hands the stored settings' serialiser its engine only past the licence check the test skips;
            // storing the tolerances page (drawer row 4) hands it over as the splash would.
            string dir = null;
            var output = HostRun.Run(MainMapScreenTests.OpenProject + "item recyclerview_navigationdrawer 4\nwait 1000\nclick OK\nwait 1000\n" +
                Connect + "click Receiver_OK\nwait 2000\n", prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); });

            var opened = output.Substring(output.LastIndexOf("> item recyclerview_navigationdrawer 12"));
            Assert.Contains("Spinner #Manufacturer_Spinner", opened);
            Assert.Contains("SolvarixButton #Receiver_OK", opened);
            // OK stores the choice (the phone's own GPS, the dialog's choice without a stored receiver: android 17, Subeo 3,
            // internal antenna 0) and applies it to the engine in the same step, then closes the dialog;
            // a failure in either would keep it open with "Value storing failed".
            var closed = output.Substring(output.LastIndexOf("> click Receiver_OK") + 20);
            Assert.DoesNotContain("Receiver_OK", closed);
            Assert.DoesNotContain("[toast]", closed);
            var config = SettingsScreenTests.Config(dir);
            Assert.Contains("GPSP7_make=17", config);
            Assert.Contains("GPSP7_model=3", config);
            Assert.Contains("GPSP7_extAntenna=0", config);
        }

        [Fact]
        public void LicensingAndReceiverSettingsRows_OpenTheirPages_AndAMaskIsStoredUnderTheDefaultAngleUnit()
        {
            // Drawer rows 21 (Licensing) and 14 (Connectsettings), on the device's tree project; the tolerances page
            // stored first hands the settings' serialiser its engine (see Connect_InTheDrawer_OpensTheReceiverChoice).
            string dir = null;
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + "item recyclerview_navigationdrawer 4\nwait 1000\nclick OK\nwait 1000\n" +
                "item recyclerview_navigationdrawer 21\nwait 1000\nclick CRS_OK\nwait 1000\n" +
                "item recyclerview_navigationdrawer 14\nwait 1000\nitem SolvarixListView 0\nwait 1000\n" +
                "type gnss_elevamask_edittext 15\nclick gnss_ApplyBtn\nwait 1000\n",
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            // The about page shows the licences as an unlicensed device has them: the product name, no expiry.
            var licence = HostRun.LastScreen(output.Substring(0, output.IndexOf("> click CRS_OK")), "MainActivity");
            Assert.Contains("TextView #textLicense \"Solvarix for Android\"", licence);
            Assert.DoesNotContain("#textExpiration", licence);
            // The receiver's settings list, as the GNSS picker's settings button opens it; its first row the quality.
            Assert.Contains("[dialog] \"GNSS settings label 1\"\n    ListView #SolvarixListView 5 rows", output);
            Assert.Contains("[dialog] \"GNSS quality\"", output);
            // 15 typed under the default angle unit (DMS, AngleUnit 3) is the stored mask.
            var config = SettingsScreenTests.Config(dir);
            Assert.Contains("AngleUnit=3", config);
            Assert.Contains("GPSP7_elev=15\n", config.Replace("\r", ""));
        }

        [Fact]
        public void SketchField_OpensTheSketchPad()
        {
            // The device's tree record has a sketch field first.
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + NodeGisCameraScreenTests.EditGis +
                "click dialog_LabelField\nwait 1000\n", prepare: d => NodeGisCameraScreenTests.Device(d, "sketch"));

            var pad = HostRun.LastScreen(output, "Draw_SkActivity");
            Assert.Contains("Draw_SkView #drawView", pad);
            Assert.Contains("Button #ok", pad);
        }
    }
}
