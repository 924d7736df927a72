/*
 * Reads and writes lists of symbol models in a binary layout through PdnBinaryReader and
 * PdnBinaryWriter, where each list is stored as an Int32 count followed by its entries. A symbol
 * holds fixed header fields followed by its element list, and each element is an Int32 type tag
 * followed by a payload. On reading, the tag picks the payload reader; on writing, the element's
 * runtime type picks the payload writer. Each element payload written here begins with the shared
 * base block from WriteBasePolyLine and adds type-specific fields after it. Read and write pairs
 * must keep the same field order, because nothing in the stream marks where one field ends and the
 * next begins.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public partial class PdnFileWorkerSymbols
    {
        /// <summary>
        /// Sink for read failures, reported from ReadSymbolModelList instead of being thrown to the
        /// caller.
        /// </summary>
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics;
        
        public PdnFileWorkerSymbols(Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics)
        {
            _diagnostics = diagnostics;
        }

        public List<BaseSymbolModel> ReadSymbolModelList(PdnBinaryReader readStream)
        {
            var resultList = new List<BaseSymbolModel>();

            // Declared outside the try so the diagnostic message can show it; it stays 0 if
            // reading the count itself throws.
            var symbolCount = 0;

            // Any exception ends the loop, and the symbols read so far are still returned. For
            // example, with a count of 5 and a failure inside the third symbol, the message
            // reports 2 of 5, and the caller gets two symbols.
            try
            {
                symbolCount = readStream.ReadInt32();

                for (var index = 0; index < symbolCount; index++)
                {
                    var symbol = ReadBaseSymbolModel(readStream);
                    resultList.Add(symbol);
                }
            }
            catch (Exception ex)
            {
                _diagnostics.CommonDiagnostics(ex, $"Reading stopped after {resultList.Count} symbols but {symbolCount} should be there");
            }

            return resultList;
        }

        public void WriteSymbolModelList(PdnBinaryWriter writeStream, List<BaseSymbolModel> symbolModelList)
        {
            // A null list is written as an empty one, so the stream still gets a count of 0 that
            // the reader can consume.
            if (symbolModelList == null)
            {
                symbolModelList = new List<BaseSymbolModel>();
            }

            writeStream.Write(symbolModelList.Count);

            foreach (var symbol in symbolModelList)
            {
                WriteBaseSymbolModel(writeStream, symbol);
            }
        }

        private BaseSymbolModel ReadBaseSymbolModel(PdnBinaryReader readStream)
        {
            // Object initializer members are evaluated in written order, so this order is the
            // on-disk layout of a symbol header. The element list comes last, after SRec.
            var symbol = new BaseSymbolModel
            {
                BaseX                = readStream.ReadDouble(),
                BaseY                = readStream.ReadDouble(),
                Anchor1              = readStream.ReadCoordinateXyz(),
                Anchor2              = readStream.ReadCoordinateXyz(),
                Bound                = readStream.ReadRectangleBox(),
                GisIndex             = readStream.ReadInt32(),
                InvalidId            = readStream.ReadBoolean(),
                Name                 = readStream.ReadString(),
                UseNamedLayer        = readStream.ReadBoolean(),
                NamedLayer           = readStream.ReadString(),
                SRec                 = readStream.ReadMacroRectangle(),
                SymbolElements = ReadSymbolElementList(readStream)
            };

            return symbol;
        }

        private List<SymbolElementModel> ReadSymbolElementList(PdnBinaryReader readStream)
        {
            var resultList = new List<SymbolElementModel>();

            var numberSymbolElement = readStream.ReadInt32();

            // A negative or zero count leaves the loop body unrun and returns an empty list.
            for (var index = 0; index < numberSymbolElement; index++)
            {
                // The stored tag is cast straight to SymbolType; no range check is made on the
                // value.
                var symbolType = (SymbolType)readStream.ReadInt32();
                SymbolElementModel symbolElement = null;

                switch (symbolType)
                {
                    case SymbolType.Arc:
                        symbolElement = ReadSymbolArc(readStream);
                        break;
                    case SymbolType.BezierCurve:
                        symbolElement = ReadSymbolBezierCurveElement(readStream);
                        break;
                    case SymbolType.Circle:
                        symbolElement = ReadSymbolCircle(readStream);
                        break;
                    case SymbolType.Line:
                        symbolElement = ReadSymbolLine(readStream);
                        break;
                    case SymbolType.Point:
                        symbolElement = ReadSymbolPoint(readStream);
                        break;
                    case SymbolType.PolyLine:
                        symbolElement = ReadSymbolPolyLine(readStream);
                        break;
                    case SymbolType.Text:
                        symbolElement = ReadSymbolTextElement(readStream);
                        break;
                }

                // A tag that matches none of the cases leaves symbolElement null, so nothing is
                // added and no payload bytes are read for it.
                if (symbolElement != null)
                {
                    resultList.Add(symbolElement);
                }
            }

            return resultList;
        }

        private void WriteSymbolElementList(PdnBinaryWriter writeStream, List<SymbolElementModel> symbolElementList)
        {
            // As with symbols, a null element list is stored as count 0.
            if (symbolElementList == null)
            {
                symbolElementList = new List<SymbolElementModel>();
            }

            writeStream.Write(symbolElementList.Count);

            foreach (var item in symbolElementList)
            {
                // The tag is taken from the element's Id, so Id must hold the SymbolType value
                // that ReadSymbolElementList switches on.
                writeStream.Write((int)item.Id);

                // The payload writer is chosen by runtime type, and the first matching case wins.
                // An element matching no case gets its tag written but no payload.
                switch (item)
                {
                    case SymbolArcElementModel symbol:
                        WriteSymbolArcElement(writeStream, symbol);
                        break;
                    case SymbolBezierCurveElementModel bezier:
                        WriteSymbolBezierCurveElement(writeStream, bezier);
                        break;
                    case SymbolCircleElementModel circle:
                        WriteSymbolCircleElement(writeStream, circle);
                        break;
                    case SymbolLineElementModel line:
                        WriteSymbolLineElement(writeStream, line);
                        break;
                    case SymbolPointElementModel point:
                        WriteSymbolPointElement(writeStream, point);
                        break;
                    case SymbolPolyLineElementModel polyLine:
                        WritePolyLineElement(writeStream, polyLine);
                        break;
                    case SymbolTextElementModel text:
                        WriteSymbolTextElement(writeStream, text);
                        break;
                }
            }
        }

        /// <summary>
        /// Polyline and line elements carry only the shared base block and have no extra fields.
        /// </summary>
        private SymbolPolyLineElementModel ReadSymbolPolyLine(PdnBinaryReader readStream)
        {
            var symbol = new SymbolPolyLineElementModel();
            ReadSymbolBasePolyLine(readStream, symbol);
            return symbol;
        }

        private void WritePolyLineElement(PdnBinaryWriter writeStream, SymbolPolyLineElementModel polyLine)
        {
            WriteBasePolyLine(writeStream, polyLine);
        }

        /// <summary>
        /// A point is the base block followed by PatternElement stored as an Int32.
        /// </summary>
        private void WriteSymbolPointElement(PdnBinaryWriter writeStream, SymbolPointElementModel point)
        {
            WriteBasePolyLine(writeStream, point);
            writeStream.Write((int)point.PatternElement);
        }

        private SymbolLineElementModel ReadSymbolLine(PdnBinaryReader readStream)
        {
            var symbol = new SymbolLineElementModel();

            ReadSymbolBasePolyLine(readStream, symbol);

            return symbol;
        }

        private void WriteSymbolLineElement(PdnBinaryWriter writeStream, SymbolLineElementModel line)
        {
            WriteBasePolyLine(writeStream, line);
        }

        private SymbolCircleElementModel ReadSymbolCircle(PdnBinaryReader readStream)
        {
            var symbol = new SymbolCircleElementModel();

            ReadSymbolBasePolyLine(readStream, symbol);
            // Radius is read right after the base block, mirroring WriteSymbolCircleElement.
            symbol.Radius = readStream.ReadDouble();

            return symbol;
        }

        private void WriteSymbolCircleElement(PdnBinaryWriter writeStream, SymbolCircleElementModel circle)
        {
            WriteBasePolyLine(writeStream, circle);
            writeStream.Write(circle.Radius);
        }

        private void WriteSymbolBezierCurveElement(PdnBinaryWriter writeStream, SymbolBezierCurveElementModel bezierCurve)
        {
            WriteBasePolyLine(writeStream, bezierCurve);
            // The curve's own base block is followed by its sub-element list.
            WriteSymbolBezierEllementList(writeStream, bezierCurve.SymbolBezierElementList);
        }

        private void WriteSymbolBezierEllementList(PdnBinaryWriter writeStream, List<SymbolBezierElementModel> bezierElementList)
        {
            // Count first, then each sub-element as a bare base block, with no type tag and no
            // extra fields.
            writeStream.Write(bezierElementList.Count);

            foreach (var item in bezierElementList)
            {
                WriteBasePolyLine(writeStream, item);
            }
        }
        
        private void WriteSymbolArcElement(PdnBinaryWriter writeStream, SymbolArcElementModel arc)
        {
            // The arc payload is the base block followed by the arc record.
            WriteBasePolyLine(writeStream, arc);
            WriteSymbolArcRecord(writeStream, arc.Arc);
        }

        private ArcRecordModel ReadArcModel(PdnBinaryReader readStream)
        {
            // Arc record layout: two coordinates, the degenerate flag, then end angle, radius and
            // start angle, in that order.
            var symbolArcRecord = new ArcRecordModel
            {
                Coordinate0       = readStream.ReadCoordinateXyz(),
                Coordinate1       = readStream.ReadCoordinateXyz(),
                Degenerate        = readStream.ReadBoolean(),
                EndAngle          = readStream.ReadDouble(),
                Radius            = readStream.ReadDouble(),
                StartAngle        = readStream.ReadDouble()
            };


            return symbolArcRecord;
        }

        /// <summary>
        /// Shared prefix of every element payload: bound, Id as Int32, the ValidBound flag, then
        /// the coordinate list as a count plus entries. Id appears here a second time, after the
        /// tag written by WriteSymbolElementList.
        /// </summary>
        private void WriteBasePolyLine(PdnBinaryWriter writeStream, SymbolElementModel symbolElement)
        {
            writeStream.Write(symbolElement.Bound);
            writeStream.Write((int)symbolElement.Id);
            writeStream.Write(symbolElement.ValidBound);
            WriteCoordinateXyzList(writeStream, symbolElement.Coordinates);
        }

        private SymbolTextElementModel ReadSymbolTextElement(PdnBinaryReader readStream)
        {
            var symbol = new SymbolTextElementModel();

            ReadSymbolBasePolyLine(readStream, symbol);
            // Text-specific fields follow the base block in this order: center, color, rectangle,
            // transform, then a trailing ValidBound flag.
            symbol.CenterCoordinate = readStream.ReadCoordinateXyz();
            symbol.Color = readStream.ReadColor();
            symbol.RectangleModel = readStream.ReadMacroRectangle();
            symbol.TransRectangle = ReadTransformRecord(readStream);
            ((SymbolElementModel)symbol).ValidBound = readStream.ReadBoolean();

            return symbol;
        }

        private void WriteSymbolTextElement(PdnBinaryWriter writeStream, SymbolTextElementModel text)
        {
            WriteBasePolyLine(writeStream, text);
            writeStream.WriteCoordinateXyz(text.CenterCoordinate);
            writeStream.Write(text.Color);
            writeStream.Write(text.RectangleModel);
            WriteTransformRecord(writeStream, text.TransRectangle);
            // Written through the same base-typed cast and in the same last position as
            // ReadSymbolTextElement reads it.
            writeStream.Write(((SymbolElementModel)text).ValidBound);
        }

        private TransformRecord ReadTransformRecord(PdnBinaryReader readStream)
        {
            // Nine doubles in a fixed order; WriteTransformRecord writes the same nine in the same
            // sequence.
            var transRectangle = new TransformRecord
            {
                Height        = readStream.ReadDouble(),
                Width         = readStream.ReadDouble(),
                Rotation      = readStream.ReadDouble(),
                BaseX         = readStream.ReadDouble(),
                BaseY         = readStream.ReadDouble(),
                XOffset       = readStream.ReadDouble(),
                YOffset       = readStream.ReadDouble(),
                SinRotation   = readStream.ReadDouble(),
                CosRotation   = readStream.ReadDouble()
            };

            return transRectangle;
        }

        /// <summary>
        /// Field order must stay identical to ReadTransformRecord, or every later field of the text
        /// element and the following elements would be misread.
        /// </summary>
        private void WriteTransformRecord(PdnBinaryWriter writeStream, TransformRecord transRectangle)
        {
            writeStream.Write(transRectangle.Height);
            writeStream.Write(transRectangle.Width);
            writeStream.Write(transRectangle.Rotation);
            writeStream.Write(transRectangle.BaseX);
            writeStream.Write(transRectangle.BaseY);
            writeStream.Write(transRectangle.XOffset);
            writeStream.Write(transRectangle.YOffset);
            writeStream.Write(transRectangle.SinRotation);
            writeStream.Write(transRectangle.CosRotation);
        }

        private List<CoordinateModel> ReadCoordinateXyzList(PdnBinaryReader readStream)
        {
            var coordinates = new List<CoordinateModel>();

            // For a stored count of 3, the loop reads three coordinates. A zero or negative count
            // yields an empty list.
            var saveCount = readStream.ReadInt32();
            var readCount = 0;

            while (readCount < saveCount)
            {
                var symbolCoordinate = readStream.ReadCoordinateXyz();
                coordinates.Add(symbolCoordinate);
                readCount++;
            }

            return coordinates;
        }

        private void WriteCoordinateXyzList(PdnBinaryWriter writeStream, List<CoordinateModel> coordinates)
        {

            // The count goes ahead of the entries so that ReadCoordinateXyzList knows how many
            // coordinates to read.
            writeStream.Write(coordinates.Count);

            foreach (var coordinate in coordinates)
            {
                writeStream.WriteCoordinateXyz(coordinate);
            }
        }
    }
}
