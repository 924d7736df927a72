using Android.Graphics;
using Size = System.Drawing.Size;

namespace Brimeto.OBVANEX.Dialog.Common
{
    /// <summary>
    /// Creates and loads thumbnail images, see <see cref="ThumbnailType"/>
    /// </summary>
    public interface IThumbnailHandler
    {
        /// <summary>
        /// Gets the thumbnail file extension.
        /// </summary>
        string FileExtension { get; }

        /// <summary>
        /// Gets the thumbnail size.
        /// </summary>
        /// <param name="type">Specifies the <see cref="ThumbnailType"/></param>
        /// <returns><see cref="Size"/></returns>
        Size GetSize(ThumbnailType type);

        /// <summary>
        /// Loads a <see cref="Bitmap"/> from a file
        /// </summary>
        /// <param name="thumbnailFileName">The file path and filename</param>
        /// <returns><see cref="Bitmap"/></returns>
        Bitmap FromFile(string thumbnailFileName);

        /// <summary>
        /// Creates a <see cref="Bitmap"/> from the specified <paramref name="source"/> <see cref="Bitmap"/>
        /// </summary>
        /// <param name="type">Specifies the <see cref="ThumbnailType"/></param>
        /// <param name="source">The source <see cref="Bitmap"/></param>
        /// <param name="thumbnailFileName">The file path name to save the resulting <see cref="Bitmap"/></param>
        /// <returns><see cref="Bitmap"/></returns>
        Bitmap CreateThumbnail(ThumbnailType type, Bitmap source, string thumbnailFileName);

        /// <summary>
        /// Creates a <see cref="Bitmap"/> from the specified source file
        /// </summary>
        /// <param name="type">Specifies the <see cref="ThumbnailType"/></param>
        /// <param name="sourceFileName">The file path name of the source file</param>
        /// <param name="thumbnailFileName">The file path name to save the resulting <see cref="Bitmap"/></param>
        /// <returns><see cref="Bitmap"/></returns>
        Bitmap CreateThumbnail(ThumbnailType type, string sourceFileName, string thumbnailFileName);
    }
}
