namespace Brimeto.Solvarix.TypesAndEnums
{
    public enum CompressionQuality
    {
        /// <summary>
        /// If this is set, app-layer BackupManager will back-up all images, do not miss these.
        /// </summary>
        High = 100,
        /// <summary>
        /// The values are image quality percentages in the range 0 to 100, and High at 100 means no
        /// reduction.
        /// </summary>
        Medium = 80,
        Low = 50,
        /// <summary>
        /// The captured bytes are kept as they are, not re-encoded.
        /// </summary>
        Original = -1
    }
}
