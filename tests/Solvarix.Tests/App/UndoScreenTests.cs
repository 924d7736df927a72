using System.Linq;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// Undo and redo (G6): a swipe across the iFeature strip's undo/redo buttons, left to undo, right to redo (more
    /// than a third of the strip's width on this portrait screen). The code picked on the strip is a point code, so
    /// each point tapped in free-point mode is stored with its point graphic; undo takes that graphic back, redo
    /// restores it.
    /// </summary>
    public class UndoScreenTests
    {
        [Fact]
        public void SwipeLeft_TakesBackThePointStored_SwipeRight_RestoresIt()
        {
            string dir = null;
            var output = HostRun.Run(MainMapScreenTests.OpenProject +
                "click iFeatButMain\nwait 500\nitem listView1 1\nwait 1000\nitem listView2 0\nwait 1000\n" +
                "click MainButton_1\nwait 1000\nclick MainButton_2\nwait 1000\n" +
                "tap 640 960\nwait 1000\nswipe imageUndo -400\nwait 1000\nswipe imageRedo 400\nwait 1000\n" +
                "tap 440 960\nwait 1000\nswipe imageUndo -400\nwait 1000\n" +
                "back\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); FeatureStripScreenTests.PointTree(d); });

            Assert.DoesNotContain("[toast] Alert no", output);
            // The first point was taken back and restored, the second taken back: both nodes stay, the
            // second one's graphic is deleted.
            var saved = HostRun.SavedProject(dir, "Site1");
            Assert.Equal(2, saved.NodeList.Count);
            var graphics = saved.GraphicModelList.OfType<PointGraphicModel>().ToList();
            Assert.Equal(2, graphics.Count);
            Assert.False(GraphicsstatusHelper.IsDeleted(graphics[0].GraphicsStatusModes));
            Assert.True(GraphicsstatusHelper.IsDeleted(graphics[1].GraphicsStatusModes));
        }
    }
}
