using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// A point added by a tap on the map (E6), on the tree project the device holds (NodeGisCameraScreenTests):
    /// the home bar's collect button shows the collect bar, whose free-point button turns the tap mode on; its snap
    /// button makes a free tap near a node take the node.
    /// </summary>
    [Collection("DependencyManager")]
    public class MapTapScreenTests
    {
        [Fact]
        public void FreePointMode_TapOnTheMap_StoresThePointWhereTappedAndWithSnapTakesTheNodeNearby()
        {
            string dir = null;
            // Snap and free on; a tap 100 px east of the tree, then one 4 px from it.
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject +
                "click MainButton_1\nwait 1000\nclick MainButton_1\nwait 1000\nclick MainButton_2\nwait 1000\ntap 640 960\nwait 1500\ntap 544 960\nwait 1500\n" +
                "back\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            var collect = output.Substring(0, output.IndexOf("> click MainButton_2"));
            Assert.Contains("SolvarixButton #MainButton_2 \"Free\"", HostRun.LastScreen(collect, "MainActivity"));

            // Saved on leaving: the tree (at the map's centre) and the tapped point, 100 px east of it, which at
            // the map's scale there (zoom 16, about 1.08 px a metre) is some 92 m east on the same northing; the tap
            // by the tree made no node.
            var saved = HostRun.SavedProject(dir, "Trees");
            var nodes = saved.NodeList.OfType<FreeNodeModel>().OrderBy(n => n.Index).ToList();
            Assert.Equal(2, nodes.Count);
            Assert.InRange(nodes[1].Coordinate.X - nodes[0].Coordinate.X, 88.0, 96.0);
            Assert.InRange(nodes[1].Coordinate.Y - nodes[0].Coordinate.Y, -2.0, 2.0);
        }
    }
}
