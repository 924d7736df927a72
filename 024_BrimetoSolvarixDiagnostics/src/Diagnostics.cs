/*
 * Every public logging method here funnels into Write. Write always forwards the message to the
 * platform log, and appends a time-stamped line to the area's file only when that area's switch is
 * on and a log folder exists; one lock covers the appends of all areas. Some areas borrow another
 * area's switch, and GNSS lines from tpdiagwrite also need tpdiagstart to have run first. A
 * project save is bracketed by SaveProjectDiagnosticsStart and SaveProjectDiagnosticsFinish, which
 * create and remove a marker file that CheckForUnfinishedProjectDiagnosticFile looks for.
 * SendDiagnosticFilesToSolvarix packs the whole log folder into a zip in the temp folder, and
 * ClearLoggingFiles deletes old log files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;

namespace Brimeto.Solvarix.Diagnostics
{
    /// <summary>
    /// The app's diagnostics: each area (common, GNSS, TS, map, launchpad, memory) writes time-stamped lines to
    /// its own file in the log folder, named after the session start, when its switch in LoggingConfig is on;
    /// every line also goes to the platform log. The platform flavour adds the telemetry set-up.
    /// </summary>
    public class Diagnostics : IDiagnostics.IDiagnostics
    {
        /// <summary>
        /// The marker file lives in the log folder. It does not match the "*.log" pattern, so
        /// ClearLoggingFiles leaves it, but the diagnostics archive takes it along with every other
        /// file.
        /// </summary>
        private const string UnfinishedProjectFile = "SaveProject.unfinished";

        private readonly ILog _log;
        private readonly IFolderProvider.IFolderProvider _folderProvider;
        /// <summary>
        /// One lock for all areas, so appends from different threads never interleave within this
        /// instance.
        /// </summary>
        private readonly object _lock = new object();
        private readonly LoggingConfig _loggingConfig = new LoggingConfig();
        /// <summary>
        /// Holds the time of the last clocked line, or of tpdiagstart. Until one of them runs, it
        /// holds the construction time.
        /// </summary>
        private DateTime _clock = DateTime.Now;
        /// <summary>
        /// Set only by ManageLogging once the environment is known. SetupTELVITRO passes null here.
        /// </summary>
        private object _tracker;

        /// <summary>
        /// Both arguments may be null. The log call uses ?. and a missing folder provider makes
        /// LogDir null, which turns every file operation into a no-op.
        /// </summary>
        public Diagnostics(ILog log, IFolderProvider.IFolderProvider folderProvider)
        {
            _log = log;
            _folderProvider = folderProvider;
        }

        public ILoggingConfig LoggingConfig => _loggingConfig;
        public DiagnosticsLevel DiagnosticsLevel { get; set; } = DiagnosticsLevel.Normal;
        public bool GNSSdiagstarted { get; private set; }
        public string DeviceName { get; set; }
        public string DeviceSerial { get; set; }
        public string OsReleaseVersion { get; set; }
        public string OsSdkVersion { get; set; }
        public string DeviceManufacturer { get; set; }
        public string DeviceArchitecture { get; set; }
        public string AppVersion { get; set; }
        public int AppBuildNumber { get; set; }
        public string UserId { get; private set; }
        public string LicenseType { get; set; }
        /// <summary>
        /// Every log file name and archive name of the session is built from this start value.
        /// </summary>
        public string StartTime => _loggingConfig.StartTime;

        protected string LogDir => _folderProvider?.LogFileDir;

        /// <summary>
        /// The platform log receives the message even when the area is switched off. Only the file
        /// append depends on enabled and LogDir. The file is "{area}_{StartTime}.log", so a "GNSS"
        /// line goes to GNSS_&lt;start&gt;.log as "&lt;timestamp&gt; &lt;message&gt;". An
        /// IOException during the append drops that line without reaching the caller.
        /// </summary>
        protected virtual void Write(string area, bool enabled, string message)
        {
            _log?.Debug(area, message);
            if (!enabled || string.IsNullOrEmpty(LogDir))
                return;
            lock (_lock)
            {
                try
                {
                    Directory.CreateDirectory(LogDir);
                    File.AppendAllText(Path.Combine(LogDir, $"{area}_{StartTime}.log"),
                        $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {message}{Environment.NewLine}");
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// An empty or null source leaves the message alone; ("Rtk", "lost") gives "Rtk: lost".
        /// </summary>
        private static string Join(string source, string message) => string.IsNullOrEmpty(source) ? message : source + ": " + message;
        /// <summary>
        /// The exception text comes last: ("", ex) gives ex.ToString(), and ("save", ex) gives
        /// "save: " followed by the exception text.
        /// </summary>
        private static string Join(Exception exception, string message) => (string.IsNullOrEmpty(message) ? "" : message + ": ") + exception;

        public void TSDiagnostics(string comment) => Write("TS", _loggingConfig.TSLogging, comment);
        public void GNSSDiagnostics(string comment) => Write("GNSS", _loggingConfig.GNSSLogging, comment);
        public void GNSSDiagnostics(string source, string message) => GNSSDiagnostics(Join(source, message));
        public void GNSSDiagnostics(Exception exception, string message = "") => GNSSDiagnostics(Join(exception, message));
        /// <summary>
        /// Performance lines get their own file but follow the common switch; Resection likewise
        /// follows the TS switch.
        /// </summary>
        public void PerformanceDiagnostics(string comment) => Write("Performance", _loggingConfig.CommonLogging, comment);
        public void ResectionDiagnostics(string comment) => Write("Resection", _loggingConfig.TSLogging, comment);
        public void LaunchpadDiagnostics(string comment) => Write("Launchpad", _loggingConfig.LaunchpadLogging, comment);
        public void LaunchpadDiagnostics(string source, string message) => LaunchpadDiagnostics(Join(source, message));
        public void LaunchpadDiagnostics(Exception exception, string message = "") => LaunchpadDiagnostics(Join(exception, message));

        // A line is written when its level is the normal one, an error, or the level the user chose.
        public void CommonDiagnostics(string comment, DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal)
            => Write("Common", _loggingConfig.CommonLogging && (diagnosticsLevel == DiagnosticsLevel.Normal || diagnosticsLevel == DiagnosticsLevel.Error || diagnosticsLevel == DiagnosticsLevel), $"[{diagnosticsLevel}] {comment}");
        /// <summary>
        /// Every CommonDiagnostics overload ends in the first one, which prefixes the level, e.g.
        /// "[Error] Sync: failed". When DiagnosticsLevel is set to a third level, lines of any
        /// other level that is neither normal nor error still reach the platform log but not the
        /// file.
        /// </summary>
        public void CommonDiagnostics(string source, string message, DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal) => CommonDiagnostics(Join(source, message), diagnosticsLevel);
        public void CommonDiagnostics(Exception exception, string message = "", DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal) => CommonDiagnostics(Join(exception, message), diagnosticsLevel);
        /// <summary>
        /// A null list gives an empty message. Items are joined with newlines, so one timestamp
        /// heads several physical lines.
        /// </summary>
        public void CommonDiagnostics(string source, List<string> messageList, DiagnosticsLevel diagnosticsLevel = DiagnosticsLevel.Normal)
            => CommonDiagnostics(Join(source, string.Join(Environment.NewLine, messageList ?? new List<string>())), diagnosticsLevel);

        public void MemoryDiagnostics(string comment) => Write("Memory", _loggingConfig.MemoryLogging, comment);
        public void MemoryDiagnostics(string source, string message) => MemoryDiagnostics(Join(source, message));

        public void MapDiagnosticsStart() => MapDiagnostics("start");
        public void MapDiagnosticsStop() => MapDiagnostics("stop");
        public void MapDiagnostics(string comment) => Write("Map", _loggingConfig.MapLogging, comment);
        public void MapDiagnostics(string source, string message) => MapDiagnostics(Join(source, message));
        public void MapDiagnostics(Exception ex, string message = "") => MapDiagnostics(Join(ex, message));

        // A marker file stands while a project is being saved, so a crash in between is seen at the next start.
        private string UnfinishedPath => string.IsNullOrEmpty(LogDir) ? null : Path.Combine(LogDir, UnfinishedProjectFile);

        /// <summary>
        /// Logs first. Then, if a log folder exists, writes the project name and caller into the
        /// marker, replacing any marker left from before.
        /// </summary>
        public void SaveProjectDiagnosticsStart(string projectName, string caller)
        {
            CommonDiagnostics(caller, "save start " + projectName);
            if (UnfinishedPath == null)
                return;
            Directory.CreateDirectory(LogDir);
            File.WriteAllText(UnfinishedPath, projectName + Environment.NewLine + caller);
        }

        /// <summary>
        /// True from a SaveProjectDiagnosticsStart until a successful SaveProjectDiagnosticsFinish,
        /// including across app restarts.
        /// </summary>
        public bool CheckForUnfinishedProjectDiagnosticFile() => UnfinishedPath != null && File.Exists(UnfinishedPath);

        /// <summary>
        /// An unsuccessful finish keeps the marker, so the next start still finds the interrupted
        /// save.
        /// </summary>
        public void SaveProjectDiagnosticsFinish(bool successful, string caller)
        {
            CommonDiagnostics(caller, "save finished, successful: " + successful);
            if (successful && CheckForUnfinishedProjectDiagnosticFile())
                File.Delete(UnfinishedPath);
        }

        /// <summary>
        /// Null content becomes a null list, which the list overload turns into an empty message.
        /// Otherwise each entry is logged as key=value on its own line.
        /// </summary>
        public void SaveProjectDiagnostics(Dictionary<string, string> content)
            => CommonDiagnostics("SaveProject", content?.Select(kv => kv.Key + "=" + kv.Value).ToList());

        /// <summary>
        /// Deletes only *.log files whose last write lies more than days before now; with 7, a file
        /// last written eight days ago goes. A missing folder is a no-op.
        /// </summary>
        public void ClearLoggingFiles(int days)
        {
            if (string.IsNullOrEmpty(LogDir) || !Directory.Exists(LogDir))
                return;
            foreach (var file in Directory.GetFiles(LogDir, "*.log"))
            {
                if (File.GetLastWriteTime(file) < DateTime.Now.AddDays(-days))
                    File.Delete(file);
            }
        }

        /// <summary>
        /// CommonEvent("Open", {a=1, b=2}) writes "[Normal] Event: Open a=1, b=2" to the common
        /// file.
        /// </summary>
        public void CommonEvent(string function, IDictionary<string, string> parameters = null)
            => CommonDiagnostics("Event", function + (parameters == null ? "" : " " + string.Join(", ", parameters.Select(kv => kv.Key + "=" + kv.Value))));

        // Clocked lines carry the milliseconds since the previous clocked line.
        public void tpdiagwriteClocked(string s)
        {
            var now = DateTime.Now;
            tpdiagwrite($"{(now - _clock).TotalMilliseconds:0}ms {s}");
            _clock = now;
        }

        /// <summary>
        /// Shares the GNSS file with GNSSDiagnostics, but reaches it only after tpdiagstart and
        /// while GNSS logging is on. Nothing here resets the started flag.
        /// </summary>
        public void tpdiagwrite(string s) => Write("GNSS", GNSSdiagstarted && _loggingConfig.GNSSLogging, s);

        /// <summary>
        /// Also restarts the clock, so the first clocked line counts from here.
        /// </summary>
        public void tpdiagstart()
        {
            GNSSdiagstarted = true;
            _clock = DateTime.Now;
        }

        public void DiagnosticsId(string userId) => UserId = userId;

        /// <summary>
        /// The base returns fixed parameters with empty first and last values; platform subclasses
        /// may override.
        /// </summary>
        public virtual ITelviTroParam GetLogParam() => new TelviTroParam(string.Empty, "Solvarix", string.Empty);

        /// <summary>
        /// Integer division truncates: 1,572,864 bytes (1.5 MB) gives 1.
        /// </summary>
        public int ToMBytes(long bytes) => (int)(bytes / (1024 * 1024));

        /// <summary>
        /// Keeps the tracker for the session; logging is declined while the environment is unknown.
        /// </summary>
        protected virtual bool ManageLogging(object tracker, bool? isProductionEnvironment)
        {
            // An unknown environment returns false and leaves the stored tracker as it was.
            if (!isProductionEnvironment.HasValue)
                return false;
            _tracker = tracker;
            return true;
        }

        /// <summary>
        /// The result of ManageLogging is discarded here.
        /// </summary>
        public virtual void SetupTELVITRO(bool? isProductionEnvironment) => ManageLogging(null, isProductionEnvironment);

        // The log files are packed into one archive in the temp folder, ready to be handed to the mail client.
        public Task SendDiagnosticFilesToSolvarix(string address, string comment, bool crash, string diagnosticLabel)
        {
            // Returns a completed task without an archive when the log folder or the temp path is
            // missing. A null folder provider already fails the LogDir test, so TempPath is never
            // read on null.
            if (string.IsNullOrEmpty(LogDir) || !Directory.Exists(LogDir) || string.IsNullOrEmpty(_folderProvider.TempPath))
                return Task.CompletedTask;
            Directory.CreateDirectory(_folderProvider.TempPath);
            // A null label gives "Diagnostics_<start>.zip".
            var zip = Path.Combine(_folderProvider.TempPath, $"{diagnosticLabel ?? "Diagnostics"}_{StartTime}.zip");
            // An older archive of the same name is removed first, because ZipFile.Open in Create
            // mode fails on an existing file.
            if (File.Exists(zip))
                File.Delete(zip);
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // Takes every file in the folder, the unfinished-save marker included, each under
                // its bare file name.
                foreach (var file in Directory.GetFiles(LogDir))
                    archive.CreateEntryFromFile(file, Path.GetFileName(file));
                // comment.txt holds the address, the crash flag and the comment, one per line. The
                // address is only written here, never used to send.
                using (var writer = new StreamWriter(archive.CreateEntry("comment.txt").Open()))
                    writer.Write($"{address}{Environment.NewLine}crash: {crash}{Environment.NewLine}{comment}");
            }
            // All work above runs synchronously; the returned task is already complete.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Same archive under the label "Store", with the backup path appended to the comment and
        /// crash set to false.
        /// </summary>
        public Task SendStoreDiagnosticsToSolvarix(string address, string comment, string backupPath)
            => SendDiagnosticFilesToSolvarix(address, comment + Environment.NewLine + backupPath, false, "Store");

        /// <summary>
        /// Holds nothing open between calls, since each log line opens and closes its file.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
