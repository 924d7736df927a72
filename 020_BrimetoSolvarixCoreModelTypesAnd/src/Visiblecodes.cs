/*
 * Visibility levels that rise from none (0) through part (1) to full (2).
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum Visiblecodes
    {
        VISIBLE_NONE = 0,
        VISIBLE_PART = 1,
        VISIBLE_FULL = 2
    }
}
