using System.IO;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The settings pages (N1, N3) through the host, opened from the project list's drawer: the list is started
    /// behind the licence check (agreement accepted, licence refused) as the splash would start it, then the user picks the drawer's entries.
    /// </summary>
    public class SettingsScreenTests
    {
        // The list's first sync ends about two seconds after it opens; the drawer's pages, which replace the list,
        // open after its spinner update has landed.
        internal const string OpenList =
            HostRun.BehindLicence + "wait 2000\n";

        // Drawer rows: header, section, Settings, System, About.
        const string General = "item menu_pane 2\nwait 500\n", System = "item menu_pane 3\nwait 500\n", About = "item menu_pane 4\nwait 500\n";

        internal static string Config(string dir)
        {
            var file = Path.Combine(dir, "android-data", "com.solvarix.app", "external", "files", "My Solvarix", "ApplicationData", "settings", "config.cfg");
            return File.Exists(file) ? File.ReadAllText(file) : "";
        }

        [Fact]
        public void SettingsPages_OpenFromTheListMenu_AndStoreWhatTheUserChanges()
        {
            string dir = null;
            var output = HostRun.Run(OpenList +
                General + "item General_SP_Distance_Units 2\n" +
                System + "click keepOnDisplay\ntype editTextLoggingEmail field@example.org\nclick SaveSettingsButton\nwait 500\n" +
                About + "click CRS_OK\nwait 500\n" +
                General,
                prepare: d => dir = d);

            Assert.Contains("Spinner #General_SP_Distance_Units selected 2", HostRun.LastScreen(output, "ProjectSelectionActivity"));
            // The language list holds the string table's languages: English, the app's own.
            Assert.Contains("Spinner #General_SP_Language selected 0: English", HostRun.LastScreen(output, "ProjectSelectionActivity"));
            Assert.Contains("TextView #textClient", output);
            Assert.Contains("RecyclerView #recycler_view_todo_selection", output.Substring(output.LastIndexOf("> click CRS_OK")));
            var config = Config(dir);
            Assert.Contains("DistanceUnit=1", config);
            Assert.Contains("KeepDisplayOn=False", config);
            Assert.Contains("DiagnosticToAdress=field@example.org", config);
        }

        [Fact]
        public void ApplicationPage_OpensFromTheMapDrawer_AndStoresItsSettings()
        {
            // Map drawer rows: project name, section, Settings, TerraFlex, Tolerances, GNSS, Application specific.
            string dir = null;
            var output = HostRun.Run(MainMapScreenTests.OpenProject +
                "item recyclerview_navigationdrawer 6\nwait 1000\nitem spinner_area_height 2\nitem spinner 5\nclick OK\nwait 1000\n",
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); });

            Assert.Contains("Spinner #spinner_area_height", output.Substring(output.LastIndexOf("> item recyclerview_navigationdrawer")));
            // OK stores the page and returns to the map.
            Assert.Contains("MapView (surface", HostRun.LastScreen(output, "MainActivity"));
            Assert.Contains("AreaHeightReductionType=2", Config(dir));
            // The 10 m stakeout threshold row is stored by its index.
            Assert.Contains("SO_threshold=0", Config(dir));
        }

        [Fact]
        public void SystemPage_BackLeavesWithoutStoring()
        {
            string dir = null;
            var output = HostRun.Run(OpenList +
                System + "click keepOnDisplay\ntype editTextLoggingEmail field@example.org\nclick BackFromSystemFragment\nwait 500\n",
                prepare: d => dir = d);

            Assert.Contains("RecyclerView #recycler_view_todo_selection", HostRun.LastScreen(output, "ProjectSelectionActivity"));
            Assert.DoesNotContain("field@example.org", Config(dir));
            Assert.DoesNotContain("KeepDisplayOn=False", Config(dir));
        }
    }
}
