/*
 * Fixed string key names for the diagnostics id, app version, app build number, device serial and
 * license type entries.
 */
namespace Brimeto.Solvarix.IDiagnostics
{
    public static class DiagnosticKeys
    {
        public static readonly string DiagnosticsId = "Diagnostics_Id";
        public static readonly string AppVersion = "App_Version";
        public static readonly string AppBuildNumber = "App_BuildNumber";
        public static readonly string DeviceSerial = "Device_Serial";
        public static readonly string LicenseType = "License_Type";
    }
}
