// Stand-in for the native coordinate system record behind Brimeto.CsdManagementWrapper.ICoordinateSystem:
// holds the values of the selected system and writes/reads them as the CSIB block the geodetic engine takes.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Brimeto.CsdManagementWrapper
{
    internal sealed class CoordinateSystemRecord : ICoordinateSystem
    {
        private bool _disposed;

        internal string systemName = string.Empty;
        internal string zoneName = string.Empty;
        internal csmZoneTypes zoneType;
        internal double originLatitude, originLongitude, originNorth, originEast;
        internal double originScale = 1.0;
        internal bool hasOriginScale;
        internal double northParallel, southParallel;
        internal bool hasNorthParallel, hasSouthParallel;
        internal bool southAzimuth, southGrid, westGrid;
        internal string zoneGridFile = string.Empty, zoneShiftGridFile = string.Empty;
        internal string zoneNorthGridFile = string.Empty, zoneEastGridFile = string.Empty, snakeGridFile = string.Empty;

        internal string ellipseName = string.Empty;
        internal double ellipseA, ellipseInverseFlat;

        internal string datumName = string.Empty;
        internal csmDatumTypes datumType = csmDatumTypes.cdtUnknown;
        internal double tx, ty, tz, rx, ry, rz, scalePpm;
        internal string latGridFile = string.Empty, lonGridFile = string.Empty, hgtGridFile = string.Empty;
        internal bool hasHeightGrid;
        internal string rtdFile = string.Empty;

        internal string geoidName = string.Empty, geoidFile = string.Empty;

        internal bool hasHoriz;
        internal double hOriginEast, hOriginNorth, hRotation, hScale = 1.0, hTransEast, hTransNorth;
        internal bool hasVert;
        internal double vOriginEast, vOriginNorth, vSlopeEast, vSlopeNorth, vConstant;

        internal uint globalDatumEpsg, referenceFrameId;

        private T Get<T>(T value)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(ICoordinateSystem));
            }
            return value;
        }

        private void Set(Action set)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(ICoordinateSystem));
            }
            set();
        }

        public string SystemName() => Get(systemName);
        public string ZoneName() => Get(zoneName);
        public csmZoneTypes ZoneType() => Get(zoneType);
        public double ZoneOriginLatitude() => Get(originLatitude);
        public double ZoneOriginLongitude() => Get(originLongitude);
        public double ZoneOriginNorth() => Get(originNorth);
        public double ZoneOriginEast() => Get(originEast);
        public bool ZoneHasOriginScale() => Get(hasOriginScale);
        public double ZoneOriginScale() => Get(originScale);
        public bool ZoneHasNorthParallel() => Get(hasNorthParallel);
        public double ZoneNorthParallel() => Get(northParallel);
        public bool ZoneHasSouthParallel() => Get(hasSouthParallel);
        public double ZoneSouthParallel() => Get(southParallel);
        public bool ZoneIsSouthAzimuth() => Get(southAzimuth);
        public bool ZoneIsSouthGrid() => Get(southGrid);
        public bool ZoneIsWestGrid() => Get(westGrid);
        public double ZoneFerroConstant() => Get(0.0);
        public csmMercAngleAzimuthType ZoneAzimuthType() => Get(csmMercAngleAzimuthType.Lost);
        public csmMercAngleOriginType ZoneOriginType() => Get(csmMercAngleOriginType.Lost);
        public double ZoneRectify() => Get(0.0);
        public double ZoneAzimuth() => Get(0.0);
        public int ZoneDenmarkCoordinateSystem() => Get(0);
        public string ZoneGridFileName() => Get(zoneGridFile);
        public void SetZoneGridFileName(string value) => Set(() => zoneGridFile = value ?? string.Empty);
        public bool ZoneHasShiftGridFile() => Get(!string.IsNullOrEmpty(zoneShiftGridFile));
        public string ZoneShiftGridFileName() => Get(zoneShiftGridFile);
        public void SetZoneShiftGridFileName(string value) => Set(() => zoneShiftGridFile = value ?? string.Empty);
        public string ZoneNorthGridFileName() => Get(zoneNorthGridFile);
        public void SetZoneNorthGridFileName(string value) => Set(() => zoneNorthGridFile = value ?? string.Empty);
        public string ZoneEastGridFileName() => Get(zoneEastGridFile);
        public void SetZoneEastGridFileName(string value) => Set(() => zoneEastGridFile = value ?? string.Empty);
        public string SnakeGridFileName() => Get(snakeGridFile);
        public void SetSnakeGridFileName(string value) => Set(() => snakeGridFile = value ?? string.Empty);

        public string EllipseName() => Get(ellipseName);
        public double EllipseA() => Get(ellipseA);
        public double EllipseInverseFlat() => Get(ellipseInverseFlat);

        public string DatumName() => Get(datumName);
        public void SetDatumName(string value) => Set(() => datumName = value ?? string.Empty);
        public csmDatumTypes DatumType() => Get(datumType);
        public double DatumTranslationX() => Get(tx);
        public double DatumTranslationY() => Get(ty);
        public double DatumTranslationZ() => Get(tz);
        public double DatumRotationX() => Get(rx);
        public double DatumRotationY() => Get(ry);
        public double DatumRotationZ() => Get(rz);
        public double DatumScale() => Get(scalePpm);
        public string DatumLatitudeShiftGridFileName() => Get(latGridFile);
        public void SetDatumLatitudeShiftGridFileName(string value) => Set(() => latGridFile = value ?? string.Empty);
        public string DatumLongitudeShiftGridFileName() => Get(lonGridFile);
        public void SetDatumLongitudeShiftGridFileName(string value) => Set(() => lonGridFile = value ?? string.Empty);
        public bool DatumHasHeightShiftGridFile() => Get(hasHeightGrid);
        public string DatumHeightShiftGridFileName() => Get(hgtGridFile);
        public void SetDatumHeightShiftGridFileName(string value) => Set(() => hgtGridFile = value ?? string.Empty);
        public string DatumRtdFileName() => Get(rtdFile);

        public bool HasGeoid() => Get(!string.IsNullOrEmpty(geoidName));
        public string GeoidName() => Get(geoidName);
        public void SetGeoidName(string value) => Set(() => geoidName = value ?? string.Empty);
        public string GeoidFileName() => Get(geoidFile);
        public void SetGeoidFileName(string value) => Set(() => geoidFile = value ?? string.Empty);

        public bool HasHorizAdjustment() => Get(hasHoriz);
        public double HorizAdjustmentOriginEast() => Get(hOriginEast);
        public double HorizAdjustmentOriginNorth() => Get(hOriginNorth);
        public double HorizAdjustmentRotation() => Get(hRotation);
        public double HorizAdjustmentScale() => Get(hScale);
        public double HorizAdjustmentTranslationEast() => Get(hTransEast);
        public double HorizAdjustmentTranslationNorth() => Get(hTransNorth);

        public bool HasVertAdjustment() => Get(hasVert);
        public double VertAdjustmentOriginEast() => Get(vOriginEast);
        public double VertAdjustmentOriginNorth() => Get(vOriginNorth);
        public double VertAdjustmentSlopeEast() => Get(vSlopeEast);
        public double VertAdjustmentSlopeNorth() => Get(vSlopeNorth);
        public double VertAdjustmentConstantAdjustment() => Get(vConstant);

        public uint GlobalDatumEPSG() => Get(globalDatumEpsg);
        public uint ReferenceGlobalFrameID() => Get(referenceFrameId);

        public void Dispose()
        {
            _disposed = true;
        }

        internal CoordinateSystemRecord Copy()
        {
            return FromCsib(ToCsib());
        }

        /// <summary>The grid files the record needs, with the kind of each.</summary>
        internal (string File, csmGeodataFileType Type)[] RequiredFiles()
        {
            var files = new System.Collections.Generic.List<(string, csmGeodataFileType)>();
            if (!string.IsNullOrEmpty(geoidName))
            {
                files.Add((geoidFile, csmGeodataFileType.cgfGeoid));
            }
            if (datumType == csmDatumTypes.cdtGridDatum)
            {
                files.Add((latGridFile, csmGeodataFileType.cgfDatumGrid));
                files.Add((lonGridFile, csmGeodataFileType.cgfDatumGrid));
                if (hasHeightGrid)
                {
                    files.Add((hgtGridFile, csmGeodataFileType.cgfDatumGrid));
                }
            }
            if (!string.IsNullOrEmpty(zoneGridFile)) files.Add((zoneGridFile, csmGeodataFileType.cgfProjectionGrid));
            if (!string.IsNullOrEmpty(zoneShiftGridFile)) files.Add((zoneShiftGridFile, csmGeodataFileType.cgfShiftGrid));
            if (!string.IsNullOrEmpty(zoneNorthGridFile)) files.Add((zoneNorthGridFile, csmGeodataFileType.cgfShiftGrid));
            if (!string.IsNullOrEmpty(zoneEastGridFile)) files.Add((zoneEastGridFile, csmGeodataFileType.cgfShiftGrid));
            if (!string.IsNullOrEmpty(snakeGridFile)) files.Add((snakeGridFile, csmGeodataFileType.cgfSnakeGrid));
            return files.ToArray();
        }

        private static string D(double v) => v.ToString("R", CultureInfo.InvariantCulture);

        /// <summary>The CSIB block: the record's values as an XML element, UTF-8 encoded.</summary>
        internal byte[] ToCsib()
        {
            var e = new XElement("CSIB",
                new XElement("System", new XAttribute("name", systemName)),
                new XElement("Zone",
                    new XAttribute("name", zoneName), new XAttribute("type", zoneType),
                    new XAttribute("originLatitude", D(originLatitude)), new XAttribute("originLongitude", D(originLongitude)),
                    new XAttribute("originNorth", D(originNorth)), new XAttribute("originEast", D(originEast)),
                    new XAttribute("hasScale", hasOriginScale), new XAttribute("scale", D(originScale)),
                    new XAttribute("hasNorthParallel", hasNorthParallel), new XAttribute("northParallel", D(northParallel)),
                    new XAttribute("hasSouthParallel", hasSouthParallel), new XAttribute("southParallel", D(southParallel)),
                    new XAttribute("southAzimuth", southAzimuth), new XAttribute("southGrid", southGrid), new XAttribute("westGrid", westGrid),
                    new XAttribute("gridFile", zoneGridFile), new XAttribute("shiftGridFile", zoneShiftGridFile),
                    new XAttribute("northGridFile", zoneNorthGridFile), new XAttribute("eastGridFile", zoneEastGridFile),
                    new XAttribute("snakeGridFile", snakeGridFile)),
                new XElement("Ellipsoid", new XAttribute("name", ellipseName), new XAttribute("a", D(ellipseA)), new XAttribute("inverseFlattening", D(ellipseInverseFlat))),
                new XElement("Datum",
                    new XAttribute("name", datumName), new XAttribute("type", datumType),
                    new XAttribute("tx", D(tx)), new XAttribute("ty", D(ty)), new XAttribute("tz", D(tz)),
                    new XAttribute("rx", D(rx)), new XAttribute("ry", D(ry)), new XAttribute("rz", D(rz)), new XAttribute("scale", D(scalePpm)),
                    new XAttribute("latitudeGrid", latGridFile), new XAttribute("longitudeGrid", lonGridFile),
                    new XAttribute("hasHeightGrid", hasHeightGrid), new XAttribute("heightGrid", hgtGridFile), new XAttribute("rtdFile", rtdFile),
                    new XAttribute("globalDatumEpsg", globalDatumEpsg), new XAttribute("referenceFrameId", referenceFrameId)),
                new XElement("Geoid", new XAttribute("name", geoidName), new XAttribute("file", geoidFile)),
                new XElement("HorizontalAdjustment", new XAttribute("active", hasHoriz),
                    new XAttribute("originEast", D(hOriginEast)), new XAttribute("originNorth", D(hOriginNorth)),
                    new XAttribute("rotation", D(hRotation)), new XAttribute("scale", D(hScale)),
                    new XAttribute("translationEast", D(hTransEast)), new XAttribute("translationNorth", D(hTransNorth))),
                new XElement("VerticalAdjustment", new XAttribute("active", hasVert),
                    new XAttribute("originEast", D(vOriginEast)), new XAttribute("originNorth", D(vOriginNorth)),
                    new XAttribute("slopeEast", D(vSlopeEast)), new XAttribute("slopeNorth", D(vSlopeNorth)),
                    new XAttribute("constant", D(vConstant))));
            return Encoding.UTF8.GetBytes(e.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>Reads a CSIB block; null when the bytes are no CSIB.</summary>
        internal static CoordinateSystemRecord FromCsib(byte[] csib)
        {
            XElement e;
            try
            {
                e = XElement.Parse(Encoding.UTF8.GetString(csib));
            }
            catch (Exception)
            {
                return null;
            }
            if (e.Name != "CSIB")
            {
                return null;
            }
            var z = e.Element("Zone");
            var el = e.Element("Ellipsoid");
            var d = e.Element("Datum");
            var g = e.Element("Geoid");
            var h = e.Element("HorizontalAdjustment");
            var v = e.Element("VerticalAdjustment");
            if (z == null || el == null || d == null)
            {
                return null;
            }
            return new CoordinateSystemRecord
            {
                systemName = S(e.Element("System"), "name"),
                zoneName = S(z, "name"),
                zoneType = Enum.Parse<csmZoneTypes>(S(z, "type")),
                originLatitude = N(z, "originLatitude"), originLongitude = N(z, "originLongitude"),
                originNorth = N(z, "originNorth"), originEast = N(z, "originEast"),
                hasOriginScale = B(z, "hasScale"), originScale = N(z, "scale"),
                hasNorthParallel = B(z, "hasNorthParallel"), northParallel = N(z, "northParallel"),
                hasSouthParallel = B(z, "hasSouthParallel"), southParallel = N(z, "southParallel"),
                southAzimuth = B(z, "southAzimuth"), southGrid = B(z, "southGrid"), westGrid = B(z, "westGrid"),
                zoneGridFile = S(z, "gridFile"), zoneShiftGridFile = S(z, "shiftGridFile"),
                zoneNorthGridFile = S(z, "northGridFile"), zoneEastGridFile = S(z, "eastGridFile"), snakeGridFile = S(z, "snakeGridFile"),
                ellipseName = S(el, "name"), ellipseA = N(el, "a"), ellipseInverseFlat = N(el, "inverseFlattening"),
                datumName = S(d, "name"), datumType = Enum.Parse<csmDatumTypes>(S(d, "type")),
                tx = N(d, "tx"), ty = N(d, "ty"), tz = N(d, "tz"), rx = N(d, "rx"), ry = N(d, "ry"), rz = N(d, "rz"), scalePpm = N(d, "scale"),
                latGridFile = S(d, "latitudeGrid"), lonGridFile = S(d, "longitudeGrid"),
                hasHeightGrid = B(d, "hasHeightGrid"), hgtGridFile = S(d, "heightGrid"), rtdFile = S(d, "rtdFile"),
                globalDatumEpsg = (uint)N(d, "globalDatumEpsg"), referenceFrameId = (uint)N(d, "referenceFrameId"),
                geoidName = S(g, "name"), geoidFile = S(g, "file"),
                hasHoriz = B(h, "active"), hOriginEast = N(h, "originEast"), hOriginNorth = N(h, "originNorth"),
                hRotation = N(h, "rotation"), hScale = h == null ? 1.0 : N(h, "scale"),
                hTransEast = N(h, "translationEast"), hTransNorth = N(h, "translationNorth"),
                hasVert = B(v, "active"), vOriginEast = N(v, "originEast"), vOriginNorth = N(v, "originNorth"),
                vSlopeEast = N(v, "slopeEast"), vSlopeNorth = N(v, "slopeNorth"), vConstant = N(v, "constant"),
            };
        }

        internal static string S(XElement e, string name) => (string)e?.Attribute(name) ?? string.Empty;

        internal static double N(XElement e, string name)
        {
            var s = (string)e?.Attribute(name);
            return string.IsNullOrEmpty(s) ? 0.0 : double.Parse(s, CultureInfo.InvariantCulture);
        }

        internal static bool B(XElement e, string name)
        {
            var s = (string)e?.Attribute(name);
            return s != null && (s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase));
        }
    }
}
