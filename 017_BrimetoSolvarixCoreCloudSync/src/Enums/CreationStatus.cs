/*
 * Project creation outcomes: Successful, StatusNotReported and four failure kinds.
 */
namespace Brimeto.Solvarix.Core.Cloud.Sync.Enums
{
    public enum CreationStatus
    {
        FailedUnknown,
        FailedInvalidParameter,
        FailedSolvarixProjectAlreadyExists,
        FailedProcessor,
        StatusNotReported,
        Successful
    }
}
