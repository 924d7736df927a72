/*
 * A symbol element that also records which PatternElement to draw. The value is the enum default
 * until set and is not validated.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Symbol
{
    public class SymbolPointElementModel : SymbolElementModel
    {
        private PatternElement PatternElementField;

        public PatternElement PatternElement
        {
            get
            {
                return this.PatternElementField;
            }
            set
            {
                this.PatternElementField = value;
            }
        }
    }
}
