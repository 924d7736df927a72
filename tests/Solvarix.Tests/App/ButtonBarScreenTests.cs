using System.IO;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The button bar configuration (N2), a Forms page the general settings page's button-functions button opens:
    /// a button hidden there is stored in the configuration and left off the map's home bar, also after the app
    /// starts again (the start's button-bar upgrade runs only from versions before the app's own).
    /// </summary>
    public class ButtonBarScreenTests
    {
        [Fact]
        public void HiddenConnectButton_IsStoredAndLeftOffTheHomeBar_AlsoAfterARestart()
        {
            string dir = null;
            var output = HostRun.Run(SettingsScreenTests.OpenList +
                "item menu_pane 2\nwait 500\nclick General_BTN_ButtonFunctions\nwait 2000\n" +
                "click baseline_visibility_black_48.png 3\nclick Gl OK\nwait 2000\nback\nwait 1000\n" +
                MainMapScreenTests.OpenProject.Substring(HostRun.BehindLicence.Length),
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); });

            Assert.Contains("CollectionView 5 rows\n    0: Control | baseline_visibility_black_48.png\n", output);
            var page = HostRun.LastScreen(output.Substring(0, output.IndexOf("> click Gl OK")), "XamarinFormsContainerActivity");
            Assert.Contains("    3: Connect | baseline_visibility_off_black_48.png\n", page);
            // The home bar's fourth slot (H_but3) holds no function now; stakeout keeps its slot.
            var config = SettingsScreenTests.Config(dir);
            Assert.Contains("H_but2=503", config);
            Assert.Contains("H_but3=0", config);
            var map = HostRun.LastScreen(output, "MainActivity");
            Assert.Contains("SolvarixButton #MainButton_2 \"Stakeout\"", map);
            Assert.Contains("SolvarixButton #MainButton_3\n", map);

            // The app started again on the same device keeps the button hidden.
            string restarted = null;
            HostRun.Run("wait SignIn\ngrant CAMERA ACCESS_FINE_LOCATION ACCESS_COARSE_LOCATION BLUETOOTH BLUETOOTH_SCAN BLUETOOTH_CONNECT\n" +
                "click SignIn\nwait textViewLicense\n", prepare: d => { restarted = d; Copy(Path.Combine(dir, "android-data"), Path.Combine(d, "android-data")); });
            Assert.Contains("H_but3=0", SettingsScreenTests.Config(restarted));
        }

        static void Copy(string from, string to)
        {
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }
    }
}
