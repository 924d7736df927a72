using Android.App;
using Android.Content;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    public partial class DeviceName_Android : IDeviceName
    {
        /// <summary>
        /// True when the device supports OpenGL ES 3.0 or later, which the map needs.
        /// ReqGlEsVersion holds the major version in the high 16 bits and the minor version in the
        /// low 16 bits, so 0x30000 means 3.0.
        /// </summary>
        public bool DetectOpenGLES30()
        {
            var activityManager = (ActivityManager)global::Android.App.Application.Context.GetSystemService(Context.ActivityService);
            var configurationInfo = activityManager.DeviceConfigurationInfo;
            return configurationInfo.ReqGlEsVersion >= 0x30000;
        }
    }
}
