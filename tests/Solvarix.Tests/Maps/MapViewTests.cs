/*
 * Drives the Android map view and the background-map code behind it. Map tests build a MapView on
 * the application context, give it a 1080 by 1920 surface and feed taps and scrolls into its
 * gesture entry points. Each tap's result is read from MapViewOnDown as world coordinates, a
 * search radius and a pixel position. Other tests cover WMS URLs, user provider XML with an
 * encrypted password, .pmi raster indexes, map packs written in place, and the tile manager
 * against a local HTTP server and an SQLite tile cache. Each test resets the dependency manager
 * with recording diagnostics, temporary folders and map notifications. Every map created is kept
 * so Dispose can pause it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Bitmap = Android.Graphics.Bitmap;
using Color = Android.Graphics.Color;
using Android.Views;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Brimeto.Solvarix.MapView.Droid.Interface;
using Brimeto.Solvarix.Tools;
using RedrawMapMode = Brimeto.Solvarix.Core.Model.TypesAndEnums.RedrawMapMode;
using Solvarix.Tests.Storage;
using Xunit;
using MapView = Brimeto.Solvarix.MapView.Droid.MapView;

namespace Solvarix.Tests.Maps
{
    /// <summary>
    /// 028's map view: taps turned into survey coordinates through zoom and pan, the tap handed on
    /// for picking, and background maps (WMS requests, provider settings, map packs).
    /// </summary>
    [Collection("DependencyManager")]
    public class MapViewTests : IDisposable
    {
        /// <summary>
        /// The temporary folders registered for this test; the provider files, packs and caches
        /// below are written under them.
        /// </summary>
        private readonly TempFolders _folders;

        public MapViewTests()
        {
            DependencyManager.ResetService();
            DependencyManager.Add<Brimeto.Solvarix.IDiagnostics.IDiagnostics, RecordingDiagnostics>(InjectionType.SINGLETON);
            DependencyManager.Add<IFolderProvider, TempFolders>(InjectionType.SINGLETON);
            DependencyManager.Add<INotificationManager, MapsNotifications>(InjectionType.SINGLETON);
            _folders = (TempFolders)DependencyManager.Get<IFolderProvider>();
        }

        public void Dispose()
        {
            // The maps' frame loops stop before the services go, so no frame of theirs runs into the next test.
            _maps.ForEach(map => map.Pause());
            _folders.Dispose();
            DependencyManager.ResetService();
        }

        /// <summary>
        /// Every map from NewMap, kept for Dispose.
        /// </summary>
        private readonly System.Collections.Generic.List<MapView> _maps = new System.Collections.Generic.List<MapView>();

        private MapView NewMap(Coordinate center)
        {
            // The view gets its GL surface as the activity's layout gives it one.
            var context = (Application)Application.Context ?? new Application();
            var map = new MapView(context, center, null);
            // Surface creation and a size are both needed before the map works. At 1080 by 1920
            // the centre pixel is (540, 960), which the tap tests rely on.
            map.SurfaceCreated(map.Holder);
            map.SurfaceChanged(map.Holder, global::Android.Graphics.Format.Unknown, 1080, 1920);
            _maps.Add(map);
            return map;
        }

        private static MapViewMotionEventArgs Tap(MapView map, float x, float y)
        {
            // Each call adds its own handler. Earlier handlers stay subscribed but only write
            // their own captured variables, so the result returned belongs to this tap, or is null
            // if no event was raised.
            MapViewMotionEventArgs tapped = null;
            map.MapViewOnDown += (s, e) => tapped = e;
            map.OnSingleTapConfirmed(MotionEvent.Obtain(0, 0, MotionEventActions.Up, x, y, 0));
            return tapped;
        }

        [Fact]
        public void ProjectPointsAreDrawnWhenTheMapAsksForThem()
        {
            var map = NewMap(new Coordinate(47.0, 8.0, 0));
            var point = new Coordinate(47.0005, 8.0005, 0);
            var drawn = new VBOGraphicObject();
            // Drawing is done inside the render event, which gives access to the map's drawing
            // calls.
            map.OnSolvarixRender += (s, e) => e.SolvarixMap.DrawSymbolSinglePoint(SolvarixRenderType.TemporaryGraphic, ref drawn, point, Color.Red, 4, false);

            // The redraw request comes first; generating the graphics then runs the render handler
            // and fills "drawn".
            map.RedrawMap(RedrawMapMode.RedrawAll);
            map.GenerateSolvarixGraphics();

            // The point becomes a cross of two line elements crossing at its map position.
            Assert.Equal(2, drawn.vboGraphicElements.Count);
            var plane = map.CalculateMercator(point.Latitude, point.Longitude);
            // Vertices are x, y, z triples: [0], [1] are the first end's x and y, and [3], [4] are
            // the second end's. The vertical bar keeps the point's easting at both ends and is
            // centred on its northing, and its second end lies above the first.
            var vertical = drawn.vboGraphicElements[0].verticesArray;
            var horizontal = drawn.vboGraphicElements[1].verticesArray;
            Assert.Equal(plane.easting, vertical[0], 0.001);
            Assert.Equal(plane.easting, vertical[3], 0.001);
            Assert.Equal(plane.northing, (vertical[1] + vertical[4]) / 2, 0.001);
            Assert.Equal(plane.northing, horizontal[1], 0.001);
            Assert.True(vertical[4] > vertical[1]);
        }

        [Fact]
        public void TapGivesSurveyCoordinatesThatFollowZoomAndPan()
        {
            var map = NewMap(new Coordinate(47.0, 8.0, 0));

            // A tap at the centre pixel gives the map's centre, to four decimals.
            var atCenter = Tap(map, 540, 960).WorldCoord;
            Assert.Equal(47.0, atCenter.Latitude, 4);
            Assert.Equal(8.0, atCenter.Longitude, 4);

            // 200 pixels right of the centre, which must lie east of it.
            double eastBefore = Tap(map, 740, 960).WorldCoord.Longitude - 8.0;
            Assert.True(eastBefore > 0);

            // The background map the user picked gives the zoom range.
            new TileServiceManager().SelectedMapProvider = new MapProvider("Field", "Field", "http://127.0.0.1:9/{ZOOM}/{X}/{Y}.png", string.Empty, string.Empty, string.Empty);
            map.ZoomIn(true);
            double eastAfter = Tap(map, 740, 960).WorldCoord.Longitude - 8.0;
            // One zoom step halves the ground a pixel covers, so the same 200 pixels reach half as
            // far east.
            Assert.Equal(eastBefore / 2, eastAfter, 4);

            // Panning by 256 world pixels moves the centre one tile east at the tile zoom.
            var gestures = new MyOnGestureListener(map);
            var down = MotionEvent.Obtain(0, 0, MotionEventActions.Down, 540, 960, 0);
            // The scroll distance is the previous x minus the current x: 540 - 284 = 256, which is
            // one tile's width in pixels.
            gestures.OnScroll(down, MotionEvent.Obtain(0, 1, MotionEventActions.Move, 284, 960, 0), 256, 0);
            // The expected longitude is that of the tile index one east of 8.0's tile, at the
            // map's tile zoom.
            double expected = Descriptor.TileXToLongitude(map.TileZoomLevel, Descriptor.LongitudeToTileX(map.TileZoomLevel, 8.0) + 1);
            var panned = Tap(map, 540, 960).WorldCoord;
            Assert.Equal(expected, panned.Longitude, 4);
        }

        [Fact]
        public void TwoFingerDragDoesNotPanTheMap()
        {
            var map = NewMap(new Coordinate(47.0, 8.0, 0));
            new TileServiceManager().SelectedMapProvider = new MapProvider("Field", "Field", "http://127.0.0.1:9/{ZOOM}/{X}/{Y}.png", string.Empty, string.Empty, string.Empty);
            var gestures = new MyOnGestureListener(map);
            var down = MotionEvent.Obtain(0, 0, MotionEventActions.Down, 540, 960, 0);
            var move = MotionEvent.Obtain(0, 1, MotionEventActions.Move, 440, 960, 0);
            // A second pointer at (700, 960) makes this a two-finger move, which must leave the
            // centre where it was.
            move.AddPointer(1, 700, 960);
            double before = Tap(map, 540, 960).WorldCoord.Longitude;

            gestures.OnScroll(down, move, 100, 0);

            Assert.Equal(before, Tap(map, 540, 960).WorldCoord.Longitude, 4);
        }

        [Fact]
        public void TapNearANodeHandsOnASearchCircleHoldingIt()
        {
            var map = NewMap(new Coordinate(47.0, 8.0, 0));
            // SnapMode 20 gives taps a search radius. The "node" is simply the world point under
            // pixel (600, 960).
            map.SnapMode = 20;
            var node = Tap(map, 600, 960).WorldCoord;

            // "near" is 3 pixels right of and 2 pixels below the node's pixel; "far" is 300 pixels
            // right of it.
            var near = Tap(map, 603, 962);
            var far = Tap(map, 900, 960);

            Assert.True(near.SearchRadius > 0);
            Assert.True(Meters(near.WorldCoord, node) <= near.SearchRadius);
            Assert.True(Meters(far.WorldCoord, node) > far.SearchRadius);
            // The tap keeps its screen pixel, as well as the world coordinate.
            Assert.Equal(new System.Drawing.Point(603, 962), near.PixelCood);
        }

        /// <summary>
        /// Great-circle distance by the haversine formula on a sphere of radius 6378137 m.
        /// </summary>
        private static double Meters(Coordinate a, Coordinate b)
        {
            double dLat = (a.Latitude - b.Latitude) * Math.PI / 180, dLon = (a.Longitude - b.Longitude) * Math.PI / 180;
            double h = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(a.Latitude * Math.PI / 180) * Math.Cos(b.Latitude * Math.PI / 180) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * 6378137 * Math.Asin(Math.Sqrt(h));
        }

        [Fact]
        public void WmsTileRequestCarriesTheTileBox()
        {
            var provider = new MapProvider("wms", "WMS", "http://127.0.0.1:8080/wms", string.Empty, string.Empty, string.Empty) { Type = providerType.GetMap };
            provider.SetWMSDetails("image/png", "EPSG:3857", "roads", string.Empty, "1.1.1");

            // Descriptor arguments are x, y and zoom, as the pack test's request path
            // /15/17000/11000.png shows.
            var url = provider.GetUrl(new Descriptor(1, 1, 2));

            Assert.StartsWith("http://127.0.0.1:8080/wms?", url);
            Assert.Contains("REQUEST=GetMap", url);
            Assert.Contains("&LAYERS=roads", url);
            Assert.Contains("&SRS=EPSG:3857", url);
            Assert.Contains("&WIDTH=256&HEIGHT=256", url);
            Assert.Contains("&BBOX=-90", url);
        }

        [Fact]
        public void UserProviderSettingsAreReadWithTheirPasswordDecrypted()
        {
            // One complete provider, with its password encrypted by StringCipher using the
            // username, and a "Broken" provider that has only a name.
            var xml = new XElement("PMMapProviderFile",
                new XElement("MapProvider", new XAttribute("ID", "1"), new XAttribute("Name", "Orthophoto"),
                    new XElement("Type", "GetMap"),
                    new XElement("URL", "http://127.0.0.1:8080/ortho"),
                    new XElement("Username", "surveyor"),
                    new XElement("Password", StringCipher.Encrypt("s3cret", "surveyor"))),
                new XElement("MapProvider", new XAttribute("Name", "Broken")));
            // UserMapProviders reads this file name from the WMS folder.
            xml.Save(Path.Combine(_folders.SolvarixWMS, "PMMapProvider_user.xml"));

            var providers = new TileServiceManager().UserMapProviders;

            var ortho = Assert.Single(providers, p => p.Name == "Orthophoto");
            Assert.Equal("s3cret", ortho.Password);
            Assert.Equal(providerType.GetMap, ortho.Type);
            Assert.True(ortho.IsUserMapProvider);
            // With a username and password, the credentials are a NetworkCredential.
            Assert.Equal("surveyor", ((System.Net.NetworkCredential)ortho.Credentials).UserName);
            // A provider without credentials downloads with none.
            Assert.Null(Assert.Single(providers, p => p.Name == "Broken").Credentials);
        }

        [Fact]
        public void AShortFileInTheMapsFolderLeavesTheProviderListReadable()
        {
            new XElement("PMMapProviderFile",
                new XElement("MapProvider", new XAttribute("ID", "1"), new XAttribute("Name", "Orthophoto"),
                    new XElement("Type", "GetMap"), new XElement("URL", "http://127.0.0.1:8080/ortho")))
                .Save(Path.Combine(_folders.SolvarixWMS, "PMMapProvider_user.xml"));
            // A text file in the Maps subfolder is not a map pack, and reading it must not cost
            // the valid provider its place in the list.
            Directory.CreateDirectory(Path.Combine(_folders.SolvarixWMS, "Maps"));
            File.WriteAllText(Path.Combine(_folders.SolvarixWMS, "Maps", "readme.txt"), "map packs");

            var app = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager;
            var before = app.iSolvarix;
            // AllMapProviders reaches the engine through the application manager, so a made-up
            // engine answering IsInVeKosNrw with true is put there. The finally block restores the
            // earlier engine, because the model singleton outlives the test.
            app.iSolvarix = Solvarix.Tests.Model.Answers.Create<Brimeto.Solvarix.Core.Model.Interfaces.ISolvarix>(
                new System.Collections.Generic.Dictionary<string, Func<object[], object>> { ["IsInVeKosNrw"] = a => true });
            try
            {
                var providers = new TileServiceManager().AllMapProviders;

                Assert.Single(providers, p => p.Name == "Orthophoto");
            }
            finally
            {
                app.iSolvarix = before;
            }
        }

        /// <summary>A mosaic's .pmi index: one 100 by 100 tile a resolution given, at 1000, 2000.</summary>
        private string Pmi(string name, params double[] resolutions)
        {
            var pmi = Path.Combine(_folders.Root, name);
            using (var writer = new BinaryWriter(File.Create(pmi)))
            {
                // Layout: an int count, then a record for each resolution of int 2, long 0, int 0,
                // the doubles -res, res, 1000 and 2000, and the ints 100 and 100, which is 4 + 8 +
                // 4 + 32 + 8 = 56 bytes per level.
                writer.Write(resolutions.Length);
                foreach (double res in resolutions)
                {
                    writer.Write(2); writer.Write(0L); writer.Write(0);
                    writer.Write(-res); writer.Write(res); writer.Write(1000.0); writer.Write(2000.0);
                    writer.Write(100); writer.Write(100);
                }
            }
            return pmi;
        }

        [Fact]
        public void RasterCollectionReadsThePmiIndexOfTheMosaicName()
        {
            var pmi = Pmi("ortho.pmi", 0.5);

            // The app passes the collection's .pmw name.
            var rasters = new RasterCollection(Path.ChangeExtension(pmi, ".pmw"));

            // One level with one tile gives the counts {1}.
            Assert.Equal(new[] { 1 }, rasters.GetRasterCountFromResolutions());
        }

        [Fact]
        public void AMosaicIsDrawnAtTheCoarsestOfItsLevelsThatFitsTheZoom()
        {
            // The levels are written unsorted: 8.0, 0.5, 2.0.
            var pmi = Pmi("levels.pmi", 8.0, 0.5, 2.0);
            var map = NewMap(new Coordinate(47.0, 8.0, 0));
            // Zoom 17's scale is 1.75, so the view takes 2 units a pixel; the 0.5 level is finer than needed.
            map.Zoom = 17;

            new RasterCollection(Path.ChangeExtension(pmi, ".pmw")).Draw(map);

            // At 2 units a pixel, 8.0 is coarser than the view allows and 0.5 is finer than
            // needed, so 2.0 is the level drawn.
            Assert.Equal(2.0, map.StoreLastRasterResolution);
        }

        [Fact]
        public void MapPackTilesAreReadFromThePackAndMissingOnesAreNot()
        {
            // A static setting that pack and tile loading need in order to make Android images;
            // each test that loads tiles sets it.
            TileManager.TileImageProxy = AndroidImageProxy.Instance;
            var packPath = Path.Combine(_folders.SolvarixWMS, "city.pack");
            WritePack(packPath, "City", "http://127.0.0.1:8080/{0}/{1}/{2}.png", "CityMap", new[] { (15, 17000, 11000) });

            var pack = new Pack(packPath);
            // Contains returns the tile's bounding box in the pack, or null. The neighbouring x
            // and the lower zoom are not in the pack.
            var box = pack.Contains(new Descriptor(17000, 11000, 15));

            Assert.NotNull(box);
            Assert.Null(pack.Contains(new Descriptor(17001, 11000, 15)));
            Assert.Null(pack.Contains(new Descriptor(17000, 11000, 14)));
            var image = (AndroidImage)pack.LoadFromBoundingBox(box, new Descriptor(17000, 11000, 15));
            // 4 pixels wide, as WritePack made every tile.
            Assert.Equal(4, image.Bmp.Width);

            // The tile manager serves the pack's tile for a provider whose tile is not cached.
            var provider = new MapProvider("CityMap", "City", "http://127.0.0.1:8080/{0}/{1}/{2}.png", string.Empty, string.Empty, string.Empty) { MapPackPath = packPath };
            // Result blocks until the load is done. Only the tile written in the pack yields a
            // bitmap.
            Assert.NotNull(new TileManager().LoadLocalBitmap(provider, new Descriptor(17000, 11000, 15), true).Result);
            Assert.Null(new TileManager().LoadLocalBitmap(provider, new Descriptor(17001, 11000, 15), true).Result);
        }

        [Fact]
        public async System.Threading.Tasks.Task OnlineTilesAreFetchedFromTheProviderUrlIntoTheTileCache()
        {
            TileManager.TileImageProxy = AndroidImageProxy.Instance;
            var png = new MemoryStream();
            Bitmap.CreateBitmap(8, 8, Bitmap.Config.Argb8888).Compress(Bitmap.CompressFormat.Png, 100, png);
            // The server returns the PNG for any path ending in /11000.png and 404 for everything
            // else.
            using var server = new Solvarix.Tests.Cloud.LocalHttpServer(r => r.Path.EndsWith("/11000.png")
                ? new Solvarix.Tests.Cloud.LocalHttpServer.Response { BodyBytes = png.ToArray(), ContentType = "image/png" }
                : new Solvarix.Tests.Cloud.LocalHttpServer.Response { Status = 404, Body = "none", ContentType = "text/plain" });
            // The URL template is filled in as {ZOOM}/{X}/{Y}.
            var provider = new MapProvider("Street", "Street", server.BaseUri.ToString().TrimEnd('/') + "/{ZOOM}/{X}/{Y}.png", string.Empty, string.Empty, string.Empty);
            var tile = new Descriptor(17000, 11000, 15);

            var image = (AndroidImage)await new TileManager().LoadBitmap(provider, tile);

            Assert.Equal(8, image.Bmp.Width);
            // One request, built from the descriptor as zoom/x/y, and the tile then exists at the
            // provider's local file name.
            Assert.Equal("/15/17000/11000.png", Assert.Single(server.Requests).Path);
            Assert.True(File.Exists(provider.GetLocalFilename(tile)));
            // A cached tile is read from the cache without asking the server again.
            Assert.NotNull(await new TileManager().LoadBitmap(provider, tile));
            Assert.Single(server.Requests);
            // A tile the server does not have gives no image and leaves nothing in the cache.
            var missing = new Descriptor(17000, 11001, 15);
            // A 404 gives a null image, and no file is written for the tile.
            Assert.Null(await new TileManager().LoadBitmap(provider, missing));
            Assert.False(File.Exists(provider.GetLocalFilename(missing)));
        }

        [Fact]
        public async System.Threading.Tasks.Task CachedProviderTilesComeFromTheMapCache()
        {
            TileManager.TileImageProxy = AndroidImageProxy.Instance;
            // Builds a tiles/15/17000/11000.png tree, which CreateTileCache turns into an SQLite
            // cache in the "Field" subfolder of cacheRoot.
            var tiles = Path.Combine(_folders.Root, "tiles", "15", "17000");
            Directory.CreateDirectory(tiles);
            using (var png = File.Create(Path.Combine(tiles, "11000.png")))
                Bitmap.CreateBitmap(8, 8, Bitmap.Config.Argb8888).Compress(Bitmap.CompressFormat.Png, 100, png);
            var cacheRoot = Path.Combine(_folders.Root, "cache");
            Directory.CreateDirectory(Path.Combine(cacheRoot, "Field"));
            Assert.True(await new Brimeto.Solvarix.MapCache.MapCacheRepositorySQLite().CreateTileCache(Path.Combine(_folders.Root, "tiles"), Path.Combine(cacheRoot, "Field")));

            // The cache is looked up in the TileCacheFolder subfolder named like the provider, so
            // Name must match "Field".
            var provider = new MapProvider { Name = "Field", IsCache = true, TileCacheFolder = cacheRoot };

            var image = (AndroidImage)await new TileManager().LoadLocalBitmap(provider, new Descriptor(17000, 11000, 15), false);
            Assert.Equal(8, image.Bmp.Width);
            // A tile that is not in the cache gives null.
            Assert.Null(await new TileManager().LoadLocalBitmap(provider, new Descriptor(17000, 11001, 15), false));
        }

        private static void WritePack(string path, string title, string url, string provider, (int Zoom, int X, int Y)[] tiles)
        {
            using var file = File.Create(path);
            // The header is three fixed-width ASCII fields of 128, 256 and 32 bytes, padded with
            // spaces. A text longer than its field makes CopyTo throw.
            foreach (var (text, length) in new[] { (title, 128), (url, 256), (provider, 32) })
            {
                var field = new byte[length];
                Encoding.ASCII.GetBytes(text).CopyTo(field, 0);
                for (int i = text.Length; i < length; i++) field[i] = (byte)' ';
                file.Write(field, 0, length);
            }
            // The zip is written to the same stream, right after the header, with one 4 by 4 PNG
            // per tile at "zoom/x/y.png". It is disposed before the file, so its central directory
            // is written first.
            using var zip = new ZipArchive(file, ZipArchiveMode.Create);
            foreach (var tile in tiles)
            {
                using var entry = zip.CreateEntry(tile.Zoom + "/" + tile.X + "/" + tile.Y + ".png").Open();
                Bitmap.CreateBitmap(4, 4, Bitmap.Config.Argb8888).Compress(Bitmap.CompressFormat.Png, 100, entry);
            }
        }
    }
}
