// Stand-in for the outside Brimeto.Diagnostics logging library used by Brimeto.Connect.Client:
// the shared logger writes each message, built only when logged, to System.Diagnostics.Trace.
using System;
using System.Diagnostics;

namespace Brimeto.Diagnostics
{
    public enum LogLevel
    {
        Debug,
        Warning,
        Error,
    }

    public static class Logging
    {
        public static Logger Logger { get; } = new Logger();
    }

    public class Logger
    {
        public void Log(LogLevel level, Func<string> message)
        {
            Trace.WriteLine($"{DateTime.UtcNow:O} {level}: {message?.Invoke()}");
        }
    }
}
