/*
 * Text draw modes 1-3; the value 0, which an unassigned field holds, names none of them.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum Textdrawmode
    {
        TXT_NORMAL = 1,
        TXT_FORCEBASE = 2,
        TXT_FORCERECT = 3
    }
}
