using System.IO;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Solvarix.Tests.Storage;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The feature library (H6), opened from the map's drawer (its last row) on a project made from the device's
    /// template: a code added to the template's group and a code altered are in the project's feature file
    /// (its local template) once the library is closed.
    /// </summary>
    public class FeatureLibraryScreenTests
    {
        [Fact]
        public void CodeAddedAndCodeAltered_AreStoredInTheProjectsFeatureFile()
        {
            string dir = null;
            var output = HostRun.Run(MainMapScreenTests.OpenProject +
                "item recyclerview_navigationdrawer 22\nwait 2000\n" +
                "click EcodeAdd\nwait 1000\ntype ife2editname HEDGE\nclick ife2butnpage\nwait 1000\nitem 0\nwait 1000\nclick ife2save\nwait 1500\n" +
                "item EscodeListview 1\nwait 1000\nclick btn_dontSave_yn\nwait 1000\ntype ife2editname OAK\nclick ife2save\nwait 1500\n" +
                "click Button_Cancel\nwait 2000\n",
                prepare: d => { dir = d; MainMapScreenTests.TemplateAndNoCloud(d); });

            // The list shows the template's code, then the one added beside it, then the one altered.
            Assert.Contains("ListView #EscodeListview 1 rows\n      0: TREE | Nature\n", output);
            Assert.Contains("ListView #EscodeListview 2 rows\n      0: HEDGE | Nature\n      1: TREE | Nature\n", output);
            Assert.Contains("ListView #EscodeListview 2 rows\n      0: HEDGE | Nature\n      1: OAK | Nature\n", output);

            var file = Path.Combine(dir, "android-data", "com.solvarix.app", "external", "files", "My Solvarix", "Site1.cod");
            var group = Assert.Single(new TemplateFeatureFileWorker(new RecordingDiagnostics(), new TemplateDataContainer()).ReadFeatureGroupModelList(file));
            Assert.Equal("Nature", group.Name);
            Assert.Equal(new[] { "OAK", "HEDGE" }, group.FeatureModelList.Select(f => f.Name));
            // The code altered keeps what it had but its name.
            Assert.Equal(("Vegetation", "Tree"), (group.FeatureModelList[0].LayerName, group.FeatureModelList[0].GisName));
        }
    }
}
