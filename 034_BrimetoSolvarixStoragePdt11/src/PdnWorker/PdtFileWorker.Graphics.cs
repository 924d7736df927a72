/*
 * Serializes graphic elements to and from a binary stream and parses them back.
 * WriteGraphicModelList writes an element count and then, for each element, its type Id followed
 * by a record from the matching Write method. Each record opens with the common header written by
 * WriteBaseGraphicModel and then adds any type-specific fields. On the read side, each Read method
 * starts with FillGraphicModel<T>, which parses that header while adjusting for the file version
 * held by the reader, and then reads the type-specific tail in its writer's field order. Nested
 * lists, such as poly-mix elements and poly element records, are each preceded by an Int32 count.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    /// <summary>
    ///   Implements all Graphic reading and writing functions for the <see cref = "PdnFileWorker" />.
    /// </summary>
    public partial class PdnFileWorkerGraphics
    {
        #region Public methods

        /// <summary>
        ///   Write the list of Graphic model
        /// </summary>
        /// <param name = "writeStream">The Binary Writer Stream</param>
        /// <param name = "graphicModelList">Our model to be written</param>
        public void WriteGraphicModelList(PdnBinaryWriter writeStream, List<BaseGraphicModel> graphicModelList)
        {
            // A null list is treated as empty, so the output still carries a count of zero and the
            // section keeps its shape.
            if (graphicModelList == null)
            {
                graphicModelList = new List<BaseGraphicModel>();
            }
            // The count goes first so a consumer knows how many Id-plus-record pairs follow.
            writeStream.Write(graphicModelList.Count);
            foreach (var graphicModel in graphicModelList)
            {
                // The type Id is written ahead of each record so a consumer can pick the matching
                // reader before parsing; the header written by WriteBaseGraphicModel repeats this
                // Id after the box rectangle.
                writeStream.Write((int)graphicModel.Id);
                // The dispatch uses the stored Id, not the runtime class, and each case casts with
                // 'as'; the model's Id and its class must therefore agree for the typed writer to
                // receive the object rather than null.
                switch (graphicModel.Id)
                {
                    case GraphicType.GraphArc:
                        this.WriteArc3GraphicModel(writeStream, graphicModel as Arc3GraphicModel);
                        break;
                    case GraphicType.GraphCircle:
                        this.WriteCircleGraphicModel(writeStream, graphicModel as CircleGraphicModel);
                        break;
                    case GraphicType.GraphCircle2:
                        this.WriteCircle2GraphicModel(writeStream, graphicModel as Circle2GraphicModel);
                        break;
                    case GraphicType.GraphCircle3:
                        this.WriteCircle3GraphicModel(writeStream, graphicModel as Circle3GraphicModel);
                        break;
                    case GraphicType.GraphPermStn:
                        this.WritePermStrGraphicModel(writeStream, graphicModel as PermStrGraphicModel);
                        break;
                    case GraphicType.GraphPoint:
                        this.WritePointGraphicModel(writeStream, graphicModel as PointGraphicModel);
                        break;
                    // GFX_POLYOBJECT elements are written as flow lines, with a poly specification
                    // and element records appended after the header.
                    case GraphicType.GFX_POLYOBJECT:
                        this.WriteFlowLineGraphicModel(writeStream, graphicModel as FlowLineGraphicModel);
                        break;
                    case GraphicType.GraphLine:
                        this.WriteLineGraphicModel(writeStream, graphicModel as LineGraphicModel);
                        break;
                    case GraphicType.GraphPolyPolyline:
                        this.WritePolyLineGraphicModel(writeStream, graphicModel as PolyLineGraphicModel);
                        break;
                    case GraphicType.GraphSymbol:
                        this.WriteSymbolGraphicModel(writeStream, graphicModel as SymbolGraphicModel);
                        break;
                    case GraphicType.GraphText:
                        this.WriteTextGraphicModel(writeStream, graphicModel as TextGraphicModel);
                        break;
                    case GraphicType.GraphDimLine:
                        this.WriteDimLenGraphicModel(writeStream, graphicModel as DimLenGraphicModel);
                        break;
                    case GraphicType.GraphRect2:
                        this.WriteRect2GraphicModel(writeStream, graphicModel as Rect2GraphicModel);
                        break;
                    case GraphicType.GraphRect3:
                        this.WriteRect3GraphicModel(writeStream, graphicModel as Rect3GraphicModel);
                        break;
                    case GraphicType.GraphPolyMix:
                        this.WritePolyMixGraphicModel(writeStream, graphicModel as PolyMixGraphicModel);
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion

        #region Instance methods

        /// <summary>
        /// Creates a T and fills the header shared by every graphic type; each caller then reads
        /// its own fields. This must run first and consume exactly the header bytes, or every later
        /// field in the stream is read from the wrong offset.
        /// </summary>
        private T FillGraphicModel<T>(PdnBinaryReader theReader) where T : BaseGraphicModel, new()
        {
            var graphicModel = new T();

            // The box rectangle comes before the Id, matching the order used in
            // WriteBaseGraphicModel.
            graphicModel.BoxRectangle = theReader.ReadRectangleBox();
            graphicModel.Id = (GraphicType)theReader.ReadInt32();

            // lay-out
            if (theReader.PdnVersion <= PdnVersion.V4000)
            {
                // Files at V4000 or older start this section with one Int32; what it means depends
                // on whether the version is exactly V4000.
                var layerAndStatusFlags = theReader.ReadInt32();
                // At exactly V4000 the first Int32 is discarded and layer and style follow as two
                // more Int32 values, so the layout is four Int32 values counting the status word;
                // AreaStyleIndex keeps its default.
                if (theReader.PdnVersion == PdnVersion.V4000)
                {
                    graphicModel.LayerIndex = theReader.ReadInt32();
                    graphicModel.StyleIndex = theReader.ReadInt32();
                }
                else
                {
                    // Before V4000 the single Int32 is the layer index itself and no style is
                    // stored, giving two Int32 values counting the status word.
                    graphicModel.LayerIndex = layerAndStatusFlags;
                }
            }
            else
            {
                // Versions after V4000 store layer, style and area style as three Int32 values in
                // this order, then the status word, for four Int32 values in all.
                graphicModel.LayerIndex = theReader.ReadInt32();
                graphicModel.StyleIndex = theReader.ReadInt32();
                graphicModel.AreaStyleIndex = theReader.ReadInt32();
            }
            // The status is read as a raw Int32 and cast, so combinations or values not named in
            // the enum are kept exactly as stored.
            graphicModel.GraphicsStatusModes = (GraphicsStatusModes)theReader.ReadInt32();

            // Node indices are stored as an Int32 count followed by that many Int32 values; a
            // count of zero or less gives an empty list, never null.
            var pointCount = theReader.ReadInt32();
            graphicModel.NodeIndices = new List<int>();
            for (var nodeIndex = 0; nodeIndex < pointCount; nodeIndex++)
            {
                graphicModel.NodeIndices.Add(theReader.ReadInt32());
            }
            // The Guid closes the header, and type-specific fields start right after it.
            graphicModel.Guid = theReader.ReadGuid();
            return graphicModel;
        }

        /// <summary>
        ///   Writes the Graphic model    
        /// </summary>
        /// <param name = "treamWrite">The stream write</param>
        /// <param name = "baseGraphicModel">The base graphic model.</param>
        private void WriteBaseGraphicModel(PdnBinaryWriter treamWrite, BaseGraphicModel baseGraphicModel)
        {
            // Fields are written in the order FillGraphicModel reads them for versions after
            // V4000: box, Id, layer, style, area style, status, node indices, then Guid.
            treamWrite.Write(baseGraphicModel.BoxRectangle);
            treamWrite.Write((int)baseGraphicModel.Id);
            treamWrite.Write(baseGraphicModel.LayerIndex);
            treamWrite.Write(baseGraphicModel.StyleIndex);
            treamWrite.Write(baseGraphicModel.AreaStyleIndex);
            treamWrite.Write((int)baseGraphicModel.GraphicsStatusModes);
            treamWrite.Write(baseGraphicModel.NodeIndices, false);
            treamWrite.Write(baseGraphicModel.Guid);
        }

        /// <summary>
        /// This rectangle type adds one double, its height, after the common header.
        /// </summary>
        private Rect2GraphicModel ReadRect2GraphicModel(PdnBinaryReader theReader)
        {
            var r = FillGraphicModel<Rect2GraphicModel>(theReader);
            r.RectangleHeight = theReader.ReadDouble();
            return r;
        }

        private void WriteRect2GraphicModel(PdnBinaryWriter theWriter, Rect2GraphicModel graphicModel)
        {
            WriteBaseGraphicModel(theWriter, graphicModel);
            theWriter.Write(graphicModel.RectangleHeight);
        }

        /// <summary>
        /// No fields follow the header for this rectangle type, so reading it consists only of the
        /// common header.
        /// </summary>
        private Rect3GraphicModel ReadRect3GraphicModel(PdnBinaryReader theReader)
        {
            return FillGraphicModel<Rect3GraphicModel>(theReader);
        }

        private void WriteRect3GraphicModel(PdnBinaryWriter theWriter, Rect3GraphicModel graphicModel)
        {
            WriteBaseGraphicModel(theWriter, graphicModel);
        }

        private PolyMixGraphicModel ReadPolyMixGraphicModel(PdnBinaryReader theReader)
        {
            var polyMix = FillGraphicModel<PolyMixGraphicModel>(theReader);
            // The element list follows the header directly, in the layout WritePolyMixList
            // produces.
            polyMix.PolyMixElementList = ReadPolyMixList(theReader);
            return polyMix;
        }

        private void WritePolyMixGraphicModel(PdnBinaryWriter theWriter, PolyMixGraphicModel polyMix)
        {
            WriteBaseGraphicModel(theWriter, polyMix);
            WritePolyMixList(theWriter, polyMix.PolyMixElementList);
        }

        /// <summary>
        /// Writes an Int32 count and then each element; a null list goes out as a zero count, so
        /// the section is always present.
        /// </summary>
        private void WritePolyMixList(PdnBinaryWriter theWriter, List<PolyMixElementModel> polyMixList)
        {
            if (polyMixList == null)
            {
                polyMixList = new List<PolyMixElementModel>();
            }
            theWriter.Write(polyMixList.Count);
            foreach (var polyMix in polyMixList)
            {
                WritePolyMix(theWriter, polyMix);
            }
        }

        /// <summary>
        /// Each element is written as its type cast to Int32, then its node index list, then its
        /// Guid.
        /// </summary>
        private void WritePolyMix(PdnBinaryWriter theWriter, PolyMixElementModel polyMix)
        {
            theWriter.Write((int)polyMix.PmePolyMixType);
            theWriter.Write(polyMix.NodeIndexList, false);
            theWriter.Write(polyMix.Guid);
        }

        private Arc3GraphicModel ReadArc3GraphicModel(PdnBinaryReader theReader)
        {
            var arc3 = FillGraphicModel<Arc3GraphicModel>(theReader);

            // After the header come a boolean flag and then a double bulge value, read in that
            // order.
            arc3.DefinedByBulge = theReader.ReadBoolean();
            arc3.Bulge = theReader.ReadDouble();
            return arc3;
        }

        private CircleGraphicModel ReadCircleGraphicModel(PdnBinaryReader theReader)
        {
            var circle = FillGraphicModel<CircleGraphicModel>(theReader);
            // Circle records add one double radius after the header.
            circle.Radius = theReader.ReadDouble();
            return circle;
        }

        private void WriteCircleGraphicModel(PdnBinaryWriter theWriter, CircleGraphicModel circle)
        {
            WriteBaseGraphicModel(theWriter, circle);
            theWriter.Write(circle.Radius);
        }

        private Circle2GraphicModel ReadCircle2GraphicModel(PdnBinaryReader theReader)
        {
            // This circle variant carries no extra fields, so its record ends with the common
            // header.
            return FillGraphicModel<Circle2GraphicModel>(theReader);
        }

        private void WriteCircle2GraphicModel(PdnBinaryWriter theWriter, Circle2GraphicModel circle2)
        {
            WriteBaseGraphicModel(theWriter, circle2);
        }

        private Circle3GraphicModel ReadCircle3GraphicModel(PdnBinaryReader theReader)
        {
            return FillGraphicModel<Circle3GraphicModel>(theReader);
        }

        private void WriteCircle3GraphicModel(PdnBinaryWriter theWriter, Circle3GraphicModel circle2)
        {
            WriteBaseGraphicModel(theWriter, circle2);
        }

        private FlowLineGraphicModel ReadFlowLineGraphicModel(PdnBinaryReader theReader)
        {
            var fl = FillGraphicModel<FlowLineGraphicModel>(theReader);
            // A flow line record holds a poly specification, one standalone element record, an
            // Int32 count, and then that many further element records.
            fl.Specification = ReadPolySpec(theReader);
            fl.PolyElementRec = ReadPolyElementRec(theReader);
            // The count is read after the standalone record, so that single record is not part of
            // the counted list.
            var polyRecCount = theReader.ReadInt32();
            fl.PolyElementRecList = new List<PolyElementRecModel>();
            for (var polyCount = 0; polyCount < polyRecCount; polyCount++)
            {
                fl.PolyElementRecList.Add(ReadPolyElementRec(theReader));
            }
            return fl;
        }

        private void WriteFlowLineGraphicModel(PdnBinaryWriter theWriter, FlowLineGraphicModel flowLine)
        {
            WriteBaseGraphicModel(theWriter, flowLine);
            WritePolySpec(theWriter, flowLine.Specification);
            WritePolyElementRec(theWriter, flowLine.PolyElementRec);
            // The standalone record is written before the count, mirroring the read order in
            // ReadFlowLineGraphicModel.
            theWriter.Write(flowLine.PolyElementRecList.Count);
            foreach (var elem in flowLine.PolyElementRecList)
            {
                WritePolyElementRec(theWriter, elem);
            }
        }

        private LineGraphicModel ReadLineGraphicModel(PdnBinaryReader theReader)
        {
            // Plain lines carry no extra fields beyond the header.
            return FillGraphicModel<LineGraphicModel>(theReader);
        }

        private void WriteLineGraphicModel(PdnBinaryWriter theWriter, LineGraphicModel line)
        {
            WriteBaseGraphicModel(theWriter, line);
        }

        private PermStrGraphicModel ReadPermStrGraphicModel(PdnBinaryReader theReader)
        {
            var permStr = FillGraphicModel<PermStrGraphicModel>(theReader);
            // The text specification follows the header directly, and its layout is parsed by the
            // reader's ReadTextSpecification.
            permStr.TextSpecification = theReader.ReadTextSpecification();
            return permStr;
        }

        private void WritePermStrGraphicModel(PdnBinaryWriter theWriter, PermStrGraphicModel permStr)
        {
            WriteBaseGraphicModel(theWriter, permStr);
            theWriter.Write(permStr.TextSpecification);
        }

        private PointGraphicModel ReadPointGraphicModel(PdnBinaryReader theReader)
        {
            var point = FillGraphicModel<PointGraphicModel>(theReader);
            // Point graphics store one Int32 point index after the header.
            point.PointIndex = theReader.ReadInt32();
            return point;
        }

        private void WritePointGraphicModel(PdnBinaryWriter theWriter, PointGraphicModel point)
        {
            WriteBaseGraphicModel(theWriter, point);
            theWriter.Write(point.PointIndex);
        }

        private PolyLineGraphicModel ReadPolyLineGraphicModel(PdnBinaryReader theReader)
        {
            var polyLine = FillGraphicModel<PolyLineGraphicModel>(theReader);
            // One boolean follows the header, and WritePolyLineGraphicModel emits it in the same
            // place.
            polyLine.FillMe = theReader.ReadBoolean();
            return polyLine;
        }

        private void WritePolyLineGraphicModel(PdnBinaryWriter theWriter, PolyLineGraphicModel polyLine)
        {
            WriteBaseGraphicModel(theWriter, polyLine);
            theWriter.Write(polyLine.FillMe);
        }

        private TextGraphicModel ReadTextGraphicModel(PdnBinaryReader theReader)
        {
            var text = FillGraphicModel<TextGraphicModel>(theReader);
            // The boolean comes before the text specification, so these two reads must stay in
            // this order.
            text.OverrideLayer = theReader.ReadBoolean();
            text.TextSpecification = theReader.ReadTextSpecification();
            return text;
        }

        private DimLenGraphicModel ReadDimLenGraphicModel(PdnBinaryReader theReader)
        {
            var dimLen = FillGraphicModel<DimLenGraphicModel>(theReader);
            // The record holds four doubles in this order.
            dimLen.MeasuredLength = theReader.ReadDouble();
            dimLen.SdConst = theReader.ReadDouble();
            dimLen.SdRate = theReader.ReadDouble();
            dimLen.Offset = theReader.ReadDouble();
            return dimLen;
        }

        private SymbolGraphicModel ReadSymbolGraphicModel(PdnBinaryReader theReader)
        {
            var symbol = FillGraphicModel<SymbolGraphicModel>(theReader);

            // A symbol record holds a point-mode Int32, a macro rectangle, an Int32 anchor count,
            // and then that many XYZ coordinates.
            symbol.PointMode = theReader.ReadInt32();
            symbol.MacroRectangle = theReader.ReadMacroRectangle();
            symbol.Anchors = new List<CoordinateModel>();
            // A count of zero or less leaves Anchors as an empty list, not null.
            var size = theReader.ReadInt32();
            for (var pointCount = 0; pointCount < size; pointCount++)
            {
                var cAnchor = theReader.ReadCoordinateXyz();
                symbol.Anchors.Add(cAnchor);
            }
            return symbol;
        }

        /// <summary>
        /// Reads a poly specification: the mode as Int32, four doubles for the left, right, left
        /// vertical and right vertical offsets, then the alignment as Int32. The enum casts keep
        /// values that have no name in the enum.
        /// </summary>
        private PolyRecModel ReadPolySpec(PdnBinaryReader theReader)
        {
            var model = new PolyRecModel();
            model.Mode = (PolyMode)theReader.ReadInt32();
            model.LeftOffset = theReader.ReadDouble();
            model.RightOffset = theReader.ReadDouble();
            model.LeftVerticalOffset = theReader.ReadDouble();
            model.RightVerticalOffset = theReader.ReadDouble();
            model.Align = (PolyAlign)theReader.ReadInt32();
            return model;
        }

        /// <summary>
        /// An element record is a boolean, three doubles, a style Int32, and then two final
        /// doubles.
        /// </summary>
        private PolyElementRecModel ReadPolyElementRec(PdnBinaryReader theReader)
        {
            var model = new PolyElementRecModel();
            model.AutoRadius = theReader.ReadBoolean();
            model.ElementSize = theReader.ReadDouble();
            model.Radius = theReader.ReadDouble();
            model.Scale = theReader.ReadDouble();
            model.PolyElementStyle = (PolyelementStyle)theReader.ReadInt32();
            model.TheTa1 = theReader.ReadDouble();
            model.TheTa2 = theReader.ReadDouble();
            return model;
        }

        /// <summary>
        /// Fields are written in exactly the order ReadPolyElementRec reads them; changing only one
        /// side shifts every later field in the stream.
        /// </summary>
        private void WritePolyElementRec(PdnBinaryWriter theWriter, PolyElementRecModel model)
        {
            theWriter.Write(model.AutoRadius);
            theWriter.Write(model.ElementSize);
            theWriter.Write(model.Radius);
            theWriter.Write(model.Scale);
            theWriter.Write((int)model.PolyElementStyle);
            theWriter.Write(model.TheTa1);
            theWriter.Write(model.TheTa2);
        }

        #endregion

    }
}
