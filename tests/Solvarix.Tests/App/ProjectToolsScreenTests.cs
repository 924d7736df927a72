using System.IO;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Pdt11;
using Solvarix.Tests.Storage;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The welcome tour (A2) from the project list's menu, and a project the device holds in a bad
    /// state through the host: one whose last save never finished is offered for repair by the
    /// list (B7), one whose template is gone asks for a template when it is opened (B8). Both are
    /// made by the app itself: a project created and opened, the app ending while it is open.
    /// </summary>
    public class ProjectToolsScreenTests : IClassFixture<ProjectToolsScreenTests.ProjectLeftOpen>
    {
        /// <summary>The device after a project was made from the list's add button, a free point tapped in it, and left open.</summary>
        public sealed class ProjectLeftOpen
        {
            public ProjectLeftOpen() => HostRun.Run(MainMapScreenTests.OpenProject + "click MainButton_1\nwait 1000\nclick MainButton_2\nwait 1000\ntap 640 960\nwait 1500\n",
                prepare: d => { Dir = d; MainMapScreenTests.TemplateAndNoCloud(d); });

            public string Dir { get; private set; }
        }

        readonly ProjectLeftOpen made;

        public ProjectToolsScreenTests(ProjectLeftOpen made) => this.made = made;

        static string Files(string dir) => Path.Combine(dir, "android-data", "com.solvarix.app", "external", "files", "My Solvarix");

        // A copy of a project file keeping its time, which the project's recording was started from.
        static void CopyKeepingTime(string from, string to)
        {
            File.Copy(from, to, true);
            File.SetLastWriteTimeUtc(to, File.GetLastWriteTimeUtc(from));
        }

        [Fact]
        public void WelcomeTour_FromTheListMenu_ShowsItsPagesAndReturnsToTheList()
        {
            var output = HostRun.Run(ProjectListScreenTests.OpenList + "item menu_pane 10\nwait 1000\n" +
                string.Concat(Enumerable.Repeat("click nextButton\n", 6)) + "click finishButton\nwait 1000\n");

            var lastPage = output.Substring(0, output.LastIndexOf("> click finishButton"));
            Assert.Contains("TextView #yourMapTypeWillBeText \"Old school h\"", HostRun.LastScreen(lastPage, "EntryScreenActivity"));
            // Finished, the tour closes back to the list it was opened from.
            Assert.Contains("RecyclerView #recycler_view_todo_selection", HostRun.LastScreen(output, "ProjectSelectionActivity"));
        }

        [Fact]
        public void WelcomeTour_OfTheFirstStart_EndsOnTheProjectList()
        {
            // The tour the start shows a new user (behind the licence check) ends on subscription creation.
            var output = HostRun.Run(HostRun.Splash + "start EntryScreenActivity --ez StartProjectActivity true\nclick skipButton\nwait 1000\n");

            Assert.Contains("RecyclerView #recycler_view_todo_selection", HostRun.LastScreen(output, "ProjectSelectionActivity"));
        }

        [Fact]
        public void ProjectWithAnUnfinishedSave_IsOfferedForRepairOnTheList_AndRepaired()
        {
            string dir = null;
            var output = HostRun.Run(ProjectListScreenTests.OpenList + "wait 2000\nclick SolvarixButton_OKBtn\nwait 5000\n", prepare: d =>
            {
                dir = d;
                MainMapScreenTests.TemplateAndNoCloud(d);
                // The project and its recording as the app left them, and the mark of a save the app never finished.
                CopyKeepingTime(Path.Combine(Files(made.Dir), "Site1.pdt"), Path.Combine(Files(d), "Site1.pdt"));
                CopyKeepingTime(Path.Combine(Files(made.Dir), "Site1.rec"), Path.Combine(Files(d), "Site1.rec"));
                Directory.CreateDirectory(Path.Combine(Files(d), "LogFiles"));
                File.WriteAllText(Path.Combine(Files(d), "LogFiles", "SaveProject.unfinished"), "Site1\nPdtFileWorker.WriteAll()\n");
            });

            var offer = output.Substring(0, output.LastIndexOf("> click SolvarixButton_OKBtn"));
            Assert.Contains("\"Site1\"", HostRun.LastScreen(offer, "ProjectSelectionActivity"));
            Assert.Contains("SolvarixButton #SolvarixButton_OKBtn", HostRun.LastScreen(offer, "ProjectSelectionActivity"));
            // Repaired from its recording and saved, the unfinished save is cleared; the project holds the point of
            // the session that ended unsaved.
            Assert.False(File.Exists(Path.Combine(Files(dir), "LogFiles", "SaveProject.unfinished")));
            Assert.True(File.GetLastWriteTimeUtc(Path.Combine(Files(dir), "Site1.pdt")) > File.GetLastWriteTimeUtc(Path.Combine(Files(made.Dir), "Site1.pdt")));
            Assert.Single(HostRun.SavedProject(dir, "Site1").NodeList.OfType<FreeNodeModel>());
        }

        [Fact]
        public void ProjectWithoutItsTemplate_AsksForOne_AndOpensWithTheChosenTemplate()
        {
            string dir = null;
            var output = HostRun.Run(ProjectListScreenTests.OpenList + "item recycler_view_todo_selection 0\nwait 6000\nitem 1\nwait 8000\n", prepare: d =>
            {
                dir = d;
                MainMapScreenTests.TemplateAndNoCloud(d);
                // The project file holds the project without its template's lookup.
                var unpacked = Directory.CreateDirectory(Path.Combine(d, "unpacked")).FullName;
                var oneFile = new OneFile(new RecordingDiagnostics());
                var parts = oneFile.One2Many(Path.Combine(Files(made.Dir), "Site1.pdt"), SolvarixConversion.SurveyFileExtensionList(true), unpacked);
                oneFile.Many2One(Path.Combine(Files(d), "Site1.pdt"), parts.Where(p => !p.EndsWith(".tem")).ToList(), false);
            });

            var choice = output.Substring(0, output.LastIndexOf("> item 1"));
            Assert.Contains("1: site", HostRun.LastScreen(choice, "ProjectLoadingActivity"));
            Assert.Contains("MapView (surface", HostRun.LastScreen(output, "MainActivity"));
            // The project now holds the device's template.
            Assert.Contains("F=features_site", File.ReadAllText(Path.Combine(Files(dir), "Site1.tem")));
            Assert.EndsWith("symbol_site.sdn", HostRun.SavedProject(dir, "Site1").SurveyStaticProperty.FileNameSymbol);
        }
    }
}
