// Stand-in for Brimeto.CsdManagementWrapper.CsdManagement, the SWIG module class of the native coordinate
// system database library: lists and selects systems from CoordSystemDatabase.xml, reads JobXML (JXL)
// coordinate systems, writes/reads CSIB blocks and hands out reference frame data (RFTIB) and plate names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Brimeto.CsdManagementWrapper
{
    public class CsdManagement
    {
        public const string STRING_SEPARATOR = "\n";

        private static bool _setEpsgIdOnFile = true;

        /// <summary>Folder of the geodata (grid and geoid) files; GeodeticX.geoSetGeodataPath sets it.</summary>
        internal static string GeodataPath = Path.Combine(AppContext.BaseDirectory, "geodata");

        private static CsdDatabase Db => CsdDatabase.Instance;

        #region Lists
        public static csmErrorCode csmGetListOfZoneGroups(CSMStringListContainer list)
        {
            list.stringList = Join(Db.ZoneGroups.Select(g => CsdDatabase.Id(g) + "," + CsdDatabase.Name(g)));
            return csmErrorCode.Success;
        }

        public static csmErrorCode csmGetListOfZones(string zoneGroupName, CSMStringListContainer list)
        {
            var group = Db.ZoneGroups.FirstOrDefault(g => CsdDatabase.Name(g) == zoneGroupName);
            if (group == null)
            {
                return csmErrorCode.ErrorValueNotFound;
            }
            list.stringList = Join(group.Elements("Zone").Select(z => CsdDatabase.Id(z) + "," + CsdDatabase.Name(z)));
            return csmErrorCode.Success;
        }

        public static csmErrorCode csmGetListOfDatums(CSMStringListContainer list)
        {
            // id,type,default,name: the form DatumIdentity reads.
            list.stringList = Join(Db.Datums.Select(d => CsdDatabase.Id(d) + "," + (int)DatumTypeOf(d) + "," +
                (CoordinateSystemRecord.B(d, "default") ? 1 : 0) + "," + CsdDatabase.Name(d)));
            return csmErrorCode.Success;
        }

        public static csmErrorCode csmGetListOfGeoids(CSMStringListContainer list)
        {
            list.stringList = Join(Db.Geoids.Select(g => CsdDatabase.Id(g) + "," + CsdDatabase.Name(g)));
            return csmErrorCode.Success;
        }

        public static csmErrorCode csmGetListOfReferenceFrames(CSMStringListContainer list)
        {
            list.stringList = Join(Db.ReferenceFrames.Select(CsdDatabase.Name));
            return csmErrorCode.Success;
        }

        private static string Join(IEnumerable<string> items) => string.Join(STRING_SEPARATOR, items);
        #endregion

        #region Selection
        public static csmErrorCode csmGetCoordinateSystemFromCSDSelection(string zoneGroupName, string zoneName, string datumName, csmDatumTypes datumType, string geoidName, bool embedGeodata, CppFileListCallback fileListCallback, CppEmbeddedDataCallback embeddedDataCallback, CSMCoordinateSystemContainer container)
        {
            var group = Db.ZoneGroups.FirstOrDefault(g => CsdDatabase.Name(g) == zoneGroupName);
            var zone = group?.Elements("Zone").FirstOrDefault(z => CsdDatabase.Name(z) == zoneName);
            if (zone == null)
            {
                return csmErrorCode.ErrorValueNotFound;
            }
            XElement datum;
            if (string.IsNullOrEmpty(datumName))
            {
                datum = Db.Datum((string)zone.Attribute("datum"));
            }
            else
            {
                // The type picks among datums of one name; cdtUnknown leaves it to the name alone.
                datum = Db.Datums.FirstOrDefault(d => CsdDatabase.Name(d) == datumName && (datumType == csmDatumTypes.cdtUnknown || DatumTypeOf(d) == datumType));
            }
            XElement geoid = null;
            if (!string.IsNullOrEmpty(geoidName))
            {
                geoid = Db.Geoid(geoidName);
                if (geoid == null)
                {
                    return csmErrorCode.ErrorValueNotFound;
                }
            }
            return Select(group, zone, datum, geoid, container);
        }

        public static csmErrorCode csmGetCoordinateSystemFromCSDSelectionById(uint zoneId, uint datumId, uint geoidId, bool embedGeodata, CppFileListCallback fileListCallback, CppEmbeddedDataCallback embeddedDataCallback, CSMCoordinateSystemContainer container)
        {
            var zone = Db.Zones.FirstOrDefault(z => CsdDatabase.Id(z) == zoneId);
            if (zone == null)
            {
                return csmErrorCode.ErrorValueNotFound;
            }
            // Datum id 0 takes the zone's datum; geoid id 0 means no geoid.
            var datum = datumId == 0 ? Db.Datum((string)zone.Attribute("datum")) : Db.Datums.FirstOrDefault(d => CsdDatabase.Id(d) == datumId);
            XElement geoid = null;
            if (geoidId != 0)
            {
                geoid = Db.Geoids.FirstOrDefault(g => CsdDatabase.Id(g) == geoidId);
                if (geoid == null)
                {
                    return csmErrorCode.ErrorValueNotFound;
                }
            }
            return Select(zone.Parent, zone, datum, geoid, container);
        }

        public static csmErrorCode csmGetCoordinateSystemFromCSDSelectionDefaults(string zoneGroupName, string zoneName, bool embedGeodata, CppFileListCallback fileListCallback, CppEmbeddedDataCallback embeddedDataCallback, CSMCoordinateSystemContainer container)
        {
            var group = Db.ZoneGroups.FirstOrDefault(g => CsdDatabase.Name(g) == zoneGroupName);
            var zone = group?.Elements("Zone").FirstOrDefault(z => CsdDatabase.Name(z) == zoneName);
            if (zone == null)
            {
                return csmErrorCode.ErrorValueNotFound;
            }
            var geoidName = (string)zone.Attribute("geoid");
            var geoid = string.IsNullOrEmpty(geoidName) ? null : Db.Geoid(geoidName);
            return Select(group, zone, Db.Datum((string)zone.Attribute("datum")), geoid, container);
        }

        private static csmErrorCode Select(XElement group, XElement zone, XElement datum, XElement geoid, CSMCoordinateSystemContainer container)
        {
            if (datum == null)
            {
                return csmErrorCode.ErrorValueNotFound;
            }
            var ellipsoid = Db.Ellipsoid((string)datum.Attribute("ellipsoid"));
            if (ellipsoid == null)
            {
                return csmErrorCode.ErrorProjectionInvalidDatum;
            }
            var r = new CoordinateSystemRecord
            {
                systemName = CsdDatabase.Name(group),
                zoneName = CsdDatabase.Name(zone),
                zoneType = Enum.Parse<csmZoneTypes>((string)zone.Attribute("type")),
                originLatitude = Rad(zone, "originLatitude"),
                originLongitude = Rad(zone, "originLongitude"),
                originNorth = CoordinateSystemRecord.N(zone, "falseNorthing"),
                originEast = CoordinateSystemRecord.N(zone, "falseEasting"),
                hasOriginScale = zone.Attribute("scale") != null,
                originScale = zone.Attribute("scale") != null ? CoordinateSystemRecord.N(zone, "scale") : 1.0,
                hasNorthParallel = zone.Attribute("northParallel") != null,
                northParallel = Rad(zone, "northParallel"),
                hasSouthParallel = zone.Attribute("southParallel") != null,
                southParallel = Rad(zone, "southParallel"),
                southAzimuth = CoordinateSystemRecord.B(zone, "southAzimuth"),
                southGrid = CoordinateSystemRecord.B(zone, "southGrid"),
                westGrid = CoordinateSystemRecord.B(zone, "westGrid"),
                zoneGridFile = CoordinateSystemRecord.S(zone, "gridFile"),
                zoneShiftGridFile = CoordinateSystemRecord.S(zone, "shiftGridFile"),
                zoneNorthGridFile = CoordinateSystemRecord.S(zone, "northGridFile"),
                zoneEastGridFile = CoordinateSystemRecord.S(zone, "eastGridFile"),
                snakeGridFile = CoordinateSystemRecord.S(zone, "snakeGridFile"),
            };
            SetDatum(r, datum, ellipsoid);
            if (geoid != null)
            {
                r.geoidName = CsdDatabase.Name(geoid);
                r.geoidFile = CoordinateSystemRecord.S(geoid, "file");
            }
            container.Record = r;
            return csmErrorCode.Success;
        }

        private static void SetDatum(CoordinateSystemRecord r, XElement datum, XElement ellipsoid)
        {
            r.datumName = CsdDatabase.Name(datum);
            r.datumType = DatumTypeOf(datum);
            r.ellipseName = CsdDatabase.Name(ellipsoid);
            r.ellipseA = CoordinateSystemRecord.N(ellipsoid, "a");
            r.ellipseInverseFlat = CoordinateSystemRecord.N(ellipsoid, "inverseFlattening");
            r.tx = CoordinateSystemRecord.N(datum, "tx");
            r.ty = CoordinateSystemRecord.N(datum, "ty");
            r.tz = CoordinateSystemRecord.N(datum, "tz");
            r.rx = SecondsToRad(CoordinateSystemRecord.N(datum, "rx"));
            r.ry = SecondsToRad(CoordinateSystemRecord.N(datum, "ry"));
            r.rz = SecondsToRad(CoordinateSystemRecord.N(datum, "rz"));
            r.scalePpm = CoordinateSystemRecord.N(datum, "scale");
            r.latGridFile = CoordinateSystemRecord.S(datum, "latitudeGrid");
            r.lonGridFile = CoordinateSystemRecord.S(datum, "longitudeGrid");
            r.hgtGridFile = CoordinateSystemRecord.S(datum, "heightGrid");
            r.hasHeightGrid = !string.IsNullOrEmpty(r.hgtGridFile);
            r.globalDatumEpsg = (uint)CoordinateSystemRecord.N(datum, "globalDatumEpsg");
            r.referenceFrameId = (uint)CoordinateSystemRecord.N(datum, "referenceFrameId");
        }

        private static csmDatumTypes DatumTypeOf(XElement datum) => Enum.Parse<csmDatumTypes>((string)datum.Attribute("type"));

        private static double Rad(XElement e, string name) => CoordinateSystemRecord.N(e, name) * Math.PI / 180.0;

        private static double SecondsToRad(double seconds) => seconds / 3600.0 * Math.PI / 180.0;
        #endregion

        #region JobXML
        public static void csmSetEpsgidOnFileGetCoordinateSystem(bool setEpsgId)
        {
            _setEpsgIdOnFile = setEpsgId;
        }

        /// <summary>
        /// Reads the JOBFile/Environment/CoordinateSystem element of a JobXML file. Angles there are decimal
        /// degrees, datum rotations arc seconds and the datum scale ppm; a WGS84ToLocal datum is turned round
        /// into local-to-WGS84 values. A grid datum whose grid files are not in the geodata folder is reported
        /// as cdtUnknown.
        /// </summary>
        public static csmErrorCode csmGetCoordinateSystemFromJxlFile(string jxlContent, bool embedGeodata, CppFileListCallback fileListCallback, CppEmbeddedDataCallback embeddedDataCallback, CSMCoordinateSystemContainer container)
        {
            if (string.IsNullOrEmpty(jxlContent))
            {
                return csmErrorCode.cmeUnknown;
            }
            XElement cs;
            try
            {
                cs = XDocument.Parse(jxlContent).Root?.Element("Environment")?.Element("CoordinateSystem");
            }
            catch (Exception)
            {
                return csmErrorCode.cmeUnknown;
            }
            if (cs == null)
            {
                return csmErrorCode.ErrorValueNotFound;
            }
            var projection = cs.Element("Projection");
            var datum = cs.Element("Datum");
            if (projection == null || datum == null)
            {
                return csmErrorCode.ErrorValueNotFound;
            }
            csmZoneTypes zoneType;
            switch (V(projection, "Type"))
            {
                case "TransverseMercator":
                    zoneType = csmZoneTypes.TransverseCylinrNorth;
                    break;
                case "UnitedKingdomNationalGrid":
                    zoneType = csmZoneTypes.ctzBritishNational;
                    break;
                case "Lambert1Parallel":
                    zoneType = csmZoneTypes.LambertConical1Std;
                    break;
                case "Lambert2Parallel":
                    zoneType = csmZoneTypes.LambertConical2Std;
                    break;
                case "Mercator":
                    zoneType = csmZoneTypes.Mercator1Std;
                    break;
                case "Cassini":
                    zoneType = csmZoneTypes.SingleParallelEqDist;
                    break;
                default:
                    return csmErrorCode.Failure;
            }
            var orientation = V(projection, "GridOrientation");
            var r = new CoordinateSystemRecord
            {
                systemName = V(cs, "SystemName"),
                zoneName = V(cs, "ZoneName"),
                zoneType = zoneType,
                originLatitude = Deg(projection, "OriginLatitude"),
                originLongitude = projection.Element("CentralMeridian") != null ? Deg(projection, "CentralMeridian") : Deg(projection, "OriginLongitude"),
                originNorth = Num(projection, "FalseNorthing"),
                originEast = Num(projection, "FalseEasting"),
                hasOriginScale = projection.Element("Scale") != null,
                originScale = projection.Element("Scale") != null ? Num(projection, "Scale") : 1.0,
                hasNorthParallel = projection.Element("NorthParallel") != null,
                northParallel = Deg(projection, "NorthParallel"),
                hasSouthParallel = projection.Element("SouthParallel") != null,
                southParallel = Deg(projection, "SouthParallel"),
                southAzimuth = V(projection, "SouthAzimuth").Equals("true", StringComparison.OrdinalIgnoreCase),
                southGrid = orientation.Contains("South"),
                westGrid = orientation.Contains("West"),
                zoneShiftGridFile = V(projection, "ShiftGridFileName"),
                zoneGridFile = V(projection, "ProjectionGridFile"),
                snakeGridFile = V(projection, "SnakeGridParameterFile"),
                zoneNorthGridFile = V(projection, "NorthGridFile"),
                zoneEastGridFile = V(projection, "EastGridFile"),
                datumName = V(cs, "DatumName"),
                ellipseA = Num(datum, "EarthRadius"),
            };
            var flattening = Num(datum, "Flattening");
            r.ellipseInverseFlat = flattening > 0 ? 1.0 / flattening : 0.0;
            var ellipsoid = Db.Ellipsoids.FirstOrDefault(e => Math.Abs(CoordinateSystemRecord.N(e, "a") - r.ellipseA) < 1e-3 &&
                Math.Abs(CoordinateSystemRecord.N(e, "inverseFlattening") - r.ellipseInverseFlat) < 1e-6);
            r.ellipseName = ellipsoid != null ? CsdDatabase.Name(ellipsoid) : string.Empty;
            if (r.ellipseA <= 0 || r.ellipseInverseFlat <= 0)
            {
                return csmErrorCode.ErrorProjectionInvalidDatum;
            }
            if (!Enum.TryParse("cdt" + V(datum, "Type"), true, out r.datumType))
            {
                r.datumType = csmDatumTypes.cdtUnknown;
            }
            // WGS84ToLocal values are turned round into local-to-WGS84 ones.
            var sign = V(datum, "Direction") == "LocalToWGS84" ? 1.0 : -1.0;
            r.tx = sign * Num(datum, "TranslationX");
            r.ty = sign * Num(datum, "TranslationY");
            r.tz = sign * Num(datum, "TranslationZ");
            r.rx = sign * SecondsToRad(Num(datum, "RotationX"));
            r.ry = sign * SecondsToRad(Num(datum, "RotationY"));
            r.rz = sign * SecondsToRad(Num(datum, "RotationZ"));
            r.scalePpm = sign * Num(datum, "Scale");
            if (r.datumType == csmDatumTypes.cdtGridDatum)
            {
                var gridName = V(datum, "GridName");
                r.latGridFile = gridName + "lat.dgf";
                r.lonGridFile = gridName + "lon.dgf";
                if (!File.Exists(Path.Combine(GeodataPath, r.latGridFile)) || !File.Exists(Path.Combine(GeodataPath, r.lonGridFile)))
                {
                    r.datumType = csmDatumTypes.cdtUnknown;
                }
            }
            var horizontal = cs.Element("HorizontalAdjustment");
            if (horizontal != null && V(horizontal, "Type") != "NoAdjustment" && V(horizontal, "Type") != string.Empty)
            {
                r.hasHoriz = true;
                r.hOriginNorth = Num(horizontal, "OriginNorth");
                r.hOriginEast = Num(horizontal, "OriginEast");
                r.hTransNorth = Num(horizontal, "TranslationNorth");
                r.hTransEast = Num(horizontal, "TranslationEast");
                r.hRotation = Deg(horizontal, "Rotation");
                r.hScale = horizontal.Element("Scale") != null ? Num(horizontal, "Scale") : 1.0;
            }
            var vertical = cs.Element("VerticalAdjustment");
            if (vertical != null)
            {
                var geoidName = V(vertical, "GeoidName");
                if (!string.IsNullOrEmpty(geoidName))
                {
                    r.geoidName = geoidName;
                    var known = Db.Geoids.FirstOrDefault(g => CsdDatabase.Name(g) == geoidName || Path.GetFileNameWithoutExtension(CoordinateSystemRecord.S(g, "file")) == geoidName);
                    r.geoidFile = known != null ? CoordinateSystemRecord.S(known, "file") : string.Empty;
                }
                var type = V(vertical, "Type");
                if (type == "InclinedPlane" || type == "ConstantAdjustment" || vertical.Element("ConstantAdjustment") != null)
                {
                    r.hasVert = true;
                    r.vOriginNorth = Num(vertical, "OriginNorth");
                    r.vOriginEast = Num(vertical, "OriginEast");
                    r.vConstant = Num(vertical, "ConstantAdjustment");
                    r.vSlopeNorth = Num(vertical, "SlopeNorth");
                    r.vSlopeEast = Num(vertical, "SlopeEast");
                }
            }
            if (_setEpsgIdOnFile)
            {
                var known = Db.Datum(r.datumName);
                if (known != null)
                {
                    r.globalDatumEpsg = (uint)CoordinateSystemRecord.N(known, "globalDatumEpsg");
                    r.referenceFrameId = (uint)CoordinateSystemRecord.N(known, "referenceFrameId");
                }
            }
            container.Record = r;
            return csmErrorCode.Success;
        }

        private static string V(XElement e, string name) => e.Element(name)?.Value.Trim() ?? string.Empty;

        private static double Num(XElement e, string name)
        {
            var s = V(e, name);
            return string.IsNullOrEmpty(s) ? 0.0 : double.Parse(s, CultureInfo.InvariantCulture);
        }

        private static double Deg(XElement e, string name) => Num(e, name) * Math.PI / 180.0;
        #endregion

        #region CSIB
        /// <summary>
        /// Writes the CSIB of a record. Every grid or geoid file the record names must be in the geodata folder
        /// (and be accepted by the file-list callback when one is given), else ErrorProjectionMissingDatumShiftGrid.
        /// </summary>
        public static csmErrorCode csmGetCSIBFromCoordinateSystem(ICoordinateSystem coordinateSystem, bool embedGeodata, CppFileListCallback fileListCallback, CppEmbeddedDataCallback embeddedDataCallback, CSMCsibBlobContainer csib)
        {
            if (!(coordinateSystem is CoordinateSystemRecord record))
            {
                return csmErrorCode.Failure;
            }
            if (record.datumType == csmDatumTypes.cdtGridDatum && (string.IsNullOrEmpty(record.latGridFile) || string.IsNullOrEmpty(record.lonGridFile)))
            {
                return csmErrorCode.ErrorProjectionInvalidDatum;
            }
            var files = record.RequiredFiles();
            for (int i = 0; i < files.Length; i++)
            {
                var (file, type) = files[i];
                var available = !string.IsNullOrEmpty(file) && File.Exists(Path.Combine(GeodataPath, file));
                if (available && fileListCallback != null)
                {
                    available = fileListCallback.FileListCallback(file, (ushort)i, type);
                }
                if (!available)
                {
                    return csmErrorCode.ErrorProjectionMissingDatumShiftGrid;
                }
            }
            csib.SetBytes(record.ToCsib());
            return csmErrorCode.Success;
        }

        public static csmErrorCode csmImportCoordSysFromCsib(CSMCsibBlobContainer csib, CSMCoordinateSystemContainer container)
        {
            if (csib == null || csib.CSIBDataLength == 0)
            {
                return csmErrorCode.ErrorValueNotFound;
            }
            var record = CoordinateSystemRecord.FromCsib(csib.GetBytes());
            if (record == null)
            {
                return csmErrorCode.Failure;
            }
            container.Record = record;
            return csmErrorCode.Success;
        }
        #endregion

        #region Reference frames and plates
        public static csmErrorCode csmGetReferenceFrameNameById(uint id, CSMStringContainer name, CSMStringContainer description, out double epoch, CSMStringContainer info)
        {
            return Frame(Db.ReferenceFrames.FirstOrDefault(f => CsdDatabase.Id(f) == id), name, description, out epoch, info);
        }

        public static csmErrorCode csmGetReferenceFrameNameByEPSGID(uint epsgId, CSMStringContainer name, CSMStringContainer description, out double epoch, CSMStringContainer info)
        {
            return Frame(Db.ReferenceFrames.FirstOrDefault(f => (uint)CoordinateSystemRecord.N(f, "epsg") == epsgId), name, description, out epoch, info);
        }

        public static csmErrorCode csmGetReferenceFrameNameByISOID(uint isoId, CSMStringContainer name, CSMStringContainer description, out double epoch, CSMStringContainer info)
        {
            return Frame(Db.ReferenceFrames.FirstOrDefault(f => (uint)CoordinateSystemRecord.N(f, "iso") == isoId), name, description, out epoch, info);
        }

        private static csmErrorCode Frame(XElement frame, CSMStringContainer name, CSMStringContainer description, out double epoch, CSMStringContainer info)
        {
            epoch = 0.0;
            if (frame == null)
            {
                return csmErrorCode.ErrorValueNotFound;
            }
            epoch = CoordinateSystemRecord.N(frame, "epoch");
            name.stringValue = CsdDatabase.Name(frame);
            description.stringValue = CoordinateSystemRecord.S(frame, "description");
            info.stringValue = "EPSG:" + CoordinateSystemRecord.S(frame, "epsg") + (CoordinateSystemRecord.B(frame, "static") ? " static" : " kinematic");
            return csmErrorCode.Success;
        }

        /// <summary>
        /// RFTIB from one reference frame to another: both frames' parameters relative to ITRF2014 and the
        /// plate models, as an XML block the geodetic engine reads.
        /// </summary>
        public static csmErrorCode csmGetRFTIBFromTDTDSelection(string sourceFrame, string targetFrame, CppFileListCallback fileListCallback, CppEmbeddedDataCallback embeddedDataCallback, CSMRftibBlobContainer rftib)
        {
            var source = Db.ReferenceFrames.FirstOrDefault(f => CsdDatabase.Name(f) == sourceFrame);
            var target = Db.ReferenceFrames.FirstOrDefault(f => CsdDatabase.Name(f) == targetFrame);
            if (source == null || target == null)
            {
                return csmErrorCode.ErrorValueNotFound;
            }
            var block = new XElement("RFTIB",
                new XElement("Source", source.Attributes()),
                new XElement("Target", target.Attributes()),
                Db.PlateModels.Select(m => new XElement(m)));
            rftib.SetBytes(Encoding.UTF8.GetBytes(block.ToString(SaveOptions.DisableFormatting)));
            return csmErrorCode.Success;
        }

        /// <summary>Plate of a position (degrees) in a plate model; the model's plate names go to plateNames.</summary>
        public static csmErrorCode csmGetPlateNameFromPosition(double latitude, double longitude, string plateModel, CSMStringContainer plateName, CSMStringContainer plateNames)
        {
            var model = Db.PlateModels.FirstOrDefault(m => CsdDatabase.Name(m) == plateModel);
            if (model == null)
            {
                return csmErrorCode.ErrorValueNotFound;
            }
            plateNames.stringValue = Join(model.Elements("Plate").Select(CsdDatabase.Name));
            foreach (var plate in model.Elements("Plate"))
            {
                var box = CoordinateSystemRecord.S(plate, "box").Split(' ', StringSplitOptions.RemoveEmptyEntries)
                    .Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                if (box.Length == 4 && longitude >= box[0] && latitude >= box[1] && longitude <= box[2] && latitude <= box[3])
                {
                    plateName.stringValue = CsdDatabase.Name(plate);
                    return csmErrorCode.Success;
                }
            }
            return csmErrorCode.ErrorValueNotFound;
        }
        #endregion
    }
}
