/*
 * Line element whose shape is its stored coordinates in order. The two-point constructor yields a
 * model with both points and a bound covering them.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage.Symbol
{
    public class SymbolLineElement : SymbolElement
    {
        public SymbolLineElement(SymbolLineElementModel symbolLineElementModel)
        {
            SymbolElementModel = symbolLineElementModel;
        }

        public SymbolLineElement(CoordinateModel c0, CoordinateModel c1) : base(c0, SymbolType.SYMBOL_LINE)
        {
            Add(c1);
        }

        public override List<CoordinateModel> GeneratePoly(TransformRecord tsym)
        {
            // Fewer than two coordinates cannot form a line, so Explode then returns one empty
            // list.
            if (SymbolElementModel.Coordinates.Count < 2) {
                return new List<CoordinateModel>();
            }

            var newList = new List<CoordinateModel>();
            foreach (var tempCoordinates in SymbolElementModel.Coordinates)
                newList.Add(tempCoordinates);
            return newList;
        }
    }
}
