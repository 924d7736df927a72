using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;

namespace Brimeto.Solvarix.Core.Base.Storage.Symbol
{
    /// <summary>
    /// The symbol a symbol graphic currently shows: a working copy of the stored symbol model
    /// (name, base, anchors, bound, named layer, elements); it stands wherever the model is asked for.
    /// </summary>
    public class Symbol : BaseSymbolModel
    {
        public Symbol(BaseSymbolModel model)
        {
            if (model == null) return;
            BaseX = model.BaseX;
            BaseY = model.BaseY;
            Anchor1 = model.Anchor1;
            Anchor2 = model.Anchor2;
            Bound = model.Bound;
            GisIndex = model.GisIndex;
            InvalidId = model.InvalidId;
            Name = model.Name;
            UseNamedLayer = model.UseNamedLayer;
            NamedLayer = model.NamedLayer;
            SRec = model.SRec;
            SymbolElements = model.SymbolElements;
        }

        /// <summary>
        /// The outlines of the symbol placed by tsym: one polyline for each line or polyline
        /// element that gives one; points and texts have no outline.
        /// </summary>
        public List<List<CoordinateModel>> Explode(TransformRecord tsym)
        {
            var result = new List<List<CoordinateModel>>();
            if (SymbolElements == null) return result;
            foreach (var elementModel in SymbolElements)
            {
                SymbolElement element = elementModel switch
                {
                    SymbolLineElementModel line => new SymbolLineElement(line),
                    SymbolPolyLineElementModel polyLine => new SymbolPolyLineElement(polyLine),
                    _ => null
                };
                if (element == null) continue;
                foreach (var poly in element.Explode(tsym))
                {
                    if (poly.Count > 0) result.Add(poly);
                }
            }
            return result;
        }
    }
}
