/*
 * UNKNOWN comes first, so an unset unit defaults to it.
 */
namespace Brimeto.Solvarix.Core.Cloud.Model.Export
{
    public enum UnitType
    {
        UNKNOWN, METRES, FEET, USFEET, DEGREE
    }
}
