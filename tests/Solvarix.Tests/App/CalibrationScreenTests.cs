using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// GNSS site calibration (K3) from the main map: the GNSS button's long press opens the GNSS
    /// picker, whose calibration button starts the calibration on the map's bar; on the tree project the
    /// device holds (NodeGisCameraScreenTests: the tree at the map's centre 540,960).
    /// </summary>
    [Collection("DependencyManager")]
    public class CalibrationScreenTests
    {
        [Fact]
        public void PickerCalibration_K3_TheTappedNodeBecomesTheReferencePoint()
        {
            // Next step, the tree tapped, its confirm as plan and height (Both) taken.
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject +
                "click MainButton_1\nwait 1500\nlongclick MainButton_0\nwait 1500\nclick btn_SolvarixPickerChoice4\nwait 2000\n" +
                "click MainButton_0\nwait 1000\ntap 540 960\nwait 2000\nitem spinner_dim 2\nclick button_change\nwait 2000\n",
                prepare: NodeGisCameraScreenTests.Device);

            // The calibration's bar: next step, settings, results, save (off until a point is
            // observed) and cancel; its next step asks for the point to calibrate on.
            var map = HostRun.LastScreen(output, "MainActivity");
            Assert.Contains("SolvarixButton #MainButton_4 (disabled)", map);
            Assert.Contains("[toast] Select the reference point", output);
            // The tapped tree comes back to the calibration, which asks to confirm it, then takes it.
            var confirm = HostRun.LastScreen(output.Substring(0, output.IndexOf("> item spinner_dim")), "MainActivity");
            Assert.Contains("[dialog] \"Heading backsight station confirm\"", confirm);
            Assert.Contains("TextView #textView_name3 \"1\"", confirm);
            Assert.Contains("[toast] Reference point selected", map);
        }
    }
}
