/*
 * Serializes symbol definitions for the binary format. A base symbol is written as its position,
 * anchors, bound, GIS index, name and layer settings, then its element list. Every element reader
 * first reads a shared polyline prefix (bound, type id, bound-valid flag and coordinate list) and
 * then its type-specific data. Bézier curve elements hold a counted list of sub-elements, each of
 * which is only that prefix. Null bound, rectangle and arc values are written as default models so
 * the reader still finds every field.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public partial class PdnFileWorkerSymbols
    {
        /// <summary>
        /// Field order of ReadBaseSymbolModel.
        /// </summary>
        private void WriteBaseSymbolModel(PdnBinaryWriter writeStream, BaseSymbolModel symbol)
        {
            writeStream.Write(symbol.BaseX);
            writeStream.Write(symbol.BaseY);
            writeStream.WriteCoordinateXyz(symbol.Anchor1);
            writeStream.WriteCoordinateXyz(symbol.Anchor2);
            // A null bound is written as a new rectangle with both corner coordinates set, so the
            // reader still gets a full rectangle.
            writeStream.Write(symbol.Bound ?? new RectangleBoxModel { MinimumCoordinateModel = new CoordinateModel(), MaximumCoordinateModel = new CoordinateModel() });
            writeStream.Write(symbol.GisIndex);
            writeStream.Write(symbol.InvalidId);
            writeStream.Write(symbol.Name);
            writeStream.Write(symbol.UseNamedLayer);
            writeStream.Write(symbol.NamedLayer);
            writeStream.Write(symbol.SRec ?? new MacroRectangleModel());
            // The element list comes last, after all scalar fields of the symbol.
            WriteSymbolElementList(writeStream, symbol.SymbolElements);
        }

        /// <summary>
        /// The common part every element starts with, as WriteBasePolyLine writes it.
        /// </summary>
        private void ReadSymbolBasePolyLine(PdnBinaryReader readStream, SymbolElementModel symbolElement)
        {
            symbolElement.Bound = readStream.ReadRectangleBox();
            // The id is stored as an Int32 and cast to SymbolType without checking that the value
            // is defined.
            symbolElement.Id = (SymbolType)readStream.ReadInt32();
            symbolElement.ValidBound = readStream.ReadBoolean();
            symbolElement.Coordinates = ReadCoordinateXyzList(readStream);
        }

        private SymbolPointElementModel ReadSymbolPoint(PdnBinaryReader readStream)
        {
            var symbol = new SymbolPointElementModel();

            ReadSymbolBasePolyLine(readStream, symbol);
            symbol.PatternElement = (PatternElement)readStream.ReadInt32();

            return symbol;
        }

        private SymbolBezierCurveElementModel ReadSymbolBezierCurveElement(PdnBinaryReader readStream)
        {
            var symbol = new SymbolBezierCurveElementModel();

            ReadSymbolBasePolyLine(readStream, symbol);
            symbol.SymbolBezierElementList = new List<SymbolBezierElementModel>();
            // Each sub-element carries only the shared prefix, with no point pattern or arc data.
            var count = readStream.ReadInt32();
            for (var index = 0; index < count; index++)
            {
                var bezierElement = new SymbolBezierElementModel();
                ReadSymbolBasePolyLine(readStream, bezierElement);
                symbol.SymbolBezierElementList.Add(bezierElement);
            }

            return symbol;
        }

        private SymbolArcElementModel ReadSymbolArc(PdnBinaryReader readStream)
        {
            var symbol = new SymbolArcElementModel();

            ReadSymbolBasePolyLine(readStream, symbol);
            // The arc data follows the shared prefix directly.
            symbol.Arc = ReadArcModel(readStream);

            return symbol;
        }

        /// <summary>
        /// Field order of ReadArcModel.
        /// </summary>
        private void WriteSymbolArcRecord(PdnBinaryWriter writeStream, ArcRecordModel arc)
        {
            // A null arc is written as a new model's defaults, so both coordinates and all four
            // values are still present.
            arc = arc ?? new ArcRecordModel();
            writeStream.WriteCoordinateXyz(arc.Coordinate0);
            writeStream.WriteCoordinateXyz(arc.Coordinate1);
            writeStream.Write(arc.Degenerate);
            writeStream.Write(arc.EndAngle);
            writeStream.Write(arc.Radius);
            writeStream.Write(arc.StartAngle);
        }
    }
}
