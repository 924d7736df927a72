/*
 * Builds the list of map tile providers from several sources and tracks which one is selected. The
 * sources are the user and default XML settings files in the WMS folder, Brimeto server data,
 * per-card external cache folders, and binary map pack files in the Maps folder. AllMapProviders
 * merges them in a fixed order and re-reads every source on each access, so callers get fresh
 * lists rather than shared instances. The selected provider is kept by name in the map settings
 * and cached in a static field that all instances share. Unknown names requested through
 * GetMapProviderByName become new providers handed to SaveUserProvider, and WriteUserProviderlist
 * writes the user-flagged providers back to the user XML file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Brimeto.Solvarix.Core;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Cloud.Sync.BrideRo;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.MapCache;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.Tools;
using Exception = System.Exception;

namespace Brimeto.Solvarix.MapView.Droid.Core.Map
{
    using Global = Brimeto.Solvarix.MapView.Core.Global;

    /// <summary>
    ///     Loads predefined wms urls
    /// </summary>
    public partial class TileServiceManager
    {
        /// <summary>
        /// Receives exceptions from loading settings files, provider entries and map packs, tagged
        /// with a short context string.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics _idiagnostics;

        private readonly IFolderProvider.IFolderProvider _iFolderProvider;

        /// <summary>
        /// Static, so a value stored through the setter on one instance is returned by
        /// SelectedMapProvider on every other instance, including the temporary one that
        /// GetMapProviderByName creates.
        /// </summary>
        private static MapProvider _selectedMapProvider;

        public TileServiceManager()
        {
            // Both services are resolved once per construction, so DependencyManager must have
            // them registered before any TileServiceManager is created.
            _iFolderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            _idiagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
        }

        /// <summary>Gets all map providers, including the user map providers </summary>
        public List<MapProvider> AllMapProviders
        {
            // Each get re-reads both XML files and the external cache folders and rebuilds the
            // Brimeto list. LoadMapPacks then loads the user, Brimeto and default providers again,
            // so a single read touches the disk several times.
            get
            {
                // The order of the concatenation sets list precedence: external caches, then user,
                // Brimeto and default providers. A name lookup with FirstOrDefault therefore
                // picks an external cache or user entry over a built-in one with the same name.
                var allMapProviders = new List<MapProvider>().Concat(ExternalCachedMapProviders).Concat(UserMapProviders).Concat(BrimetoMapProviders).Concat(DefaultMapProviders).ToList();
                // Map packs are appended, or they overwrite entries by index. That index comes
                // from LoadMapPacks' own list of user, Brimeto and default providers, which
                // starts at 0 and has no external caches in front. LoadMapPacks shifts it past the
                // external cached providers before using it on this list.
                allMapProviders = LoadMapPacks(allMapProviders);
                // Inserted only after LoadMapPacks has run, so it does not disturb the offset
                // arithmetic. Index 0 of the returned list is the "None" entry, and the list is
                // never empty.
                allMapProviders.Insert(0, new MapProvider
                {
                    Name = "None",
                    Type = providerType.None
                });
                return allMapProviders;
            }
        }

        /// <summary> Gets the list of User Defined providers in the USER MAP SETTINGS. </summary>
        public List<MapProvider> UserMapProviders => LoadMapProviderList(true, true);

        /// <summary> Gets the list of App Defined providers in the DEFAULT MAP SETTINGS. </summary>
        public List<MapProvider> DefaultMapProviders => LoadMapProviderList(false, true);

        /// <summary> Gets the list of Brimeto providers in the BRIMETO MAP SETTINGS. </summary>
        public List<MapProvider> BrimetoMapProviders => GetBrimetoMapProviders();

        /// <summary>Gets the list of externally cached map providers</summary>
        public List<MapProvider> ExternalCachedMapProviders => GetExternalCachedMapProviders();

        /// <summary>Gets the selected map provider.</summary>
        public MapProvider SelectedMapProvider
        {
            get
            {
                // Within this file only the setter assigns the cached value. Until it runs, each
                // get rebuilds AllMapProviders and searches it again.
                if (_selectedMapProvider != null)
                    return _selectedMapProvider;

                var allMapProviders = AllMapProviders;
                // Uses an ordinal, case-sensitive name match against the stored layer name, then
                // falls back to an entry named "Google Maps". Example: if the stored name is ""
                // after a null was set, no normal provider matches and the fallback is used.
                var selectedMapProvider = allMapProviders.FirstOrDefault(p => string.Equals(p.Name, Model.Instance.MapSettingModel.currentMapLayer)) ?? allMapProviders.FirstOrDefault(p => string.Equals(p.Name, "Google Maps"));
                if (selectedMapProvider == null)
                {
                    selectedMapProvider = new MapProvider("Google Maps", "Google Maps", "https://mt{SERVER}.google.com/vt/lyrs=m@249000000&amp;hl=en&amp;x={X}&amp;y={Y}&amp;z={ZOOM}&amp;s=", string.Empty, "©{0} Google - Map data ©{0} Tele Atlas, Imagery ©{0} TerraMetrics", "0123");
                    // Adds the built-in provider only to this local copy of the list. The next
                    // read of AllMapProviders does not contain it.
                    allMapProviders.Add(selectedMapProvider);
                }

                return selectedMapProvider;
            }
            set
            {
                // A null value is stored as an empty name, which on the next get resolves through
                // the "Google Maps" fallback.
                Model.Instance.MapSettingModel.currentMapLayer = value == null ? string.Empty : value.Name;

                // Persists the settings before updating the cache, so the saved layer name and the
                // cached provider end up matching.
                ModelSerialiser.SaveAndroidMapSettings();

                _selectedMapProvider = value;
            }
        }

        /// <summary>Loads a list of map providers.</summary>
        private List<MapProvider> LoadMapProviderList(bool isUserList, bool isReadOnly)
        {
            // The user and default lists differ only in this file name and the IsUserMapProvider
            // flag; both public properties pass isReadOnly as true.
            var fileName = isUserList ? "PMMapProvider_user.xml" : "PMMapProvider.xml";
            var wmsSettingsPath = Path.Combine(_iFolderProvider.SolvarixWMS, fileName);

            var mapProviders = new List<MapProvider>();
            // A missing file yields an empty list with nothing logged.
            if (!File.Exists(wmsSettingsPath))
                return mapProviders;

            try
            {
                if (File.Exists(wmsSettingsPath))
                {
                    // Only the first node is taken as the root. If a comment or other non-element
                    // node comes before the root element, the cast gives null and the list stays
                    // empty.
                    var rootElement = XDocument.Load(wmsSettingsPath).FirstNode as XElement;
                    if (rootElement != null)
                    {
                        // Matches on the local name only, so any XML namespace on the root is
                        // accepted.
                        if (rootElement.Name.LocalName == "PMMapProviderFile")
                        {
                            // Descendants searches at every depth, so MapProvider elements nested
                            // below other elements are also picked up.
                            foreach (var provider in rootElement.Descendants().Where(x => x.Name.LocalName == "MapProvider"))
                            {
                                try
                                {
                                    // A malformed entry throws inside this inner try; it is logged
                                    // and skipped while the remaining entries still load.
                                    var mapProvider = new MapProvider(provider, isReadOnly) {IsUserMapProvider = isUserList};
                                    mapProviders.Add(mapProvider);
                                }
                                catch (Exception ex)
                                {
                                    _idiagnostics.MapDiagnostics(ex, "PMA MapProviders");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in loading or parsing the whole file are logged with its path.
                // Providers added before the failure are still returned.
                _idiagnostics.MapDiagnostics(ex, "PMA LoadProviderListPath: " + wmsSettingsPath);
            }

            return mapProviders;
        }

        private List<MapProvider> GetBrimetoMapProviders()
        {
            // Returns no Brimeto providers while IsInVeKosNrw() is true.
            if (Model.Instance.ApplicationManager.iSolvarix.IsInVeKosNrw())
                return new List<MapProvider>();

            // The country code may be null when no GeoIP data exists; it is passed on unchanged as
            // the attribution argument.
            var attribution = Model.Instance.ApplicationManager.GeoIP?.country_code;

            var mapTileServers = new BrimetoMapProvider().BrimetoMapData;
            // Returns an empty list when there is no server data or Global.TileManager is not set,
            // even though the tile manager is not otherwise used here.
            if (mapTileServers == null || Global.TileManager == null)
                return new List<MapProvider>();

            var brimetoProviders = new List<BrimetoMapProviderData>();

            foreach (var server in mapTileServers)
            {
                if (server != null)
                {
                    // Copies each server into a new data object with "512px" removed from the
                    // name. The nested layer initializer has no new, so it sets properties on the
                    // layer instance the new object already holds.
                    var brimetoServer = new BrimetoMapProviderData
                    {
                        name = server.name.Replace("512px", "").Trim(),
                        content_type = server.content_type,
                        usage_url = server.usage_url,
                        url_template_expires_at = server.url_template_expires_at,
                        display_size = server.display_size,
                        south = server.south,
                        north = server.north,
                        west = server.west,
                        wrap_dateline = server.wrap_dateline,
                        num_zooms = server.num_zooms,
                        protocol = server.protocol,
                        east = server.east,
                        zoom_offset = server.zoom_offset,
                        end_zoom = server.end_zoom,
                        start_zoom = server.start_zoom,
                        spherical_mercator = server.spherical_mercator,
                        tile_url_template = server.tile_url_template,
                        token = server.token,
                        epsg = server.epsg,
                        image_format = server.image_format,
                        image_size = server.image_size,
                        layer =
                        {
                            numZoomLevels = server.layer.numZoomLevels,
                            spherical_mercator = server.layer.spherical_mercator,
                            zoomOffset = server.layer.zoomOffset,
                        },
                        attribution = server.attribution,
                        attribution_text = server.attribution_text,
                    };
                    // The list properties are filled with AddRange into the collections the new
                    // object already owns, rather than being assigned.
                    brimetoServer.tile_url_templates.AddRange(server.tile_url_templates);
                    brimetoServer.layer.maxExtent.AddRange(server.layer.maxExtent);
                    brimetoServer.layer.urls.AddRange(server.layer.urls);
                    brimetoProviders.Add(brimetoServer);
                }
            }

            // Null entries in the server data were skipped above, so only real servers are
            // expanded into providers.
            return GetBrimetoProviders(brimetoProviders, attribution);
        }

        private List<MapProvider> GetBrimetoProviders(List<BrimetoMapProviderData> brimetoProviders, string attribution)
        {
            if (brimetoProviders == null || brimetoProviders.Count == 0)
                return new List<MapProvider>();

            var providers = new List<MapProvider>();

            foreach (var provider in brimetoProviders)
            {
                var providerName = string.Empty;
                // Uses an exact, case-sensitive name match. Only this entry is expanded into
                // several providers.
                if (provider.name.Equals("ALK Maps"))
                {
                    // Produces ten providers from one entry, one for each style string, the first
                    // with an empty style. Example: one "ALK Maps" entry plus two other servers
                    // gives 12 providers.
                    for (var i = 0; i < 10; i++)
                    {
                        switch (i)
                        {
                            case 0:
                                providerName = string.Empty;
                                break;

                            case 1:
                                providerName = "classic";
                                break;

                            case 2:
                                providerName = "monochrome";
                                break;

                            case 3:
                                providerName = "roadatlas";
                                break;

                            case 4:
                                providerName = "contemporary";
                                break;

                            case 5:
                                providerName = "smooth";
                                break;

                            case 6:
                                providerName = "lightness";
                                break;

                            case 7:
                                providerName = "night";
                                break;

                            case 8:
                                providerName = "satellite";
                                break;

                            case 9:
                                providerName = "terrain";
                                break;
                        }

                        var mp = new MapProvider(provider, providerName, attribution);
                        providers.Add(mp);
                    }
                }
                else
                {
                    // Every other entry yields one provider with an empty style string.
                    var mp = new MapProvider(provider, providerName, attribution);
                    providers.Add(mp);
                }
            }

            return providers;
        }

        /// <summary>Gets the list of all external cached map providers</summary>
        private List<MapProvider> GetExternalCachedMapProviders()
        {
            string wmsCacheFolderName = null;

            // Without the externalWmsCache config entry, no cache folders are searched.
            if (!config.FindEntry("externalWmsCache", ref wmsCacheFolderName))
                return new List<MapProvider>();

            // The same relative cache folder name is looked for under every SD card root, and
            // providers from all roots are gathered into one list.
            var sdCardRootFolderPaths = _iFolderProvider.SdCardRootDirectories;
            var externaFolders = new List<MapProvider>();
            foreach (var sdCardRootDirectory in sdCardRootFolderPaths)
            {
                var path = Path.Combine(sdCardRootDirectory, wmsCacheFolderName);
                if (!Directory.Exists(path))
                    continue;

                var rootDirectoryInfo = new DirectoryInfo(path);
                if (!rootDirectoryInfo.Exists)
                    return new List<MapProvider>();

                foreach (var directoryInfo in rootDirectoryInfo.GetDirectories())
                {
                    // Each subfolder of the cache folder becomes one provider named after that
                    // subfolder.
                    MapProvider provider = new MapProvider {Name = directoryInfo.Name, IsCache = true};

                    var hasLayerFolders = directoryInfo.GetDirectories().Any();
                    // A subfolder that has its own subfolders is treated as a layered web cache;
                    // otherwise it is a plain cache.
                    provider.Type = hasLayerFolders ? providerType.cache_weblayer : providerType.cache;
                    // Points at the shared cache folder, not at the provider's own subfolder; the
                    // provider's name identifies the subfolder.
                    provider.TileCacheFolder = rootDirectoryInfo.FullName;
                    // Only the first subfolder becomes the layer name, and its position depends on
                    // the order GetDirectories returns.
                    if (hasLayerFolders)
                        provider.Layers = directoryInfo.GetDirectories()[0].Name;

                    externaFolders.Add(provider);
                }
            }

            return externaFolders;
        }

        private List<MapProvider> LoadMapPacks(List<MapProvider> providerList)
        {
            // Loads the settings files and Brimeto data a second time to match map packs against
            // by name. External caches are not included.
            var providers = UserMapProviders.Concat(BrimetoMapProviders).Concat(DefaultMapProviders).ToList();

            // Map packs are read from the Maps subfolder of the WMS folder; without that folder
            // the list is returned unchanged.
            var mapPackFolderPath = System.IO.Path.Combine(_iFolderProvider.SolvarixWMS, "Maps");

            if (!Directory.Exists(mapPackFolderPath))
                return providerList;

            var mapPackFilePaths = Directory.GetFiles(mapPackFolderPath);

            // Entries in providerList ahead of those in providers (the external caches).
            var offset = providerList.Count - providers.Count;

            // Every file in the Maps folder is read as a pack header; no extension filter is
            // applied. A file shorter than the header throws EndOfStreamException; it is logged
            // and the file is skipped.
            for (var i = 0; i < mapPackFilePaths.Length; i++)
            {
                var path = mapPackFilePaths[i];

                try
                {
                    // Only EndOfStreamException is caught below, so other failures such as opening
                    // the file propagate to the caller of AllMapProviders.
                    var index = GetMapPackInfo(path, providers, out var mapPackProvider);

                    // A pack whose name matches no known provider is appended. A matching one
                    // replaces the entry at the shifted index. Example: with 2 external caches and
                    // 5 other providers, a match at index 3 replaces providerList[5].
                    if (index < 0)
                        providerList.Add(mapPackProvider);
                    else
                        providerList[index + offset] = mapPackProvider;
                }
                catch (EndOfStreamException ex)
                {
                    _idiagnostics.MapDiagnostics(ex, "PMA LoadMapPacks: " + path);
                }
            }

            return providerList;
        }

        private int GetMapPackInfo(string mapPackPath, List<MapProvider> mapProviders, out MapProvider mapData)
        {
            // FileMode.Open requires the file to exist, and the stream is opened for read and
            // write access.
            using (Stream iStream = new FileStream(mapPackPath, FileMode.Open))
            using (var br = new BinaryReader(iStream))
            {
                // The header is three fixed-width ASCII fields, 416 bytes in total: title at bytes
                // 0–127, URL at 128–383, provider name at 384–415.
                var title = ReadZipFileString(br, 128);

                var url = ReadZipFileString(br, 256);

                var providerName = ReadZipFileString(br, 32);

                // Ordinal, case-sensitive match against the freshly loaded provider list, not the
                // list that will receive the result.
                var index = mapProviders.FindIndex(p => string.Equals(p.Name, providerName));

                // For an unknown name, the pack's own title and URL form a new provider with empty
                // remaining fields.
                if (index < 0)
                    mapData = new MapProvider(providerName, title, url, string.Empty, string.Empty, string.Empty);
                else
                    mapData = mapProviders[index];

                // On a match, the provider instance found in the lookup list is flagged and
                // returned. That same instance is then placed into the caller's list.
                mapData.IsMapPack = true;

                mapData.MapPackPath = mapPackPath;

                return index;
            }
        }

        private string ReadZipFileString(BinaryReader br, int bufferLength)
        {
            // Reads exactly bufferLength bytes; ReadByte throws EndOfStreamException if the file
            // ends first, which LoadMapPacks catches.
            var buffer = new byte[bufferLength];

            var i = 0;

            while (i < bufferLength)
            {
                buffer[i] = br.ReadByte();

                i++;
            }

            var ec = new ASCIIEncoding();

            // Decoded as ASCII and trimmed of surrounding white space, so padding spaces around
            // the field text are removed.
            return ec.GetString(buffer, 0, buffer.Length).Trim();
        }

        /// <summary> Gets the map provider by name. if we do not find the name, then we add a new map Provider. </summary>
        public MapProvider GetMapProviderByName(string name, string url)
        {
            // "OSM" and the empty name are both redirected to "Google Maps" before the lookup.
            if (name == "OSM" || name == "")
                name = "Google Maps";

            // Unlike SelectedMapProvider, this lookup ignores case. It builds a new instance and
            // its full provider list, so map packs and the "None" entry are included.
            var mapProvider = new TileServiceManager().AllMapProviders.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.CurrentCultureIgnoreCase));

            if (mapProvider != null)
                return mapProvider;

            // For an unknown name, the name serves as both the name and the title, with the
            // supplied URL and empty remaining fields.
            mapProvider = new MapProvider(name, name, url, string.Empty, string.Empty, string.Empty);

            // The new provider is passed to SaveUserProvider before being returned to the caller.
            SaveUserProvider(mapProvider);

            return mapProvider;
        }

        //Method to write MapProviders to file
        private void WriteUserProviderlist(List<MapProvider> mapProviders)
        {
            try
            {
                // Writes to the same user file that LoadMapProviderList reads when isUserList is
                // true.
                var wmsSettingsPath = Path.Combine(_iFolderProvider.SolvarixWMS, "PMMapProvider_user.xml");

                // The existing file is deleted first, so the new document is not merged with the
                // old one.
                if (File.Exists(wmsSettingsPath))
                    File.Delete(wmsSettingsPath);

                var settings = new XmlWriterSettings
                {
                    Encoding = Encoding.UTF8,
                    Indent = true,
                    OmitXmlDeclaration = false
                };

                using (var writer = XmlWriter.Create(wmsSettingsPath, settings))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("PMMapProviderFile", @"http://schemas.example/schema/PMMapProvider-1.3");
                    writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                    writer.WriteAttributeString("xsi", "schemaLocation", null, "http://schemas.example/schema/PMMapProvider-1.3 http://schemas.example/schema/PMMapProvider-1.3.xsd");
                    writer.WriteAttributeString("version", "1.4");
                    writer.WriteAttributeString("readOnly", "false");
                    writer.WriteAttributeString("language", "english");
                    // Stamps the local current date in year-month-day form.
                    writer.WriteAttributeString("date", DateTime.Now.ToString("yyyy-MM-dd"));

                    var x = 0;
                    foreach (var provider in mapProviders)
                    {
                        // Providers not flagged as user providers are skipped, so default,
                        // Brimeto, cache and map pack entries in the list are not written.
                        if (!provider.IsUserMapProvider)
                            continue;
                        // The counter increases only for written providers, so WriteMapProvider
                        // receives numbers 1, 2, 3 and so on without gaps.
                        x++;
                        WriteMapProvider(writer, @"http://schemas.example/schema/PMMapProvider-1.3", provider, x);
                    }

                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Flush();
                }
            }
            catch (Exception ex)
            {
                // Errors here go to Trace instead of the diagnostics service, and the caller gets
                // no signal that the write failed.
                Trace.WriteLine("WriteUserProviderlist exception: " + ex.Message);
            }
        }
    }
}
