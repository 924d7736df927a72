/*
 * Writes a bitmap delivered by the camera view to a fixed file path as a JPEG and reports the
 * outcome through PictureTaken. The quality comes from the constructor, and a missing bitmap is
 * reported as a failure without touching the file.
 */
using System;
using System.IO;
using Android.Graphics;
using Com.Telvavo.Cameraview;
using Java.Lang;
using Brimeto.Solvarix.TypesAndEnums;
using Object = Java.Lang.Object;

namespace Brimeto.Solvarix.Application.Droid.Helper.Camera
{
    public class BitmapCallback : Object, IBitmapCallback
    {
        #region Event

        public event EventHandler<bool> PictureTaken;

        #endregion

        #region Protected Methods

        protected virtual void OnPictureTaken(bool successful)
        {
            PictureTaken?.Invoke(this, successful);
        }

        #endregion

        #region Fields

        private readonly CompressionQuality m_compressionQuality;

        private readonly string m_imageDestinationPath;

        #endregion

        #region Constructor

        public BitmapCallback(CompressionQuality compressionQuality, string imageDestinationPath)
        {
            m_compressionQuality = compressionQuality;
            m_imageDestinationPath = imageDestinationPath;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Being async void, the call returns to the camera view at the first await, so subscribers
        /// learn the result only later through PictureTaken.
        /// </summary>
        public async void OnBitmapReady(Bitmap? bitmap)
        {
            if(bitmap == null)
            {
                OnPictureTaken(false);
                return;
            }

            // File.OpenWrite does not truncate, so without this delete a shorter JPEG would leave
            // trailing bytes from an older, larger file.
            if(System.IO.File.Exists(m_imageDestinationPath))
            {
                System.IO.File.Delete(m_imageDestinationPath);
            }

            await using(FileStream fileStream = System.IO.File.OpenWrite(m_imageDestinationPath))
            {
                // The enum's numeric value is passed unchanged as the JPEG quality argument.
                int quality = (int)m_compressionQuality;
                bool success = await bitmap.CompressAsync(Bitmap.CompressFormat.Jpeg, quality, fileStream);

                // The bitmap is disposed before the event is raised, so subscribers must not use
                // it.
                bitmap.Dispose();

                OnPictureTaken(success);
            }
        }

        #endregion
    }
}
