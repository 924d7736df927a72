/*
 * Holds camera settings as plain get/set properties: a flash mode that starts as Auto, a separate
 * flash mode string that starts empty, and a camera id, with no validation.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class CameraModeManager
    {
        private CameraFlashMode cameraFlashMode = CameraFlashMode.Auto;

        private string cameraFlashModeString = string.Empty;

        /// <summary>
        /// Has no initializer, so CameraId returns null until it is set, unlike the flash mode
        /// string, which starts empty.
        /// </summary>
        private string cameraId;

        public string CameraFlashModeString
        {
            get
            {
                return cameraFlashModeString;
            }
            set
            {
                cameraFlashModeString = value;
            }
        }

        /// <summary>
        /// CameraFlashModeString is stored apart from it and is not updated when the mode changes.
        /// </summary>
        public CameraFlashMode CameraFlashMode
        {
            get
            {
                return cameraFlashMode;
            }
            set
            {
                cameraFlashMode = value;
            }
        }

        public string CameraId
        {
            get
            {
                return cameraId;
            }
            set
            {
                cameraId = value;
            }
        }
    }
}
