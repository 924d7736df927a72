using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Storage.Pdt11.DataXmlWorker;
using Brimeto.Solvarix.Storage.Pdt11.InfoXmlWorker;
using Brimeto.Solvarix.Storage.Pdt11.PdnWorker;
using Brimeto.Solvarix.Storage.Pdt11.TemplateWorker;
using Solvarix.Tests.Storage;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// Runs the program through the host stand-in as the README's start command does, with the given user
    /// events, in a fresh data folder (TMPDIR, under which the host keeps the device's storage).
    /// </summary>
    static class HostRun
    {
        /// <summary>
        /// The start as the README gives it: once the splash shows its sign-in button the user grants the
        /// permissions, signs in and accepts the agreement; the licence server's answer follows.
        /// </summary>
        internal const string Splash =
            "wait SignIn\ngrant CAMERA ACCESS_FINE_LOCATION ACCESS_COARSE_LOCATION BLUETOOTH BLUETOOTH_SCAN BLUETOOTH_CONNECT\n" +
            "click SignIn\nbutton positive\nwait textViewLicense\n";

        /// <summary>Tries behind the licence check: the project list, opened by the introduction tour's Skip, which loads the
        /// stored settings as the splash does for a licensed user.</summary>
        internal const string BehindLicence = Splash + "start EntryScreenActivity\nclick skipButton\nwait 2000\n";

        public static string Run(string events, int timeoutMs = 180000, Action<string> prepare = null, bool withLog = false)
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "solvarix-host-" + Guid.NewGuid().ToString("N"))).FullName;
            // What the device holds before the run (files under the data folder given).
            prepare?.Invoke(dir);
            var file = Path.Combine(dir, "events.txt");
            File.WriteAllText(file, events);
            var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll")}\" \"{file}\"")
            {
                WorkingDirectory = dir,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.Environment["TMPDIR"] = dir;
            using var host = Process.Start(start);
            var error = host.StandardError.ReadToEndAsync();
            var output = host.StandardOutput.ReadToEnd();
            Assert.True(host.WaitForExit(timeoutMs));
            var all = output + error.Result;
            Assert.True(host.ExitCode == 0, all);
            Assert.DoesNotContain("Unhandled exception", all);
            // The app's log (standard error) follows the screens when asked for.
            return withLog ? output + error.Result : output;
        }

        /// <summary>The project data of the .pdt the app saved on the device (unpacked and read as the app reads it, with its info).</summary>
        public static ProjectDataContainer SavedProject(string dir, string project)
        {
            var files = Path.Combine(dir, "android-data", "com.solvarix.app", "external", "files", "My Solvarix");
            var unpacked = Directory.CreateDirectory(Path.Combine(dir, "unpacked")).FullName;
            var diagnostics = new RecordingDiagnostics();
            var packed = new OneFile(diagnostics).One2Many(Path.Combine(files, project + ".pdt"), SolvarixConversion.SurveyFileExtensionList(true), unpacked);
            using var folders = new TempFolders();
            var pdn = new PdnFileWorker(diagnostics, folders, packed.Single(f => f.EndsWith(".pdn")));
            pdn.ReadAll().Wait();
            pdn.ProjectDataContainer.ProjectInfoModel = new InfoXmlFileWorker(diagnostics, packed.SingleOrDefault(f => f.EndsWith("_INFO.xml"))).ReadProjectInfoModel();
            // The GIS records (_DATA.xml), read against the project's GIS tables (_SCHEMA.xml) as the app reads them.
            var data = packed.SingleOrDefault(f => f.EndsWith("_DATA.xml"));
            if (data != null)
                pdn.ProjectDataContainer.GisDataModelList.AddRange(new DataXmlFileWorker(diagnostics, data,
                    new TemplateGisFileWorker(diagnostics, packed.Single(f => f.EndsWith("_SCHEMA.xml"))).ReadAllGisModelList()).ReadGisDataModelList());
            return pdn.ProjectDataContainer;
        }

        /// <summary>The last screen printed for the activity, from its "=== Name" line on.</summary>
        public static string LastScreen(string output, string activity)
        {
            var at = output.LastIndexOf("=== " + activity, StringComparison.Ordinal);
            Assert.True(at >= 0, "no screen " + activity + " in:\n" + output);
            return output.Substring(at);
        }
    }
}
