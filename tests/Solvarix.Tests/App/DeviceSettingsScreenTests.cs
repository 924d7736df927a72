using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The main map's drawer entries for the receiver and the coordinate system (K1, L1), on a project made from
    /// the project list behind the licence check (drawer rows: header, section, Settings, TerraFlex, Tolerances,
    /// GNSS, Application, Point manager, Layer manager, Display, section, Connect, Disconnect, ...); the sketch pad from a GIS form's sketch field (E8).
    /// </summary>
    [Collection("DependencyManager")]
    public class DeviceSettingsScreenTests
    {
        const string Gnss = "item recyclerview_navigationdrawer 5\nwait 1000\n", Connect = "item recyclerview_navigationdrawer 11\nwait 2000\n";

        [Fact]
        public void CoordinateSystem_ChosenOnTheGnssPage_IsStored()
        {
            string dir = null;
            // The chooser opens on the default system, which the device's database lacks; the user picks
            // France (Lambert-93) with its datum and no geoid.
            var output = HostRun.Run(MainMapScreenTests.OpenProject + Gnss + "click GNSScrs\nwait 2000\n" +
                "item spinnerSystem 0\nwait 1000\nitem spinnerDatum 1\nwait 1000\nitem spinnerGeoid 0\nwait 2000\nclick CRS_OK\nwait 2000\n",
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); });

            Assert.Contains("Spinner #spinnerZone selected 0: Lambert-93", output);
            Assert.DoesNotContain("[dialog] \"Sc CRS\"", HostRun.LastScreen(output, "MainActivity"));
            var config = SettingsScreenTests.Config(dir);
            Assert.Contains("TGL_System=4,France", config);
            Assert.Contains("TGL_Zone=401,Lambert-93", config);
        }

        [Fact]
        public void Connect_InTheDrawer_OpensTheReceiverChoice()
        {
            var output = HostRun.Run(MainMapScreenTests.OpenProject + Connect, prepare: MainMapScreenTests.TemplateAndNoCloud);

            var screen = HostRun.LastScreen(output, "MainActivity");
            Assert.Contains("Spinner #Manufacturer_Spinner", screen);
            Assert.Contains("SolvarixButton #Receiver_OK", screen);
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
