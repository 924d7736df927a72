/*
 * A symbol element whose curve is a list of SymbolBezierElementModel items, each itself a
 * SymbolElementModel. The list is null until a caller assigns one.
 */
using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Symbol
{
    public class SymbolBezierCurveElementModel : SymbolElementModel
    {
        private List<SymbolBezierElementModel> SymbolBezierElementListField;

        public List<SymbolBezierElementModel> SymbolBezierElementList
        {
            get
            {
                return this.SymbolBezierElementListField;
            }
            set
            {
                this.SymbolBezierElementListField = value;
            }
        }
    }
}
