/*
 * Reads and writes graphic records in the binary format. A graphic list is a count followed, for
 * each graphic, by an Int32 type tag and that type's record. The reader dispatches on the tag to
 * the matching Read method. Each writer starts with the shared base graphic part and then adds its
 * own fields in the order its reader expects. Poly-mix lists are counted runs of type, node index
 * list and GUID.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public partial class PdnFileWorkerGraphics
    {
        /// <summary>
        /// Reads what WriteGraphicModelList writes: the count, then per graphic its type and its
        /// record. A type without a record of its own gives no graphic.
        /// </summary>
        public List<BaseGraphicModel> ReadGraphicModelList(PdnBinaryReader readStream)
        {
            var graphicModelList = new List<BaseGraphicModel>();
            var count = readStream.ReadInt32();
            for (var index = 0; index < count; index++)
            {
                BaseGraphicModel graphicModel = null;
                // The tag is cast to GraphicType without validation, so an undefined value simply
                // matches no case.
                switch ((GraphicType)readStream.ReadInt32())
                {
                    case GraphicType.GraphArc:
                        graphicModel = this.ReadArc3GraphicModel(readStream);
                        break;
                    case GraphicType.GraphCircle:
                        graphicModel = this.ReadCircleGraphicModel(readStream);
                        break;
                    case GraphicType.GraphCircle2:
                        graphicModel = this.ReadCircle2GraphicModel(readStream);
                        break;
                    case GraphicType.GraphCircle3:
                        graphicModel = this.ReadCircle3GraphicModel(readStream);
                        break;
                    case GraphicType.GraphPermStn:
                        graphicModel = this.ReadPermStrGraphicModel(readStream);
                        break;
                    case GraphicType.GraphPoint:
                        graphicModel = this.ReadPointGraphicModel(readStream);
                        break;
                    // This tag is read as a flow line graphic.
                    case GraphicType.GFX_POLYOBJECT:
                        graphicModel = this.ReadFlowLineGraphicModel(readStream);
                        break;
                    case GraphicType.GraphLine:
                        graphicModel = this.ReadLineGraphicModel(readStream);
                        break;
                    case GraphicType.GraphPolyPolyline:
                        graphicModel = this.ReadPolyLineGraphicModel(readStream);
                        break;
                    case GraphicType.GraphSymbol:
                        graphicModel = this.ReadSymbolGraphicModel(readStream);
                        break;
                    case GraphicType.GraphText:
                        graphicModel = this.ReadTextGraphicModel(readStream);
                        break;
                    case GraphicType.GraphDimLine:
                        graphicModel = this.ReadDimLenGraphicModel(readStream);
                        break;
                    case GraphicType.GraphRect2:
                        graphicModel = this.ReadRect2GraphicModel(readStream);
                        break;
                    case GraphicType.GraphRect3:
                        graphicModel = this.ReadRect3GraphicModel(readStream);
                        break;
                    case GraphicType.GraphPolyMix:
                        graphicModel = this.ReadPolyMixGraphicModel(readStream);
                        break;
                }
                // A tag with no case reads only its four tag bytes but still counts as one of the
                // count entries. The next loop pass reads the following Int32 as a tag.
                if (graphicModel != null)
                {
                    graphicModelList.Add(graphicModel);
                }
            }
            return graphicModelList;
        }

        private void WriteArc3GraphicModel(PdnBinaryWriter theWriter, Arc3GraphicModel arc3)
        {
            WriteBaseGraphicModel(theWriter, arc3);
            // The DefinedByBulge flag precedes the bulge value.
            theWriter.Write(arc3.DefinedByBulge);
            theWriter.Write(arc3.Bulge);
        }

        private void WriteTextGraphicModel(PdnBinaryWriter theWriter, TextGraphicModel text)
        {
            WriteBaseGraphicModel(theWriter, text);
            theWriter.Write(text.OverrideLayer);
            theWriter.Write(text.TextSpecification);
        }

        private void WriteDimLenGraphicModel(PdnBinaryWriter theWriter, DimLenGraphicModel dimLen)
        {
            WriteBaseGraphicModel(theWriter, dimLen);
            theWriter.Write(dimLen.MeasuredLength);
            theWriter.Write(dimLen.SdConst);
            theWriter.Write(dimLen.SdRate);
            theWriter.Write(dimLen.Offset);
        }

        private void WriteSymbolGraphicModel(PdnBinaryWriter theWriter, SymbolGraphicModel symbol)
        {
            WriteBaseGraphicModel(theWriter, symbol);
            theWriter.Write(symbol.PointMode);
            // A null macro rectangle and null anchors are written as a new rectangle and an empty
            // list, so the reader still finds both fields.
            theWriter.Write(symbol.MacroRectangle ?? new MacroRectangleModel());
            theWriter.WriteCoordinateXyzList(symbol.Anchors ?? new List<CoordinateModel>());
        }

        private void WritePolySpec(PdnBinaryWriter theWriter, PolyRecModel model)
        {
            // A null spec is written as a new model's defaults, keeping all six fields in the
            // stream.
            model = model ?? new PolyRecModel();
            // Mode and Align are stored as their Int32 values and must be cast back on read.
            theWriter.Write((int)model.Mode);
            theWriter.Write(model.LeftOffset);
            theWriter.Write(model.RightOffset);
            theWriter.Write(model.LeftVerticalOffset);
            theWriter.Write(model.RightVerticalOffset);
            theWriter.Write((int)model.Align);
        }

        private List<PolyMixElementModel> ReadPolyMixList(PdnBinaryReader theReader)
        {
            var polyMixList = new List<PolyMixElementModel>();
            // Zero or a negative count gives an empty list.
            var count = theReader.ReadInt32();
            for (var index = 0; index < count; index++)
            {
                polyMixList.Add(ReadPolyMix(theReader));
            }
            return polyMixList;
        }

        /// <summary>
        /// Field order of WritePolyMix.
        /// </summary>
        private PolyMixElementModel ReadPolyMix(PdnBinaryReader theReader)
        {
            var polyMix = new PolyMixElementModel();
            polyMix.PmePolyMixType = (PolymixType)theReader.ReadInt32();
            polyMix.NodeIndexList = theReader.ReadIntValueList();
            // The node count is not stored in the stream; it is taken from the list just read. For
            // example, three indexes give PmeNodeCount 3.
            polyMix.PmeNodeCount = polyMix.NodeIndexList.Count;
            polyMix.Guid = theReader.ReadGuid();
            return polyMix;
        }
    }
}
