/*
 * Exports a project's GIS records as one GeoJSON feature collection in the export folder, and
 * copies the media files the records name into a project subfolder there. CreateAsync first
 * chooses, for each GIS record, which graphic (if any) represents it. CreateSingleCollection then
 * turns each choice into a feature with an id, geometry, metadata and properties. Only features
 * that have both geometry and properties are serialized, as camel-case JSON. The geometry builders
 * read node coordinates from the project's node list by index and convert them with the worker's
 * horizontal and vertical units.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Maps.FeatureWorker;
using FenraLor.Features.API;
using static Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel;
using Feature = FenraLor.Features.API.Feature;
using LineString = FenraLor.Features.API.LineString;
using Point = FenraLor.Features.API.Point;
using static Brimeto.Solvarix.Mathematics.SolvarixUnits;

namespace Brimeto.Solvarix.Storage.GeoJson
{
    public partial class GeoJsonWorker : ProjectDataWorkerBase
    {
        /// <summary>
        /// Receives the warnings and the caught copy errors; these export problems are logged here
        /// rather than thrown.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        /// <summary>
        /// Supplies ExportPath, which holds both the JSON file and the media copy folder, and the
        /// project media folder that media files are copied from.
        /// </summary>
        private readonly IFolderProvider.IFolderProvider _folderProvider;
        /// <summary>
        /// Set only in the constructor; it names both the output file &lt;name&gt;.json and the
        /// media subfolder under ExportPath.
        /// </summary>
        private string _projectName;
        /// <summary>
        /// Written unchanged into each feature's metadata under the common_location key.
        /// </summary>
        private readonly string _locationId;
        /// <summary>
        /// Passed to ConvertToSurveyUnits for the X and Y of every coordinate; the vertical unit
        /// below is used for Z.
        /// </summary>
        private DistUnitType _horizontalDistanceUnit;
        private DistUnitType _verticalDistanceUnit;

        /// <summary>
        /// Placeholder geometry for records without a usable graphic. It is non-null, so such
        /// features pass the null-geometry filter in CreateAsync and are exported with type
        /// NonSpatial.
        /// </summary>
        public class NoGeometry : Geometry
        {
            public override string Type => "NonSpatial";
        }

        /// <summary>
        /// These three strings are the metadata keys that GetFeatureMetadata writes; renaming them
        /// changes the exported JSON.
        /// </summary>
        private readonly string GisGraphicId = "geometry_type";
        private readonly string GisLayerId = "common_layerId";
        private readonly string GisLocationId = "common_location";

        /// <summary>
        /// Only stores its arguments; nothing is validated or touched on disk until WriteAll runs.
        /// </summary>
        public GeoJsonWorker(IDiagnostics.IDiagnostics diagnostics, IFolderProvider.IFolderProvider folderProvider
            , string projectName, string locationId, DistUnitType horizontalDistanceUnit, DistUnitType verticalDistanceUnit)
        {
            _diagnostics = diagnostics;
            _projectName = projectName;
            _folderProvider = folderProvider;
            _locationId = locationId;
            _horizontalDistanceUnit = horizontalDistanceUnit;
            _verticalDistanceUnit = verticalDistanceUnit;
        }

        /// <summary>
        /// Exports the project with its template as GeoJSON to ExportPath/&lt;project name&gt;.json,
        /// copying the media the records refer to.
        /// </summary>
        public Task<bool> WriteAll(ProjectDataContainer targetProject, TemplateDataContainer targetTemplate)
        {
            return CreateAsync(targetProject, targetTemplate);
        }

        /// <summary>
        /// The GeoJSON worker only exports; there is nothing to read.
        /// </summary>
        public override Task ReadAll(bool compatibilityMode = false, System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
        {
            throw new NotSupportedException("GeoJsonWorker only writes GeoJSON.");
        }

        /// <summary>
        /// Returns true once the file is written; I/O and other exceptions from the steps below
        /// propagate to the caller and do not turn into a false result.
        /// </summary>
        private async Task<bool> CreateAsync(
            ProjectDataContainer targetProject
            , TemplateDataContainer targetTemplate)
        {

            #region Feature and Geometry

            // get GIS Features with features, Geometry, Metadata (properties)
            var featurePairs = new List<SolvarixFeaturePair>();
            foreach (var gis in targetProject.GisDataModelList)
            {
                // Records whose status is unknown, new or changed get a pair without a graphic,
                // and CreateSingleCollection later falls back to their first graphic index. Any
                // other status needs a graphic in the created, changed or deleted state; without
                // one, the record is not exported at all.
                switch (gis.SolvarixDeleted)
                {
                    case GisStatusModes.GIS_UNKNOWN:
                        featurePairs.Add(new SolvarixFeaturePair(gis));
                        break;
                    case GisStatusModes.GIS_NEW:
                        featurePairs.Add(new SolvarixFeaturePair(gis));
                        break;
                    case GisStatusModes.GIS_CHANGED:
                        featurePairs.Add(new SolvarixFeaturePair(gis));
                        break;
                    default:
                        var assigned = false;
                        // Indices are scanned in order, and out-of-range ones are skipped; the
                        // first graphic in an accepted state wins. Example: with 10 graphics, the
                        // list [12, 3] skips 12, and if graphic 3 is GraphicChanged the pair gets
                        // graphic 3 and the scan stops.
                        foreach (var graphicIndex in gis.SolvarixGraphicIdList)
                        {
                            // get geometry
                            if (graphicIndex < 0 || graphicIndex >= targetProject.GraphicModelList.Count) continue;
                            var graphic = targetProject.GraphicModelList[graphicIndex];
                            var graphicStatus = graphic.GraphicsStatusModes;
                            switch (graphicStatus)
                            {
                                case GraphicsStatusModes.GraphicUnspec:
                                    // skip
                                    break;
                                case GraphicsStatusModes.GraphicCreated:
                                    featurePairs.Add(new SolvarixFeaturePair(gis, graphic));
                                    assigned = true;
                                    break;
                                case GraphicsStatusModes.GraphicChanged:
                                    featurePairs.Add(new SolvarixFeaturePair(gis, graphic));
                                    assigned = true;
                                    break;
                                // Deleted graphics still create a pair, but GetFeatureMetadata
                                // returns a null geometry for them, so the copy loop below drops
                                // the feature.
                                case GraphicsStatusModes.GraphicDeleted:
                                    featurePairs.Add(new SolvarixFeaturePair(gis, graphic));
                                    assigned = true;
                                    break;
                                case GraphicsStatusModes.ObjectUnspec:
                                default:
                                    // skip
                                    break;
                            }

                            // Stops after the first accepted graphic, so this loop yields at most
                            // one pair per record.
                            if (assigned) break;
                        }

                        break;
                }
            }

            // Must run before the copy loop, because it sets each pair's Feature, which that loop
            // reads.
            CreateSingleCollection(targetProject, targetTemplate, featurePairs);

            #endregion

            // Camel-case names, omitted nulls and ignored reference loops shape the exported JSON;
            // changing these settings changes the file format.
            var serializer = new JsonSerializerSettings()
            {
                ReferenceLoopHandling = Newtonsoft.Json.ReferenceLoopHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // Now we have the complete compact feature collection and template
            var collection = new FeatureCollection();
            // copy to final container(s)
            foreach (var item in featurePairs)
            {
                // Drops features whose geometry or properties came back null, such as those built
                // for deleted graphics.
                if (item.Feature.Properties == null || item.Feature.Geometry == null) continue;
                collection.Features.Add(item.Feature);
            }

            var jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(collection, Formatting.Indented, serializer);
            // save output
            var outputPath = _folderProvider.ExportPath;
            // CreateDirectory also creates missing parent folders; the check only avoids a
            // redundant call.
            if (!Directory.Exists(outputPath))
            {
                Directory.CreateDirectory(outputPath);
            }

            var outputFilename = Path.Combine(outputPath, _projectName + ".json");
            // WriteAllTextAsync creates the file or replaces an existing one, so a new export
            // overwrites the previous output for the same project name.
            await File.WriteAllTextAsync(outputFilename, jsonString);

            return true;
        }

        private void CreateSingleCollection(ProjectDataContainer target
            , TemplateDataContainer targetTemplate, List<SolvarixFeaturePair> featurePairs)
        {
            // create geometry and store in feature
            foreach (var item in featurePairs)
            {
                // A missing or unparsable SolvarixGuid gets a fresh random id, so such a record
                // carries a different feature id on every export.
                var guidAssigned = Guid.TryParse(item.GisModel.SolvarixGuid, out var guid);
                // if valid guid in solvarix, take that else create a new guid
                if (guidAssigned == false) guid = Guid.NewGuid();

                // Geometry and metadata come from the graphic stored in the pair, or from the
                // record's first graphic index when the pair has none. The pair's graphic is only
                // filled in when it is still null.
                var graphicModel = item.GraphicModel ?? GetGraphicModel(target, item.GisModel.SolvarixGraphicIdList);
                
                // Storing the fallback graphic keeps the pair consistent with the geometry built
                // from it.
                if (item.GraphicModel == null) item.GraphicModel = graphicModel;
                var tuple = GetFeatureMetadata(target, graphicModel, item.GisModel);
                if (tuple == null)
                {
                    _diagnostics.CommonDiagnostics(nameof(CreateSingleCollection), $"no geometry or metadata for {item.GisModel.SolvarixGuid}");
                    continue;
                }

                var feature = new Feature
                {
                    Id = guid,
                    Metadata = tuple.Item1
                };
                item.Feature = feature;
                feature.Geometry = tuple.Item2;

                #region Properties

                // GetFeatureProperties receives the feature after its id, metadata and geometry
                // have been set.
                feature.Properties = GetFeatureProperties(targetTemplate, item.GisModel, feature);

                #endregion

                #region eTag

                // This block only writes two diagnostic entries; the eTag is not added to the
                // feature.
                if (!string.IsNullOrEmpty(item.GisModel.SolvarixETag))
                {
                    _diagnostics.CommonDiagnostics(
                        $"add eTag disabled: {item.GisModel.SolvarixId} : {item.GisModel.SolvarixETag}");

                    _diagnostics.CommonDiagnostics(nameof(CreateSingleCollection),
                        $"eTag false available for new or changed feature {feature.Id}");
                }

                #endregion
            }
        }

        /// <summary>
        /// Handles a string record value that holds one or more media file names separated by '|'.
        /// Example: "a.jpg|b.jpg" adds the attribute "a.jpg,b.jpg" under the value's name, then
        /// copies a.jpg and b.jpg from the project media folder into ExportPath/&lt;project
        /// name&gt;/.
        /// </summary>
        private void ProcessAttributesAssumingImageAndCopy(GisRecordValueModel recordValue, bool isEmpty,
            IDictionary<string, object> attributes)
        {
            // A direct cast, so a record value that is not a GisRecordValueStringModel throws
            // InvalidCastException here.
            var stringValue = (GisRecordValueStringModel)recordValue;
            var value = stringValue.Value;
            // A null or empty value adds no attribute and copies nothing.
            if (string.IsNullOrEmpty(value)) return;
            var allFiles = new List<string>();

            if (value.Contains('|'))
                allFiles.AddRange(value.Split('|').ToList());
            else
                allFiles.Add(value);

            // Empty segments stay in the joined attribute, so "a.jpg||b.jpg" becomes
            // "a.jpg,,b.jpg", but the copy loop below skips them.
            attributes.Add(recordValue.Name, string.Join(",", allFiles));

            foreach (var item in allFiles)
            {
                if (!string.IsNullOrEmpty(item))
                {
                    // The destination folder is named after the project and is created when the
                    // first non-empty name is copied.
                    var inDir = Path.Combine(_folderProvider.ExportPath, _projectName);
                    var inFile = _folderProvider
                        .GetProjectMediaFolder(_projectName);
                    if (!Directory.Exists(inDir))
                    {
                        Directory.CreateDirectory(inDir);
                    }

                    var fromFile = Path.Combine(inFile, item);
                    var toFile = Path.Combine(inDir, item);
                    // Path.Combine returns its second argument unchanged when that argument is
                    // rooted, and a name may contain "..". Both ends are therefore checked to lie
                    // under their folders before copying, and names that fail are logged and
                    // skipped.
                    if (!IsInsideFolder(inFile, fromFile) || !IsInsideFolder(inDir, toFile))
                    {
                        _diagnostics.CommonDiagnostics(nameof(ProcessAttributesAssumingImageAndCopy),
                            $"media file not within project folder: {item}");
                        continue;
                    }

                    try
                    {
                        // Overwrites an existing copy; a failure is logged and the loop continues
                        // with the next file.
                        File.Copy(fromFile, toFile, true);
                    }
                    catch (Exception e)
                    {

                        _diagnostics.CommonDiagnostics(e, "copy image file");
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the full form of path lies under folder; an empty folder means the
        /// current directory. The separator added to root stops a sibling such as
        /// /exp/project2/a.jpg from matching /exp/project. GetFullPath resolves "..", so
        /// /exp/project/../x.jpg becomes /exp/x.jpg and fails. The comparison is ordinal, so case
        /// differences count.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.Ordinal);
        }

        /// <summary>
        /// Builds the geometry and metadata for one record. A deleted graphic yields a pair of
        /// nulls. Otherwise the geometry comes from the builder for the graphic's type, and falls
        /// back to NoGeometry with type "none" when there is no graphic, the type is not handled,
        /// or the builder returned null.
        /// </summary>
        private Tuple<IDictionary<string, object>, Geometry> GetFeatureMetadata(ProjectDataContainer target
            , BaseGraphicModel? graphicModel, GisRecordModel gisModel)
        {
            Geometry geometry;
            string geometryOut;

            IDictionary<string, object> metadata;
            if (graphicModel != null && GraphicsstatusHelper.IsDeleted(graphicModel.GraphicsStatusModes))
            {
                return new Tuple<IDictionary<string, object>, Geometry>(null, null);
            }

            // add geometry to feature

            Tuple<Geometry, string> geometryTuple = null;
            // A null graphicModel matches no type pattern and lands in default, so a record
            // without a graphic is logged and exported as non-spatial.
            switch (graphicModel)
            {
                case PolyMixGraphicModel graphicPolyMix:
                    geometryTuple = GetGeometryAndType_PolyMix(target, graphicPolyMix);
                    break;
                case PointGraphicModel graphicPoint:
                    geometryTuple = GetGeometryAndType_Point(target, graphicPoint);
                    break;
                case Rect2GraphicModel _:
                    _diagnostics.CommonDiagnostics(
                        $"GetFeatureMetadata: graphic type \"{graphicModel}\" not handled");
                    break;
                case Rect3GraphicModel _:
                    _diagnostics.CommonDiagnostics(
                        $"GetFeatureMetadata: graphic type \"{graphicModel}\" not handled");
                    break;
                case Arc3GraphicModel graphicArc3:
                    geometryTuple = GetGeometryAndType_Arc3(target, graphicArc3);
                    break;
                case CircleGraphicModel _:
                    _diagnostics.CommonDiagnostics(
                        $"GetFeatureMetadata: graphic type \"{graphicModel}\" not handled");
                    break;
                case Circle2GraphicModel _:
                    _diagnostics.CommonDiagnostics(
                        $"GetFeatureMetadata: graphic type \"{graphicModel}\" not handled");
                    break;
                case Circle3GraphicModel _:
                    _diagnostics.CommonDiagnostics(
                        $"GetFeatureMetadata: graphic type \"{graphicModel}\" not handled");
                    break;
                case FlowLineGraphicModel _:
                    _diagnostics.CommonDiagnostics(
                        $"GetFeatureMetadata: graphic type \"{graphicModel}\" not handled");
                    break;
                case LineGraphicModel graphicLine:
                    geometryTuple = GetGeometryAndType_Line(target, graphicLine);
                    break;
                case PermStrGraphicModel _:
                    _diagnostics.CommonDiagnostics(
                        $"GetFeatureMetadata: graphic type \"{graphicModel}\" not handled");
                    break;
                case PolyLineGraphicModel graphicPolyLine:
                    geometryTuple = GetGeometryAndType_PolyLine(target, graphicPolyLine);
                    break;
                case SymbolGraphicModel graphicSymbol:
                    geometryTuple = GetGeometryAndType_Symbol(target, graphicSymbol);
                    break;
                // Text graphics get a point geometry from their first node, and a not-handled
                // entry is logged as well.
                case TextGraphicModel graphicText:
                    geometryTuple = GetGeometryAndType_Text(target, graphicText);
                    _diagnostics.CommonDiagnostics(
                        $"GetFeatureMetadata: graphic type \"{graphicModel}\" not handled");
                    break;
                case DimLenGraphicModel _:
                    _diagnostics.CommonDiagnostics(
                        $"GetFeatureMetadata: graphic type \"{graphicModel}\" not handled");
                    break;
                default:
                    _diagnostics.CommonDiagnostics(
                        $"GetFeatureMetadata: graphic type \"{graphicModel}\" not handled");
                    break;
            }

            // Covers both the unhandled types and the null that the polymix builder returns when
            // explosion yields nothing.
            geometryTuple ??= GetGeometryAndType_NonSpatial(target, gisModel);
            geometry = geometryTuple.Item1;
            geometryOut = geometryTuple.Item2;

            #region Metadata

            // Example: a record without a graphic gets {geometry_type: "none", common_location:
            // <location id>}; with a graphic, common_layerId is added.
            metadata = new Dictionary<string, object>
            {
                {
                    GisGraphicId, geometryOut
                }
            };

            if (graphicModel != null)
            {
                // The graphic's LayerIndex selects the entry in LayerModelList whose ExternalId is
                // exported.
                var layer = target.LayerModelList[graphicModel.LayerIndex];
                metadata.Add(GisLayerId, layer.ExternalId);
            }

            metadata.Add(GisLocationId, _locationId);

            #endregion

            return new Tuple<IDictionary<string, object>, Geometry>(metadata, geometry);
        }

        /// <summary>
        /// Ignores its arguments, so every non-spatial record gets the same kind of placeholder.
        /// </summary>
        private Tuple<Geometry, string> GetGeometryAndType_NonSpatial(ProjectDataContainer target,
            GisRecordModel gisModel)
        {
            return new Tuple<Geometry, string>(new NoGeometry(), "none");
        }

        /// <summary>
        /// Looks only at the first index, unlike the status scan in CreateAsync. Example: [-1, 5]
        /// returns null even when graphic 5 exists.
        /// </summary>
        private BaseGraphicModel GetGraphicModel(ProjectDataContainer target, List<int> graphicIndexList)
        {
            if (graphicIndexList.Count == 0) return null;
            if (graphicIndexList[0] <= -1) return null;
            if (graphicIndexList[0] >= target.GraphicModelList.Count) return null;
            return target.GraphicModelList[graphicIndexList[0]];
        }

        #region Arc3
        /// <summary>
        /// Uses the arc's node points as LineString vertices in node order; no points between them
        /// are added along the arc.
        /// </summary>
        private Tuple<Geometry, string> GetGeometryAndType_Arc3(ProjectDataContainer target
            , Arc3GraphicModel graphicArc3)
        {
            Geometry geometry;
            string geometryOut = "LineString";
            geometry = new LineString();

            var coordinates = new List<double[]>();
            foreach (var nodeIndex in graphicArc3.NodeIndices)
            {
                var node = target.NodeList[nodeIndex];
                coordinates.Add(GetGeoCoordinatesPoint(node as FreeNodeModel));
            }

            ((LineString)geometry).Coordinates = coordinates.ToArray();
            
            return new Tuple<Geometry, string>(geometry, geometryOut);
        }
        #endregion

        #region GetGeoCoordinatesPoint

        /// <summary>
        /// Returns the 2D or 3D coordinate array for the given node model
        /// </summary>
        private double[] GetGeoCoordinatesPoint(FreeNodeModel node)
        {
            // X and Y use the horizontal unit; Z uses the vertical one.
            var xValue = ConvertToSurveyUnits(node.Coordinate.X, _horizontalDistanceUnit);
            var yValue = ConvertToSurveyUnits(node.Coordinate.Y, _horizontalDistanceUnit);
            // When bit 0x08 of the node flags is set, Z is left out and a two-element array is
            // returned.
            if ( (node.Flags & 0x08) == 8) return new[] { xValue, yValue };
            var zValue = ConvertToSurveyUnits(node.Coordinate.Z, _verticalDistanceUnit);
            return new[] { xValue, yValue, zValue };
        }
        #endregion

        #region GetGeometryAndType_PolyMix
        private Tuple<Geometry, string> GetGeometryAndType_PolyMix(ProjectDataContainer target
            , PolyMixGraphicModel graphicPolyMix)
        {
            Geometry geometry;

            // A closed shape is recognised only when the first and last node index are the same;
            // equal coordinates under different indices count as open. Example: indices [4, 7, 9,
            // 4] give a polygon.
            var isClosedArea = graphicPolyMix.NodeIndices.First() == graphicPolyMix.NodeIndices.Last();


            // ToDictionary throws on duplicate keys, so repeated indices, such as the closing 4 in
            // [4, 7, 9, 4], are reduced to one entry before the coordinates are passed to Explode.
            var explodeGraphicToNodeList = Brimeto.Solvarix.Mathematics.Explode.ExplodeToCoordinateModelList(graphicPolyMix,
                graphicPolyMix.NodeIndices
                    .GroupBy(i => i).Select(i => i.First())
                    .Select(i => new KeyValuePair<int, CoordinateModel>(i, (target.NodeList[i] as FreeNodeModel).Coordinate))
                    .ToDictionary(i => i.Key, i => i.Value), 0.05);

            // Returning null here makes GetFeatureMetadata fall back to the non-spatial geometry.
            if (explodeGraphicToNodeList.Count == 0)
            {
                _diagnostics.CommonDiagnostics("GetGeometryAndType-PolyMix:", "geometry not valid");
                return null;
            }

            var allLinesAsPolyLines = new List<double[][]>();
            var currentLinestring = new List<double[]>();
            // True only if every node has bit 0x08 set; a single node without it keeps Z on all
            // coordinates.
            var is2D = graphicPolyMix.NodeIndices.All(i => ((target.NodeList[i] as FreeNodeModel).Flags & 0x08) == 8);
            foreach (var inner in explodeGraphicToNodeList)
            {
                foreach (var node in inner)
                {
                    // These coordinates are converted to survey units and written with two
                    // components when all nodes of the graphic are 2D.
                    var xyz = getGeoCoordsForCoordinate3D(node);
                    currentLinestring.Add(is2D ? new[] { xyz[0], xyz[1] } : xyz);
                }

                // ToArray copies the list, so clearing the shared list afterwards lets the next
                // exploded list start empty.
                allLinesAsPolyLines.Add(currentLinestring.ToArray());
                currentLinestring.Clear();
            }

            string geometryTypeOut;
            // A closed shape keeps every exploded list as a polygon ring; an open shape exports
            // only the first list as a LineString, and any further lists are dropped.
            if (isClosedArea)
            {
                geometry = new Polygon();
                geometryTypeOut = "Polygon";
                ((Polygon)geometry).Coordinates = allLinesAsPolyLines.ToArray();
            }
            else
            {
                geometry = new LineString();
                geometryTypeOut = "LineString";
                ((LineString)geometry).Coordinates = allLinesAsPolyLines[0].ToArray();
            }

            // return geometry
            return new Tuple<Geometry, string>(geometry, geometryTypeOut);
        }
        #endregion

        #region GetGeometryAndType_Point
        private Tuple<Geometry, string> GetGeometryAndType_Point(ProjectDataContainer target
            , PointGraphicModel graphicPoint)
        {
            const string geometryOut = "Point";

            var geometry = new Point();
            // Only the first node index is read; any further nodes of the graphic are ignored.
            int index = graphicPoint.NodeIndices[0];
            BaseNodeModel node = target.NodeList[index];
            ((Point)geometry).Coordinates = GetGeoCoordinatesPoint(node as FreeNodeModel);

            return new Tuple<Geometry, string>(geometry, geometryOut);
        }
        #endregion

        #region GetGeometryAndType_Symbol
        private Tuple<Geometry, string> GetGeometryAndType_Symbol(ProjectDataContainer target
            , SymbolGraphicModel graphicSymbol)
        {
            const string geometryOut = "Point";

            var geometry = new Point();
            // Same first-node rule as for point graphics.
            int index = graphicSymbol.NodeIndices[0];
            BaseNodeModel node = target.NodeList[index];
            ((Point)geometry).Coordinates = GetGeoCoordinatesPoint(node as FreeNodeModel);

            return new Tuple<Geometry, string>(geometry, geometryOut);
        }
        #endregion

        #region GetGeometryAndType_Text
        private Tuple<Geometry, string> GetGeometryAndType_Text(ProjectDataContainer target
            , TextGraphicModel graphicText)
        {
            const string geometryOut = "Point";

            var geometry = new Point();
            // Same first-node rule as for point graphics.
            int index = graphicText.NodeIndices[0];
            BaseNodeModel node = target.NodeList[index];
            ((Point)geometry).Coordinates = GetGeoCoordinatesPoint(node as FreeNodeModel);

            return new Tuple<Geometry, string>(geometry, geometryOut);
        }
        #endregion

        #region GetGeometryAndType_PolyLine
        /// <summary>
        /// Converted the same way as in the Line builder: each node index, in order, becomes one
        /// vertex.
        /// </summary>
        private Tuple<Geometry, string> GetGeometryAndType_PolyLine(ProjectDataContainer target, PolyLineGraphicModel graphicLine)
        {
            Geometry geometry;
            string geometryOut = "LineString";
            geometry = new LineString();

            var coordinates = new List<double[]>();
            foreach (var nodeIndex in graphicLine.NodeIndices)
            {
                var node = target.NodeList[nodeIndex];
                coordinates.Add(GetGeoCoordinatesPoint(node as FreeNodeModel));
            }

            ((LineString)geometry).Coordinates = coordinates.ToArray();

            return new Tuple<Geometry, string>(geometry, geometryOut);
        }
        #endregion

        #region GetGeometryAndType_Line
        private Tuple<Geometry, string> GetGeometryAndType_Line(ProjectDataContainer target
            , LineGraphicModel graphicLine)
        {
            Geometry geometry;
            string geometryOut = "LineString";
            geometry = new LineString();

            var coordinates = new List<double[]>();
            foreach (var nodeIndex in graphicLine.NodeIndices)
            {
                var node = target.NodeList[nodeIndex];
                coordinates.Add(GetGeoCoordinatesPoint(node as FreeNodeModel));
            }

            ((LineString)geometry).Coordinates = coordinates.ToArray();

            return new Tuple<Geometry, string>(geometry, geometryOut);
        }
        #endregion

        #region getGeoCoordsForCoordinate3D
        /// <summary>
        /// Always returns three components; the polymix builder trims Z when every node of the
        /// graphic has bit 0x08 set.
        /// </summary>
        private double[] getGeoCoordsForCoordinate3D(CoordinateModel cord3D)
        {
            var xyz = new double[3];
            xyz[0] = ConvertToSurveyUnits(cord3D.X, _horizontalDistanceUnit);
            xyz[1] = ConvertToSurveyUnits(cord3D.Y, _horizontalDistanceUnit);
            xyz[2] = ConvertToSurveyUnits(cord3D.Z, _verticalDistanceUnit);
            return xyz;
        }
        #endregion
    }
}
