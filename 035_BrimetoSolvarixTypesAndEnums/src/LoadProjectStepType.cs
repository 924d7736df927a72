/*
 * Names the project-loading steps: Verify through StartingMap take values 0 to 6, and
 * CancelLoading is 999.
 */
namespace Brimeto.Solvarix.TypesAndEnums
{
    public enum LoadProjectStepType
    {
        Verify,
        Repair,
        Loading,
        Template,
        Crs,
        Tgl,
        StartingMap,
        CancelLoading = 999
    }
}
