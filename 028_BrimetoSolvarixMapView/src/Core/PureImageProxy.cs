/*
 * Abstract factory that builds PureImage objects from byte arrays, files or Android bitmaps, and
 * writes an image to a stream.
 */
using System.IO;

namespace Brimeto.Solvarix.MapView.Core
{
    public abstract class PureImageProxy
    {
        public abstract PureImage FromArray(byte[] data);

        public abstract PureImage FromFile(string path, bool useOriginalSize);

        public abstract bool Save(Stream stream, PureImage image);

        public abstract PureImage FromBitmap(Android.Graphics.Bitmap bitmap);
    }
}
