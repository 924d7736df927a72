using System;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The collect bar's construction (F5) on the tree project the device holds (NodeGisCameraScreenTests:
    /// the tree, node 0, at the map's centre 540,960) with a second point tapped 100 px east of it.
    /// </summary>
    [Collection("DependencyManager")]
    public class ConstructionScreenTests
    {
        [Fact]
        public void ParallelPerpendicularAndBearing_F5_StoreTheirCrossingsAsConstructionNodes()
        {
            string dir = null;
            // The construction tool: a parallel to the line tree - second point (Ref 1, Ref 2 tapped) 10 m off,
            // OK; a perpendicular to it 30 m from the tree, OK, where the two meet a node is stored; a bearing of
            // 150 degrees through the tree (Ref 1 tapped, the angle keypad), OK, a node where it meets each of
            // the two; exit discards the constructions.
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + EditScreenTests.Collect + EditScreenTests.SecondPoint +
                "click MainButton_6\nwait 1500\n" +
                "click MainButton_0\nwait 1000\nclick MainButton_0\nwait 1000\ntap 540 960\nwait 1000\nclick MainButton_1\nwait 1000\ntap 640 960\nwait 1000\n" +
                "click MainButton_2\nwait 1000\ntype editTextValue 10\nclick but_ok\nwait 1000\nclick MainButton_5\nwait 1000\n" +
                "click MainButton_1\nwait 1000\nclick MainButton_0\nwait 1000\ntap 540 960\nwait 1000\nclick MainButton_1\nwait 1000\ntap 640 960\nwait 1000\n" +
                "click MainButton_2\nwait 1000\ntype editTextValue 30\nclick but_ok\nwait 1000\nclick MainButton_5\nwait 1500\n" +
                "click MainButton_3\nwait 1000\nclick MainButton_0\nwait 1000\ntap 540 960\nwait 1000\n" +
                "click MainButton_1\nwait 1000\ntype entrytext 150\nclick buttonnegative\nwait 1000\nclick MainButton_5\nwait 1500\n" +
                "back\nwait 1000\nbutton positive\nwait 1000\n" + EditScreenTests.Leave,
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            Assert.Contains("Constructions are active. Discard them?", output);
            // The first node stands 30 m along the line from the tree to the second point and 10 m to its left.
            var saved = HostRun.SavedProject(dir, "Trees");
            Assert.Equal(3, saved.NodeList.OfType<ConstructNodeModel>().Count());
            var nodes = saved.NodeList.OfType<FreeNodeModel>().OrderBy(n => n.Index).ToList();
            Assert.Equal(5, nodes.Count);
            var (along, right) = EditScreenTests.AlongAndRight(nodes[0], nodes[1], nodes[2]);
            Assert.Equal(30.0, along, 2);
            Assert.Equal(-10.0, right, 2);
            // The bearing's nodes lie on the line through the tree at 150 (330) degrees: on the parallel
            // north-west of the tree, on the perpendicular south-east of it.
            Assert.Equal(330.0, Bearing(nodes[0], nodes[3]), 2);
            Assert.Equal(150.0, Bearing(nodes[0], nodes[4]), 2);
        }

        private static double Bearing(FreeNodeModel from, FreeNodeModel to)
        {
            double deg = Math.Atan2(to.Coordinate.X - from.Coordinate.X, to.Coordinate.Y - from.Coordinate.Y) * 180 / Math.PI;
            return deg < 0 ? deg + 360 : deg;
        }
    }
}
