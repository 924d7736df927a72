namespace Brimeto.Solvarix.Core.Cloud.Sync.Enums
{
    public enum TodoStatus
    {
        NEW,
        IN_PROGRESS,
        WAITING,
        RESOLVED,
        COMPLETE
    }
}
