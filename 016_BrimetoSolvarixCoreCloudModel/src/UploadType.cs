namespace Brimeto.Solvarix.Core.Cloud.Model
{
    /// <summary>
    /// What an upload option does: upload the project alone, or with a comment.
    /// </summary>
    public enum UploadType
    {
        UploadOnly,
        Comment
    }
}
