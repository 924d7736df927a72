/*
 * Builds an SQLite tile cache from a folder laid out as zoom, x and y.png and reads it back.
 * CreateTileCache stores the tiles in a database in the output folder; tiles are then fetched by
 * zoom, x and y, and absent ones give null.
 */
using System.IO;
using System.Threading.Tasks;
using Brimeto.Solvarix.MapCache;
using Xunit;

namespace Solvarix.Tests.Foundation
{
    public class MapCacheTests
    {
        [Fact]
        public async Task TileFolderIsStoredInSqliteAndReadBack()
        {
            var root = Directory.CreateTempSubdirectory("mapcache").FullName;
            var source = Path.Combine(root, "tiles", "12", "2200");
            Directory.CreateDirectory(source);
            File.WriteAllBytes(Path.Combine(source, "1343.png"), new byte[] { 1, 2, 3, 4 });
            // A non-tile file beside the tile; the zoom levels still list only 12.
            File.WriteAllBytes(Path.Combine(source, ".nomedia"), new byte[0]);
            var output = Path.Combine(root, "db");
            Directory.CreateDirectory(output);

            var repository = new MapCacheRepositorySQLite();
            Assert.True(await repository.CreateTileCache(Path.Combine(root, "tiles"), output));

            var tile = await repository.GetTileFromCache(output, 12, 2200, 1343);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, tile.Data);
            Assert.Null(await repository.GetTileFromCache(output, 12, 2200, 1344));
            Assert.Equal(new[] { 12 }, await repository.GetZoomLevels(output));
            // A source folder that does not exist makes CreateTileCache return false.
            Assert.False(await repository.CreateTileCache(Path.Combine(root, "absent"), output));
        }
    }
}
