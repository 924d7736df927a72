/*
 * Declares the contract for a diagnostics service that writes categorized log entries, holds
 * device and app details, handles project-save and log-file housekeeping, and sends collected
 * diagnostics to a given address. Most category methods come as overloads taking a plain comment,
 * a source plus message, or an exception with an optional message. Because the interface extends
 * IDisposable, whoever owns an instance must dispose it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.IDiagnostics
{
    public interface IDiagnostics : IDisposable
    {
        void TSDiagnostics(string comment);
        void GNSSDiagnostics(string comment);
        void GNSSDiagnostics(string source, string message);
        void GNSSDiagnostics(Exception exception, string message = "");
        void PerformanceDiagnostics(string comment);
        void ResectionDiagnostics(string comment);
        void LaunchpadDiagnostics(string comment);
        void LaunchpadDiagnostics(string source, string message);
        void LaunchpadDiagnostics(Exception exception, string message = "");
        /// <summary>
        /// Only the Common overloads take a DiagnosticsLevel, and it defaults to Normal when
        /// omitted.
        /// </summary>
        void CommonDiagnostics(string comment, DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal);
        void CommonDiagnostics(string source, string message, DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal);
        void CommonDiagnostics(Exception exception, string message = "", DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal);
        /// <summary>
        /// This overload takes several messages under one source in a single call.
        /// </summary>
        void CommonDiagnostics(string source, List<string> messageList, DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal);
        void MemoryDiagnostics(string comment);
        void MemoryDiagnostics(string source, string message);
        /// <summary>
        /// These are declared as a start and stop pair around the MapDiagnostics calls that follow.
        /// </summary>
        void MapDiagnosticsStart();
        void MapDiagnosticsStop();
        void MapDiagnostics(string comment);
        void MapDiagnostics(string source, string message);
        void MapDiagnostics(Exception ex, string message = "");
        /// <summary>
        /// Start and Finish both take a caller string, and Finish reports through its bool whether
        /// the save succeeded.
        /// </summary>
        void SaveProjectDiagnosticsStart(string projectName, string caller);
        bool CheckForUnfinishedProjectDiagnosticFile();
        void SaveProjectDiagnosticsFinish(bool successful, string caller);
        void SaveProjectDiagnostics(Dictionary<string,string> content);
        void ClearLoggingFiles(int days);
        /// <summary>
        /// The parameters argument defaults to null, so an implementation has to accept a call that
        /// passes only a function name.
        /// </summary>
        void CommonEvent(string function, IDictionary<string, string> parameters = null);

        void tpdiagwriteClocked(string s);
        ITelviTroParam GetLogParam();
        /// <summary>
        /// Takes a long byte count but returns an int, so the megabyte value has to fit in the int
        /// range.
        /// </summary>
        int ToMBytes(long bytes);

        void tpdiagwrite(string s);
        void tpdiagstart();

        void DiagnosticsId(string userId);

        /// <summary>
        /// Only a getter is exposed here, so callers change the logging switches on the returned
        /// object rather than replacing it.
        /// </summary>
        ILoggingConfig LoggingConfig { get; }
        DiagnosticsLevel DiagnosticsLevel { get; set; }
        bool GNSSdiagstarted { get; }
        string DeviceName { get; set; }
        string DeviceSerial { get; set; }
        string OsReleaseVersion { get; set; }
        string OsSdkVersion { get; set; }
        string DeviceManufacturer { get; set; }
        string DeviceArchitecture { get; set; }
        string AppVersion { get; set; }
        int AppBuildNumber { get; set; }
        string UserId { get; }
        string LicenseType { get; set; }
        string StartTime { get; }

        /// <summary>
        /// Both send methods return a Task, so a caller must await them to see their completion or
        /// failure.
        /// </summary>
        Task SendDiagnosticFilesToSolvarix(string address, string comment, bool crash, string diagnosticLabel);
        Task SendStoreDiagnosticsToSolvarix(string address, string comment, string backupPath);
        /// <summary>
        /// The nullable bool lets a caller pass null as well as true or false.
        /// </summary>
        void SetupTELVITRO(bool? isProductionEnvironment);
    }
}
