using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Types;
using FenraLor.Features.API;

namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker
{
    public partial class FeatureServiceWorker : ProjectDataWorkerBase
    {
        /// <summary>
        /// The node indexes of a line's positions; positions that could not be converted are left
        /// out.
        /// </summary>
        private List<int> ReadLineIndices(LineString lineString)
        {
            return ReadCoordinateIndices(lineString?.Coordinates);
        }

        /// <summary>
        /// One list of node indexes per ring of the polygon, outer ring first.
        /// </summary>
        private List<List<int>> ReadPolyIndices(Polygon polygon)
        {
            return (polygon?.Coordinates ?? new double[0][][]).Select(ReadCoordinateIndices).ToList();
        }

        private List<int> ReadCoordinateIndices(double[][] coordinates)
        {
            var nodeIndexes = new List<int>();
            foreach (var coordinate in coordinates ?? new double[0][])
            {
                var nodeIndex = ReadCoordinate(coordinate);
                if (nodeIndex <= -1)
                    continue;
                nodeIndexes.Add(nodeIndex);
            }
            return nodeIndexes;
        }

        /// <summary>
        /// One PolyMix graphic for the whole feature with one line element per line string.
        /// </summary>
        private void ReadMultiLineString(Feature feature)
        {
            var lineIndices = ((feature.Geometry as MultiLineString)?.Coordinates ?? new double[0][][])
                .Select(ReadCoordinateIndices).ToList();

            var stylePolyLine = GenerateGraphicModel<PolyMixGraphicModel>(feature);
            if (stylePolyLine == null)
                return;

            stylePolyLine.NodeIndices = lineIndices.SelectMany(f => f).ToList();
            stylePolyLine.PolyMixElementList = lineIndices
                .Select(list => new PolyMixElementModel { NodeIndexList = list, PmePolyMixType = PolymixType.line })
                .ToList();

            FillBoxRectangle(stylePolyLine);

            ProjectDataContainer.GraphicModelList.Add(stylePolyLine);
            CreateGisRecord(feature, new List<int> { ProjectDataContainer.GraphicModelList.Count - 1 });
        }

        /// <summary>
        /// A member of a geometry collection: its positions become nodes, with no graphic.
        /// </summary>
        private void ReadGeometry(Geometry geometry)
        {
            switch (geometry)
            {
                case Point point:
                    ReadPoint(point);
                    break;
                case MultiPoint multiPoint:
                    ReadMultiPoint(multiPoint);
                    break;
                case LineString lineString:
                    ReadLineIndices(lineString);
                    break;
                case Polygon polygon:
                    ReadPolyIndices(polygon);
                    break;
                case MultiPolygon multiPolygon:
                    ReadMultiPolygon(multiPolygon);
                    break;
                case GeometryCollection geometryCollection:
                    ReadGeometry(geometryCollection);
                    break;
                default:
                    diagnostics.CommonDiagnostics(nameof(FeatureServiceWorker),
                        "ReadGeometry: Type is not supported: " + geometry?.Type,
                        DiagnosticsLevel.Informative);
                    break;
            }
        }

        /// <summary>
        /// A two-node line as a LineString from its start to its end node.
        /// </summary>
        private Tuple<Geometry, string> GetLineGeometry(LineGraphicModel line)
        {
            var lineString = new LineString
            {
                Coordinates = line.NodeIndices
                    .Select(nodeIndex => GetNodeCoordinates(ProjectDataContainer.NodeList[nodeIndex] as FreeNodeModel))
                    .ToArray()
            };
            return new Tuple<Geometry, string>(lineString, "LineString");
        }

        /// <summary>
        /// The sync needs the Maps project and workspace, the signed-in user and the project's
        /// info; a project without a global CRS id gets it from the survey coordinate system
        /// where it can be found.
        /// </summary>
        private async Task<bool> CheckConfiguration()
        {
            if (string.IsNullOrEmpty(this.projectId) || string.IsNullOrEmpty(this.workspaceId))
            {
                this.diagnostics.CommonDiagnostics(nameof(FeatureServiceWorker), "CheckConfiguration: no project or workspace", DiagnosticsLevel.UNUSUAL);
                return false;
            }

            if (this.currentUser == null)
            {
                this.diagnostics.CommonDiagnostics(nameof(FeatureServiceWorker), "CheckConfiguration: no current user", DiagnosticsLevel.UNUSUAL);
                return false;
            }

            if (this.ProjectDataContainer.ProjectInfoModel == null)
                this.ProjectDataContainer.ProjectInfoModel = new ProjectInfoModel();

            if (string.IsNullOrEmpty(this.ProjectDataContainer.ProjectInfoModel.GlobalCrsId) && this.gnssSettingManager != null)
                await this.SetupGlobalCrsId();

            return true;
        }
    }
}
