namespace Brimeto.Solvarix.Core.Cloud.Sync.Enums
{
    /// <summary>
    /// State of a cloud transfer as the WebDAV repository logs it.
    /// </summary>
    public enum CloudOperationState
    {
        Completed
    }
}
