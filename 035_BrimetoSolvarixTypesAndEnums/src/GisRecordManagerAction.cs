/*
 * Lists actions for GIS records; None is 0, so it is the default value.
 */
namespace Brimeto.Solvarix.TypesAndEnums
{
    public enum GisRecordManagerAction
    {
        None,
        ZoomTo,
    }
}
