namespace Brimeto.Solvarix.Tools
{
    /// <summary>
    /// Sharing settings of the session (Solvarix.ShareConfig); no caller reads members of it yet.
    /// </summary>
    public class ShareConfig
    {
    }
}
