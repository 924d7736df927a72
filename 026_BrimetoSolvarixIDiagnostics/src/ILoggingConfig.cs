/*
 * Holds the on and off switches for each diagnostics category, plus a start time and a default
 * send address. StartTime and DefaultToAddress are read-only.
 */
namespace Brimeto.Solvarix.IDiagnostics
{
    public interface ILoggingConfig
    {
        string StartTime { get; }
        string DefaultToAddress { get; }
        bool CommonLogging { get; set; }
        bool GNSSLogging { get; set; }
        bool TSLogging { get; set; }
        bool MapLogging { get; set; }
        bool LaunchpadLogging { get; set; }
        bool RTKLogging { get; set; }
        bool MemoryLogging { get; set; }
        bool Diagnostics { get; set; }
    }
}
