/*
 * Turns feature geometry into shared project nodes and feature metadata into GIS records. A two-
 * or three-value coordinate array becomes a coordinate model. It is projected from degrees to grid
 * coordinates when a coordinate system is set, and used as given otherwise. The model then either
 * reuses an existing node found through the spatial index or is appended to the project node list
 * and indexed. Polygon reading gathers those node indexes per polygon, while record creation
 * resolves a table name from template or layer metadata before storing the record. The node list
 * and spatial index must grow together, because a node's index is its position in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.SpatialIndex;
using Brimeto.Solvarix.SpatialIndex.Common;
using FenraLor.Features.API;
using Brimeto.Solvarix.Mathematics;
using FenraLor.Features.SDK;
using Brimeto.Connect.Maps;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker
{
    public partial class FeatureServiceWorker : ProjectDataWorkerBase
    {
        /// <summary>
        /// Returns one list per polygon, with all of its rings concatenated in order, so ring
        /// boundaries are not kept. Coordinates that yield -1 are skipped, but a polygon whose list
        /// ends up empty is still added, so positions stay aligned with multiPolygon.Coordinates.
        /// </summary>
        private List<List<int>> ReadMultiPolygon(MultiPolygon multiPolygon)
        {
            var polygonNodeIndexes = new List<List<int>>();
            for (var polygonIndex = 0; polygonIndex < multiPolygon.Coordinates.Length; polygonIndex++)
            {
                var polygon = multiPolygon.Coordinates[polygonIndex];
                var nodeIndexes = new List<int>();
                foreach (var ring in polygon)
                {
                    foreach (var coordinate in ring)
                    {
                        var nodeIndex = ReadCoordinate(coordinate);
                        if (nodeIndex <= -1)
                            continue;
                        nodeIndexes.Add(nodeIndex);
                    }
                }
                polygonNodeIndexes.Add(nodeIndexes);
            }

            return polygonNodeIndexes;
        }

        /// <summary>
        /// Only registers each point as a node; the node indexes returned are discarded.
        /// </summary>
        private void ReadMultiPoint(MultiPoint multiPoint)
        {
            var coordinates = multiPoint.Coordinates;
            foreach (var coordinate in coordinates)
            {
                ReadCoordinate(coordinate);
            }
        }

        /// <summary>
        /// Returns -1 for an unusable array, the index of an existing node near the projected
        /// point, or the index of a newly appended FreeNodeModel.
        /// </summary>
        private int ReadCoordinate(double[] coordinateArray)
        {
            var coordinateModel = CreateCoordinateModel(coordinateArray);
            if (coordinateModel == null)
            {
                diagnostics.CommonDiagnostics("FeatureServiceWorker", "ReadCoordinate: coordinateModel is empty!", DiagnosticsLevel.Debug);
                return -1;
            }

            var point = new PointD(coordinateModel.X, coordinateModel.Y);
            // Matching uses projected X and Y only, with a tolerance of 0.001, so coordinates that
            // differ only in height share one node; when several nodes are near, the first one
            // returned wins.
            var nearbyNodes = spatialIndex.GetNodeIndexesAroundCoordinate(point, true, 0.001);
            if (nearbyNodes != null && nearbyNodes.Count > 0)
            {
                return nearbyNodes[0].Index;
            }

            // The new Index is the count before adding, i.e. the position the node will take: with
            // 5 nodes present it gets 5, and 5 is also stored in the spatial index and returned.
            var node = new FreeNodeModel
            {
                Coordinate = coordinateModel,
                Index = ProjectDataContainer.NodeList.Count
            };
            ProjectDataContainer.NodeList.Add(node);
            spatialIndex.Add(point, ProjectDataContainer.NodeList.Count - 1);
            return ProjectDataContainer.NodeList.Count - 1;
        }

        /// <summary>
        /// Accepts arrays of length 2 or 3; any other length is logged and gives null.
        /// </summary>
        private CoordinateModel CreateCoordinateModel(double[] coordinateArray)
        {
            var length = coordinateArray.Length;
            switch (length)
            {
                case >= 2 and <= 3:
                {
                    var coordinateModel = new CoordinateModel
                    {
                        Type = 1
                    };
                    switch (length)
                    {
                        case 2:
                        {
                            if (coordinateSystem != null)
                            {
                                // Element 1 is passed first and element 0 second, both converted
                                // from degrees to radians, with a height of 0; only the grid x and
                                // y are kept.
                                var earthCoordinate = new earthcoord(SolvarixUnits.DegreesToRadians(coordinateArray[1]), SolvarixUnits.DegreesToRadians(coordinateArray[0]), 0);
                                var gridCoordinate = default(coord);
                                coordinateSystem.ConvertFromLLAToENL(ref gridCoordinate, CalibrationType.GridOnly, earthCoordinate, false);
                                coordinateModel.X = gridCoordinate.x;
                                coordinateModel.Y = gridCoordinate.y;
                            }
                            else
                            {
                                coordinateModel.X = coordinateArray[0];
                                coordinateModel.Y = coordinateArray[1];
                            }

                            break;
                        }
                        case 3:
                        {
                            if (coordinateSystem != null)
                            {
                                var earthCoordinate = new earthcoord(SolvarixUnits.DegreesToRadians(coordinateArray[1]), SolvarixUnits.DegreesToRadians(coordinateArray[0]), coordinateArray[2]);
                                var gridCoordinate = default(coord);
                                coordinateSystem.ConvertFromLLAToENL(ref gridCoordinate, CalibrationType.GridOnly, earthCoordinate, false);
                                coordinateModel.X = gridCoordinate.x;
                                coordinateModel.Y = gridCoordinate.y;
                                // Z is taken from the projection only when the input height is
                                // nonzero, so a height of exactly 0 leaves Z at its default.
                                if (!coordinateArray[2].Equals(0.0))
                                {
                                    coordinateModel.Z = gridCoordinate.z;
                                }
                            }
                            else
                            {
                                // Without a coordinate system the values are copied unchanged,
                                // including a zero height.
                                coordinateModel.X = coordinateArray[0];
                                coordinateModel.Y = coordinateArray[1];
                                coordinateModel.Z = coordinateArray[2];
                            }

                            break;
                        }
                    }

                    return coordinateModel;
                }

                default:
                    diagnostics.CommonDiagnostics("FeatureServiceWorker", string.Format("CreateCoordinateModel: coordinateArray has a wrong size ({0})!", coordinateArray.Length), DiagnosticsLevel.Debug);
                    break;
            }

            return null;
        }

        /// <summary>
        /// Returns true and appends the record only when a table name can be resolved. SolvarixId
        /// is the list count before the add, which equals the record's position in
        /// GisDataModelList. Values are attached after the record is added.
        /// </summary>
        private bool CreateGisRecord(Feature feature, List<int> graphicIdList)
        {
            var record = new GisRecordModel
            {
                SolvarixId = ProjectDataContainer.GisDataModelList.Count,
                SolvarixGraphicIdList = graphicIdList,
                SolvarixGuid = feature.Id != null ? feature.Id.ToString() : Guid.NewGuid().ToString(),
                SolvarixDeleted = GisStatusModes.Keep,
                SolvarixETag = GetETag(feature.Id)
            };
            var gisRecord = record;
            // The template id metadata takes priority; its value is cast to string, and an empty
            // value or an unmatched ExternalId leaves TableName unset.
            if (feature.Metadata.TryGetValue(templateIdKey, out object tableName))
            {
                if (!string.IsNullOrEmpty((string)tableName))
                {
                    var gisDefinition = templateDataContainer.GisDefinitionModelList.FirstOrDefault(d => d.ExternalId == (string)tableName);
                    if (gisDefinition != null)
                    {
                        gisRecord.TableName = gisDefinition.Name;
                    }
                }
            }

            // Falls back to the layer id metadata only when the template lookup gave no name.
            if (string.IsNullOrEmpty(gisRecord.TableName))
            {
                if (feature.Metadata.TryGetValue(layerIdKey, out object layerName))
                {
                    var layer = templateDataContainer.LayerModelList.FirstOrDefault(d => d.ExternalId == (string)layerName);
                    if (layer != null)
                    {
                        var gisName = GetGisNameFromLayer(layer);
                        gisRecord.TableName = gisName;
                    }
                }
            }

            if (!string.IsNullOrEmpty(gisRecord.TableName))
            {
                ProjectDataContainer.GisDataModelList.Add(gisRecord);
                gisRecord.GisRecordValueList = CreateGisRecordValues(feature);
                return true;
            }
            diagnostics.CommonDiagnostics("FeatureServiceWorker", string.Format("Not possible to detect a layer name or table name from id: {0}", feature.Id), DiagnosticsLevel.Debug);
            return false;
        }

        /// <summary>
        /// Searches the feature models of all groups in order and returns the GisName of the first
        /// whose LayerName equals the layer's Name; returns null if none match, which makes
        /// CreateGisRecord return false.
        /// </summary>
        private string GetGisNameFromLayer(LayerModel layer)
        {
            foreach (var featureModel in templateDataContainer.FeatureGroupModelList.SelectMany(group => group.FeatureModelList.Where(f => f.LayerName == layer.Name)))
            {
                return featureModel.GisName;
            }

            return null;
        }

        /// <summary>
        /// Gives an empty string when the feature has no id or the id has no entry in guidLookup.
        /// </summary>
        private string GetETag(Guid? featureId)
        {
            if (featureId != null)
            {
                return guidLookup.TryGetValue(featureId.Value, out var eTag) ? eTag : string.Empty;
            }

            return string.Empty;
        }
        /// <summary>
        /// Each property becomes a string value model named by its key; a null property value gives
        /// a null Value rather than an empty string.
        /// </summary>
        private List<GisRecordValueModel> CreateGisRecordValues(Feature feature)
        {
            return feature.Properties.Select(property => new GisRecordValueStringModel
            {
                Name = property.Key,
                Value = (string)(property.Value?.ToString())
            }).Cast<GisRecordValueModel>().ToList();
        }
    }
}
