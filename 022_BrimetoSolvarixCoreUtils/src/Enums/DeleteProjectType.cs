namespace Brimeto.Solvarix.Core.Utils.Enums
{
    /// <summary>
    /// Use this to select how the project shall be deleted.
    /// It can be either deleted "locally" (only in Solvarix) or from the "cloud" (location as registered). Or from both.
    /// </summary>
    public enum DeleteProjectType
    {
        /// <summary>
        /// DeleteLocalAndCloud is a separate value, not a combination of flags, and None is 3
        /// rather than 0.
        /// </summary>
        DeleteLocal = 0,
        DeleteCloud = 1,
        DeleteLocalAndCloud = 2,
        None = 3
    }
}
