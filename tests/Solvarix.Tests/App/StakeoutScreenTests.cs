using System.IO;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// Point stakeout (J1) from the main bar's stakeout button and the stakeout report (D4) from the stakeout
    /// picker (the button's long press), on the project with one tree point the node-edit tests prepare. The
    /// point is picked by a map tap on the tree; no receiver connects (the licence stand-in refuses), so the
    /// stakeout stops once the target is set, before any navigation to it.
    /// </summary>
    [Collection("DependencyManager")]
    public class StakeoutScreenTests
    {
        [Fact]
        public void PointStakeout_ShowsTheStakeoutBarAndStakesTheTappedPoint()
        {
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + "click MainButton_2\nwait 1000\nclick MainButton_1\nwait 1000\ntap 900 300\nwait 1000\ntap 540 960\nwait 2000\nback\nwait 1000\nclick btn_cancel_os_c\nwait 1000\n",
                prepare: NodeGisCameraScreenTests.Device, withLog: true);

            // The stakeout bar: the receiver's button and the five stakeout functions (point first).
            var screen = HostRun.LastScreen(output.Substring(0, output.LastIndexOf("> tap 540 960")), "MainActivity");
            Assert.Contains("SolvarixButton #MainButton_0 \"GNSS\"\n      SolvarixButton #MainButton_1\n", screen);
            Assert.Contains("#MainButton_5", screen);
            Assert.DoesNotContain("#MainButton_6", screen);
            // Stake point opens the point stakeout, which asks for the point on the map.
            Assert.Contains("[toast] Tap the point to stake out", output.Substring(output.LastIndexOf("> click MainButton_1")));
            // A tap beside the tree finds no node and leaves the pick open; the next, on the tree, makes it the
            // target: the engine starts staking it and the compass for the navigation (Stakeout.StartWithIndex),
            // as the app's log tells; nothing more shows before a receiver's positions.
            var log = output.Substring(output.LastIndexOf("D/Common: [info] MainActivity: MainButton Click: stakepoint"));
            Assert.Contains("GeneralSignal: ILLUMINATE_STAKING_START", log);
            Assert.Contains("ECompass Start", log);
            // Back goes to the open stakeout first, which asks whether to discard it.
            var discard = output.Substring(output.LastIndexOf("> back"));
            Assert.Contains("[dialog] \"Discard\"", discard);
            Assert.Contains("SolvarixButton #btn_cancel_os_c \"Exit stakeout\"", discard);
            // Exit stakeout brings the home bar back.
            Assert.Contains("SolvarixButton #MainButton_1 \"Collect\"", HostRun.LastScreen(output, "MainActivity"));
        }

        /// <summary>
        /// Navigate line (J4) on a fresh device's project from the shipped template: its LINE code's three free taps
        /// and End make the line (Free then off), the project is saved and opened again (the home bar), the phone's GNSS
        /// connected; the stakeout bar's navigate line, its line button, a tap on the line's first section, Navigate.
        /// </summary>
        [Fact]
        public void NavigateLine_TakesTheTappedLineOfTheTemplatesLineCode()
        {
            var output = HostRun.Run(ProjectListScreenTests.OpenList +
                "click fab_project_selection_add\ntype txt_Project Site1\nclick btn_Projection\nwait 8000\n" +
                "click iFeatButMain\nwait 500\nitem listView1 1\nwait 1000\nitem listView2 1\nwait 1000\nclick MainButton_1\nwait 1000\nclick MainButton_2\nwait 1000\n" +
                "tap 440 960\nwait 1500\ntap 540 960\nwait 1500\ntap 640 960\nwait 1500\nclick iFeatImbutEnd\nwait 1500\nclick MainButton_2\nwait 1000\n" +
                "back\nwait 1000\nbutton positive\nwait 5000\nclick ToDoFileNameText\nwait 6000\n" +
                "item recyclerview_navigationdrawer 4\nwait 1000\nclick OK\nwait 1000\nitem recyclerview_navigationdrawer 12\nwait 2000\nclick Receiver_OK\nwait 2000\n" +
                "click MainButton_2\nwait 1000\nclick MainButton_0\nwait 2000\nclick MainButton_5\nwait 1000\nclick MainButton_0\nwait 1000\ntap 490 960\nwait 1500\n" +
                "click MainButton_2\nwait 1000\nlocation 52.416562 9.455567 60 1\nwait 2000\n",
                prepare: d =>
                {
                    Directory.CreateDirectory(Path.Combine(ProjectListScreenTests.Files(d), "ApplicationData", "settings"));
                    File.WriteAllText(Path.Combine(ProjectListScreenTests.Files(d), "ApplicationData", "settings", "config.cfg"), "SHARE_name=No cloud\n");
                }, withLog: true);

            // The tap takes the line: no "No line found there"; Navigate then starts following the fixes (its compass
            // starts), which it does only with a line and its corridor.
            var pick = output.Substring(output.LastIndexOf("> tap 490 960"));
            Assert.Contains("[toast] Tap the line to navigate", output);
            Assert.DoesNotContain("No line found there", pick);
            Assert.Contains("ECompass Start", output.Substring(output.LastIndexOf("MainButton Click: navigation_line_corridor")));
        }

        [Fact]
        public void StakeoutReport_FromThePickerIsWrittenForTheProject()
        {
            string dir = null;
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + "longclick MainButton_2\nwait 1000\nclick btn_SolvarixPickerChoice0\nwait 1500\n",
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            Assert.Contains("SolvarixButton #btn_SolvarixPickerChoice0", output);
            var report = File.ReadAllText(Path.Combine(dir, "android-data", "com.solvarix.app", "external", "files", "My Solvarix", "Trees.stakeout.html"));
            Assert.Contains("<h2 align=\"left\">Stakeout report</h2>", report);
            Assert.Contains("Project: Trees", report);
        }
    }
}
