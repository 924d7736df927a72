/*
 * Processor task states, Unknown (0) through Canceled (6), in declared order.
 */
namespace Brimeto.Solvarix.Core.Cloud.Sync.Processor
{
    public enum ProcessorTaskStatus
    {
        Unknown,
        New,
        Submitted,
        InProcess,
        Successful,
        Failed,
        Canceled
    }
}
