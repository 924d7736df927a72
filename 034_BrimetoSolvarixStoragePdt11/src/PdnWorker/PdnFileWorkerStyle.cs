/*
 * Converts style definitions to and from a binary stream and builds a default style set from
 * LayerModel10 layer records. Each stored record is an external id, a name, an Int32 type tag and
 * then type-specific fields. WriteStyleModelList writes the id and name, and each per-type writer
 * adds the tag and its fields. ReadStyleModelList reads them back in that order and hands off to
 * the matching reader. GenerateStyleModelList derives point and text styles from the first layer,
 * plus a line and an area style for every layer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;


namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public partial class PdnFileWorkerStyle
    {
        #region private

        /// <summary>
        /// Diagnostics sink; only WriteStyleModelList uses it, to report styles of an unrecognised
        /// type.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        /// <summary>
        /// Module name passed with each diagnostic message so the report can be traced to this
        /// class.
        /// </summary>
        private const string TraceModuleName = "PdnFileWorkerStyle";
        #endregion

        public PdnFileWorkerStyle(IDiagnostics.IDiagnostics diagnostics)
        {
            _diagnostics = diagnostics;
        }

        /// <summary>
        /// Reads an Int32 count, then that many records. If any tag is not Point, Text, PolyLine or
        /// Area, the method returns null and drops the styles already read. For example, a count of
        /// 2 whose second tag is unknown yields null, not a one-item list.
        /// </summary>
        public List<StyleModel> ReadStyleModelList(PdnBinaryReader readStream)
        {
            List<StyleModel> listStyleModel = new List<StyleModel>();

            var styleCount = readStream.ReadInt32();
            for (var i = 0; i < styleCount; i++)
            {
                var externalId = readStream.ReadString();
                var name = readStream.ReadString();
                // The tag follows the id and name, because the list writer emits those two before
                // the per-type writer emits the tag.
                var styleType = (StyleType)readStream.ReadInt32();
                StyleModel style;
                switch (styleType)
                {
                    case StyleType.Point:
                        style = ReadStyleModelPoint(readStream);
                        break;
                    case StyleType.Text:
                        style = ReadStyleModelText(readStream);
                        break;
                    case StyleType.PolyLine:
                        style = ReadStyleModelPolyLine(readStream);
                        break;
                    case StyleType.Area:
                        style = ReadStyleModelArea(readStream);
                        break;
                    default:
                        return null;
                }

                // The per-type readers never read the id or name, so the values read before the
                // tag are assigned here.
                style.ExternalId = externalId;

                style.Name = name;

                listStyleModel.Add(style);
            }

            return listStyleModel;
        }

        public void WriteStyleModelList(PdnBinaryWriter writeStream, List<StyleModel> styleModelList)
        {
            // A null list is written as a count of zero, which the reader turns back into an empty
            // list.
            if (null == styleModelList)
                styleModelList = new List<StyleModel>();

            writeStream.Write(styleModelList.Count);

            foreach (var styleModel in styleModelList)
            {
                writeStream.Write(styleModel.ExternalId);
                writeStream.Write(styleModel.Name);

                // Dispatch is by runtime type, and each per-type writer writes its own Int32 tag
                // before its fields.
                switch (styleModel)
                {
                    case StylePointModel _:
                        WriteStyleModelPoint(writeStream, (StylePointModel)styleModel);
                        break;
                    case StyleTextModel _:
                        WriteStyleModelText(writeStream, (StyleTextModel)styleModel);
                        break;
                    case StylePolyLineModel _:
                        WriteStyleModelPolyLine(writeStream, (StylePolyLineModel)styleModel);
                        break;
                    case StyleAreaModel _:
                        WriteStyleModelArea(writeStream, (StyleAreaModel)styleModel);
                        break;
                    default:
                        // The style is only reported at Normal level, and the loop moves on to the
                        // next style.
                        _diagnostics.CommonDiagnostics(TraceModuleName, string.Format("WriteStyleModelList: styleModel is unknown {0}", styleModel), DiagnosticsLevel.Normal);
                        break;
                }
            }
        }

        /// <summary>
        /// Field order must match WriteStyleModelPoint exactly: point colour, point style, symbol
        /// colour, symbol name, then width, height and rotation as doubles.
        /// </summary>
        private StylePointModel ReadStyleModelPoint(PdnBinaryReader readStream)
        {
            var style = new StylePointModel
            {
                PointColor = readStream.ReadColor(),
                PointStyle = readStream.ReadString(),
                SymbolColor = readStream.ReadColor(),
                SymbolName = readStream.ReadString(),
                SymbolWidth = readStream.ReadDouble(),
                SymbolHeight = readStream.ReadDouble(),
                SymbolRotation = readStream.ReadDouble()
            };

            return style;
        }

        private void WriteStyleModelPoint(PdnBinaryWriter writeStream, StylePointModel style)
        {
            // The tag is written here, right after the name, so the reader's switch can pick
            // ReadStyleModelPoint before any point fields.
            writeStream.Write((Int32)StyleType.Point);
            writeStream.Write(style.PointColor);
            writeStream.Write(style.PointStyle);
            writeStream.Write(style.SymbolColor);
            writeStream.Write(style.SymbolName);
            writeStream.Write(style.SymbolWidth);
            writeStream.Write(style.SymbolHeight);
            writeStream.Write(style.SymbolRotation);
        }

        /// <summary>
        /// The text specification is decoded by the reader's own method and must mirror the
        /// writer's overload used in WriteStyleModelText.
        /// </summary>
        private StyleTextModel ReadStyleModelText(PdnBinaryReader readStream)
        {
            var style = new StyleTextModel
            {
                TextColor = readStream.ReadColor(),
                TextSpecification = readStream.ReadTextSpecification()
            };

            return style;
        }

        private void WriteStyleModelText(PdnBinaryWriter writeStream, StyleTextModel style)
        {
            writeStream.Write((Int32)StyleType.Text);
            writeStream.Write(style.TextColor);
            writeStream.Write(style.TextSpecification);
        }

        /// <summary>
        /// Reads colour, line style string, then pen length, width and thickness, in the same order
        /// WriteStyleModelPolyLine writes them.
        /// </summary>
        private StylePolyLineModel ReadStyleModelPolyLine(PdnBinaryReader readStream)
        {
            var style = new StylePolyLineModel
            {
                LineColor = readStream.ReadColor(),
                LineStyle = readStream.ReadString(),
                PenLength = readStream.ReadDouble(),
                PenWidth = readStream.ReadDouble(),
                PenThickness = readStream.ReadDouble()
            };

            return style;
        }

        private void WriteStyleModelPolyLine(PdnBinaryWriter writeStream, StylePolyLineModel style)
        {
            writeStream.Write((Int32)StyleType.PolyLine);
            writeStream.Write(style.LineColor);
            writeStream.Write(style.LineStyle);
            writeStream.Write(style.PenLength);
            writeStream.Write(style.PenWidth);
            writeStream.Write(style.PenThickness);
        }

        /// <summary>
        /// The fill style is stored as its Int32 enum value and cast back here. Transparency is a
        /// plain Int32.
        /// </summary>
        private StyleAreaModel ReadStyleModelArea(PdnBinaryReader readStream)
        {
            var style = new StyleAreaModel
            {
                FillColor = readStream.ReadColor(),
                LayerFillStyle = (LayerFillStyle)readStream.ReadInt32(),
                FillBitmapLeafName = readStream.ReadString(),
                FillTransparency = readStream.ReadInt32()
            };

            return style;
        }

        private void WriteStyleModelArea(PdnBinaryWriter writeStream, StyleAreaModel style)
        {
            // The enum is cast to Int32 so that ReadStyleModelArea's ReadInt32 reads back the same
            // four bytes.
            writeStream.Write((Int32)StyleType.Area);
            writeStream.Write(style.FillColor);
            writeStream.Write((Int32)style.LayerFillStyle);
            writeStream.Write(style.FillBitmapLeafName);
            writeStream.Write(style.FillTransparency);
        }

        /// <summary>
        /// Indexes element 0 directly, so the list must be non-empty. Otherwise the indexer throws.
        /// The result holds 2 + 2n styles in a fixed order. For layers "Roads" and "Water" it gives
        /// P_Roads, T_Roads, L_Roads, A_Roads, L_Water, A_Water.
        /// </summary>
        public List<StyleModel> GenerateStyleModelList(List<LayerModel10> layerModel10List)
        {
            List<StyleModel> styleModelList = new List<StyleModel>();
       
                styleModelList.Add(GenerateStyleModelPoint(layerModel10List[0]));

                styleModelList.Add(GenerateStyleModelText(layerModel10List[0]));

            foreach (var layerModel10  in layerModel10List)
            {
               // A layer with no line style gets a solid black default pen. This changes the
               // caller's LayerModel10 objects in place. The point style was already built before
               // this loop, so it keeps the first layer's original line colour.
               if (string.IsNullOrEmpty(layerModel10.LineStyle))
                {
                    layerModel10.LineStyle = "<Solid Line>";
                    layerModel10.PenLength = 1.0;
                    layerModel10.PenWidth = 1.0;
                    layerModel10.PenThickness = 0.001;
                    layerModel10.ColorLine = Color.Black;
                }

                // The line style is generated after the defaults above, so it picks up the
                // defaulted pen values.
                styleModelList.Add(GenerateStyleModelPolyLine(layerModel10));
                styleModelList.Add(GenerateStyleModelArea(layerModel10));
            }

            return styleModelList;
        }

       /// <summary>
       /// Both the point colour and the symbol colour come from the layer's line colour. The point
       /// is a TinyCross with a unit-sized, unrotated, unnamed symbol.
       /// </summary>
       private StylePointModel GenerateStyleModelPoint(LayerModel10 layerModel10)
        {
            var style = new StylePointModel
            {
                ExternalId = "",
                Name = string.Format("P_{0}", layerModel10.Name),
                PointColor = layerModel10.ColorLine,
                PointStyle = "TinyCross",
                SymbolColor = layerModel10.ColorLine,
                SymbolName = "",
                SymbolWidth = 1.0,
                SymbolHeight = 1.0,
                SymbolRotation = 0.0
            };

            return style;
        }

        /// <summary>
        /// Takes the layer's text colour and the same TextSpecification instance; it is not copied
        /// here.
        /// </summary>
        private StyleTextModel GenerateStyleModelText(LayerModel10 layerModel10)
        {
            var style = new StyleTextModel
            {
                ExternalId = "",
                Name = string.Format("T_{0}", layerModel10.Name),
                TextColor = layerModel10.ColorText,
                TextSpecification = layerModel10.TextSpecification
            };

            return style;
        }

        /// <summary>
        /// The L_ prefix marks line styles; P_, T_ and A_ are used by the other generators, so
        /// names differ per kind even for one layer.
        /// </summary>
        private StylePolyLineModel GenerateStyleModelPolyLine(LayerModel10 layerModel10)
        {
            var style = new StylePolyLineModel
            {
                ExternalId = "",
                Name = string.Format("L_{0}", layerModel10.Name),
                LineColor = layerModel10.ColorLine,
                LineStyle = layerModel10.LineStyle,
                PenLength = layerModel10.PenLength,
                PenWidth = layerModel10.PenWidth,
                PenThickness = layerModel10.PenThickness
            };

            return style;
        }

        /// <summary>
        /// Path.GetFileName keeps only the last path segment. For example, a fill bitmap at
        /// "fills\grass.bmp" is stored as "grass.bmp", and a null name stays null.
        /// </summary>
        private StyleAreaModel GenerateStyleModelArea(LayerModel10 layerModel10)
        {
            // FillTransparencyPercent is copied unchanged into FillTransparency, so the stored
            // Int32 keeps the layer's percent value.
            var style = new StyleAreaModel
            {
                ExternalId = "",
                Name = string.Format("A_{0}", layerModel10.Name),
                FillColor = layerModel10.FillColor,
                LayerFillStyle = layerModel10.LayerFillStyle,
                FillBitmapLeafName = Path.GetFileName(layerModel10.FillBitmapName),
                FillTransparency = layerModel10.FillTransparencyPercent
            };

            return style;
        }
    }
}
