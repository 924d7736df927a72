/*
 * Editing actions numbered 200-205, above every Searchmode value (3-109), so the two enums never
 * share a number.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum Searcheditingtypes
    {
        SEARCH_DELETE = 200,
        SEARCH_EXPLODE = 201,
        SEARCH_ADJUST = 202,
        SEARCH_SPECIAL = 203,
        SEARCH_EDITTEXT = 204,
        SEARCH_SIMPLESELECT = 205
    }
}
