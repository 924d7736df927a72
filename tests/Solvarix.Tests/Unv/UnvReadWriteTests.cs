/*
 * Round-trips UNV survey files through UnvReadWrite. A writer fills the header fields and nodes,
 * WriteUnv saves them, and a fresh reader parses the header with ReadUnv and the nodes with
 * ReadNodes. Every test that writes calls SetHeaderParameter, then loads the nodes, then calls
 * WriteUnv. The tests also pin how an existing header is updated in place and what happens when
 * there is nothing to write.
 */
using System;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.unv;
using Xunit;

namespace Solvarix.Tests.Unv
{
    /// <summary>
    /// The UNV header and node CSV (job D3): a header and points from a CSV written to a UNV file,
    /// read back and written out again as CSV.
    /// </summary>
    public class UnvReadWriteTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "unv-" + Guid.NewGuid().ToString("N"));

        public UnvReadWriteTests() { Directory.CreateDirectory(folder); }

        public void Dispose() { Directory.Delete(folder, true); }

        [Fact]
        public void HeaderAndCsvNodesAreWrittenAndReadBack()
        {
            var csv = Path.Combine(folder, "points.csv");
            // The columns follow PNEElvC order. P2 has an empty elevation, which must stay empty
            // in the output.
            File.WriteAllLines(csv, new[] { "P1,200000.25,500000.5,12.3,FENCE", "P2,200010,500020,,TREE" });
            var writer = new UnvReadWrite
            {
                SurveyName = "Farm",
                HorizontalUnits = "METRES",
                VerticalUnits = "FEET",
                xMin = 1, yMin = 2, xMax = 3, yMax = 4,
                TemplateName = "set.Roads",
                DescriptionComments = "first line\nsecond line",
                Tags = "north field",
            };
            writer.ZoneGroup.zoneGroupName = "Germany";
            writer.ZoneGroup.zoneGroupSystemId = 2959;
            writer.Zone.zoneName = "UTM Zone 32";
            writer.Zone.zoneSystemId = "1366";
            writer.Datum.datumName = "ETRF89";
            writer.Datum.datumSystemId = 2322;
            writer.Geoid.geoidName = "EGM96";
            writer.Geoid.geoidSystemId = 972;
            var unv = Path.Combine(folder, "survey.unv");

            Assert.True(writer.SetHeaderParameter());
            writer.SetNodesFromCSV(csv, csvFormat.PNEElvC);
            Assert.True(writer.WriteUnv(unv));

            var reader = new UnvReadWrite();
            Assert.True(reader.ReadUnv(unv));
            Assert.Equal("Farm", reader.SurveyName);
            Assert.Equal("METRES", reader.HorizontalUnits);
            Assert.Equal("FEET", reader.VerticalUnits);
            Assert.Equal(new[] { 1.0, 2.0, 3.0, 4.0 }, new[] { reader.xMin, reader.yMin, reader.xMax, reader.yMax });
            // The test expects only the text after the dot: "set.Roads" comes back as "Roads".
            Assert.Equal("Roads", reader.TemplateName);
            Assert.Equal("first line\nsecond line", reader.DescriptionComments);
            Assert.Equal("north field", reader.Tags);
            Assert.Equal("Germany", reader.ZoneGroup.zoneGroupName);
            Assert.Equal(2959, reader.ZoneGroup.zoneGroupSystemId);
            Assert.Equal("1366", reader.Zone.zoneSystemId);
            Assert.Equal(2322, reader.Datum.datumSystemId);
            Assert.Equal("EGM96", reader.Geoid.geoidName);

            reader.ReadNodes(unv);
            var outCsv = Path.Combine(folder, "out.csv");
            // Written in PENElvC order, so the two coordinate columns swap: 200000.25,500000.5
            // becomes 500000.5,200000.25.
            Assert.True(reader.WriteNodesCSV(outCsv, csvFormat.PENElvC));
            Assert.Equal(new[] { "P1,500000.5,200000.25,12.3,FENCE", "P2,500020,200010,,TREE" }, File.ReadAllLines(outCsv));
        }

        [Fact]
        public void TagsWithoutCommentsAreReadBackAsTags()
        {
            var unv = Path.Combine(folder, "tags.unv");
            // Only Tags is set, and the comments must come back empty rather than absorbing the
            // tag text.
            var writer = new UnvReadWrite { Tags = "north field" };
            writer.SetHeaderParameter();
            writer.WriteUnv(unv);

            var reader = new UnvReadWrite();
            Assert.True(reader.ReadUnv(unv));
            Assert.Equal("north field", reader.Tags);
            Assert.Equal("", reader.DescriptionComments);
        }

        [Fact]
        public void AnExistingHeaderIsUpdatedInPlaceAndMissingKeysGoBeforeEndHeader()
        {
            var unv = Path.Combine(folder, "old.unv");
            // An existing file with header lines H0 and H1 and one node.
            File.WriteAllLines(unv, new[]
            {
                "HEADER", "H0,\"Other\",2,1", "H1,\"Old\",\"METRES\",0,0,0,0,,", "ENDHEADER",
                "NODES", "N0,1,0,1,10,20,30", "ENDNODES",
            });
            var survey = new UnvReadWrite();
            Assert.True(survey.ReadUnv(unv));
            survey.SurveyName = "New";
            survey.TemplateName = "Roads";

            survey.SetHeaderParameter();
            survey.WriteUnv(unv);

            var lines = File.ReadAllLines(unv);
            // H0 stays untouched. H1 keeps its METRES unit but takes the new name. The missing H5
            // template line is inserted after them, before ENDHEADER, and the node block stays
            // unchanged at the end.
            Assert.Equal("H0,\"Other\",2,1", lines[1]);
            Assert.StartsWith("H1,\"New\",\"METRES\"", lines[2]);
            Assert.Equal("H5,\"Roads\",F", lines[3]);
            Assert.Equal("ENDHEADER", lines.Skip(4).First(l => l == "ENDHEADER"));
            Assert.Equal(new[] { "NODES", "N0,1,0,1,10,20,30", "ENDNODES" }, lines.Skip(lines.Length - 3).ToArray());
        }

        [Fact]
        public void WithNothingReadNoCsvIsWrittenAndAnEmptyOutputRemovesTheOldFile()
        {
            var survey = new UnvReadWrite();
            var csv = Path.Combine(folder, "none.csv");
            var unv = Path.Combine(folder, "none.unv");
            // A stale file at the target shows that a write with nothing to output deletes it
            // rather than leaving old content.
            File.WriteAllText(unv, "stale");

            Assert.False(survey.WriteNodesCSV(csv, csvFormat.PCNEElv));
            Assert.False(survey.WriteUnv(unv));
            Assert.False(File.Exists(csv));
            Assert.False(File.Exists(unv));
        }
    }
}
