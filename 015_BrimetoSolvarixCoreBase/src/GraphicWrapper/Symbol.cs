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
    }
}
