/*
 * Forwards debug messages to Android's logcat under the caller's tag, implementing ILog.
 */
using Android.Util;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    public class Log_Android:ILog
    {
        public void Debug(string tag, string message)
        {
            Android.Util.Log.Debug(tag, message);
        }
    }
}
