/*
 * Writes images the map view shows into the map provider's local cache as PNG. Tiles go to the
 * provider's own path and file name for the zoom, x and y descriptor; overlays go to an Overlays
 * folder under the provider's root. Both StoreMapImage calls end in Write, which disposes the
 * image on every path, early returns and exceptions included. Callers must therefore not use the
 * image after either call.
 */
using System.Globalization;
using System.IO;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using Brimeto.Solvarix.MapView.Droid.Interface;

namespace Brimeto.Solvarix.MapView.Droid
{
    /// <summary>
    /// Writes map images shown by the view into the tile cache of the layer: tiles where the
    /// provider reads them (zoom/x/y.png), overlays under Overlays named by their first corner.
    /// The image is disposed once written.
    /// </summary>
    public class MapImageCache
    {
        private readonly MapProvider _provider;

        public MapImageCache(MapProvider provider)
        {
            _provider = provider;
        }

        public bool StoreMapImage(AndroidImage image, int tileX, int tileY, int zoom, bool overwrite)
        {
            // Without a provider, nothing is written, but the image is still disposed.
            if (_provider == null)
            {
                image.Dispose();
                return false;
            }
            var desc = new Descriptor(tileX, tileY, zoom);
            // The folder is created first, because File.Create does not create missing
            // directories.
            Directory.CreateDirectory(_provider.GetLocalPath(desc));
            return Write(image, _provider.GetLocalFilename(desc), overwrite);
        }

        public bool StoreMapImage(AndroidImage image, PlaneCoordinate[] corners)
        {
            // Null or empty corners dispose the image and write nothing.
            if (_provider == null || corners == null || corners.Length == 0)
            {
                image.Dispose();
                return false;
            }
            var folder = Path.Combine(_provider.GetLocalPath(null), "Overlays");
            Directory.CreateDirectory(folder);
            // Only the first corner names the file, to three decimals with a dot in any culture:
            // easting 1234.5 and northing 6789.01234 give "1234.500_6789.012.png". Overlays are
            // always overwritten.
            var name = string.Format(CultureInfo.InvariantCulture, "{0:F3}_{1:F3}.png", corners[0].easting, corners[0].northing);
            return Write(image, Path.Combine(folder, name), true);
        }

        private static bool Write(AndroidImage image, string path, bool overwrite)
        {
            try
            {
                // When overwrite is off and the file exists, the existing file is kept and false
                // returned.
                if (!overwrite && File.Exists(path))
                    return false;
                using (var stream = File.Create(path))
                {
                    return AndroidImageProxy.Instance.Save(stream, image);
                }
            }
            finally
            {
                // Runs after the save and also when File.Create or Save throws.
                image.Dispose();
            }
        }
    }
}
