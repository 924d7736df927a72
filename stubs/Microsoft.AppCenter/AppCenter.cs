// Stand-in for Microsoft.AppCenter (AppCenter.Start), Microsoft.AppCenter.Analytics (Analytics) and
// Microsoft.AppCenter.Crashes (Crashes, ErrorReport). A plain stand-in: nothing is sent anywhere,
// and as no crash is recorded, there is no last-session crash report.
using System;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static bool Configured { get; private set; }

        public static void Start(string appSecret, params Type[] services)
        {
            Configured = true;
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static Task<bool> HasCrashedInLastSessionAsync()
        {
            return Task.FromResult(false);
        }

        public static Task<ErrorReport> GetLastSessionCrashReportAsync()
        {
            return Task.FromResult<ErrorReport>(null);
        }
    }

    public class ErrorReport
    {
        public string StackTrace { get; set; }
    }
}
