/*
 * Sync states from Unknown (0) to Synchronized (6), in declared order.
 */
namespace Brimeto.Solvarix.Core.Cloud.Sync.Enums
{
    public enum SyncStatus
    {
        Unknown,
        Fetching,
        ClientOnly,
        ServerOnly,
        ServerNewer,
        ClientNewer,
        Synchronized
    }
}
