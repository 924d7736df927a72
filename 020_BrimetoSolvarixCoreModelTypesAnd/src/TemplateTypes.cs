/*
 * Template choices, implicitly 0 to 3 in declaration order.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum TemplateTypes
    {
        existing,
        autoCreate,
        noSelection,
        download
    }
}
