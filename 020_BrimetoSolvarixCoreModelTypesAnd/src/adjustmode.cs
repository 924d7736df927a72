/*
 * Adjustment modes, from none at 0 through edit at 6.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum adjustmode
    {
        none = 0,
        move = 1,
        height = 2,
        width = 3,
        angle = 4,
        size = 5,
        edit = 6
    }
}
