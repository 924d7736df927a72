using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The phone's own GNSS (L1, E1): chosen with the drawer's Connect (the receiver dialog's choice without a stored
    /// receiver is the phone's GPS), started with the collect bar's GNSS button, given a fix by the host as the
    /// emulator's `geo fix` does, its position shown by the GNSS picker (L7), measured with the same button and disconnected
    /// in the drawer; the base station's configuration (L4).
    /// </summary>
    [Collection("DependencyManager")]
    public class GnssScreenTests
    {
        [Fact]
        public void PhoneGnss_MeasuresThePointOfTheFix()
        {
            // Storing the tolerances page hands the settings' serialiser its engine as the splash would (see
            // DeviceSettingsScreenTests).
            string dir = null;
            var output = HostRun.Run(GnssJobsScreenTests.Connect +
                "click MainButton_1\nwait 1000\nclick MainButton_0\nwait 2000\nlocation 48.0 9.0 300 2\nwait 2000\n" +
                "longclick MainButton_0\nwait 1500\nclick btn_SolvarixPickerChoice0\nwait 1500\nlocation 48.0 9.0 300 2\nwait 1500\nback\nwait 1000\nclick MainButton_0\nwait 2000\n" +
                "item recyclerview_navigationdrawer 13\nwait 1000\nlocation 48.001 9.0 300 2\nwait 1000\nclick MainButton_0\nwait 2000\n" +
                "back\nwait 1000\nback\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            // The GNSS picker's position (L7) shows the fix that came while it is open.
            var position = HostRun.LastScreen(output.Substring(0, output.IndexOf("> back")), "MainActivity");
            Assert.Contains("TextView #LatitudeTextView \"48°00'00.00000\"N\"", position);
            // The height is the ground's, below the stored settings' rover pole (2 m unless set).
            Assert.Contains("TextView #elevationTextView \"298.000 m\"", position);
            Assert.Contains("TextView #eastingTextView \"500000.000 m\"", position);

            // The drawer's Disconnect (L2) stopped the fixes: the button pressed after the next one starts the GNSS
            // again (its sky plot shows) and measures nothing. 48° N 9° E is on zone 32's central meridian: E 500000, N 5316300 (UTM on WGS 84).
            var point = Assert.Single(HostRun.SavedProject(dir, "Trees").NodeList.OfType<GnssNodeModel>());
            Assert.Equal(500000, point.GnssRecord.NewCoordinate.X, 0.5);
            Assert.Equal(5316300, point.GnssRecord.NewCoordinate.Y, 1.0);
        }

        /// <summary>
        /// The base station (L4): the collect bar's base button starts the base configuration (its bar's start button
        /// starts the base), whose receiver, the stored base receiver, is not running: the start refuses with its message.
        /// </summary>
        [Fact]
        public void BaseConfiguration_FromTheCollectBar_StartRefusesWithoutARunningBaseReceiver()
        {
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject +
                "click MainButton_1\nwait 1000\nclick MainButton_11\nwait 2000\nclick MainButton_0\nwait 1000\n", prepare: NodeGisCameraScreenTests.Device);

            Assert.Contains("SolvarixButton #MainButton_11 \"Base\"", HostRun.LastScreen(output.Substring(0, output.IndexOf("> click MainButton_11")), "MainActivity"));
            var start = output.Substring(output.LastIndexOf("> click MainButton_0"));
            Assert.Contains("SolvarixButton #MainButton_0 \"Start base\"", HostRun.LastScreen(output.Substring(0, output.LastIndexOf("> click MainButton_0")), "MainActivity"));
            Assert.Contains("[toast] Connect the receiver before starting the base station", start);
        }
    }
}
