using System.IO;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// Dialogs the navigation manager shows for the view models (C2): a project only on the device asks, from
    /// its detail screen's upload action, where to upload it.
    /// </summary>
    public class DialogScreenTests
    {
        [Fact]
        public void UploadOfADeviceProject_AsksForTheUploadOption()
        {
            var output = HostRun.Run(ProjectListScreenTests.OpenList + "wait 2000\n" +
                "longclick recycler_view_todo_selection 0\nwait 1000\nclick project_detail_menu_upload\nwait 1000\n",
                prepare: d =>
                {
                    MainMapScreenTests.TemplateAndNoCloud(d);
                    File.WriteAllText(Path.Combine(ProjectListScreenTests.Files(d), "Survey7.pdt"), "pdt");
                });

            // Without a cloud service there are no options to offer.
            Assert.Contains("[dialog] \"Cloud upload\"", HostRun.LastScreen(output, "ProjectDetailActivity"));
        }
    }
}
