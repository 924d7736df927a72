/*
 * Describes one map tile source and turns tile requests into download URLs and local cache paths.
 * A provider is filled from a provider-data object, from plain strings, or from a MapProvider XML
 * element, and each constructor then rewrites Url into PreprocessedUrl. GetUrl formats
 * PreprocessedUrl for one Descriptor, either as a plain tile URL (zoom, x, y, quad key or tile
 * centre) or as a WMS GetMap request built by GetWMSUrl. DownloadTile pairs that URL with the file
 * path from GetLocalFilename and stores the response on disk. WebResult is shared state: several
 * methods clear it, and failures leave the exception message in it.
 */
#region

using System;
using GeographicBoundingBox = Brimeto.Solvarix.MapView.Core.GeographicBoundingBox;
using Brimeto.Solvarix.SpatialIndex.Common;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Java.IO;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.MapCache;
using Brimeto.Solvarix.MapCache.Model;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Tools;
using Brimeto.Solvarix.Tools;
using File = Java.IO.File;

#endregion

namespace Brimeto.Solvarix.MapView.Droid.Core.Map
{
    using Global = Brimeto.Solvarix.MapView.Core.Global;

    public partial class MapProvider
    {
        /// <summary>
        /// Tag passed to the diagnostics service when the XML constructor rejects an element.
        /// </summary>
        private const string TAG = "MapView";
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics Diagnostics;
        /// <summary>
        /// Backing field for Pack; it stays null until Pack is first read with a non-empty
        /// MapPackPath.
        /// </summary>
        private Pack _pack;
        /// <summary>
        /// When set, GetUrl fills format item {0} with the zoom and {1} with the quad key of the
        /// tile instead of x and y.
        /// </summary>
        private bool _isQuadKeyUrl;
        /// <summary>
        /// Set by replaceVariables once PreprocessedUrl holds a {SERVER} placeholder; GetUrl then
        /// swaps in one character of Servers per request.
        /// </summary>
        private bool _hasServerVariable;
        /// <summary>
        /// When set (and the quad-key flag is not), GetUrl fills {0} with the zoom, {1} with the
        /// tile centre latitude and {2} with its longitude.
        /// </summary>
        private bool _isCenterPointUrl;
        public string Name = string.Empty;
        public string FriendlyName = string.Empty;
        public bool IsUserMapProvider;
        public string Url = string.Empty;
        public string PreprocessedUrl = string.Empty;
        public string ClientKey = string.Empty;
        public string Username = string.Empty;
        public string Password = string.Empty;
        public string Copyright = string.Empty;
        /// <summary>
        /// One character per server; GetUrl indexes it with GetServerNum, so "1234" spreads tiles
        /// over four hosts. When it is empty, {SERVER} becomes "0".
        /// </summary>
        public string Servers = string.Empty;
        /// <summary>
        /// Defaults for the zoom range; the XML constructor falls back to 18, or 99 for GetMap
        /// providers, when MaxZoom cannot be read.
        /// </summary>
        public int MinZoomLevel = 1;
        public int MaxZoomLevel = 18;

        /// <summary>
        /// Runs before every constructor body, so the folder provider must already be registered
        /// with DependencyManager when any MapProvider is created.
        /// </summary>
        public string TileCacheFolder = Path.Combine(DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>().SolvarixWMS, "Cache");

        /// <summary>
        /// Divisors for screen-pixel offsets in the EPSG:4326 branch of GetUrl; 2.0 halves the
        /// distance of a pixel from screenCenter.
        /// </summary>
        public double dpiScaleFactorX = 1.0;
        public double dpiScaleFactorY = 1.0;

        /// <summary>
        ///     Gets or sets the map pack path.
        /// </summary>
        /// <value>
        ///     The map pack path.
        /// </value>
        public string MapPackPath { get; set; }

        /// <summary>
        ///     Gets the map pack.
        /// </summary>
        /// <value>
        ///     The map pack, or null when no map pack path is set.
        /// </value>
        public Pack Pack
        {
            // Built on first read and reused on later reads; every read with a null or empty
            // MapPackPath returns null.
            get
            {
                if (string.IsNullOrEmpty(MapPackPath))
                    return null;

                return _pack ?? (_pack = new Pack(MapPackPath));
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is cache.
        /// </summary>
        /// <value>
        ///     <c> true </c>
        ///     if this instance is cache; otherwise,
        ///     <c> false </c>
        ///     .
        /// </value>
        public bool IsCache { get; set; }

        public string Format = string.Empty;
        public string CRS = string.Empty;
        public string Layers = string.Empty;
        public string Style = string.Empty;
        public string WMSVersion = string.Empty;
        /// <summary>
        /// Set by the XML constructor only when both Username and Password are non-empty;
        /// DownloadFile uses the default credential cache when it is null.
        /// </summary>
        public ICredentials Credentials { get; internal set; }
        public int ID;
        public projectionType ProjectionType;
        public providerType Type;
        /// <summary>
        /// Screen centre, width and height are read only by the EPSG:4326 branch of GetUrl to turn
        /// screen pixels into tile coordinates.
        /// </summary>
        public PointD screenCenter;
        public int screenWidth;
        public int screenHeight;
        public bool IsMapPack;

        /// <summary>
        /// Holds the last exception message from the XML constructor or DownloadFile; those methods
        /// and GetUrl reset it to empty first.
        /// </summary>
        string result = string.Empty;
        public string WebResult { get { return result; } internal set { result = value; } }


        /// <summary>
        ///     Initializes a new instance of the <see cref="MapProvider" /> class.
        /// </summary>
        public MapProvider()
        {
            // Every other constructor chains here, so Diagnostics is available before any parsing
            // is logged.
            Diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MapProvider" /> class.
        /// </summary>
        /// <param name="trimbProvider">The trimb provider.</param>
        /// <param name="style">The style.</param>
        /// <param name="countryCode">The country code.</param>
        public MapProvider(BrimetoMapProviderData trimbProvider, string style, string countryCode)
            : this()
        {
            // With a style the name gets a suffix, so "Roads" plus "night" becomes "Roads-night"
            // and each style gets its own cache folder under TileCacheFolder.
            if (string.IsNullOrEmpty(style))
            {
                Name = trimbProvider.name;
                FriendlyName = trimbProvider.name;
            }
            else
            {
                Name = trimbProvider.name + "-" + style;
                FriendlyName = trimbProvider.name + "-" + style;
            }

            Url = trimbProvider.tile_url_template;
            PreprocessedUrl = trimbProvider.tile_url_template;

            // handleCopyright puts a {0} after the first "(c)"; the Format call below then writes
            // the current year into that slot.
            string copyright = handleCopyright(trimbProvider.attribution_text);

            Copyright = string.Format(copyright, DateTime.Today.Year);

            MinZoomLevel = trimbProvider.start_zoom;
            MaxZoomLevel = trimbProvider.end_zoom;
            Servers = string.Empty;

            // Collects server digits: when the main template has a host like "://t1p", the marker
            // is "//t" and the character after it is taken from each alternate template, so hosts
            // t1p…t4p give Servers "1234".
            foreach (string tile_url_template in trimbProvider.tile_url_templates)
            {
                string t = string.Empty;
                if (PreprocessedUrl.Contains("://t1p"))
                    t = "//t";
                else if (PreprocessedUrl.Contains("://ts-t1"))
                    t = "//ts-t";

                if (string.IsNullOrEmpty(t) == false)
                {
                    // Templates without the marker add nothing to Servers.
                    int idx = tile_url_template.IndexOf(t, 0, tile_url_template.Length);
                    if (idx > -1)
                    {
                        string servNum = tile_url_template[idx + t.Length].ToString();
                        if (string.IsNullOrEmpty(servNum) == false)
                            Servers = Servers + servNum;
                    }
                }
            }

            // Only a spherical Mercator flag maps to a known projection; anything else is stored
            // as Unknown.
            if (trimbProvider.spherical_mercator)
                ProjectionType = projectionType.Mercator;
            else
                ProjectionType = projectionType.Unknown;

            Type = providerType.Tile;
            // Must run after Servers is filled, because the {SERVER} placeholder is inserted only
            // when Servers is non-empty.
            replaceVariables(style, countryCode);
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="MapProvider" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="friendlyName">The friendly name.</param>
        /// <param name="url">The URL.</param>
        /// <param name="clientKey">The client key.</param>
        /// <param name="copyright">The copyright.</param>
        /// <param name="servers">The servers.</param>
        public MapProvider(string name, string friendlyName, string url, string clientKey, string copyright, string servers)
            : this()
        {
            Name = name;
            FriendlyName = friendlyName;
            Url = url;
            PreprocessedUrl = url;
            ClientKey = clientKey;
            Copyright = string.Format(copyright, DateTime.Today.Year);
            Servers = servers;
            Type = providerType.Tile;
            // Runs after all fields are set, since it works on PreprocessedUrl.
            preProcessUrl();
        }

        public MapProvider(XElement node, bool doPreProcess)
            : this()
        {
            // A null element leaves every field at its default, and preProcessUrl is not called.
            if (node == null)
                return;

            WebResult = string.Empty;

            // A wrongly named element is logged and the constructor returns early, also without
            // calling preProcessUrl.
            if (node.Name.LocalName != "MapProvider")
            {
                Diagnostics.MapDiagnostics(TAG, "Wrong node name: \"" + node.Name + "\" should be \"MapProvider\"");
                return;
            }

            XAttribute a = node.Attribute("ID");
            if (a != null)
                ID = a.Value.ToInteger();

            a = node.Attribute("Name");
            if (a != null)
                Name = a.Value;
            try
            {
                // Descendants walks every nested element in document order, not just direct
                // children; a repeated name overwrites the earlier value, and the order of
                // elements matters for the cases below.
                using (IEnumerator<XElement> e = node.Descendants().GetEnumerator())
                {
                    while (e.MoveNext())
                    {
                        XElement element = e.Current;
                        string val = element.Value;
                        string name = element.Name.LocalName;
                        switch (name)
                        {
                            case "FriendlyName":
                                FriendlyName = val;
                                break;

                            case "Type":
                                // The check ignores case, and any value other than "getmap" means
                                // a tile provider.
                                if (val.ToLower() == "getmap")
                                    Type = providerType.GetMap;
                                else
                                    Type = providerType.Tile;
                                break;

                            case "URL":
                                Url = val;
                                PreprocessedUrl = val;
                                break;

                            case "LayerDefault":
                                Layers = val;
                                break;

                            case "ClientKey":
                                ClientKey = val;
                                break;

                            case "Username":
                                Username = val;
                                break;

                            case "Password":
                                // Username is the key for decryption, so the Username element has
                                // to come before Password; an empty value is stored without
                                // decrypting.
                                Password = string.IsNullOrEmpty(val) ? val : StringCipher.Decrypt(val, Username);
                                break;

                            case "Copyright":
                                Copyright = val;
                                // An empty element yields "©<year> <Name>"; otherwise the text is
                                // used as a format string with the year as {0}.
                                Copyright = string.IsNullOrEmpty(Copyright) ? string.Format("©{0} {1}", DateTime.Today.Year, Name) : string.Format(Copyright, DateTime.Today.Year);
                                break;

                            case "ServerList":
                                Servers = val;
                                break;

                            case "MinZoom":
                                // 1 is passed to ToInteger as the fallback value.
                                MinZoomLevel = val.ToInteger(1);
                                break;

                            case "MaxZoom":
                                // Depends on Type already being read, so the fallback is 18 only
                                // if a Type element came earlier and was not "getmap"; otherwise
                                // it is 99.
                                if (Type == providerType.Tile)
                                    MaxZoomLevel = val.ToInteger(18);
                                else
                                    MaxZoomLevel = val.ToInteger(99);
                                break;

                            case "Projection":
                                // An empty value and a name that does not parse both give
                                // Mercator; Enum.Parse here ignores case.
                                if (val == "")
                                    ProjectionType = projectionType.Mercator;
                                else
                                {
                                    try
                                    {
                                        ProjectionType = (projectionType)Enum.Parse(typeof(projectionType), val, true);
                                    }
                                    catch
                                    {
                                        ProjectionType = projectionType.Mercator;
                                    }
                                }
                                break;

                            case "Version":
                                WMSVersion = val.Trim();
                                break;
                        }
                    }
                }

                // Built after the loop so that the final Username and Password values are used.
                if (!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
                    Credentials = new System.Net.NetworkCredential(Username, Password);
            }
            catch (Exception ex)
            {
                // A failure during parsing keeps the values read so far and puts the message in
                // WebResult; preProcessUrl below still runs.
                Diagnostics.MapDiagnostics(ex, "MapProvider Error");
                WebResult = ex.Message;
            }
            preProcessUrl();
        }

        public override string ToString()
        {
            // The suffix sets cached providers apart in lists that show ToString.
            if (IsCache)
                return Name + " [Cached]";

            return Name;
        }

        /// <summary>
        ///     Sets the WMS details.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <param name="crs">The CRS.</param>
        /// <param name="layers">The layers.</param>
        /// <param name="styles">The styles.</param>
        /// <param name="version">The version.</param>
        public void SetWMSDetails(string format, string crs, string layers, string styles, string version)
        {
            Format = format;
            CRS = crs;

            // An empty layers string keeps the current Layers value, such as one from a
            // LayerDefault element; Style and the other fields are always overwritten.
            if (layers != "")
                Layers = layers;
            Style = styles;
            WMSVersion = version;
        }

        /// <summary>
        ///     Downloads the tile.
        /// </summary>
        /// <param name="desc">The desc.</param>
        /// <returns>bool</returns>
        public bool DownloadTile(Descriptor desc)
        {
            // The tile goes to <TileCacheFolder>/<Name>/<Zoom>/<X>/<Y>.png, so provider "Osm",
            // zoom 5, x 10, y 12 gives Cache/Osm/5/10/12.png.
            string fName = GetLocalFilename(desc);

            String _TEST_PATH = Path.GetDirectoryName(fName);

            // Path.GetDirectoryName can return null, hence the check before the directory is
            // created.
            if (_TEST_PATH != null && !Directory.Exists(_TEST_PATH))
                Directory.CreateDirectory(_TEST_PATH);
            // An empty .nomedia file in each tile folder keeps the Android media scanner from
            // listing the cached images as pictures.
            File test = new File(_TEST_PATH + System.IO.Path.DirectorySeparatorChar + ".nomedia");
            if (!test.Exists())
            {
                test.CreateNewFile();
            }

            // GetUrl formats the request; DownloadFile writes the bytes to fName and reports
            // success.
            return DownloadFile(GetUrl(desc), fName);
        }

        /// <summary>
        ///     Downloads the file.
        /// </summary>
        /// <param name="ur">The ur.</param>
        /// <param name="us">The us.</param>
        /// <returns>bool.</returns>
        private bool DownloadFile(string ur, string us)
        {
            // A successful download leaves WebResult empty; a failure fills it with the exception
            // message.
            WebResult = string.Empty;

            HttpWebRequest request = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(ur);
                // Five-second timeout; the shared proxy from Global is used, and explicit
                // credentials win over the default credential cache.
                request.Timeout = 5000;
                request.Proxy = Global.WebProxy;
                request.Credentials = Credentials ?? System.Net.CredentialCache.DefaultCredentials;

                // HttpWebRequest.GetResponse throws a WebException for error statuses, so those
                // end in the catch block and return false.
                using (WebResponse webResponse = request.GetResponse())
                {
                    if (!request.HaveResponse)
                        return false;

                    using (Stream input = webResponse.GetResponseStream())
                    {
                        // The whole body is read into memory, and FileMode.Create then replaces
                        // any existing file of the same name.
                        byte[] buf = Global.ReadFully(input, 64000);
                        using (FileStream fs = new FileStream(us, FileMode.Create))
                            fs.Write(buf, 0, buf.Length);
                    }
                }
                return true;
            }
            catch (System.Exception ex)
            {
                // The URL is logged with the exception so that failed tile requests can be traced.
                DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>()
                    .MapDiagnostics(ex, "DownloadFile exception: url: " + ur);
                WebResult = ex.Message;
                return false;
            }
            finally
            {
                // Runs on every path, including the early false return.
                if (request != null)
                    request.Abort();
            }
        }

        /// <summary>
        ///     Gets the URL.
        /// </summary>
        /// <param name="desc">The desc.</param>
        /// <returns>string.</returns>
        public string GetUrl(Descriptor desc)
        {
            // Non-GetMap providers return PreprocessedUrl filled in; GetMap providers return a WMS
            // request for a 256×256 tile.
            WebResult = string.Empty;
            string res = PreprocessedUrl;

            if (Type == providerType.GetMap)
            {
                //make sure box is square or else get map will be puffy
                Coordinate bottomLeft = null;
                Coordinate topRight = null;
                int height = 256;
                int width = 256;

                // With geographic lat/lon the tile corners come from screen pixels; otherwise the
                // user box of the descriptor is used.
                if (CRS.ToUpper() == "EPSG:4326")
                {
                    PointD p = convertToScreen(desc.X, desc.Y, desc.Zoom);
                    PointD p2 = p;
                    // The bottom-left corner lies one tile height below p, the top-right one tile
                    // width to the right of p2.
                    p.Offset(0, height);
                    // Moves the pixel relative to screenCenter, scaled by DPI: centre X 1000,
                    // pixel 700, width 800 and factor 2 give 1000 + (700 - 400) / 2 = 1150, and
                    // dividing by 256 gives the fractional tile X of about 4.49.
                    p.X = screenCenter.X + (p.X - (screenWidth / 2)) / dpiScaleFactorX;
                    p.Y = screenCenter.Y + (p.Y - (screenHeight / 2)) / dpiScaleFactorY;
                    // The Descriptor helpers turn the fractional tile coordinates into latitude
                    // and longitude at that zoom.
                    bottomLeft = new Coordinate(Descriptor.TileYToLatitude(desc.Zoom, p.Y / 256), Descriptor.TileXToLongitude(desc.Zoom, p.X / 256));

                    p2.Offset(width, 0);
                    p2.X = screenCenter.X + (p2.X - (screenWidth / 2)) / dpiScaleFactorX;
                    p2.Y = screenCenter.Y + (p2.Y - (screenHeight / 2)) / dpiScaleFactorY;

                    topRight = new Coordinate(Descriptor.TileYToLatitude(desc.Zoom, p2.Y / 256), Descriptor.TileXToLongitude(desc.Zoom, p2.X / 256));
                }
                else
                {
                    // Squares the box in place on desc: width 4 and height 2 differ by 2, so
                    // MaxLongitude and MinLatitude both drop by 1, giving 3×3. Calling again on
                    // the same descriptor finds it square and changes nothing.
                    double boxHeight = desc.BBoxUser.Height;
                    double boxWidth = desc.BBoxUser.Width;

                    if (boxWidth > boxHeight)
                    {
                        desc.BBoxUser.MaxLongitude -= (boxWidth - boxHeight) / 2;
                        desc.BBoxUser.MinLatitude -= (boxWidth - boxHeight) / 2;
                    }
                    else if (boxWidth < boxHeight)
                    {
                        desc.BBoxUser.MaxLongitude += (boxHeight - boxWidth) / 2;
                        desc.BBoxUser.MinLatitude += (boxHeight - boxWidth) / 2;
                    }
                    bottomLeft = new Coordinate(desc.BBoxUser.MinLatitude, desc.BBoxUser.MinLongitude);
                    topRight = new Coordinate(desc.BBoxUser.MaxLatitude, desc.BBoxUser.MaxLongitude);
                }
                // The box starts at the bottom-left corner and grows to take in the top-right
                // corner before it is formatted.
                GeographicBoundingBox gbox = new GeographicBoundingBox(bottomLeft.Latitude, bottomLeft.Longitude);

                gbox.Add(topRight.Latitude, topRight.Longitude);
                return GetWMSUrl(gbox, width, height);
            }

            // {SERVER} must be replaced before string.Format below, because Format throws a
            // FormatException on a non-numeric item like {SERVER}.
            if (_hasServerVariable)
            {
                string serNum = string.Empty;
                // With Servers "1234" and GetServerNum returning 1, the host gets "2".
                if (Servers == string.Empty)
                    serNum = "0";
                else
                    serNum += Servers[GetServerNum(desc, Servers.Length)];

                res = res.Replace("{SERVER}", serNum);
            }

            if (_isQuadKeyUrl)
            {
                // Example: x 3, y 5, zoom 3 gives quad key "213", so a template "…/{0}/{1}"
                // becomes "…/3/213".
                string qk = quadKey(desc.X, desc.Y, desc.Zoom);
                res = string.Format(res, desc.Zoom, qk);
            }
            else
            {
                if (_isCenterPointUrl)
                {
                    // The centre is the mean of the two edge longitudes and the two edge latitudes
                    // of the tile, using tile x+1 and y+1 for the far edges.
                    double centerLon = (Descriptor.TileXToLongitude(desc.Zoom, desc.X) + Descriptor.TileXToLongitude(desc.Zoom, desc.X + 1)) / 2.0,
                        centerLat = (Descriptor.TileYToLatitude(desc.Zoom, desc.Y) + Descriptor.TileYToLatitude(desc.Zoom, desc.Y + 1)) / 2.0;

                    // InvariantCulture keeps '.' as the decimal separator whatever the device
                    // locale.
                    res = string.Format(CultureInfo.InvariantCulture, res, desc.Zoom, centerLat, centerLon);
                }
                else
                {
                    // After replaceVariables, {0}, {1} and {2} stand for ${z}, ${x} and ${y}, so
                    // ".../{0}/{1}/{2}.png" at zoom 5, x 10, y 12 gives ".../5/10/12.png".
                    res = string.Format(res, desc.Zoom, desc.X, desc.Y);
                }
            }

            return res;
        }

        /// <summary>
        ///     Gets the name of the local file.
        /// </summary>
        /// <param name="desc">The desc.</param>
        /// <returns>string.</returns>
        public string GetLocalFilename(Descriptor desc)
        {
            // Only the row goes into the file name; zoom and column are folders from GetLocalPath.
            return GetLocalPath(desc) + Path.DirectorySeparatorChar + desc.Y.ToString() + ".png";
        }

        /// <summary>
        ///     Gets the local path.
        /// </summary>
        /// <param name="desc">The desc.</param>
        /// <returns>string.</returns>
        public string GetLocalPath(Descriptor desc)
        {
            // Without a descriptor the result is the provider's root cache folder.
            if (desc == null)
                return TileCacheFolder + Path.DirectorySeparatorChar + Name;

            switch (Type)
            {
                case providerType.GetMap:
                    // GetMap tiles are grouped by layer; with an empty Layers they use the same
                    // zoom/x path as tile providers.
                    if (!string.IsNullOrEmpty(Layers))
                    {
                        // Strips characters that cannot appear in a folder name, so "topo:roads"
                        // becomes "toporoads".
                        string layerFolder = Layers.Replace(":", "");
                        layerFolder = layerFolder.Replace("\\", "");
                        layerFolder = layerFolder.Replace("/", "");
                        layerFolder = layerFolder.Replace("|", "");
                        layerFolder = layerFolder.Replace("<", "");
                        layerFolder = layerFolder.Replace(">", "");
                        layerFolder = layerFolder.Replace("?", "");
                        layerFolder = layerFolder.Replace("\"", "");

                        // If nothing is left after stripping, the folder is named "L".
                        if (layerFolder.Length == 0)
                            layerFolder = "L";

                        // Cached GetMap providers stop at the layer folder without zoom and
                        // column.
                        if (IsCache)
                            return TileCacheFolder + Path.DirectorySeparatorChar + Name + Path.DirectorySeparatorChar + layerFolder;

                        return TileCacheFolder + Path.DirectorySeparatorChar + Name + Path.DirectorySeparatorChar + layerFolder + Path.DirectorySeparatorChar + desc.Zoom + Path.DirectorySeparatorChar + desc.X;
                    }
                    break;
            }

            // Default layout: <TileCacheFolder>/<Name>/<Zoom>/<X>.
            return TileCacheFolder + Path.DirectorySeparatorChar + Name + Path.DirectorySeparatorChar + desc.Zoom + Path.DirectorySeparatorChar + desc.X;
        }

        /// <summary>
        /// Static, so the toggle is shared by every provider and every request, not kept per tile.
        /// </summary>
        private static bool _serverToggle = true;

        /// <summary>
        ///     Gets the server num.
        /// </summary>
        /// <param name="pos">The tile position</param>
        /// <param name="max">The max count of servers</param>
        /// <returns>int.</returns>
        public static int GetServerNum(Descriptor pos, int max)
        {
            // The result is used as an index into Servers, so it is kept within 0..max-1 or 0.
            if (max == 0)
                return 0;

            switch (max)
            {
                // With two servers the choice flips on each call whatever the tile: the first call
                // gives 1, the next 0, then 1 again.
                case 2:
                    {
                        int i = _serverToggle ? 1 : 0;
                        _serverToggle = !_serverToggle;
                        return i;
                    }
                default:
                    {
                        // Other counts spread tiles by position: x 3, y 5 and max 4 give (3 + 10)
                        // % 4 = 1. A negative sum gives a negative remainder, which is turned into
                        // 0.
                        int j = (pos.X + 2 * pos.Y) % max;

                        if (j >= 0)
                            return j;
                        return 0;
                    }
            }
        }

        /// <summary>
        /// Fixes up URL to make GetTile style urls useful without string.format mess.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <param name="countryCode">The country code.</param>
        private void replaceVariables(string style, string countryCode)
        {
            // Fills the named variables of the template first, then turns ${z}/${x}/${y} into the
            // {0}/{1}/{2} format items that GetUrl uses.
            bool hasStyle = PreprocessedUrl.Contains("${style}");

            // A missing or empty style becomes "default", so ".../${style}/..." reads
            // ".../default/...".
            if (hasStyle)
                PreprocessedUrl = PreprocessedUrl.Replace("${style}", string.IsNullOrEmpty(style) ? "default" : style);

            bool hasDatasetVariable = PreprocessedUrl.Contains("${dataset}");

            // The dataset and region values come from CalcDataset and CalcRegion.
            if (hasDatasetVariable)
                PreprocessedUrl = PreprocessedUrl.Replace("${dataset}", CalcDataset(countryCode));

            if (PreprocessedUrl.Contains("${region}"))
                PreprocessedUrl = PreprocessedUrl.Replace("${region}", CalcRegion(countryCode));

            // From here on the URL is a .NET format string, so any other literal braces would
            // upset string.Format in GetUrl.
            PreprocessedUrl = PreprocessedUrl.Replace("${z}", "{0}");
            PreprocessedUrl = PreprocessedUrl.Replace("${x}", "{1}");
            PreprocessedUrl = PreprocessedUrl.Replace("${y}", "{2}");

            // Without a server list the host stays as written and no {SERVER} placeholder is
            // inserted.
            if (string.IsNullOrEmpty(Servers))
                return;

            // Only the first of these two host patterns that matches is turned into a placeholder,
            // for example "://t1p" becomes "://t{SERVER}p".
            if (PreprocessedUrl.Contains("://t1p"))
            {
                PreprocessedUrl = PreprocessedUrl.Replace("://t1p", "://t{SERVER}p");
            }
            else if (PreprocessedUrl.Contains("://ts-t1"))
            {
                PreprocessedUrl = PreprocessedUrl.Replace("://ts-t1", "://ts-t{SERVER}");
            }
            // The flag follows the final URL, so a template that already held {SERVER} enables
            // replacement too.
            if (PreprocessedUrl.Contains("{SERVER}"))
                _hasServerVariable = true;
        }

        /// <summary>
        /// Calculates the dataset.
        /// </summary>
        /// <param name="countryCode">The country code.</param>
        /// <returns>System.String.</returns>
        private string CalcDataset(string countryCode)
        {
            // Returns "Current" for every country code.
            const string current = "Current";

            return current;
        }

        /// <summary>
        /// Calculates the region.
        /// </summary>
        /// <param name="countryCode">The country code.</param>
        /// <returns>System.String.</returns>
        private string CalcRegion(string countryCode)
        {
            // Returns "EU" for every country code.
            const string region = "EU";

            return region;
        }

        /// <summary>
        /// Calculates the continent.
        /// </summary>
        /// <param name="countryCode">The country code.</param>
        /// <returns>System.String.</returns>
        private string CalcContinent(string countryCode)
        {
            // Null or empty codes give an empty string; codes must be upper case to match.
            if (string.IsNullOrEmpty(countryCode))
                return string.Empty;

            switch (countryCode)
            {
                case "AG":
                case "BB":
                case "BS":
                case "BZ":
                case "CA":
                case "CR":
                case "CU":
                case "DM":
                case "DO":
                case "GD":
                case "GT":
                case "HN":
                case "HT":
                case "JM":
                case "KN":
                case "LC":
                case "MX":
                case "NI":
                case "PA":
                case "SV":
                case "US":
                case "VC":
                    return "northamerica";

                case "AR":
                case "BO":
                case "BR":
                case "CL":
                case "CO":
                case "EC":
                case "GY":
                case "PE":
                case "PY":
                case "SR":
                case "TT":
                case "UY":
                case "VE":
                    return "southamerica";

                case "AO":
                case "BF":
                case "BI":
                case "BJ":
                case "BW":
                case "CD":
                case "CF":
                case "CG":
                case "CI":
                case "CM":
                case "CV":
                case "DJ":
                case "DZ":
                case "EH":
                case "ER":
                case "ET":
                case "GA":
                case "GH":
                case "GM":
                case "GN":
                case "GQ":
                case "GW":
                case "KE":
                case "KM":
                case "LR":
                case "LS":
                case "LY":
                case "MA":
                case "MG":
                case "ML":
                case "MR":
                case "MU":
                case "MW":
                case "MZ":
                case "NA":
                case "NE":
                case "NG":
                case "RW":
                case "SC":
                case "SD":
                case "SL":
                case "SN":
                case "SO":
                case "SS":
                case "ST":
                case "SZ":
                case "TD":
                case "TG":
                case "TN":
                case "TZ":
                case "UG":
                case "ZA":
                case "ZM":
                case "ZW":
                    return "africa";

                case "AD":
                case "AL":
                case "AT":
                case "BA":
                case "BE":
                case "BG":
                case "BY":
                case "CH":
                case "CZ":
                case "DE":
                case "DK":
                case "EE":
                case "ES":
                case "FI":
                case "FR":
                case "GR":
                case "HR":
                case "HU":
                case "IE":
                case "IS":
                case "IT":
                case "LI":
                case "LT":
                case "LU":
                case "LV":
                case "MC":
                case "MD":
                case "ME":
                case "MK":
                case "MT":
                case "NL":
                case "NO":
                case "PL":
                case "PT":
                case "RO":
                case "RS":
                case "SE":
                case "SI":
                case "SK":
                case "SM":
                case "UA":
                case "UK":
                case "VA":
                case "XK":
                    return "europe";

                case "AF":
                case "AM":
                case "AZ":
                case "BD":
                case "BN":
                case "BT":
                case "CN":
                case "GE":
                case "ID":
                case "IN":
                case "JP":
                case "KH":
                case "KR":
                case "KZ":
                case "LA":
                case "LK":
                case "MM":
                case "MN":
                case "MV":
                case "MY":
                case "NP":
                case "PH":
                case "PK":
                case "RU":
                case "SG":
                case "TH":
                case "TJ":
                case "TL":
                case "TM":
                case "TW":
                case "UZ":
                case "VN":
                    return "asia";

                case "AU":
                case "CK":
                case "FJ":
                case "FM":
                case "KI":
                case "MH":
                case "NR":
                case "NU":
                case "NZ":
                case "PG":
                case "PW":
                case "SB":
                case "TO":
                case "TV":
                case "VU":
                case "WS":
                    return "australia";

                // Any code not listed above falls into this group.
                default:
                    return "middleeast";
            }
        }

        /// <summary>
        /// Handles the copyright.
        /// </summary>
        /// <param name="copyright">The copyright.</param>
        /// <returns>System.String.</returns>
        private string handleCopyright(string copyright)
        {
            // Turns "(c)" markers into "©" and leaves a {0} after the first one: "(c) A, (c) B"
            // becomes "©{0} A, © B".
            string res = copyright;
            List<int> indexOfC = new List<int>();
            // Records the position of each "(c)", searching again just past the last match so that
            // the loop ends.
            for (int previousIndex = 0; previousIndex < res.Length;)
            {
                int indexofcopy = res.IndexOf("(c)", previousIndex, StringComparison.CurrentCulture);
                if (indexofcopy == -1)
                    break;

                previousIndex = indexofcopy + "(c)".Length;
                indexOfC.Add(indexofcopy);
            }

            // Only the first marker gets the year slot; text without "(c)" gets no {0}, and the
            // later Format call leaves it unchanged.
            if (indexOfC.Count > 0)
                res = res.Insert(indexOfC[0] + "(c)".Length, "{0}");

            return res.Replace("(c)", "©");
        }

        /// <summary>
        /// Builds the quad key of a tile.
        /// </summary>
        /// <param name="px">The px.</param>
        /// <param name="py">The py.</param>
        /// <param name="zoom">The zoom.</param>
        /// <returns>System.String.</returns>
        internal string quadKey(long px, long py, int zoom)
        {
            // Builds one digit per zoom level from the highest bit down; each digit is the x bit
            // plus twice the y bit, so it ranges from '0' to '3'.
            StringBuilder result = new StringBuilder();

            // Zoom 0 or less gives an empty key.
            for (int i = zoom; i > 0; i--)
            {
                char digit = '0';
                // Bits of x and y beyond the zoom level are ignored.
                int mask = 1 << (i - 1);

                // Example with x 3 (011) and y 5 (101): at the top bit only y is set and gives
                // '2', then x gives '1', then both give '3', which makes "213".
                if ((px & mask) != 0)
                {
                    digit++;
                }

                if ((py & mask) != 0)
                {
                    digit++;
                    digit++;
                }
                result.Append(digit);
            }

            return result.ToString();
        }

        /// <summary>
        /// Gets the web map service URL.
        /// </summary>
        /// <param name="bbox">The BBOX.</param>
        /// <param name="tileWidth">Width of the tile (pixels).</param>
        /// <param name="tileHeight">Height of the tile (pixels).</param>
        /// <returns>System.String.</returns>
        public string GetWMSUrl(GeographicBoundingBox bbox, int tileWidth, int tileHeight)
        {
            // Adds the standard WMS GetMap parameters to the preprocessed base URL.
            StringBuilder query = new StringBuilder(PreprocessedUrl);

            // "1.3.0" becomes 130 and "1.1.1" becomes 111; an empty or non-numeric version falls
            // back to 110.
            string verNumStr = WMSVersion.Replace(".", "");
            int verNum;
            try
            {
                verNum = int.Parse(verNumStr);
            }
            catch
            {
                verNumStr = "1.1.0";
                verNum = 110;
            }

            // A '?' is added only if the base URL has none; every parameter starts with '&', so
            // the query reads "?&VERSION=...".
            if (!PreprocessedUrl.Contains("?"))
                query.Append("?");

            // VERSION is always the stored WMSVersion text, even when parsing it failed.
            query.AppendFormat("&VERSION={0}", WMSVersion);

            query.Append("&SERVICE=WMS");
            query.Append("&REQUEST=GetMap");
            query.AppendFormat("&BBOX={0}", bbox.ToString(WMSVersion));
            query.AppendFormat("&FORMAT={0}", Format);
            query.AppendFormat("&WIDTH={0}", tileWidth);
            query.AppendFormat("&HEIGHT={0}", tileHeight);

            // Versions before 1.3.0 name the coordinate system SRS, and 1.3.0 and later call it
            // CRS.
            if (verNum < 130)
                query.AppendFormat("&SRS={0}", CRS);
            else
                query.AppendFormat("&CRS={0}", CRS);

            query.AppendFormat("&LAYERS={0}", Layers);
            // STYLES is always sent empty; the Style field is not used here.
            query.AppendFormat("&STYLES={0}", "");
            return query.ToString();
        }

        /// <summary>
        /// Joins the URL.
        /// </summary>
        /// <param name="urls">The urls.</param>
        /// <returns>System.String.</returns>
        static string joinUrl(IEnumerable<string> urls)
        {
            // Joins the strings with commas: "a", "b" gives ",a,b", and the leading comma is then
            // removed, giving "a,b".
            StringBuilder sb = new StringBuilder();
            foreach (string u in urls)
            {
                sb.AppendFormat(CultureInfo.InvariantCulture, ",{0}", u);
            }

            // An empty sequence leaves the builder empty and returns "".
            if (sb.Length > 0)
                sb.Remove(0, 1);

            return sb.ToString();
        }
    }
}
