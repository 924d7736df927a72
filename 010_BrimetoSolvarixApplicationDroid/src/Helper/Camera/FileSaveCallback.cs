/*
 * Reports through PictureTaken whether the camera view delivered a saved file. A null file, or one
 * that does not exist on disk, counts as a failure.
 */
using System;
using Com.Telvavo.Cameraview;
using Java.IO;
using Java.Lang;
using Object = Java.Lang.Object;

namespace Brimeto.Solvarix.Application.Droid.Helper.Camera
{
    public class FileSaveCallback : Object, IFileCallback
    {
        public event EventHandler<bool> PictureTaken;

        protected virtual void OnPictureTaken(bool successful)
        {
            PictureTaken?.Invoke(this, successful);
        }

        public void OnFileReady(File? file)
        {
            bool success = file != null && file.Exists();
            OnPictureTaken(success);
        }
    }
}
