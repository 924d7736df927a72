using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Types;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// GNSS jobs with the phone's own GNSS (see GnssScreenTests): connected in the drawer, started with the bar's GNSS
    /// button, fixes given by the host's location event. The tree of the node-edit tests' project stands at
    /// 52.416535° N 9.455567° E (the map's default position on UTM 32 North).
    /// </summary>
    [Collection("DependencyManager")]
    public class GnssJobsScreenTests
    {
        /// <summary>The tolerances page stored (the settings' serialiser gets its engine), then Connect -> OK.</summary>
        internal const string Connect = NodeGisCameraScreenTests.OpenProject + "item recyclerview_navigationdrawer 4\nwait 1000\nclick OK\nwait 1000\n" +
            "item recyclerview_navigationdrawer 12\nwait 2000\nclick Receiver_OK\nwait 2000\n";

        /// <summary>The stakeout started from the bar and the tree picked on the map as its target.</summary>
        const string StakeTree = Connect + "click MainButton_2\nwait 1000\nclick MainButton_0\nwait 2000\nclick MainButton_1\nwait 1000\ntap 540 960\nwait 2000\n";

        [Fact]
        public void PointStakeout_AcceptAtTheTargetStoresTheStakedPoint()
        {
            string dir = null;
            // The stake is made 0.12 m east, 0.09 m south and 0.05 m above the tree (the project's system has no geoid; the
            // fix's height is the antenna's, on the stored settings' 2 m rover pole);
            // after it the stakeout is left and its report asked from the stakeout picker.
            var output = HostRun.Run(StakeTree +
                "location 52.4166 9.4555 300 2\nwait 2000\nlocation 52.4165341841 9.4555687560 2.05 2\nwait 2000\nclick MainButton_0\nwait 2000\n" +
                "click overflow_Acc\nwait 2000\nback\nwait 1000\nclick btn_cancel_os_c\nwait 1000\n" +
                "longclick MainButton_2\nwait 1000\nclick btn_SolvarixPickerChoice0\nwait 1500\nback\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            // Near the target the measure button asks to accept the stake, 0.15 m from the tree.
            var accept = output.Substring(output.LastIndexOf("> click MainButton_0"));
            Assert.Contains("TextView #tv_h_err \"0.150 m\"", accept);
            // The accept stores the staked point against the tree.
            Assert.Single(HostRun.SavedProject(dir, "Trees").NodeList.OfType<VerifyGnssNodeModel>());
            // The report (saved in the project) lists it, one row: the tree with the stake's dE, dN and dh against it.
            var report = File.ReadAllText(Path.Combine(dir, "unpacked", "Trees.stakeout.html"));
            Assert.Single(Regex.Matches(report, "text-decoration:none"));
            Assert.Matches(">0.120</td><td[^>]*>-0.090</td><td[^>]*>0.050</td></tr>", report);

            // Opened again after the app started anew (its coordinate system not made yet), the project, saved with its
            // system's settings, opens on the map.
            var again = HostRun.Run(NodeGisCameraScreenTests.OpenProject, prepare: d =>
            {
                NodeGisCameraScreenTests.Device(d);
                foreach (var file in Directory.GetFiles(Path.Combine(dir, Files), "Trees*"))
                    File.Copy(file, Path.Combine(d, Files, Path.GetFileName(file)), true);
            });
            Assert.Contains("MapView (surface", HostRun.LastScreen(again, "MainActivity"));
        }

        const string Files = "android-data/com.solvarix.app/external/files/My Solvarix";

        [Fact]
        public void PointStakeout_ShowsTheDistanceToTheTarget_AndLineStakeoutTheOffsetAndChainage()
        {
            // A fix 0.000027° (3 m) north of the tree, outside the stake range: the action bar's result view
            // shows the distance to it (rounded to 0.1 m).
            // Then the stakeout left, its line stakeout (J3) from the tree (Node 1) to a node 50 m (grid) east of it (Node 2),
            // OK, and a fix 3 m north of the tree's parallel some 25 m east (UTM's grid north lies some 0.36° off true north there).
            var output = HostRun.Run(StakeTree + "location 52.416562 9.455567 300 2\nwait 3000\nback\nwait 1000\nclick btn_cancel_os_c\nwait 1000\n" +
                "click MainButton_2\nwait 1000\nclick MainButton_4\nwait 1000\nclick MainButton_0\nwait 1000\ntap 540 960\nwait 1500\n" +
                "click MainButton_1\nwait 1000\ntap 594 960\nwait 1500\nclick MainButton_5\nwait 1000\nlocation 52.416562 9.455935 300 2\nwait 3000\n",
                prepare: d => NodeGisCameraScreenTests.Device(d, "photo", s => s.Store.EnsureNodeExistsAndSendIndex(new coord(s.Store.coordAtIndex(0).E + 50, s.Store.coordAtIndex(0).N, 0))));
            Assert.Contains("TextView #StakeoutRightTextView \"3.000 m\"", HostRun.LastScreen(output.Substring(0, output.IndexOf("> back")), "MainActivity"));
            // The line's offset and chainage in the result view (0.16 m of the offset is the grid's turn over 25 m).
            var line = HostRun.LastScreen(output, "MainActivity");
            Assert.Contains("TextView #StakeoutLeftTextView \"Offset  3.161 m\"", line);
            Assert.Contains("TextView #StakeoutRightTextView \" (Chain -25.009 m)\"", line);
        }

        [Fact]
        public void PointVerify_AcceptAtTheTreeStoresTheVerify()
        {
            // With the SO_verify setting the stakeout bar presents the point verify after its six buttons.
            string dir = null;
            var output = HostRun.Run(Connect + "click MainButton_2\nwait 1000\nclick MainButton_0\nwait 2000\nclick MainButton_6\nwait 1000\nclick MainButton_1\nwait 1000\n" +
                "tap 540 960\nwait 2000\nlocation 52.4166 9.4555 300 2\nwait 2000\nlocation 52.4165375 9.455567 300 2\nwait 2000\nclick MainButton_0\nwait 2000\n" +
                "click btnAccState_cancel\nwait 1000\nclick btn_save_os_c\nwait 1000\nlocation 52.416535 9.455567 300 2\nwait 2000\nclick MainButton_0\nwait 2000\n" +
                "click btnAccState_OK\nwait 2000\nback\nwait 1000\nclick btn_cancel_os_c\nwait 1000\nback\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d =>
                {
                    dir = d;
                    NodeGisCameraScreenTests.Device(d);
                    File.AppendAllText(Path.Combine(d, "android-data", "com.solvarix.app", "external", "files", "My Solvarix", "ApplicationData", "settings", "config.cfg"), "SO_verify=True\n");
                });

            // A first measure 0.28 m from the tree (no height, so its vertical check passes) is titled bad; its
            // cancel and the discard's No keep the target.
            Assert.Contains("[dialog] \"D 0098 bad\"", output.Substring(0, output.IndexOf("> click btnAccState_cancel")));
            // The measure at the tree shows the verify's accept with the verify tolerance (0.030 m), horizontal change chosen.
            var accept = output.Substring(output.LastIndexOf("> click MainButton_0"));
            Assert.Contains("TextView #txtAccState_H \"0.030 m\"", accept);
            Assert.Contains("Spinner #spAccState_mode selected 1", accept);
            // Save stores the verify measurement against the tree with the chosen change.
            var project = HostRun.SavedProject(dir, "Trees");
            Assert.Single(project.NodeList.OfType<VerifyGnssNodeModel>());
            var check = Assert.Single(Assert.Single(project.VerifyObjectList).VerifyCheckRecordModels);
            Assert.Equal(VerifyType.semicontrolled, check.FlagType);
            Assert.Equal(VerifyAcceptMode.OverwritePointNothEast, check.Mode);
        }

        /// <summary>
        /// Behind the licence, with the stored settings loaded (the collection modes' epochs and intervals), the GNSS is
        /// connected and started with a first fix, and the GNSS picker (the GNSS button's long press) chooses the
        /// collection mode (its third button), or, not from the picker, the receiver's settings list (the drawer's
        /// Connectsettings, its second row) opens the same chooser.
        /// </summary>
        static string Collect(int mode, bool picker = true) => HostRun.BehindLicence +
            "click ToDoFileNameText\nwait 6000\nitem recyclerview_navigationdrawer 12\nwait 2000\nclick Receiver_OK\nwait 2000\n" +
            "click MainButton_1\nwait 1000\nclick MainButton_0\nwait 2000\nlocation 48.0 9.0 300 2\nwait 2000\n" +
            (picker ? "longclick MainButton_0\nwait 1500\nclick btn_SolvarixPickerChoice2\n" : "item recyclerview_navigationdrawer 14\nwait 1000\nitem SolvarixListView 1\n") +
            $"wait 1500\nclick GNSSMeasureModeButton_{mode}\nwait 1500\n" + (picker ? "back\nwait 1000\n" : "");

        const string SaveAndLeave = "back\nwait 1000\nbutton positive\nwait 5000\n";

        [Fact]
        public void AveragedPoint_IsStoredAtTheMeanOfItsEpochs()
        {
            // Averaging (mode 1), chosen in the receiver's settings list, takes the stored five epochs and stores the
            // point when the last comes.
            string dir = null;
            var output = HostRun.Run(Collect(1, picker: false) + "click MainButton_0\nwait 2000\n" +
                string.Concat(new[] { "48.0001", "48.0003", "48.0002", "48.0004", "48.0" }.Select(lat => $"location {lat} 9.0 300 2\nwait 1000\n")) +
                "wait 2000\n" + SaveAndLeave,
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            // The GNSS button counts the epochs down.
            Assert.Contains("SolvarixButton #MainButton_0 \"1\"", output);
            // Mean latitude 48.0002° N on zone 32's central meridian: 22.2 m north of 48° N (see GnssScreenTests).
            var point = Assert.Single(HostRun.SavedProject(dir, "Trees").NodeList.OfType<GnssNodeModel>());
            Assert.Equal(500000, point.GnssRecord.NewCoordinate.X, 0.5);
            Assert.Equal(5316322.2, point.GnssRecord.NewCoordinate.Y, 1.0);
        }

        [Fact]
        public void ContinuousLogging_StoresPointsWhileOn()
        {
            // Mode 2 logs by time (the stored five-second interval) from the GNSS button's press to the next press.
            string dir = null;
            HostRun.Run(Collect(2) + "click MainButton_0\nwait 1000\n" +
                string.Concat(Enumerable.Range(1, 5).Select(i => $"location 48.000{i} 9.0 300 2\nwait 2500\n")) +
                "click MainButton_0\nwait 1000\nlocation 48.0009 9.0 300 2\nwait 6000\n" + SaveAndLeave,
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            // A point at the press (at the first fix, 48° N) and one each five seconds along the walk north; none after the second press
            // (48.0009° N is 100 m north of 48° N).
            var northings = HostRun.SavedProject(dir, "Trees").NodeList.OfType<GnssNodeModel>().Select(p => p.GnssRecord.NewCoordinate.Y).ToList();
            Assert.True(northings.Count >= 3, string.Join(", ", northings));
            Assert.Equal(northings.OrderBy(y => y), northings);
            Assert.All(northings, y => Assert.InRange(y, 5316299, 5316360));
        }
    }
}
