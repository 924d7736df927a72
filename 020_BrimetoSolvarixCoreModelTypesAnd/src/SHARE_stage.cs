/*
 * Share progress stages, numbered in order from IDLE at 0 to FAILURE at 5.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum SHARE_stage
    {
        IDLE = 0,
        SAVINGSURVEY = 1,
        EXPORTING_ACAD = 2,
        UPLOADING = 3,
        SUCCESS = 4,
        FAILURE = 5
    }
}
