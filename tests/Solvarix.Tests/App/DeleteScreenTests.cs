using System.Linq;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// Select and delete (G2) on the tree project the device holds (NodeGisCameraScreenTests): the point manager (the
    /// map's drawer row 7) selects the tree's point and its Delete button takes it out (Store.RemoveNodes); leaving
    /// the map (back, yes) saves the project.
    /// </summary>
    [Collection("DependencyManager")]
    public class DeleteScreenTests
    {
        [Fact]
        public void Tree_SelectedAndDeleted_IsGoneFromTheSavedProject()
        {
            string dir = null;
            var output = HostRun.Run(NodeGisCameraScreenTests.OpenProject +
                "item recyclerview_navigationdrawer 7\nwait 2000\nitem CollectionView 0\nclick Delete\nwait 1500\n" +
                "back\nwait 1000\nback\nwait 1000\nbutton positive\nwait 5000\n",
                prepare: d => { dir = d; NodeGisCameraScreenTests.Device(d); });

            // The list no longer shows the point.
            var list = HostRun.LastScreen(output.Substring(0, output.IndexOf("> back")), "XamarinFormsContainerActivity");
            Assert.Contains("CollectionView 0 rows", list);

            // Saved: the tree's node and its point graphic stand deleted, its point number is given back.
            var saved = HostRun.SavedProject(dir, "Trees");
            var node = Assert.Single(saved.NodeList.OfType<FreeNodeModel>());
            Assert.Equal(7u, node.Flags & 7);
            Assert.DoesNotContain(saved.PointData.PointDataFormat.PointDataRecordModelList, r => r.NodeIndex == node.Index);
            Assert.True(GraphicsstatusHelper.IsDeleted(Assert.Single(saved.GraphicModelList).GraphicsStatusModes));
        }
    }
}
