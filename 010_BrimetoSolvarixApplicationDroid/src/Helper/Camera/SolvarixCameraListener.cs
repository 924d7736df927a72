using System;

using Android.OS;

using Com.Telvavo.Cameraview;
using Com.Telvavo.Cameraview.Controls;

using Java.IO;

using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;

using File = Java.IO.File;

namespace Brimeto.Solvarix.Application.Droid.Helper.Camera
{
    /// <summary>
    /// Camera listener that hands each captured picture to a file, either as the raw bytes or
    /// re-encoded at the chosen quality, and reports success and camera errors as .NET events.
    /// </summary>
    public class SolvarixCameraListener : CameraListener
    {
        #region *** Data members ***

        /// <summary>
        ///     Reference to the diagnostics instance.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics _diagnostics;

        #endregion

        #region *** Events ***

        /// <summary>
        ///     Raised when a picture has been taken.
        /// </summary>
        public event EventHandler<bool> PictureTaken;

        /// <summary>
        ///     Raised when the camera encounters an exception.
        /// </summary>
        public event EventHandler<CameraException> ExceptionThrown;

        #endregion

        #region *** Properties ***

        /// <summary>
        ///     Quality of the storage image file (0-100).
        /// </summary>
        public CompressionQuality CompressionQuality { get; set; }

        /// <summary>
        ///     Full path to the images destination folder.
        /// </summary>
        public string ImageDestinationPath { get; set; }

        #endregion

        #region *** Constructors ***

        /// <summary>
        ///     C'tor.
        /// </summary>
        public SolvarixCameraListener() : this(DependencyManager.Get<IDiagnostics.IDiagnostics>())
        {
        }

        /// <summary>
        ///     C'tor.
        /// </summary>
        /// <param name="diagnostics">
        ///     Reference to the diagnostics instance.
        /// </param>
        public SolvarixCameraListener(IDiagnostics.IDiagnostics diagnostics)
        {
            _diagnostics = diagnostics;
        }

        #endregion

        #region *** Event handlers ***

        /// <summary>
        ///     Raises the <see cref="PictureTaken" /> event.
        /// </summary>
        /// <param name="successful">
        ///     Value indicates whether the attempt to take a picture was successful.
        /// </param>
        protected virtual void OnPictureTaken(bool successful)
        {
            // Copies the delegate to a local so a handler unsubscribing on another thread cannot
            // null it between the check and the call.
            EventHandler<bool> pictureTaken = PictureTaken;

            if (pictureTaken == null)
                return;

            pictureTaken(this, successful);
        }

        /// <summary>
        ///     Raises the <see cref="ExceptionThrown" /> event.
        /// </summary>
        /// <param name="exception"></param>
        protected virtual void OnExceptionThrown(CameraException exception)
        {
            EventHandler<CameraException> exceptionThrown = ExceptionThrown;

            if (exceptionThrown == null)
                return;

            exceptionThrown(this, exception);
        }

        #endregion

        #region *** Overrides of CameraListener ***

        /// <summary>
        ///     Override to handle pictures that are ready.
        /// </summary>
        /// <param name="result">
        ///     Captured picture.
        /// </param>
        public override void OnPictureTaken(PictureResult result)
        {
            // Original quality writes the captured bytes straight to the file; any other quality
            // decodes to a bitmap and re-encodes, which costs memory and time.
            if (CompressionQuality == CompressionQuality.Original)
            {
                var callback = new FileSaveCallback();

                // The result arrives later on the callback, so success is forwarded from there
                // rather than reported here.
                callback.PictureTaken += OnPictureTaken;

                // ImageDestinationPath is used as the file itself, so it must be set to a full
                // file path before a picture is taken.
                result.ToFile(new File(ImageDestinationPath), callback);
            }
            else
            {
                var callback = new BitmapCallback(CompressionQuality, ImageDestinationPath);

                callback.PictureTaken += OnPictureTaken;

                // Decodes at the picture's own width and height, so the bitmap is never scaled
                // down before compression.
                result.ToBitmap(result.Size.Width, result.Size.Height, callback);
            }
        }

        private void OnPictureTaken(object sender, bool successful)
        {
            OnPictureTaken(successful);
        }

        public override void OnCameraError(CameraException exception)
        {
            // The base handler runs first; subscribers are notified afterwards.
            base.OnCameraError(exception);

            OnExceptionThrown(exception);
        }

        #endregion
    }
}
