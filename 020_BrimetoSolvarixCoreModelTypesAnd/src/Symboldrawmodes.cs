/*
 * Symbol placement modes start at 1, so 0 matches neither mode.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum Symboldrawmodes
    {
        SYM_BYEYE = 1,
        SYM_BYANCHOR = 2 /*new!*/
    }
}
