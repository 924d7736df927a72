using System.IO;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// A coordinate system imported from a JXL file (K2) and the tolerances page (J6), on a project made from the
    /// project list behind the licence check (MainMapScreenTests.OpenProject).
    /// </summary>
    [Collection("DependencyManager")]
    public class CoordinateSystemScreenTests
    {
        /// <summary>The collect bar's free-point button, a tap 100 px east of the map's centre, then BACK saves and leaves.</summary>
        internal const string FreePointAndSave =
            "click MainButton_1\nwait 1000\nclick MainButton_2\nwait 1000\ntap 640 960\nwait 1500\nback\nwait 1000\nbutton positive\nwait 5000\n";

        [Fact]
        public void JxlSystem_InTheGeodataFolder_IsChosenOnTheGnssPage_AndUsedForMapTaps()
        {
            // The device's geodata folder holds a JXL file (as a cloud sync puts it there): UTM zone 32 on GRS 1980
            // with a false easting of 100 km. The chooser lists it under "My Systems"; the page's OK leaves for the map.
            string dir = null;
            var output = HostRun.Run(MainMapScreenTests.OpenProject + DeviceSettingsScreenTests.Gnss + "click GNSScrs\nwait 2000\n" +
                "item spinnerSystem 3\nwait 2000\nclick CRS_OK\nwait 3000\nclick CRS_OK\nwait 2000\n" + FreePointAndSave,
                prepare: d =>
                {
                    dir = d;
                    MainMapScreenTests.TemplateAndNoCloud(d);
                    var geodata = Directory.CreateDirectory(Path.Combine(d, "android-data", "com.solvarix.app", "external", "files", "Geodata"));
                    File.WriteAllText(Path.Combine(geodata.FullName, "site.jxl"), "<JOBFile><Environment><CoordinateSystem>" +
                        "<SystemName>Site grid</SystemName><ZoneName>Zone A</ZoneName><DatumName>Site datum</DatumName>" +
                        "<Projection><Type>TransverseMercator</Type><Scale>0.9996</Scale><OriginLatitude>0</OriginLatitude>" +
                        "<CentralMeridian>9</CentralMeridian><FalseNorthing>0</FalseNorthing><FalseEasting>100000</FalseEasting></Projection>" +
                        "<Datum><Type>Molodensky</Type><EarthRadius>6378137</EarthRadius><Flattening>0.00335281068118232</Flattening>" +
                        "<Direction>LocalToWGS84</Direction></Datum></CoordinateSystem></Environment></JOBFile>");
                });

            Assert.Contains("Spinner #spinnerZone selected 0: Site grid|Zone A", output);
            Assert.Contains("TGL_System=5000000,My Systems", SettingsScreenTests.Config(dir));
            // The tapped point (as on the default UTM 32 system, ProjectListScreenTests) lies 400 km further west.
            var node = HostRun.SavedProject(dir, "Site1").NodeList.OfType<FreeNodeModel>().Single();
            Assert.InRange(node.Coordinate.X, 125000.0, 135000.0);
            Assert.InRange(node.Coordinate.Y, 5800000.0, 5815000.0);
        }

        [Fact]
        public void StakeoutTolerance_ChangedOnTheTolerancesPage_IsStored()
        {
            // Map drawer row 4; the page shows the stored limits as hints in the distance unit (feet here), OK stores
            // them in metres and shows the map.
            string dir = null;
            var output = HostRun.Run(MainMapScreenTests.OpenProject +
                "item recyclerview_navigationdrawer 4\nwait 1000\ntype StakeFineHLimitVal 2.500\nclick OK\nwait 1000\n" +
                "item recyclerview_navigationdrawer 4\nwait 1000\n",
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); File.AppendAllText(Path.Combine(ProjectListScreenTests.Files(d), "ApplicationData", "settings", "config.cfg"), "DistanceUnit=1\n"); });

            Assert.Contains("EditText #StakeFineHLimitVal (hint \"2.500\")", HostRun.LastScreen(output, "MainActivity"));
            // 2.5 ft is 0.762 m.
            Assert.Contains("SO_H=0.762", SettingsScreenTests.Config(dir));
        }
    }
}
