/*
 * Packs a folder into a single gzip container with GZipContainer.CompressDirectory and unpacks it
 * with DecompressToDirectory, checking that entry names and contents survive the round trip. The
 * boolean passed to DecompressToDirectory decides whether a target file newer than the container's
 * copy is replaced. The returned list names every entry either way.
 */
using System.IO;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Helper;
using Xunit;

namespace Solvarix.Tests.Storage
{
    /// <summary>
    /// Templates are downloaded as gzip containers (.ptz) and unpacked into the template folder.
    /// </summary>
    public class GZipContainerTests
    {
        [Fact]
        public void ContainerUnpacksToTheFilesItWasPackedFromAndKeepsNewerFilesUnlessTold()
        {
            var root = Directory.CreateTempSubdirectory("gzipcontainer").FullName;
            var source = Path.Combine(root, "Forms");
            Directory.CreateDirectory(source);
            File.WriteAllText(Path.Combine(source, "Forms"), "lookup");
            File.WriteAllText(Path.Combine(source, "Forms.lsg"), "layers");
            var container = Path.Combine(root, "Forms.ptz");
            GZipContainer.CompressDirectory(null, source, container);

            var target = Path.Combine(root, "template");
            var names = GZipContainer.DecompressToDirectory(null, container, target, true);
            Assert.Equal(new[] { "Forms", "Forms.lsg" }, names.OrderBy(n => n, System.StringComparer.Ordinal).ToArray());
            Assert.Equal("lookup", File.ReadAllText(Path.Combine(target, "Forms")));
            Assert.Equal("layers", File.ReadAllText(Path.Combine(target, "Forms.lsg")));

            // A file changed since, and so newer than the container's copy, stays unless overwrite.
            File.WriteAllText(Path.Combine(target, "Forms.lsg"), "edited");
            // Setting the write time a day ahead makes the target copy newer than the container's,
            // however fast the test runs.
            File.SetLastWriteTime(Path.Combine(target, "Forms.lsg"), System.DateTime.Now.AddDays(1));
            names = GZipContainer.DecompressToDirectory(null, container, target, false);
            // Both entries are still named even though Forms.lsg was skipped.
            Assert.Equal(2, names.Count);
            Assert.Equal("edited", File.ReadAllText(Path.Combine(target, "Forms.lsg")));
            GZipContainer.DecompressToDirectory(null, container, target, true);
            Assert.Equal("layers", File.ReadAllText(Path.Combine(target, "Forms.lsg")));

            // An empty container path yields an empty list of names rather than an exception.
            Assert.Empty(GZipContainer.DecompressToDirectory(null, "", target, true));
        }

        [Fact]
        public void ALargeFileUnpacksWhole()
        {
            var root = Directory.CreateTempSubdirectory("gzipcontainer").FullName;
            var source = Path.Combine(root, "Forms");
            Directory.CreateDirectory(source);
            // Seeded random bytes barely compress, so the stored entry stays close to its 300000
            // bytes. The fixed seed of 7 makes every run pack the same data.
            var content = new byte[300000];
            new System.Random(7).NextBytes(content);
            File.WriteAllBytes(Path.Combine(source, "Forms.lsg"), content);
            // The second, small file checks that unpacking the large entry neither spills into nor
            // cuts off the entry next to it.
            File.WriteAllText(Path.Combine(source, "Forms.xtt"), "after");
            var container = Path.Combine(root, "Forms.ptz");
            GZipContainer.CompressDirectory(null, source, container);

            var target = Path.Combine(root, "template");
            var names = GZipContainer.DecompressToDirectory(null, container, target, true);

            Assert.Equal(2, names.Count);
            Assert.Equal(content, File.ReadAllBytes(Path.Combine(target, "Forms.lsg")));
            Assert.Equal("after", File.ReadAllText(Path.Combine(target, "Forms.xtt")));
        }
    }
}
