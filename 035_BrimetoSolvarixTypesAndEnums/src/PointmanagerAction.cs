/*
 * Lists actions for points; None is 0, so it is the default value.
 */
namespace Brimeto.Solvarix.TypesAndEnums
{
    public enum PointManagerAction
    {
        None,
        ZoomTo,
        Stakeout,
    }
}
