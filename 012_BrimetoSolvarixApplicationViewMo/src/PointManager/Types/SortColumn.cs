/*
 * Columns a point list can be sorted by. None is 0 and so is the enum's default value.
 */
namespace Brimeto.Solvarix.Application.ViewModels.PointManager.Types
{
    public enum SortColumn
    {
        None,
        PointNumber,
        Code,
        Easting,
        Northing,
        Elevation,
        Type
    }
}
