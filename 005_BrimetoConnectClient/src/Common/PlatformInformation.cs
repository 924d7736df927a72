/*
 * Gathers the values that describe this client and its host: the assembly version of a given type,
 * the runtime version, the operating system name and version, the architecture, and the entry
 * application's name and version. Every method is stateless and reads the runtime or reflection on
 * each call.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Brimeto.Connect.Client.Common
{
    /// <summary>
    /// Platform and client details sent with every request in the User-Agent and client headers.
    /// </summary>
    public static class PlatformInformation
    {
        public static string GetClientVersion(Type type)
        {
            var assembly = type.GetTypeInfo().Assembly;
            // The informational version is preferred because it can carry text beyond the four
            // numeric parts. When the attribute is absent or empty, the numeric assembly version
            // is used, and null comes back if that is missing too.
            var informational = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
            return string.IsNullOrEmpty(informational) ? assembly.GetName().Version?.ToString() : informational;
        }

        public static string GetFrameworkVersion()
        {
            return System.Environment.Version.ToString();
        }

        public static string GetOSName()
        {
            // Checks run in this order and the first match wins; anything unmatched reports
            // Unknown.
            if (OperatingSystem.IsAndroid()) return "Android";
            if (OperatingSystem.IsIOS()) return "iOS";
            if (OperatingSystem.IsWindows()) return "Windows";
            if (OperatingSystem.IsMacOS()) return "macOS";
            if (OperatingSystem.IsLinux()) return "Linux";
            return "Unknown";
        }

        public static string GetOSVersion()
        {
            return System.Environment.OSVersion.Version.ToString();
        }

        public static string GetArch()
        {
            return RuntimeInformation.OSArchitecture.ToString();
        }

        /// <summary>
        /// The application using the client: its entry assembly name and version.
        /// </summary>
        public static string GetApplicationIdHeader()
        {
            var name = Assembly.GetEntryAssembly()?.GetName();
            return name == null ? null : $"{name.Name}/{name.Version}";
        }
    }
}
