/*
 * Builds and reads a tile cache spread over several SQLite files. CreateTileCache walks a zoom/x/y
 * directory tree of tile files and stores each file's bytes as a Tile in a numbered MapCache
 * database. For each tile it also records a Lookup row saying which file and Index hold it. Rows
 * are buffered and written in batches of 1000 through short-lived contexts, and a new MapCache
 * file is started once the current one passes the size limit. The read methods reverse this: they
 * query the single lookup database first, then open the MapCache file named by the Lookup's
 * DataBaseIndex and find the tile by Index.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.MapCache.Model;

namespace Brimeto.Solvarix.MapCache
{
    public class MapCacheRepositorySQLite
    {
        private const string MapCacheFileName = "MapCache";
        private const string MapCacheFileExtension = ".db";
        /// <summary>
        /// Size limit in bytes, checked only after a batch is written, so a file can grow past it
        /// by up to one batch before the next file starts.
        /// </summary>
        private const long MaxDatabaseSize = 3_000_000_000;

        public string PathToCache { get; set; } = default!;

        /// <summary>
        /// Set during CreateTileCache to the coordinate being read, and keeps its last value after
        /// the method returns.
        /// </summary>
        public int CurrentProcessingZoom { get; private set; }

        public int CurrentProcessingX { get; private set; }

        public int CurrentProcessingY { get; private set; }

        /// <summary>
        /// Returns false only when the source directory is missing. Save errors are swallowed, so
        /// true does not mean every tile was stored. outputPath must already exist, since it is
        /// listed before anything is created.
        /// </summary>
        public async Task<bool> CreateTileCache(string pathToSourceCache, string outputPath)
        {
            if (!Directory.Exists(pathToSourceCache))
            {
                return false;
            }

            // Clear old databases
            Directory.GetFiles(outputPath, "*.db").ToList().ForEach(File.Delete);

            // index is the next Tile key within the current MapCache file, and dataBaseIndex is
            // that file's number, starting with MapCache1.db.
            long index = 1;
            int dataBaseIndex = 1;
            var currentMapCacheFileInfo = new FileInfo(GetMapCachePath(outputPath, dataBaseIndex));
            var lookups = new List<Lookup>();
            var tiles = new List<Tile>();
            var root = new DirectoryInfo(pathToSourceCache);

            // Schemas are created up front; the batch writes below only insert rows.
            using (var lookupContext = new LookupContext(outputPath))
            {
                lookupContext.EnsureCreated();
            }

            using (var mapCacheContext = new MapCacheContext(currentMapCacheFileInfo.FullName))
            {
                mapCacheContext.EnsureCreated();
            }

            // Start reading directories
            foreach (var zoomDirectoryInfo in root.GetDirectories())
            {
                // Directories whose names are not integers are skipped; the expected layout is
                // root/zoom/x/y-file.
                if (int.TryParse(zoomDirectoryInfo.Name, out var zoom) == false)
                {
                    continue;
                }

                this.CurrentProcessingZoom = zoom;

                foreach (var latitudeDirectoryInfo in zoomDirectoryInfo.GetDirectories())
                {
                    if (int.TryParse(latitudeDirectoryInfo.Name, out var x) == false)
                    {
                        continue;
                    }

                    this.CurrentProcessingX = x;

                    foreach (var fileZ in latitudeDirectoryInfo.GetFiles())
                    {
                        // y comes from the file name without its extension, so 12.png gives y =
                        // 12; .nomedia and other non-numeric names are skipped.
                        if (string.Equals(fileZ.Name, ".nomedia") || !int.TryParse(Path.GetFileNameWithoutExtension(fileZ.Name), out var y))
                        {
                            continue;
                        }

                        this.CurrentProcessingY = y;

                        if (!latitudeDirectoryInfo.Exists || fileZ.DirectoryName == null)
                        {
                            continue;
                        }

                        // A file that cannot be read is left out: it gets neither Lookup nor Tile,
                        // and index does not advance.
                        byte[]? byteArray = null;

                        // Try to read the file
                        try
                        {
                            byteArray = File.ReadAllBytes(fileZ.FullName);
                        }
                        catch
                        {
                            // ignored
                        }

                        // Save to the database
                        if (byteArray != null)
                        {
                            // The Lookup and the Tile share index, which ties this coordinate to
                            // its bytes in MapCache{dataBaseIndex}.db.
                            var lookup = new Lookup
                            {
                                Zoom = zoom,
                                X = x,
                                Y = y,
                                Index = index,
                                DataBaseIndex = dataBaseIndex
                            };
                            lookups.Add(lookup);

                            var tile = new Tile
                            {
                                Index = index,
                                Data = byteArray
                            };
                            tiles.Add(tile);

                            index++;

                            // Bulk insert each 1000 items
                            if (tiles.Count >= 1_000)
                            {
                                // Lookups are saved before tiles. An exception in either save is
                                // swallowed, and the lists are reset below anyway, so that batch
                                // is not retried.
                                try
                                {
                                    using (var lookupContext = new LookupContext(outputPath))
                                    {
                                        lookupContext.Lookups.AddRange(lookups);
                                        await lookupContext.SaveChangesAsync();
                                    }

                                    using (var mapCacheContext = new MapCacheContext(currentMapCacheFileInfo.FullName))
                                    {
                                        mapCacheContext.Tiles.AddRange(tiles);
                                        await mapCacheContext.SaveChangesAsync();
                                    }
                                }
                                catch
                                {
                                    // ignored
                                }

                                lookups = new List<Lookup>();
                                tiles = new List<Tile>();

                                // A new FileInfo is needed to read the size the batch just wrote.
                                // Example: if MapCache1.db now exceeds 3,000,000,000 bytes,
                                // dataBaseIndex becomes 2, index restarts at 1 and MapCache2.db is
                                // created for the next batch.
                                currentMapCacheFileInfo = new FileInfo(GetMapCachePath(outputPath, dataBaseIndex));
                                if (currentMapCacheFileInfo.Exists && currentMapCacheFileInfo.Length > MaxDatabaseSize)
                                {
                                    index = 1;
                                    dataBaseIndex++;
                                    currentMapCacheFileInfo = new FileInfo(GetMapCachePath(outputPath, dataBaseIndex));
                                    using (var mapCacheContext = new MapCacheContext(currentMapCacheFileInfo.FullName))
                                    {
                                        mapCacheContext.EnsureCreated();
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Flushes the last partial batch, which may hold fewer than 1000 tiles or none, into
            // the current file.
            try
            {
                using (var lookupContext = new LookupContext(outputPath))
                {
                    lookupContext.Lookups.AddRange(lookups);
                    await lookupContext.SaveChangesAsync();
                }

                using (var mapCacheContext = new MapCacheContext(currentMapCacheFileInfo.FullName))
                {
                    mapCacheContext.Tiles.AddRange(tiles);
                    await mapCacheContext.SaveChangesAsync();
                }
            }
            catch
            {
                // ignored
            }

            return true;
        }

        /// <summary>
        /// For dataBaseIndex 2 this gives the root joined with MapCache2.db.
        /// </summary>
        private string GetMapCachePath(string pathToDataBaseRoot, int dataBaseIndex)
        {
            return Path.Combine(
                pathToDataBaseRoot,
                MapCacheFileName + dataBaseIndex.ToString() + MapCacheFileExtension);
        }

        /// <summary>
        /// A two-step read: the coordinate is found in Lookup.db, then the tile is fetched from the
        /// MapCache file it names. The result is null when the coordinate is absent or no tile has
        /// that Index.
        /// </summary>
        public async Task<Tile?> GetTileFromCache(string pathToDataBase, int zoom, int x, int y)
        {
            Lookup? lookup;
            using (var lookupContext = new LookupContext(pathToDataBase))
            {
                lookup = await lookupContext.Lookups.FindAsync(zoom, x, y);
            }

            if (lookup == null)
            {
                return null;
            }

            using (var mapCacheContext = new MapCacheContext(GetMapCachePath(pathToDataBase, lookup.DataBaseIndex)))
            {
                return await mapCacheContext.Tiles.FindAsync(lookup.Index);
            }
        }

        /// <summary>
        /// Each zoom in the lookup table is returned once, in no set order.
        /// </summary>
        public async Task<List<int>> GetZoomLevels(string pathToDataBase)
        {
            using var lookupContext = new LookupContext(pathToDataBase);
            return await lookupContext.Lookups.Select(l => l.Zoom).Distinct().ToListAsync();
        }

        /// <summary>
        /// Loads every lookup of one zoom into memory; each can be passed to GetTile to get its
        /// bytes.
        /// </summary>
        public async Task<List<Lookup>> GetLookupOfZoomLevel(string pathToDataBase, int zoomLevel)
        {
            using var lookupContext = new LookupContext(pathToDataBase);
            return await lookupContext.Lookups.Where(l => l.Zoom == zoomLevel).ToListAsync();
        }

        /// <summary>
        /// Performs the second step of GetTileFromCache for a Lookup already in hand; returns null
        /// if that file has no tile with the Index.
        /// </summary>
        public async Task<Tile?> GetTile(string pathToDataBase, Lookup lookup)
        {
            using var mapCacheContext = new MapCacheContext(GetMapCachePath(pathToDataBase, lookup.DataBaseIndex));
            return await mapCacheContext.Tiles.FindAsync(lookup.Index);
        }
    }
}
