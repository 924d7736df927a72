/*
 * Builds the rotated, offset bounds of a placed symbol by passing its macro rectangle, first node
 * and base symbol data to SolvarixCogo.Transform2DBound.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;

namespace Brimeto.Solvarix.Mathematics
{
    public static class BoundingBox
    {
        private static RectangleBoxModel CalculateBoundingBox(SymbolGraphicModel symbolGraphicModel,
            Dictionary<int, CoordinateModel> coordinateDictionary, Storage.Core.Model.Symbol.BaseSymbolModel baseSymbol)
        {
            // The first node index anchors the symbol, so it must be a key in coordinateDictionary
            // or the indexer throws KeyNotFoundException.
            var basePoint = coordinateDictionary[symbolGraphicModel.NodeIndices[0]];

            // Rotation is passed both raw and as its degree-based cosine and sine, together with
            // the base symbol's own base point and Bound.
            return SolvarixCogo.Transform2DBound(new Storage.Core.Model.Symbol.TransformRecord
            {
                Height = symbolGraphicModel.MacroRectangle.Height,
                Width = symbolGraphicModel.MacroRectangle.Width,
                Rotation = symbolGraphicModel.MacroRectangle.Rotation,
                XOffset = basePoint.X,
                YOffset = basePoint.Y,
                CosRotation = SolvarixMath.cos_degree(symbolGraphicModel.MacroRectangle.Rotation),
                SinRotation = SolvarixMath.sin_degree(symbolGraphicModel.MacroRectangle.Rotation),
                BaseX = baseSymbol.BaseX, BaseY = baseSymbol.BaseY
            }, baseSymbol.Bound);
        }
    }
}
