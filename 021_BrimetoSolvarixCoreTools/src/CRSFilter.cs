using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using DependencyManager = Brimeto.Solvarix.DependencyInjection.DependencyManager;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using System.Globalization;
using Brimeto.Solvarix.Core.Model.Interfaces;
namespace Brimeto.Solvarix.Core.Tools
{
    /// <summary>
    /// Coordinate system filter class.
    /// </summary>
    public class CRSFilter : Object
    {
        private const string _CoordSysFileName = "CoordSystemDatabase.xml";
        private const string _BoundingBoxesFileName = "CRSBoundingBoxes.xml";
        private readonly ICoordinateSystemManager _CoordinateSystemManager;
        private List<GeographicBoundingBox> _CrsBoundingBoxes = new List<GeographicBoundingBox>();
        /// <summary>
        /// Coordinate extent of one system, kept as running min and max values; the loader fills
        /// GeographicBoundingBox instead of this struct.
        /// </summary>
        private struct BoundingBox
        {
            private string _CRS;
            private string _CRSId;
            private double _MinLatitude;
            private double _MaxLatitude;
            private double _MinLongitude;
            private double _MaxLongitude;

            public string CRS
            {
                readonly get => _CRS;
                set => _CRS = value;
            }
            public string SystemID
            {
                readonly get => _CRSId;
                set => _CRSId = value;
            }
            public double MinLatitude
            {
                readonly get => _MinLatitude;
                set
                {
                    // Zero marks an unset bound, so the first value always replaces it and later
                    // values only widen the range. A real bound of exactly 0, such as the equator,
                    // is treated as unset and gets replaced by the next value.
                    if (_MinLatitude.Equals(0) || _MinLatitude > value)
                    {
                        _MinLatitude = value;
                    }
                }
            }
            public double MaxLatitude
            {
                readonly get => _MaxLatitude;
                set
                {
                    // Same rule as MinLatitude, mirrored: zero or a smaller stored value is
                    // replaced, so the bound only grows.
                    if (_MaxLatitude.Equals(0) || _MaxLatitude < value)
                    {
                        _MaxLatitude = value;
                    }
                }
            }
            public double MinLongitude
            {
                readonly get => _MinLongitude;
                set
                {
                    if (_MinLongitude.Equals(0) || _MinLongitude > value)
                    {
                        _MinLongitude = value;
                    }
                }
            }
            public double MaxLongitude
            {
                readonly get => _MaxLongitude;
                set
                {
                    if (_MaxLongitude.Equals(0) || _MaxLongitude < value)
                    {
                        _MaxLongitude = value;
                    }
                }
            }
        }

        /// <summary>
        /// Global constructor.
        /// </summary>
        public CRSFilter()
        {
            _CoordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
        }

        /// <summary>
        /// Reads a space-separated "degrees minutes seconds" string as decimal degrees, for example
        /// "51 30 36" gives 51 + 30/60 + 36/3600 = 51.51.
        /// </summary>
        private double Parse(string str)
        {
            var return_value = 0.0;
            // Fewer than three parts ends the sum early in the catch, so "51 30" gives 51.5 and an
            // empty or non-numeric string gives 0. Parsing follows the current culture.
            var parsed = str.Split(new[] { " " }, StringSplitOptions.None);
            try
            {
                return_value = double.Parse(parsed[0]);
                // A negative degree count still adds positive minutes and seconds, so "-51 30 0"
                // gives -50.5 rather than -51.5.
                return_value += double.Parse(parsed[1]) / 60;
                return_value += double.Parse(parsed[2]) / 3600;
            }
            catch (Exception ex)
            {
                _ = ex.StackTrace;
            }
            return return_value;
        }

        /// <summary>
        /// Builds the coordinate system bounding boxes document (the CRSBoundingBoxes.xml that
        /// LoadBoundingBoxes reads) from the coordinate system database in the given folder. One
        /// CRS entry is made per zone group (system), named and numbered as the group, spanning the
        /// extents of its zones: a zone's extent is its "box" attribute, "minLon minLat maxLon
        /// maxLat" in decimal degrees, as the database gives plate outlines. Groups with no zone
        /// extent get no entry; a missing or unreadable database gives an empty document.
        /// </summary>
        /// <param name="folderFixed">Folder name.</param>
        public XDocument CreateCRSBoundingBoxXML(string folderFixed)
        {
            var xmlRoot = new XElement("CRSBoundingBoxes");
            try
            {
                var databasePath = Path.Combine(folderFixed, _CoordSysFileName);
                if (File.Exists(databasePath))
                {
                    foreach (var zoneGroup in XDocument.Load(databasePath).Root.Elements("ZoneGroup"))
                    {
                        var bbox = new BoundingBox
                        {
                            CRS = (string)zoneGroup.Attribute("name"),
                            SystemID = (string)zoneGroup.Attribute("id")
                        };
                        var hasExtent = false;
                        foreach (var zone in zoneGroup.Elements("Zone"))
                        {
                            var box = ((string)zone.Attribute("box") ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            if (box.Length != 4)
                            {
                                continue;
                            }
                            bbox.MinLongitude = double.Parse(box[0], NumberFormatInfo.InvariantInfo);
                            bbox.MinLatitude = double.Parse(box[1], NumberFormatInfo.InvariantInfo);
                            bbox.MaxLongitude = double.Parse(box[2], NumberFormatInfo.InvariantInfo);
                            bbox.MaxLatitude = double.Parse(box[3], NumberFormatInfo.InvariantInfo);
                            hasExtent = true;
                        }
                        if (!hasExtent)
                        {
                            continue;
                        }
                        xmlRoot.Add(new XElement("CRS",
                            new XElement("Name", bbox.CRS),
                            new XElement("SystemId", bbox.SystemID),
                            new XElement("MinimumLatitude", bbox.MinLatitude.ToString(NumberFormatInfo.InvariantInfo)),
                            new XElement("MaximumLatitude", bbox.MaxLatitude.ToString(NumberFormatInfo.InvariantInfo)),
                            new XElement("MinimumLongitude", bbox.MinLongitude.ToString(NumberFormatInfo.InvariantInfo)),
                            new XElement("MaximumLongitude", bbox.MaxLongitude.ToString(NumberFormatInfo.InvariantInfo))));
                    }
                }
            }
            catch (Exception ex)
            {
                _ = ex.Message;
                _ = ex.StackTrace;
            }
            return new XDocument(xmlRoot);
        }

        /// <summary>
        /// Coordinate system bounding boxes.
        /// </summary>
        public List<GeographicBoundingBox> CrsBoundingBoxes => _CrsBoundingBoxes;

        /// <summary>
        /// Load Coordinate System bounding boxes from file.
        /// </summary>
        /// <param name="folderFixed">Folder name.</param>
        public void LoadBoundingBoxes(string folderFixed)
        {
            try
            {
                // The first node of the document is taken as the root, so the file must open with
                // its root element and not with a comment or processing instruction.
                var xmlRoot = (XDocument.Load(Path.Combine(folderFixed, _BoundingBoxesFileName)).FirstNode as XElement);
                var xCrsList = xmlRoot.Descendants("CRS");
                GeographicBoundingBox bbox;
                // These are declared outside the loop, so a CRS entry that lacks a bound reuses
                // the value from the previous entry, or 0 for the first entry.
                double minLatitude = 0, maxLatitude = 0, minLongitude = 0, maxLongitude = 0;
                XElement element = null;
                foreach (var item in xCrsList)
                {
                    bbox = new GeographicBoundingBox();
                    element = item.Element("Name");
                    if (element != null)
                    {
                        bbox.CRS = element.Value;
                    }
                    element = item.Element("SystemId");
                    if (element != null)
                    {
                        bbox.SystemID = element.Value;
                    }
                    element = item.Element("MinimumLatitude");
                    if (element != null)
                    {
                        // The invariant culture keeps a decimal point readable whatever the device
                        // locale is.
                        minLatitude = double.Parse(element.Value, NumberFormatInfo.InvariantInfo);
                    }
                    element = item.Element("MaximumLatitude");
                    if (element != null)
                    {
                        maxLatitude = double.Parse(element.Value, NumberFormatInfo.InvariantInfo);
                    }
                    element = item.Element("MinimumLongitude");
                    if (element != null)
                    {
                        minLongitude = double.Parse(element.Value, NumberFormatInfo.InvariantInfo);
                    }
                    element = item.Element("MaximumLongitude");
                    if (element != null)
                    {
                        maxLongitude = double.Parse(element.Value, NumberFormatInfo.InvariantInfo);
                    }
                    // The box is built from its two opposite corners, south-west first and then
                    // north-east.
                    bbox.Add(minLatitude, minLongitude);
                    bbox.Add(maxLatitude, maxLongitude);
                    _CrsBoundingBoxes.Add(bbox);
                }
            }
            catch (Exception ex)
            {
                _ = ex.Message;
                _ = ex.StackTrace;
            }
        }
        /// <summary>
        /// Filters coordinate system bounding boxes based on current latitude and longitude.
        /// </summary>
        /// <param name="lat">Latitude.</param>
        /// <param name="lon">Longitude.</param>
        public List<string> FilterCRSForName(double lat, double lon)
        {
            // Returns the names of every box whose Contains accepts the position, in file order;
            // the result is empty when nothing has been loaded.
            return _CrsBoundingBoxes.Where(b => b.Contains(lat, lon)).Select(coodrinateSystemName => coodrinateSystemName.CRS).ToList();
        }

        /// <summary>
        /// Checkes if a coordinate system name is within a list of coordinate systems.
        /// </summary>
        /// <param name="list">List of coordinate systems.</param>
        /// <param name="crsName">Coordinate system name.</param>
        public bool IsCRSInList(List<string> list, string crsName)
        {
            // The comparison is ordinal and case-sensitive. A null list or a null name gives
            // false.
            return crsName != null && list != null && list.Any(elem => elem.Equals(crsName));
        }

        /// <summary>
        /// Filters coordinate system bounding boxes based on current latitude and longitude.
        /// </summary>
        /// <param name="lat">Latitude.</param>
        /// <param name="lon">Longitude.</param>
        public List<string> FilterCRSForId(double lat, double lon)
        {
            // Same filter as FilterCRSForName but returns system ids, which can be null for
            // entries without a SystemId element.
            return _CrsBoundingBoxes.Where(b => b.Contains(lat, lon)).Select(c => c.SystemID).ToList();
        }

        /// <summary>
        /// Sets the default map latitude and longitude to the centre of the coordinate system with the given id.
        /// </summary>
        /// <param name="systemId">Coordinate system id.</param>
        public void SetDefaultMapLatLon(string systemId)
        {
            // With no boxes loaded, the manager's current defaults stay unchanged.
            if(_CrsBoundingBoxes == null || _CrsBoundingBoxes.Count == 0)
            {
                return;
            }
            // Only the first box with this id is used. An entry that has no SystemId keeps the
            // empty id and is passed over.
            var foundElement = _CrsBoundingBoxes.FirstOrDefault(g=>g.SystemID.Equals(systemId));
            if(foundElement != null)
            {
             // The centre is the plain midpoint of each range, for example latitudes 47 and 55
             // give 51. For a box that crosses the antimeridian, the longitude midpoint falls on
             // the far side of the globe.
             _CoordinateSystemManager.latitude_default = (foundElement.MinLatitude + foundElement.MaxLatitude) / 2;
             _CoordinateSystemManager.longitude_default = (foundElement.MinLongitude + foundElement.MaxLongitude) / 2;
            }
        }
    }
}
