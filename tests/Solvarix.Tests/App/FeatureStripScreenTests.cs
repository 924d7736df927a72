using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The iFeature strip in the main map's action bar: its point-number button sets the next point number (E5);
    /// its main button opens the feature list, and the code picked there gets its button on the strip (E4).
    /// </summary>
    public class FeatureStripScreenTests
    {
        [Fact]
        public void PointNumberButton_TheNumberEntered_IsTheNextPointNumber()
        {
            var output = HostRun.Run(MainMapScreenTests.OpenProject +
                "click iFeatButPnr\nwait 500\ntype etInputPointNamePoint 205\nbutton positive\nwait 500\nclick iFeatButPnr\nwait 500\n",
                prepare: MainMapScreenTests.TemplateAndNoCloud);

            // The number entered is kept: the prompt opened again offers it as the next point number.
            var map = HostRun.LastScreen(output, "MainActivity");
            Assert.Contains("EditText #etInputPointNamePoint (hint \"205\")", map);
        }

        [Fact]
        public void FeatureButton_CodePickedFromTheList_GetsItsButtonOnTheStrip()
        {
            var output = HostRun.Run(MainMapScreenTests.OpenProject +
                "click iFeatButMain\nwait 500\nitem listView1 1\nwait 1000\nitem listView2 0\nwait 1000\n",
                prepare: MainMapScreenTests.TemplateAndNoCloud);

            // The list opens on the favourites; the template's group holds the code picked.
            Assert.Contains("ListView #listView2 1 rows\n", output);
            Assert.Contains("0: TREE", output);
            var map = HostRun.LastScreen(output, "MainActivity");
            Assert.DoesNotContain("Featurelist title", map);
            Assert.Contains("Button #Feat1 \"TREE\"", map);
        }
    }
}
