/*
 * Adds no members; it relies only on the inherited element data.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Symbol
{
    public class SymbolLineElementModel : SymbolElementModel
    {
        
    }
}
