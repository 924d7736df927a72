using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The main map's button bar through the host: the home bar's collect button shows the collect bar, whose
    /// methods open their construction workflows on the map.
    /// </summary>
    public class MainBarScreenTests
    {
        [Fact]
        public void CollectThenEnterCoordinates_F1_TypedPointIsStoredInTheProject()
        {
            string dir = null;
            var output = HostRun.Run(MainMapScreenTests.OpenProject +
                "click MainButton_1\nwait 1000\n" +
                "click MainButton_7\nwait 1500\nclick MainButton_0\nwait 1500\n" +
                "type editTextValue 100\nclick but_ok\nwait 1500\n" +
                "type editTextValue 200\nclick but_ok\nwait 1500\n" +
                "type editTextValue 5\nclick but_ok\nwait 2000\n" +
                "back\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); });

            // The home bar shows its captions, and collect shows the collect bar with its methods.
            var home = output.Substring(0, output.IndexOf("> click MainButton_1"));
            Assert.Contains("SolvarixButton #MainButton_1 \"Collect\"", HostRun.LastScreen(home, "MainActivity"));
            var collect = output.Substring(0, output.IndexOf("> click MainButton_7"));
            Assert.Contains("SolvarixButton #MainButton_7 \"Enter data\"", HostRun.LastScreen(collect, "MainActivity"));
            // Enter data asks for the coordinates one after another.
            Assert.Contains("[dialog] \"Easting\"", output);
            Assert.Contains("[dialog] \"Elevation\"", output);
            // Its end brings the collect bar back.
            var stored = output.Substring(0, output.IndexOf("> back"));
            Assert.Contains("SolvarixButton #MainButton_7 \"Enter data\"", HostRun.LastScreen(stored, "MainActivity"));

            // The saved project holds the typed point.
            var saved = HostRun.SavedProject(dir, "Site1");
            var point = Assert.Single(saved.NodeList.OfType<FreeNodeModel>());
            Assert.Equal((100.0, 200.0, 5.0), (point.Coordinate.X, point.Coordinate.Y, point.Coordinate.Z));
        }
    }
}
