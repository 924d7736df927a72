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
        public void ParallelAndPerpendicular_F5_StoreTheirCrossingAsAConstructionNode()
        {
            string dir = null;
            // The construction tool: a parallel to the line tree - second point (Ref 1, Ref 2 tapped) 10 m off,
            // OK; a perpendicular to it 30 m from the tree, OK, where the two meet a node is stored; exit
            // discards the constructions.
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject + EditScreenTests.Collect + EditScreenTests.SecondPoint +
                "click MainButton_6\nwait 1500\n" +
                "click MainButton_0\nwait 1000\nclick MainButton_0\nwait 1000\ntap 540 960\nwait 1000\nclick MainButton_1\nwait 1000\ntap 640 960\nwait 1000\n" +
                "click MainButton_2\nwait 1000\ntype editTextValue 10\nclick but_ok\nwait 1000\nclick MainButton_5\nwait 1000\n" +
                "click MainButton_1\nwait 1000\nclick MainButton_0\nwait 1000\ntap 540 960\nwait 1000\nclick MainButton_1\nwait 1000\ntap 640 960\nwait 1000\n" +
                "click MainButton_2\nwait 1000\ntype editTextValue 30\nclick but_ok\nwait 1000\nclick MainButton_5\nwait 1500\n" +
                "back\nwait 1000\nbutton positive\nwait 1000\n" + EditScreenTests.Leave,
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            Assert.Contains("Constructions are active. Discard them?", output);
            // The node stands 30 m along the line from the tree to the second point and 10 m to its left.
            var saved = HostRun.SavedProject(dir, "Trees");
            Assert.Single(saved.NodeList.OfType<ConstructNodeModel>());
            var nodes = saved.NodeList.OfType<FreeNodeModel>().OrderBy(n => n.Index).ToList();
            Assert.Equal(3, nodes.Count);
            var (along, right) = EditScreenTests.AlongAndRight(nodes[0], nodes[1], nodes[2]);
            Assert.Equal(30.0, along, 2);
            Assert.Equal(-10.0, right, 2);
        }
    }
}
