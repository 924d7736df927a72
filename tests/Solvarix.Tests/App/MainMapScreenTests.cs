using System.IO;
using System.Linq;
using Brimeto.Solvarix.Storage.Pdt11;
using Solvarix.Tests.Storage;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// Project loading and the main map through the host: a project made from the list's add button is opened
    /// with a tap on its row; the loading screen loads it and the map screen shows the map and its button bar.
    /// BACK on the map saves and leaves the project (B4); opened again, it loads as saved.
    /// </summary>
    public class MainMapScreenTests
    {
        internal const string OpenProject =
            HostRun.BehindLicence +
            "click fab_project_selection_add\ntype txt_Project Site1\nclick btn_Projection\nwait 3000\n" +
            "wait 8000\n";

        /// <summary>The device holds a project template, and the user works without a cloud service.</summary>
        internal static void TemplateAndNoCloud(string dir)
        {
            var data = Path.Combine(dir, "android-data", "com.solvarix.app", "external", "files", "My Solvarix", "ApplicationData");
            using (var folders = new TempFolders())
            {
                TestTemplate.WriteGlobal(new RecordingDiagnostics(), folders, "site");
                Directory.CreateDirectory(Path.Combine(data, "configfiles"));
                foreach (var file in Directory.GetFiles(folders.ConfigFilesDir))
                    File.Copy(file, Path.Combine(data, "configfiles", Path.GetFileName(file)));
            }
            Directory.CreateDirectory(Path.Combine(data, "settings"));
            File.WriteAllText(Path.Combine(data, "settings", "config.cfg"), "SHARE_name=No cloud\n");
        }

        [Fact]
        public void ProjectOpenedFromTheList_LoadsAndShowsTheMainMap()
        {
            var output = HostRun.Run(OpenProject, prepare: TemplateAndNoCloud);

            // The loading screen went through its steps, then the map screen came with the map and its bar.
            Assert.Contains("TextView #title \"Starting the map\"", HostRun.LastScreen(output, "ProjectLoadingActivity"));
            var map = HostRun.LastScreen(output, "MainActivity");
            Assert.Contains("MapView (surface", map);
            Assert.Contains("SolvarixButton #MainButton_0", map);
        }

        [Fact]
        public void BackOnTheMap_SaveAndLeave_StoresTheProjectWithItsThumbnailAndTemplate_WhichOpensAgainAsSaved()
        {
            string dir = null;
            var output = HostRun.Run(OpenProject + "back\nwait 1000\nbutton positive\nwait 5000\nitem recycler_view_todo_selection 0\nwait 8000\n",
                prepare: d => { dir = d; TemplateAndNoCloud(d); }, withLog: true);

            // The exit prompt names the project; saving goes back to the project list.
            var left = output.Substring(0, output.IndexOf("> item recycler_view_todo_selection 0"));
            Assert.Contains("[dialog] \"Exit\"\n    Site1", HostRun.LastScreen(left, "MainActivity"));
            Assert.Contains("TextView #ToDoFileNameText \"Site1\"", HostRun.LastScreen(left, "ProjectSelectionActivity"));

            // The .pdt written on leaving holds the project data, the map's thumbnail and the project's copy of its
            // template, as creation packed it.
            var files = Path.Combine(dir, "android-data", "com.solvarix.app", "external", "files", "My Solvarix");
            var unpacked = Directory.CreateDirectory(Path.Combine(dir, "unpacked")).FullName;
            var packed = new OneFile(new RecordingDiagnostics()).One2Many(Path.Combine(files, "Site1.pdt"), SolvarixConversion.SurveyFileExtensionList(true), unpacked).Select(Path.GetFileName).ToList();
            Assert.Contains("Site1.png", packed);
            Assert.Contains("Site1.pdn", packed);
            Assert.Contains("Site1.tem", packed);
            Assert.Contains("Site1.cod", packed);

            // Opened again, it loads as saved: no repair of its (fresh) recording, no warning, no backup.
            var again = output.Substring(output.IndexOf("> item recycler_view_todo_selection 0"));
            Assert.Contains("=== MainActivity", again);
            Assert.DoesNotContain("Repair project", again);
            Assert.DoesNotContain("ProjectLoadedWithWarning", output);
            Assert.False(Directory.Exists(Path.Combine(files, "Backup")) && Directory.EnumerateFiles(Path.Combine(files, "Backup")).Any());
        }
    }
}
