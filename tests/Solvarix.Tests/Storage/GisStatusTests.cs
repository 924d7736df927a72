using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Types;
using Xunit;

namespace Solvarix.Tests.Storage
{
    /// <summary>
    /// The GisStatus field of a GIS record holds the status as a number string; editing, deleting
    /// and restoring a record move it between the stored codes.
    /// </summary>
    public class GisStatusTests
    {
        [Fact]
        public void EditsDeletesAndRestoresMoveTheStoredStatus()
        {
            // A new record that is deleted remembers it was new (6), and comes back as new.
            Assert.Equal("6", GISstatusHelper.GetResultStatus("1", GisStatusModes.GIS_DELETED));
            Assert.Equal("1", GISstatusHelper.GetResultStatus("6", GisStatusModes.GIS_OLD));
            // Editing an old record makes it changed; a new one stays new.
            Assert.Equal("2", GISstatusHelper.GetResultStatus("0", GisStatusModes.GIS_CHANGED));
            Assert.Equal("1", GISstatusHelper.GetResultStatus("1", GisStatusModes.GIS_CHANGED));
            // A deleted record keeps where it was deleted from.
            Assert.Equal("5", GISstatusHelper.GetResultStatus("5", GisStatusModes.GIS_DELETED));

            // The dbf table keeps one deleted code; the _OLD table only the original state.
            Assert.Equal(4, GISstatusHelper.GetDBFStatus("7"));
            Assert.Equal("4", GISstatusHelper.GetStatusString(6, false));
            Assert.Equal("0", GISstatusHelper.GetStatusString(6, true));
        }

        [Fact]
        public void UnreadableStatusCountsAsEditedButNotAsLive()
        {
            Assert.True(GISstatusHelper.IsNewChanged("x"));
            Assert.False(GISstatusHelper.IsNewChangedNotDeleted("x"));
            Assert.True(GISstatusHelper.IsNewChanged("7"));
            Assert.False(GISstatusHelper.IsNewChangedNotDeleted("7"));
        }
    }
}
