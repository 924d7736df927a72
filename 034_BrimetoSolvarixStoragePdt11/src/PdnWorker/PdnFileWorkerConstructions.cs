/*
 * Reads and writes the list of construction records in a PDN binary stream. The list is an Int32
 * count followed by records, each holding angle, three node indices, type, mid-point flag, offset,
 * radius and sense count in that order. ReadBaseConstructionModel and WriteConstructionModel must
 * keep this order in step. Reading maps each record's type to a construction model. Both
 * directions drop Perpendicular, Triangle and CtrlPnt records, and the written count is adjusted
 * to match the records that follow it.
 */
using System.Collections.Generic;
using System.Linq;

using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model.Construction;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public class PdnFileWorkerConstructions
    {
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private const string ClassName = nameof(PdnFileWorkerConstructions);

        public PdnFileWorkerConstructions(IDiagnostics.IDiagnostics diagnostics)
        {
            _diagnostics = diagnostics;
        }

        /// <summary>
        /// Every record is read in full, even the ones that are discarded, so the stream stays
        /// aligned on the next record. Example: a count of 3 with types Parallel, Triangle and
        /// Point yields two models, Parallel and Point; the Triangle record is built as an oblique
        /// model and then dropped. Records of an unknown type come back null and are skipped the
        /// same way.
        /// </summary>
        public List<BaseConstructionModel> ReadConstructionsModelList(PdnBinaryReader readStream)
        {
            // The count is not checked, and a zero or negative value reads no records.
            var numConstruct = readStream.ReadInt32();

            var constructionModelList = new List<BaseConstructionModel>();
            for (var i = 0; i < numConstruct; i++)
            {
                var baseConstructionModel = ReadBaseConstructionModel(readStream);
                if (baseConstructionModel == null)
                {
                    continue;
                }

                switch (baseConstructionModel.ConstructionType)
                {
                    case ConstructType.Perpendicular:
                    case ConstructType.Triangle:
                    case ConstructType.CtrlPnt:
                        break;
                    default:
                        constructionModelList.Add(baseConstructionModel);
                        break;
                }
            }

            return constructionModelList;
        }

        /// <summary>
        /// A null list is written as a count of 0 with no records after it.
        /// </summary>
        public void WriteConstructionModelList(PdnBinaryWriter writeStream, List<BaseConstructionModel> constructionModelList)
        {
            if (constructionModelList == null)
            {
                constructionModelList = new List<BaseConstructionModel>();
            }

            // The count leaves out the same three types that the loop below skips, so the prefix
            // equals the number of records written. A reader therefore consumes exactly those
            // records.
            writeStream.Write(constructionModelList.Count(m => m.ConstructionType != ConstructType.Perpendicular
                                                              && m.ConstructionType != ConstructType.Triangle
                                                              && m.ConstructionType != ConstructType.CtrlPnt));
            foreach (var baseConstructionModel in constructionModelList)
            {
                switch (baseConstructionModel.ConstructionType)
                {
                    case ConstructType.Perpendicular:
                    case ConstructType.Triangle:
                    case ConstructType.CtrlPnt:
                        break;
                    default:
                        WriteConstructionModel(writeStream, baseConstructionModel);
                        break;
                }
            }
        }

        /// <summary>
        /// All nine fields are read before the type is examined, so the stream always advances by
        /// one whole record. Fields that a type does not use are discarded, and node indices that
        /// do not apply are set to -1 on the model. Unknown types return null after their record
        /// has been consumed.
        /// </summary>
        public BaseConstructionModel ReadBaseConstructionModel(PdnBinaryReader readStream)
        {
            var angle = readStream.ReadDouble();
            var nodeIndex1 = readStream.ReadInt32();
            var nodeIndex2 = readStream.ReadInt32();
            var nodeIndex3 = readStream.ReadInt32();
            var constructionType = (ConstructType)readStream.ReadInt32();
            var midPoint = readStream.ReadBoolean();
            var offset = readStream.ReadDouble();
            var radius = readStream.ReadDouble();
            var senseCount = readStream.ReadInt32();

            // Circle types are handled first, and any other type falls through to the switch
            // below.
            switch (constructionType)
            {
                case ConstructType.Circle1:
                {
                    var constructionModel = new Circle1ConstructionModel { NodeIndex1 = nodeIndex1, NodeIndex2 = -1, Radius = radius, ConstructionType = constructionType };
                    return constructionModel;
                }
                case ConstructType.Circle2:
                {
                    var constructionModel = new Circle2ConstructionModel { NodeIndex1 = nodeIndex1, NodeIndex2 = nodeIndex2, Radius = radius, SenseCount = senseCount, ConstructionType = constructionType };
                    return constructionModel;
                }
                case ConstructType.Circle3:
                {
                    var constructionModel = new Circle3ConstructionModel { NodeIndex1 = nodeIndex1, NodeIndex2 = nodeIndex2, NodeIndex3 = nodeIndex3, ConstructionType = constructionType };
                    return constructionModel;
                }
                // Circle4 is stored as a Circle1ConstructionModel but keeps its own type and its
                // second node index, whereas Circle1 sets NodeIndex2 to -1. Both are written back
                // through the Circle1 case of WriteConstructionModel, together with the radius.
                case ConstructType.Circle4:
                {
                    var constructionModel = new Circle1ConstructionModel { NodeIndex1 = nodeIndex1, NodeIndex2 = nodeIndex2, Radius = radius, ConstructionType = constructionType };
                    return constructionModel;
                }
                default:
                    break;
            }

            switch (constructionType)
            {
                // Perpendicular, Triangle and CtrlPnt records are built with the same shapes as
                // Parallel, Oblique and ParallelPoint, although ReadConstructionsModelList
                // discards them.
                case ConstructType.Parallel:
                case ConstructType.Perpendicular:
                    {
                        var constructionModel = new ParallelConstructionModel() { NodeIndex1 = nodeIndex1, NodeIndex2 = nodeIndex2, NodeIndex3 = -1, Offset = offset, SenseCount = senseCount, ConstructionType = constructionType };
                        return constructionModel;
                    }
                case ConstructType.Normal:
                    {
                        var constructionModel = new NormalConstructionModel { NodeIndex1 = nodeIndex1, NodeIndex2 = nodeIndex2, NodeIndex3 = -1, Offset = offset, SenseCount = senseCount, MidPoint = midPoint, ConstructionType = constructionType };
                        return constructionModel;
                    }
                case ConstructType.Oblique:
                case ConstructType.Triangle:
                    {
                        var constructionModel = new ObliqueConstructionModel { NodeIndex1 = nodeIndex1, NodeIndex2 = nodeIndex2, NodeIndex3 = -1, Offset = offset, SenseCount = senseCount, MidPoint = midPoint, Angle = angle, ConstructionType = constructionType };
                        return constructionModel;
                    }
                // Bearing takes only the first node index and the angle from the record, and
                // NodeIndex2 is not set.
                case ConstructType.Bearing:
                    {
                        var constructionModel = new BearingConstructionModel() { NodeIndex1 = nodeIndex1, NodeIndex3 = -1, Angle = angle, ConstructionType = constructionType };
                        return constructionModel;
                    }
                // The Point variants differ from the line forms above only in that they keep
                // nodeIndex3 from the record instead of -1.
                case ConstructType.ParallelPoint:
                case ConstructType.CtrlPnt:
                    {
                        var constructionModel = new ParallelConstructionModel() { NodeIndex1 = nodeIndex1, NodeIndex2 = nodeIndex2, NodeIndex3 = nodeIndex3, Offset = offset, SenseCount = senseCount, ConstructionType = constructionType };
                        return constructionModel;
                    }
                case ConstructType.NormalPoint:
                    {
                        var constructionModel = new NormalConstructionModel { NodeIndex1 = nodeIndex1, NodeIndex2 = nodeIndex2, NodeIndex3 = nodeIndex3, Offset = offset, SenseCount = senseCount, MidPoint = midPoint, ConstructionType = constructionType };
                        return constructionModel;
                    }
                case ConstructType.ObliquePoint:
                    {
                        var constructionModel = new ObliqueConstructionModel { NodeIndex1 = nodeIndex1, NodeIndex2 = nodeIndex2, NodeIndex3 = nodeIndex3, Offset = offset, SenseCount = senseCount, MidPoint = midPoint, Angle = angle, ConstructionType = constructionType };
                        return constructionModel;
                    }
                case ConstructType.BearingPoint:
                    {
                        var constructionModel = new BearingConstructionModel() { NodeIndex1 = nodeIndex1, NodeIndex3 = nodeIndex3, Angle = angle, ConstructionType = constructionType };
                        return constructionModel;
                    }
                case ConstructType.Point:
                    {
                        var constructionModel = new PointConstructionModel() { NodeIndex1 = nodeIndex1, ConstructionType = constructionType };
                        return constructionModel;
                    }
                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Fields start at neutral values: -1 indices, zero numbers and the Parallel type. Only the
        /// fields the model carries are overwritten, so every record is written with all nine
        /// fields.
        /// </summary>
        public void WriteConstructionModel(PdnBinaryWriter writeStream, BaseConstructionModel baseConstructionModel)
        {
            int nodeIndex1 = -1, nodeIndex2 = -1, nodeIndex3 = -1;
            var constructionType = ConstructType.Parallel;
            var midPoint = false;
            double offset = 0, radius = 0;
            var senseCount = 0;

            var angle = 0.0;
            // Type patterns are tested from top to bottom and the first match wins, so a model
            // class deriving from an earlier case's type would be written with that case's fields.
            // The type written is the model's own ConstructionType, which is how Perpendicular or
            // Circle4 keep their type through shared model classes.
            switch (baseConstructionModel)
            {
                case ParallelConstructionModel baseConstruct:
                    nodeIndex1 = baseConstruct.NodeIndex1;
                    nodeIndex2 = baseConstruct.NodeIndex2;
                    nodeIndex3 = baseConstruct.NodeIndex3;
                    constructionType = baseConstruct.ConstructionType;
                    offset = baseConstruct.Offset;
                    senseCount = baseConstruct.SenseCount;
                    break;
                case ObliqueConstructionModel baseConstruct:
                    angle = baseConstruct.Angle;
                    nodeIndex1 = baseConstruct.NodeIndex1;
                    nodeIndex2 = baseConstruct.NodeIndex2;
                    nodeIndex3 = baseConstruct.NodeIndex3;
                    constructionType = baseConstruct.ConstructionType;
                    midPoint = baseConstruct.MidPoint;
                    offset = baseConstruct.Offset;
                    senseCount = baseConstruct.SenseCount;
                    break;
                case NormalConstructionModel baseConstruct:
                    nodeIndex1 = baseConstruct.NodeIndex1;
                    nodeIndex2 = baseConstruct.NodeIndex2;
                    nodeIndex3 = baseConstruct.NodeIndex3;
                    constructionType = baseConstruct.ConstructionType;
                    midPoint = baseConstruct.MidPoint;
                    offset = baseConstruct.Offset;
                    senseCount = baseConstruct.SenseCount;
                    break;
                case BearingConstructionModel baseConstruct:
                    angle = baseConstruct.Angle;
                    nodeIndex1 = baseConstruct.NodeIndex1;
                    nodeIndex3 = baseConstruct.NodeIndex3;
                    constructionType = baseConstruct.ConstructionType;
                    break;
                case Circle2ConstructionModel baseConstruct:
                    nodeIndex1 = baseConstruct.NodeIndex1;
                    nodeIndex2 = baseConstruct.NodeIndex2;
                    constructionType = baseConstruct.ConstructionType;
                    radius = baseConstruct.Radius;
                    senseCount = baseConstruct.SenseCount;
                    break;
                case Circle1ConstructionModel baseConstruct:
                    nodeIndex1 = baseConstruct.NodeIndex1;
                    nodeIndex2 = baseConstruct.NodeIndex2;
                    constructionType = baseConstruct.ConstructionType;
                    radius = baseConstruct.Radius;
                    break;
                case Circle3ConstructionModel baseConstruct:
                    nodeIndex1 = baseConstruct.NodeIndex1;
                    nodeIndex2 = baseConstruct.NodeIndex2;
                    nodeIndex3 = baseConstruct.NodeIndex3;
                    constructionType = baseConstruct.ConstructionType;
                    break;
                case PointConstructionModel baseConstruct:
                    nodeIndex1 = baseConstruct.NodeIndex1;
                    constructionType = baseConstruct.ConstructionType;
                    break;
                // An unrecognised model is logged as Critical, but a record with the neutral
                // values is still written, so the stream still receives one full record.
                default:
                    _diagnostics.CommonDiagnostics(ClassName, $"WriteConstructionModel: baseConstructionModel is unknown {baseConstructionModel}", DiagnosticsLevel.Critical);
                    break;
            }

            // The order and types here must match ReadBaseConstructionModel exactly: a double,
            // four Int32 values, a bool, two doubles and an Int32.
            writeStream.Write(angle);
            writeStream.Write(nodeIndex1);
            writeStream.Write(nodeIndex2);
            writeStream.Write(nodeIndex3);
            writeStream.Write((int)constructionType);
            writeStream.Write(midPoint);
            writeStream.Write(offset);
            writeStream.Write(radius);
            writeStream.Write(senseCount);
        }
    }
}
