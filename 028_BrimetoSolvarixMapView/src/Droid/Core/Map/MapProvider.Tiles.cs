using System.IO;
using System.Threading.Tasks;
using Brimeto.Solvarix.MapCache;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.SpatialIndex.Common;

namespace Brimeto.Solvarix.MapView.Droid.Core.Map
{
    public partial class MapProvider
    {
        /// <summary>
        /// Turns the address variables of a provider URL into the format slots GetUrl fills:
        /// {ZOOM} -> {0}, {X} -> {1}, {Y} -> {2}; {QUADKEY} -> {1} (quad-key address);
        /// {LAT} -> {1}, {LON} -> {2} (tile centre address). {SERVER} stays for GetUrl.
        /// XML-escaped ampersands are unescaped.
        /// </summary>
        private void preProcessUrl()
        {
            if (string.IsNullOrEmpty(PreprocessedUrl))
                return;

            PreprocessedUrl = PreprocessedUrl.Replace("&amp;", "&");

            _isQuadKeyUrl = PreprocessedUrl.Contains("{QUADKEY}");
            _isCenterPointUrl = PreprocessedUrl.Contains("{LAT}") && PreprocessedUrl.Contains("{LON}");
            _hasServerVariable = PreprocessedUrl.Contains("{SERVER}");

            PreprocessedUrl = PreprocessedUrl.Replace("{ZOOM}", "{0}");
            PreprocessedUrl = PreprocessedUrl.Replace("{QUADKEY}", "{1}");
            PreprocessedUrl = PreprocessedUrl.Replace("{LAT}", "{1}");
            PreprocessedUrl = PreprocessedUrl.Replace("{LON}", "{2}");
            PreprocessedUrl = PreprocessedUrl.Replace("{X}", "{1}");
            PreprocessedUrl = PreprocessedUrl.Replace("{Y}", "{2}");
        }

        /// <summary>
        /// Screen pixel of the upper-left corner of tile (x, y) at zoom: the inverse of the
        /// screen-to-tile mapping GetUrl applies around screenCenter (world pixels, 256 per tile).
        /// </summary>
        private PointD convertToScreen(long x, long y, int zoom)
        {
            return new PointD((x * 256.0 - screenCenter.X) * dpiScaleFactorX + screenWidth / 2.0,
                (y * 256.0 - screenCenter.Y) * dpiScaleFactorY + screenHeight / 2.0);
        }

        /// <summary>
        /// Tile image bytes of a cached provider, read from its SQLite map cache
        /// (TileCacheFolder/Name, plus the layer folder for a web-layer cache); null when the tile
        /// is not cached.
        /// </summary>
        public async Task<byte[]> GetImageData(Descriptor desc)
        {
            string path = Path.Combine(TileCacheFolder, Name);
            if (Type == providerType.cache_weblayer && !string.IsNullOrEmpty(Layers))
                path = Path.Combine(path, Layers);

            var tile = await new MapCacheRepositorySQLite().GetTileFromCache(path, desc.Zoom, desc.X, desc.Y);
            return tile?.Data;
        }
    }
}
