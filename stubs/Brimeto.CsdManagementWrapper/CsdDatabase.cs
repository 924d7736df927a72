// Stand-in for the coordinate system database the native CSD library reads: loads CoordSystemDatabase.xml
// (shipped next to this assembly) with its ellipsoids, datums, geoids, zone groups/zones, reference frames
// and tectonic plate models.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Brimeto.CsdManagementWrapper
{
    internal sealed class CsdDatabase
    {
        internal const string FileName = "CoordSystemDatabase.xml";

        private static CsdDatabase _instance;
        private static readonly object SyncRoot = new object();

        internal readonly List<XElement> Ellipsoids;
        internal readonly List<XElement> Datums;
        internal readonly List<XElement> Geoids;
        internal readonly List<XElement> ZoneGroups;
        internal readonly List<XElement> ReferenceFrames;
        internal readonly List<XElement> PlateModels;

        private CsdDatabase(XElement root)
        {
            Ellipsoids = root.Elements("Ellipsoid").ToList();
            Datums = root.Elements("Datum").ToList();
            Geoids = root.Elements("Geoid").ToList();
            ZoneGroups = root.Elements("ZoneGroup").ToList();
            ReferenceFrames = root.Elements("ReferenceFrame").ToList();
            PlateModels = root.Elements("PlateModel").ToList();
        }

        internal static CsdDatabase Instance
        {
            get
            {
                lock (SyncRoot)
                {
                    if (_instance == null)
                    {
                        var path = Path.Combine(AppContext.BaseDirectory, FileName);
                        _instance = new CsdDatabase(XDocument.Load(path).Root);
                    }
                    return _instance;
                }
            }
        }

        internal static uint Id(XElement e) => uint.Parse((string)e.Attribute("id"), CultureInfo.InvariantCulture);

        internal static string Name(XElement e) => (string)e.Attribute("name") ?? string.Empty;

        internal IEnumerable<XElement> Zones => ZoneGroups.SelectMany(g => g.Elements("Zone"));

        internal XElement Ellipsoid(string name) => Ellipsoids.FirstOrDefault(e => Name(e) == name);

        internal XElement Datum(string name) => Datums.FirstOrDefault(e => Name(e) == name);

        internal XElement Geoid(string name) => Geoids.FirstOrDefault(e => Name(e) == name);
    }
}
