using System.IO;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// GNSS site calibration (K3) from the main map: the GNSS button's long press opens the GNSS
    /// picker, whose calibration button starts the calibration on the map's bar; on the tree project the
    /// device holds (NodeGisCameraScreenTests: the tree at the map's centre 540,960), with the phone's GNSS.
    /// </summary>
    [Collection("DependencyManager")]
    public class CalibrationScreenTests
    {
        /// <summary>Next step, the node at the tap, its confirm as plan and height (Both), a fix and the GNSS button.</summary>
        static string Observe(string tap, string fix) =>
            $"click MainButton_0\nwait 1000\ntap {tap}\nwait 2000\nitem spinner_dim 2\nclick button_change\nwait 2000\n" +
            $"location {fix} 300 2\nwait 1500\nclick MainButton_6\nwait 2000\n";

        [Fact]
        public void PickerCalibration_K3_TwoObservedPointsAreSavedWithTheirReport()
        {
            // The phone's GNSS connected (see GnssScreenTests), a free node 100 px east of the tree (Free off
            // again), the GNSS started on a fix at the tree (the map follows it), then the calibration.
            string dir = null;
            var output = HostRun.Run(GnssJobsScreenTests.Connect +
                "click MainButton_1\nwait 1000\nclick MainButton_2\nwait 1000\ntap 640 960\nwait 1500\nclick MainButton_2\nwait 1000\n" +
                "click MainButton_0\nwait 2000\nlocation 52.416535 9.455567 300 2\nwait 2000\n" +
                "longclick MainButton_0\nwait 1500\nclick btn_SolvarixPickerChoice4\nwait 2000\n" +
                Observe("540 960", "52.416535 9.455567") + Observe("640 960", "52.416535 9.45572") +
                "click MainButton_3\nwait 2000\nclick buttonexport\nwait 1500\ntype ete_entry site\nclick btn_neg\nwait 1500\n" +
                "click buttoncontinue\nwait 1500\nclick MainButton_4\nwait 3000\n",
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            // The calibration's bar: next step, settings, results, save (off until a point is
            // observed), cancel and the GNSS button; its next step asks for the point to calibrate on.
            var bar = HostRun.LastScreen(output.Substring(0, output.IndexOf("> tap 540 960")), "MainActivity");
            Assert.Contains("SolvarixButton #MainButton_4 (disabled)", bar);
            Assert.Contains("SolvarixCalibrationButton #MainButton_6", bar);
            Assert.Contains("[toast] Select the reference point", output);
            // The tapped tree comes back to the calibration, which asks to confirm it, then takes it.
            var confirm = HostRun.LastScreen(output.Substring(0, output.IndexOf("> item spinner_dim")), "MainActivity");
            Assert.Contains("[dialog] \"Heading backsight station confirm\"", confirm);
            Assert.Contains("TextView #textView_name3 \"1\"", confirm);
            Assert.Contains("[toast] Reference point selected", output);
            // Each GNSS point measured is an observation of its reference point: the results are solved from the
            // two, the report lists both with their measured and local positions, and the project is saved.
            Assert.Contains("TextView #List1Value \"Origin easting\"", output);
            var report = File.ReadAllLines(Path.Combine(dir, "android-data", "com.solvarix.app", "external", "files", "My Solvarix", "Calibrations", "site.cal.csv"));
            // (The measured height is the ground's: the 300 m fix below the stored settings' 2 m rover pole.)
            Assert.StartsWith("1,,530983.7339,5807465.6819,298.0000,530983.7339,5807465.6819,", report[^2]);
            Assert.StartsWith("2,,", report[^1]);
            Assert.Contains("[toast] Project saved", output.Substring(output.LastIndexOf("> click MainButton_4")));
        }
    }
}
