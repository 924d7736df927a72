/*
 * Turns parsed map features (points, line strings, polygons) into graphic models in the project
 * data container, each tied to a layer and to styles from the template container. Each reader
 * collects node indices for its geometry and asks GenerateGraphicModel for a model, which resolves
 * the layer from the feature's metadata and finds or creates styles by geometry type. The reader
 * then fills the model's bounding box from its nodes, appends the model to GraphicModelList and
 * passes the model's new position to CreateGisRecord. If the layer cannot be resolved, the model
 * is null and the reader stops before touching the graphic list. Multi-points are only reported
 * through diagnostics.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Maps.TemplateWorker;
using FenraLor.Features.API;

namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker
{
    public partial class FeatureServiceWorker : ProjectDataWorkerBase
    {
        private void ReadPolygon(Feature feature)
        {
            // Each inner list is the node index list of one ring of the polygon.
            var polyIndices =
            ReadPolyIndices(feature.Geometry as
                    Polygon);

            var stylePolyLine =
                GenerateGraphicModel<PolyMixGraphicModel>(feature);

            // A null model means the layer or style step failed, so the feature gets neither a
            // graphic nor a GIS record.
            if (stylePolyLine == null)
                return;

            // The flattened indices of all rings feed FillBoxRectangle, while each ring also keeps
            // its own element below.
            stylePolyLine.NodeIndices = polyIndices.
                SelectMany(f => f).ToList();

            stylePolyLine.PolyMixElementList
                = new List<PolyMixElementModel>();
            foreach (var list in polyIndices)
            {
                var polyEleModel = new
                    PolyMixElementModel()
                {
                    NodeIndexList = list,
                    PmePolyMixType = PolymixType.Polygon
                };
                stylePolyLine.PolyMixElementList.
                    Add(polyEleModel);
            }

            FillBoxRectangle(stylePolyLine);

            ProjectDataContainer.
                GraphicModelList.
                Add(stylePolyLine);
            // The record gets the position of the model appended just above, so this call must
            // follow Add. For example, with three models already listed, the new one sits at index
            // 3.
            CreateGisRecord(feature,
                new List<int>()
                {
                ProjectDataContainer
                    .GraphicModelList.Count - 1
                });
        }

        private void ReadLineString(Feature feature)
        {
            var linestring =
                ReadLineIndices(feature
                    .Geometry as LineString);

            var stylePolyLine =
                GenerateGraphicModel<PolyMixGraphicModel>(feature);

            if (stylePolyLine == null)
                return;

            // NodeIndices and the single element's NodeIndexList refer to the same list instance,
            // so a change to one shows in the other.
            stylePolyLine.NodeIndices = linestring;

            stylePolyLine.PolyMixElementList
                = new List<PolyMixElementModel>();
            {
                var polyEleModel = new
                    PolyMixElementModel()
                {
                    NodeIndexList = linestring,
                    PmePolyMixType = PolymixType.Polygon
                };
                stylePolyLine.PolyMixElementList.
                    Add(polyEleModel);
            }
         
            FillBoxRectangle(stylePolyLine);

            ProjectDataContainer.
                GraphicModelList.
                Add(stylePolyLine);
            CreateGisRecord(feature,
                new List<int>()
                {
                ProjectDataContainer
                    .GraphicModelList.Count - 1
                });
        }


        private void ReadMultiPoint(Feature feature)
        {
            // Multi-point features produce no model and no GIS record; they are only logged at
            // informative level.
            diagnostics.CommonDiagnostics(nameof(FeatureServiceWorker),
                "ReadMultiPoint not supported yet !",
                DiagnosticsLevel.Informative);
        }

        /// <summary>
        /// Builds a model of the requested type with placeholder layer and style values and an
        /// inverted bounding box. It returns the model only when FillLayerIndexAndGenerateStyle
        /// succeeds, and null otherwise. A feature without an Id gets a fresh Guid, so each read of
        /// such a feature yields a distinct identity.
        /// </summary>
        private TModel GenerateGraphicModel<TModel>
            (Feature feature)
            where TModel : BaseGraphicModel, new()
        {
            var cadModel = new TModel()
            {
                LayerIndex = 0,
                StyleIndex = -1,
                AreaStyleIndex = -1,
                Guid = feature.Id ?? Guid.NewGuid(),
                // An empty box that FillBoxRectangle widens to the nodes.
                BoxRectangle = new RectangleBoxModel
                {
                    MinimumCoordinateModel = new CoordinateModel { X = RectangleBoxModel.HugeVal, Y = RectangleBoxModel.HugeVal, Z = RectangleBoxModel.HugeVal },
                    MaximumCoordinateModel = new CoordinateModel { X = -RectangleBoxModel.HugeVal, Y = -RectangleBoxModel.HugeVal, Z = -RectangleBoxModel.HugeVal }
                },
                GraphicsStatusModes = GraphicsStatusModes.NotDisplayed
            };
            if (FillLayerIndexAndGenerateStyle(cadModel, feature))
                return cadModel;
            return null;
        }

        /// <summary>
        /// Sets the model's layer index from the template layer named in the feature's metadata,
        /// then finds or creates the styles for the geometry type and records their positions. It
        /// returns false only when no usable layer is found; it still returns true when the
        /// geometry type yields no style, leaving StyleIndex and AreaStyleIndex at -1.
        /// </summary>
        private bool FillLayerIndexAndGenerateStyle(
            BaseGraphicModel graphicModel, Feature feature)
        {
            if (templateDataContainer.LayerModelList.Count == 0)
            {
                diagnostics.CommonDiagnostics(nameof(FeatureServiceWorker),
                    "FillLayerIndexAndGenerateStyle: layer list is empty!",
                    DiagnosticsLevel.Informative);
                return false;
            }

            // The anonymous object keeps an empty name when the metadata lacks layerIdKey, which
            // the empty check below then rejects.
            var layer = new
            {
                name = ""
            };
            if (
                feature.Metadata.TryGetValue(layerIdKey, out var property))
                layer = new
                {
                    name = (string)Convert.ToString(property)
                };
            if (string.IsNullOrEmpty(layer.name))
            {
                diagnostics.CommonDiagnostics(nameof(FeatureServiceWorker),
                    "FillLayerIndexAndGenerateStyle: empty layer model!",
                    DiagnosticsLevel.Informative);
                return false;
            }

            // Layers are matched by ExternalId against the metadata value; if several match, the
            // first one wins.
            var layerModel = templateDataContainer.LayerModelList.
                FirstOrDefault(f =>
                    f.ExternalId == layer.name);
            // A missing layer (null from FirstOrDefault) also fails this type test, so both cases
            // return false here.
            if (!(layerModel is LayerMapsExtensionModel))
            {
                diagnostics.CommonDiagnostics(nameof(FeatureServiceWorker),
                    "FillLayerIndexAndGenerateStyle: wrong or empty layer model!",
                    DiagnosticsLevel.Informative);
                return false;
            }

            var layerExtModel = layerModel as LayerMapsExtensionModel;

            // LayerIndex is the layer's position in the template list, so reordering that list
            // changes what stored indices point to.
            graphicModel.LayerIndex = templateDataContainer.LayerModelList.IndexOf(layerModel);

            var geomType = feature.Geometry.Type;
            StyleModel _styleModel = null;
            StyleModel _areaStyleModel = null;

            var styleWorker = new TemplateMapsStyleWorker(diagnostics, layerExtModel);
            // Geometry types not listed here fall through without a style, and the method still
            // succeeds.
            switch (geomType)
            {
                case "Point":
                case "MultiPoint":
                    // An existing template style whose name matches the worker's point style name
                    // is reused; otherwise a new one is generated.
                    var extStyle =
                        templateDataContainer.StyleModelList
                        .FirstOrDefault(f => f.Name == styleWorker.GetPointStyleName());

                    if (extStyle == null)
                        _styleModel = styleWorker.GenerateStylePointModel();
                    else
                        _styleModel = extStyle;

                    break;

                case "LineString":
                case "MultiLineString":
                    var extLineStyle = templateDataContainer.StyleModelList
                        .FirstOrDefault(f => f.Name == styleWorker.GetLineStyleName());

                    if (extLineStyle == null)
                        _styleModel = styleWorker.GenerateStyleLineModel();
                    else
                        _styleModel = extLineStyle;

                    break;

                // Polygons get two styles: the line style for their outline and an area style for
                // their fill.
                case "Polygon":
                case "MultiPolygon":
                    var extLineStyle2 = templateDataContainer.StyleModelList
                        .FirstOrDefault(f => f.Name == styleWorker.GetLineStyleName());

                    if (extLineStyle2 == null)
                        _styleModel = styleWorker.GenerateStyleLineModel();
                    else
                        _styleModel = extLineStyle2;

                    var extAreaStyle = templateDataContainer.StyleModelList
                        .FirstOrDefault(f => f.Name == styleWorker.GetAreaStyleName());
                    if (extAreaStyle == null)
                        _areaStyleModel =
                        styleWorker.GenerateStyleAreaModel();
                    else
                        _areaStyleModel = extAreaStyle;

                    break;

                // A collection is only logged here; no style is assigned to it.
                case "GeometryCollection":
                    diagnostics.CommonDiagnostics(nameof(FeatureServiceWorker)
                        , "FillLayerIndex: GeometryCollection is undefined",
                        DiagnosticsLevel.Informative);
                    break;
            }


            if (_styleModel != null)
            {
                // A generated style is added once, so later features with the same style name find
                // and reuse it through the name lookup above.
                if (templateDataContainer.StyleModelList.IndexOf(_styleModel) <= -1)
                    templateDataContainer.StyleModelList
                        .Add(_styleModel);
                graphicModel.StyleIndex = templateDataContainer.StyleModelList.IndexOf(_styleModel);
            }

            if (_areaStyleModel != null)
            {
                // The area style is added and indexed in the same way as the line style, into the
                // same StyleModelList.
                if (templateDataContainer.StyleModelList.IndexOf(_areaStyleModel) <= -1)
                    templateDataContainer.StyleModelList
                        .Add(_areaStyleModel);

                graphicModel.AreaStyleIndex
                    = templateDataContainer.StyleModelList.
                        IndexOf(_areaStyleModel);
            }

            return true;
        }


        /// <summary>
        /// Widens the model's box to cover every FreeNodeModel among its node indices; nodes of
        /// other types are skipped. Example: starting from the inverted box, nodes (1,5,0) and
        /// (3,2,0) give a minimum of (1,2,0) and a maximum of (3,5,0). If no free node is found,
        /// the box stays inverted.
        /// </summary>
        private void FillBoxRectangle(BaseGraphicModel graphicModel)
        {
            foreach (var nodeindex in
                graphicModel.NodeIndices)
            {
                if (ProjectDataContainer.NodeList[nodeindex] is
                    FreeNodeModel nodeModel)
                {
                    // Each axis is checked against both bounds on its own, so a single node can
                    // set both the minimum and the maximum, as it does with the first node.
                    if (nodeModel.Coordinate.X <
                        graphicModel.BoxRectangle.
                            MinimumCoordinateModel.X)
                        graphicModel.BoxRectangle.
                                MinimumCoordinateModel.X
                            = nodeModel.Coordinate.X;

                    if (nodeModel.Coordinate.X >
                        graphicModel.BoxRectangle.
                            MaximumCoordinateModel.X)
                        graphicModel.BoxRectangle.
                                MaximumCoordinateModel.X
                            = nodeModel.Coordinate.X;

                    if (nodeModel.Coordinate.Y <
                        graphicModel.BoxRectangle.
                            MinimumCoordinateModel.Y)
                        graphicModel.BoxRectangle.
                                MinimumCoordinateModel.Y
                            = nodeModel.Coordinate.Y;

                    if (nodeModel.Coordinate.Y >
                        graphicModel.BoxRectangle.
                            MaximumCoordinateModel.Y)
                        graphicModel.BoxRectangle.
                                MaximumCoordinateModel.Y
                            = nodeModel.Coordinate.Y;

                    if (nodeModel.Coordinate.Z <
                        graphicModel.BoxRectangle.
                            MinimumCoordinateModel.Z)
                        graphicModel.BoxRectangle.
                                MinimumCoordinateModel.Z
                            = nodeModel.Coordinate.Z;

                    if (nodeModel.Coordinate.Z >
                        graphicModel.BoxRectangle.
                            MaximumCoordinateModel.Z)
                        graphicModel.BoxRectangle.
                                MaximumCoordinateModel.Z
                            = nodeModel.Coordinate.Z;
                }
            }
        }

        private void ReadPoint(Feature feature)
        {
            // A missing feature or geometry is logged and skipped before any node is read.
            if (feature == null ||
                feature.Geometry == null)
            {
                diagnostics.
                    CommonDiagnostics(nameof(FeatureServiceWorker),
                        "ReadPoint: no feature or empty geometry!",
                        DiagnosticsLevel.Informative);
                return;
            }

            // ReadCoordinate returns the index of the node for this point, which becomes the
            // model's only node index.
            var index = ReadCoordinate(
                (feature.Geometry as Point)
                .Coordinates);

          
            var pointModel = GenerateGraphicModel<SymbolGraphicModel>(feature);
            if (pointModel == null)
                return;

            pointModel.NodeIndices = new List<int>() { index };

            FillBoxRectangle(pointModel);

            // The symbol model's MacroRectangle is given the name "default".
            pointModel.MacroRectangle.Name = "default";

            ProjectDataContainer.
                GraphicModelList.
                Add(pointModel);

            CreateGisRecord(feature,
                new List<int>()
                {
                    ProjectDataContainer
                        .GraphicModelList.Count - 1
                });
        }

        /// <summary>
        /// Hands each member of the collection to ReadGeometry one after another, in collection
        /// order.
        /// </summary>
        private void ReadGeometry(GeometryCollection geometryCollection)
        {
            foreach (var geometry in
                geometryCollection.Geometries)
            {
                ReadGeometry(geometry);
            }
        }

        /// <summary>
        /// Reads the coordinate and discards the returned index, so no graphic model or GIS record
        /// is created for this point.
        /// </summary>
        private void ReadPoint(Point point)
        {
            ReadCoordinate(point.Coordinates);
        }
    }
}
