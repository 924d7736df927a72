namespace Brimeto.OBVANEX.Dialog.Common
{
    /// <summary>
    /// The kind of thumbnail to create.
    /// </summary>
    public enum ThumbnailType
    {
        /// <summary>
        /// The values are set explicitly, so stored or passed numbers keep their meaning when
        /// members are reordered.
        /// </summary>
        FeatureList = 0,
        ImageElement = 1,
        Signature = 2,
        Sketch = 3,
    }
}
