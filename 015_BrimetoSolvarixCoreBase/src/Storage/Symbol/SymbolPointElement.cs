/*
 * Point element built from one coordinate or from an existing model. It keeps the base empty
 * GeneratePoly, so Explode returns one empty list for it.
 */
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage.Symbol
{
    public class SymbolPointElement : SymbolElement
    {
        public PatternElement ptype;

        public SymbolPointElement(CoordinateModel c, PatternElement ptype) : base(c, SymbolType.SYMBOL_POINT)
        {
        }

        public SymbolPointElement(SymbolPointElementModel symbolPointElementModel)
        {
            SymbolElementModel = symbolPointElementModel;
        }
    }
}
