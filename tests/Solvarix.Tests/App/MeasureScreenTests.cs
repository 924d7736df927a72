using System;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Mathematics.Types;
using Brimeto.Solvarix.Tools;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The measure tool (F6) from the home bar's ID button (S_QUERYID, ReactMainHome), on the tree project
    /// with the fence (EditScreenTests.Fence: its first node 100 px east of the tree): its bar takes the two
    /// points as map taps and the action bar shows their distance and bearing; back closes both.
    /// </summary>
    [Collection("DependencyManager")]
    public class MeasureScreenTests
    {
        [Fact]
        public void Measure_F6_ShowsTheDistanceAndBearingBetweenTheTappedNodes()
        {
            coord tree = default, post = default;
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject +
                "click MainButton_4\nwait 1500\nclick MainButton_1\nwait 1000\ntap 540 960\nwait 1500\n" +
                "click MainButton_2\nwait 1000\ntap 640 960\nwait 1500\nclick MainButton_3\nwait 1000\n",
                prepare: d => NodeGisCameraScreenTests.Device(d, "photo", s =>
                {
                    EditScreenTests.Fence(s);
                    tree = s.Store.coordAtIndex(0);
                    post = s.Store.coordAtIndex(1);
                }));

            var measured = HostRun.LastScreen(output.Substring(0, output.IndexOf("> click MainButton_3")), "MainActivity");
            Assert.Contains("SolvarixButton #MainButton_1 \"Ref 1\"\n      SolvarixButton #MainButton_2 \"Ref 2\"", measured);
            double dx = post.x - tree.x, dy = post.y - tree.y;
            Assert.Contains($"TextView #ab_DistanceValue \"{Math.Sqrt(dx * dx + dy * dy):F3} m\"", measured);
            Assert.Contains($"TextView #ab_BearingValue \"{SolvarixString.DisplayAngle(Math.Atan2(dx, dy) * 180 / Math.PI, angleunittype.DMS)}\"", measured);
            var home = HostRun.LastScreen(output, "MainActivity");
            Assert.Contains("SolvarixButton #MainButton_4 \"ID\"", home);
            Assert.DoesNotContain("ab_DistanceValue", home);
        }
    }
}
