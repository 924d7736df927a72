using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// GNSS site calibration (K3) from the main map: the GNSS button's long press opens the GNSS
    /// picker, whose calibration button starts the calibration on the map's bar.
    /// </summary>
    public class CalibrationScreenTests
    {
        [Fact]
        public void PickerCalibration_K3_OpensTheCalibrationBarAndItsFirstStepAsksForTheReferencePoint()
        {
            var output = HostRun.Run(MainMapScreenTests.OpenProject +
                "click MainButton_1\nwait 1500\nlongclick MainButton_0\nwait 1500\nclick btn_SolvarixPickerChoice4\nwait 2000\n" +
                "click MainButton_0\nwait 1000\n",
                prepare: MainMapScreenTests.TemplateAndNoCloud);

            // The calibration's bar: next step, settings, results, save (off until a point is
            // observed) and cancel; its next step asks for the point to calibrate on.
            var map = HostRun.LastScreen(output, "MainActivity");
            Assert.Contains("SolvarixButton #MainButton_4 (disabled)", map);
            Assert.Contains("[toast] Select the reference point", output);
        }
    }
}
