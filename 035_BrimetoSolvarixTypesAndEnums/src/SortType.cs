/*
 * Lists sort directions; None is 0, so an unset SortType field reads as None.
 */
namespace Brimeto.Solvarix.TypesAndEnums
{
    public enum SortType
    {
        None,
        Ascending,
        Descending
    }
}
