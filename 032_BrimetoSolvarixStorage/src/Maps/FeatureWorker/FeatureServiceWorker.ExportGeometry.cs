/*
 * Turns a graphic from the project data container into an exportable feature: a geometry object
 * paired with a property dictionary. GetFeatureMetadata picks a builder by the graphic's runtime
 * type. Each builder reads the graphic's node indices, looks the nodes up in
 * ProjectDataContainer.NodeList and converts their coordinates into arrays. Types without a
 * builder only log a warning and produce null. Flag bit 8 on a node marks it as 2D, and such nodes
 * are written with X and Y only. The properties combine the graphic's layer ExternalId with worker
 * fields such as location, user, device and workspace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Node;

namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker

{
    public partial class FeatureServiceWorker : ProjectDataWorkerBase
    {
        /// <summary>
        /// Returns null when no geometry could be built; otherwise returns the properties as Item1
        /// and the geometry as Item2, the reverse of the order the builders use.
        /// </summary>
        private Tuple<IDictionary<string, object>, FenraLor.Features.API.Geometry> GetFeatureMetadata(BaseGraphicModel graphic,
           Core.Model.Gis.GisRecordModel gisRecord)
        {
            Tuple<FenraLor.Features.API.Geometry, string> geometryAndType = null;
            // Rect, Circle, FlowLine, PermStr and DimLen graphics, plus any unlisted type, only
            // log a warning and leave geometryAndType null.
            switch (graphic)
            {
                case PolyMixGraphicModel polyMix:
                    geometryAndType = GetPolyMixGeometry(polyMix);
                    break;
                case PointGraphicModel point:
                    geometryAndType = GetPointGeometry(point);
                    break;
                case Rect2GraphicModel _:
                case Rect3GraphicModel _:
                    diagnostics.CommonDiagnostics($"GetFeatureMetadata: graphic type \"{graphic}\" not handled", DiagnosticsLevel.Warning);
                    break;
                case Arc3GraphicModel arc:
                    geometryAndType = GetArc3Geometry(arc);
                    break;
                case CircleGraphicModel _:
                case Circle2GraphicModel _:
                case Circle3GraphicModel _:
                case FlowLineGraphicModel _:
                    diagnostics.CommonDiagnostics($"GetFeatureMetadata: graphic type \"{graphic}\" not handled", DiagnosticsLevel.Warning);
                    break;
                case LineGraphicModel line:
                    geometryAndType = GetLineGeometry(line);
                    break;
                case PermStrGraphicModel _:
                    diagnostics.CommonDiagnostics($"GetFeatureMetadata: graphic type \"{graphic}\" not handled", DiagnosticsLevel.Warning);
                    break;
                case PolyLineGraphicModel polyLine:
                    geometryAndType = GetPolyLineGeometry(polyLine);
                    break;
                case SymbolGraphicModel symbol:
                    geometryAndType = GetSymbolGeometry(symbol);
                    break;
                case TextGraphicModel text:
                    geometryAndType = GetTextGeometry(text);
                    break;
                case DimLenGraphicModel _:
                    diagnostics.CommonDiagnostics($"GetFeatureMetadata: graphic type \"{graphic}\" not handled", DiagnosticsLevel.Warning);
                    break;
                default:
                    diagnostics.CommonDiagnostics($"GetFeatureMetadata: graphic type \"{graphic}\" not handled", DiagnosticsLevel.Warning);
                    break;
            }

            // Null comes either from an unhandled type or from GetPolyMixGeometry when exploding
            // yields no parts.
            if (geometryAndType == null)
                return null;
            var geometryType = geometryAndType.Item2;
            var geometry = geometryAndType.Item1;
            // LayerIndex is used directly as a list index, so it must be valid for LayerModelList.
            var layer = ProjectDataContainer.LayerModelList[graphic.LayerIndex];

            // Each timestamp comes from its own UtcNow call, formatted as ISO 8601 round-trip text
            // with "o".
            var properties = new Dictionary<string, object>
            {
                { geometryTypeKey, geometryType },
                { utcKey, DateTime.UtcNow.ToString("o") },
                { layerIdKey, layer.ExternalId },
                { locationKey, localMaps.LocationId },
                { userInfoKey, $"{currentUser.UserName} ({currentUser.Email})" },
                { deviceInfoKey, deviceInfo },
                { workspaceIdKey, workspaceId },
                { geometryUtcKey, DateTime.UtcNow.ToString("o") },
                { attributesUtcKey, DateTime.UtcNow.ToString("o") },
            };
            return new Tuple<IDictionary<string, object>, FenraLor.Features.API.Geometry>(properties, geometry);
        }

        /// <summary>
        /// A polymix counts as closed when its first and last node index are equal. For example,
        /// [3, 7, 9, 3] becomes a Polygon and [3, 7, 9] becomes a LineString. First() throws if
        /// NodeIndices is empty.
        /// </summary>
        private Tuple<FenraLor.Features.API.Geometry, string> GetPolyMixGeometry(PolyMixGraphicModel polyMix)
        {
            var isClosed = polyMix.NodeIndices.First() == polyMix.NodeIndices.Last();
            var parts = new List<double[][]>();
            var partCoordinates = new List<double[]>();
            var geometryType = "";

            // Grouping collapses repeated indices so each node is looked up once. Otherwise a
            // closed shape such as [3, 7, 9, 3] would make ToDictionary throw on the duplicate key
            // 3.
            var distinctIndices = from index in polyMix.NodeIndices
                     group index by index
                into indexGroup
                     select indexGroup.First();

            // Maps each node index to its coordinate; Explode needs this map to resolve the
            // polymix nodes.
            var nodeCoordinates = (from i in distinctIndices select GetNodeCoordinatePair(i)).ToDictionary(pair => pair.Key, pair => pair.Value);

            // Returns a list of parts, each a list of coordinates; 0.05 is passed unchanged to the
            // explode routine.
            var exploded = Mathematics.Explode.ExplodeToCoordinateModelList(polyMix, nodeCoordinates, 0.05);

            if (exploded.Count == 0)
            {
                diagnostics.CommonDiagnostics(
                    "GetGeometryAndType-PolyMix:", "geometry not valid", DiagnosticsLevel.Warning);
                return null;
            }

            // Z is dropped only when every node of the graphic has flag bit 8. If even one node is
            // 3D, all exploded coordinates keep three components.
            var is2D = polyMix.NodeIndices.All(i => ((ProjectDataContainer.NodeList[i] as FreeNodeModel).Flags & 8u) == 8u);
            foreach (var part in exploded)
            {
                foreach (var coordinate in part)
                {
                   var xyz = ToCoordinateArray(coordinate);
                   partCoordinates.Add(is2D ? new[] { xyz[0], xyz[1] } : xyz);
                }
                // ToArray copies the collected coordinates, so clearing partCoordinates afterwards
                // leaves the stored part intact. The list can then be reused for the next part.
                parts.Add(partCoordinates.ToArray());
                partCoordinates.Clear();
            }

            FenraLor.Features.API.Geometry geometry;


            if (isClosed)
            {
                // Every exploded part becomes one ring of the polygon, in exploded order.
                geometry = new FenraLor.Features.API.Polygon();
                geometryType = "Polygon";
                ((FenraLor.Features.API.Polygon)geometry).Coordinates = parts.ToArray();
            }
            else
            {
                // An open polymix keeps only the first exploded part; any further parts are not
                // exported.
                geometry = new FenraLor.Features.API.LineString();
                geometryType = "LineString";
                ((FenraLor.Features.API.LineString)geometry).Coordinates = parts[0].ToArray();
            }

            return new Tuple<FenraLor.Features.API.Geometry, string>(geometry, geometryType);
        }

        /// <summary>
        /// The arc is exported as a LineString through its nodes only, and no intermediate points
        /// on the curve are computed. Each node decides its own 2D or 3D length through
        /// GetNodeCoordinates.
        /// </summary>
        private Tuple<FenraLor.Features.API.Geometry, string> GetArc3Geometry(Arc3GraphicModel arc)
        {
            var lineString = new FenraLor.Features.API.LineString();
            var coordinates = new List<double[]>();
            var geometryType = "LineString";

            foreach (int nodeIndex in arc.NodeIndices)
            {
                var node = ProjectDataContainer.NodeList[nodeIndex];
                coordinates.Add(GetNodeCoordinates(node as FreeNodeModel));
            }

            lineString.Coordinates = coordinates.ToArray();
            return new Tuple<FenraLor.Features.API.Geometry, string>(lineString, geometryType);
        }

        /// <summary>
        /// Nodes are emitted in NodeIndices order. Each coordinate has two or three components
        /// according to that node's own flag.
        /// </summary>
        private Tuple<FenraLor.Features.API.Geometry, string> GetPolyLineGeometry(PolyLineGraphicModel polyLine)
        {
            var lineString = new FenraLor.Features.API.LineString();
            var coordinates = new List<double[]>();
            var geometryType = "LineString";

            foreach (int nodeIndex in polyLine.NodeIndices)
            {
                var node = ProjectDataContainer.NodeList[nodeIndex];
                coordinates.Add(GetNodeCoordinates(node as FreeNodeModel));
            }

            lineString.Coordinates = coordinates.ToArray();
            return new Tuple<FenraLor.Features.API.Geometry, string>(lineString, geometryType);
        }

        /// <summary>
        /// Only the first node index is used, and NodeIndices must hold at least one entry.
        /// </summary>
        private Tuple<FenraLor.Features.API.Geometry, string> GetPointGeometry(PointGraphicModel point)
        {
            var geometryType = "Point";

            FenraLor.Features.API.Point geometry = new FenraLor.Features.API.Point();
            var nodeIndex = point.NodeIndices[0];
            var node = ProjectDataContainer.NodeList[nodeIndex];
            geometry.Coordinates = GetNodeCoordinates(node as FreeNodeModel);
            return new Tuple<FenraLor.Features.API.Geometry, string>(geometry, geometryType);
        }

        /// <summary>
        /// Anchored like a point at the symbol's first node; no further nodes are read.
        /// </summary>
        private Tuple<FenraLor.Features.API.Geometry, string> GetSymbolGeometry(SymbolGraphicModel symbol)
        {
            var geometryType = "Point";

            FenraLor.Features.API.Point geometry = new FenraLor.Features.API.Point();
            var nodeIndex = symbol.NodeIndices[0];
            var node = ProjectDataContainer.NodeList[nodeIndex];
            geometry.Coordinates = GetNodeCoordinates(node as FreeNodeModel);
            return new Tuple<FenraLor.Features.API.Geometry, string>(geometry, geometryType);
        }

        /// <summary>
        /// The text is placed at its first node, and only the position is exported.
        /// </summary>
        private Tuple<FenraLor.Features.API.Geometry, string> GetTextGeometry(TextGraphicModel text)
        {
            var geometryType = "Point";

            FenraLor.Features.API.Point geometry = new FenraLor.Features.API.Point();
            var nodeIndex = text.NodeIndices[0];
            var node = ProjectDataContainer.NodeList[nodeIndex];
            geometry.Coordinates = GetNodeCoordinates(node as FreeNodeModel);
            return new Tuple<FenraLor.Features.API.Geometry, string>(geometry, geometryType);
        }

        /// <summary>
        /// Flag bit 8 marks a 2D node, which yields [X, Y]; all other nodes yield [X, Y, Z]. For
        /// example, a node with Flags 9 (binary 1001) has bit 8 set and returns two values.
        /// </summary>
        private double[] GetNodeCoordinates(FreeNodeModel node)
        {
            if ((node.Flags & 8u) == 8u)
                return new[] { node.Coordinate.X, node.Coordinate.Y };

            return new[] { node.Coordinate.X, node.Coordinate.Y, node.Coordinate.Z };
        }

        /// <summary>
        /// Always gives three components; GetPolyMixGeometry drops Z when all nodes of the
        /// graphic are 2D, as GetNodeCoordinates does per node.
        /// </summary>
        private double[] ToCoordinateArray(Core.Model.CoordinateModel coordinate) => new[] { coordinate.X, coordinate.Y, coordinate.Z };

        /// <summary>
        /// Only the first index is considered. The method returns null for an empty list or for a
        /// first index outside GraphicModelList, including any negative value.
        /// </summary>
        private BaseGraphicModel GetFirstGraphic(List<int> graphicIndices)
        {
            if (graphicIndices.Count == 0)
                return null;

            if (graphicIndices[0] <= -1 || graphicIndices[0] >= ProjectDataContainer.GraphicModelList.Count)
                return null;

            return ProjectDataContainer.GraphicModelList[graphicIndices[0]];
        }

        /// <summary>
        /// The key is the node index itself, so the dictionary built for Explode is addressed by
        /// the same indices the polymix stores.
        /// </summary>
        private KeyValuePair<int, Core.Model.CoordinateModel> GetNodeCoordinatePair(int nodeIndex)
        {
            return new KeyValuePair<int, Core.Model.CoordinateModel>(nodeIndex, (ProjectDataContainer.NodeList[nodeIndex] as FreeNodeModel).Coordinate);
        }
    }
}
