namespace Brimeto.OBVANEX.Dialog.Droid
{
    /// <summary>
    /// Interface to be implemented by calling activity
    /// for while <see cref="ImageReviewActivity"/> is active
    /// </summary>
    public interface IImageReviewActivity
    {
        /// <summary>
        /// Called when <see cref="ImageReviewActivity"/> returns a result
        /// </summary>
        /// <param name="replaced">True if the image was replaced</param>
        /// <param name="deleted">True if the image was deleted</param>
        void OnResult(bool replaced, bool deleted);
    }
}
