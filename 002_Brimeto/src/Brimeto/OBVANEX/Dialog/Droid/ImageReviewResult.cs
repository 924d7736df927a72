namespace Brimeto.OBVANEX.Dialog.Droid
{
    using Android.Content;

    /// <summary>
    /// Contains the outcome of reviewing an image.
    /// </summary>
    public class ImageReviewResult
    {
        /// <summary>
        /// Gets or sets a value indicating whether the image was replaced.
        /// </summary>
        public bool Replaced { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the image was deleted.
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        /// Returns an <see cref="ImageReviewResult"/> object from the supplied <see cref="Intent"/>.
        /// </summary>
        /// <param name="intent">The intent.</param>
        /// <returns>An <see cref="ImageReviewResult"/> object.</returns>
        public static ImageReviewResult FromIntent(Intent intent)
        {
            // A missing extra reads as false, so an intent without these keys means the image was
            // kept unchanged. Both flags false is the outcome when the user leaves without
            // choosing; the fragment only ever sets one of them true.
            return new ImageReviewResult()
            {
                Replaced = intent.GetBooleanExtra("replaced", false),
                Deleted = intent.GetBooleanExtra("deleted", false),
            };
        }
    }
}
