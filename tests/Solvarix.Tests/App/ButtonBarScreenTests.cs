using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The button bar configuration (N2), a Forms page the general settings page's button-functions button opens:
    /// a button hidden there is stored in the configuration and left off the map's home bar.
    /// </summary>
    public class ButtonBarScreenTests
    {
        [Fact]
        public void HiddenStakeoutButton_IsStoredAndLeftOffTheHomeBar()
        {
            string dir = null;
            var output = HostRun.Run(SettingsScreenTests.OpenList +
                "item menu_pane 2\nwait 500\nclick General_BTN_ButtonFunctions\nwait 2000\n" +
                "click baseline_visibility_black_48.png 2\nclick Gl OK\nwait 2000\nback\nwait 1000\n" +
                MainMapScreenTests.OpenProject.Substring(HostRun.BehindLicence.Length),
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); });

            Assert.Contains("CollectionView 5 rows\n    0: Control | baseline_visibility_black_48.png\n", output);
            var page = HostRun.LastScreen(output.Substring(0, output.IndexOf("> click Gl OK")), "XamarinFormsContainerActivity");
            Assert.Contains("    2: Stakeout | baseline_visibility_off_black_48.png\n", page);
            // The home bar's third slot (H_but2) holds no function now; collect keeps its slot.
            var config = SettingsScreenTests.Config(dir);
            Assert.Contains("H_but1=502", config);
            Assert.Contains("H_but2=0", config);
            var map = HostRun.LastScreen(output, "MainActivity");
            Assert.Contains("SolvarixButton #MainButton_1 \"Collect\"", map);
            Assert.Contains("SolvarixButton #MainButton_2\n", map);
        }
    }
}
