using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Solvarix.Tests.App
{
    /// <summary>
    /// The program's start as the README gives it: the host stand-in creates the app, runs the
    /// launcher activity and prints each screen.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void Start_ReachesTheSplashScreenAndStopsAtTheRefusedLicence()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "solvarix-start-" + Guid.NewGuid().ToString("N"))).FullName;
            var events = Path.Combine(dir, "events.txt");
            File.WriteAllText(events, "wait 3000\n");
            var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll")}\" \"{events}\"")
            {
                WorkingDirectory = dir,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using var host = Process.Start(start);
            var error = host.StandardError.ReadToEndAsync();
            var output = host.StandardOutput.ReadToEnd();
            Assert.True(host.WaitForExit(120000));

            Assert.True(host.ExitCode == 0, output + error.Result);
            Assert.Contains("=== SplashActivity", output);
            // Unlicensed, the splash ends on its sign-in button.
            Assert.Contains("Button #SignIn", output.Substring(output.LastIndexOf("=== SplashActivity", StringComparison.Ordinal)));
            Assert.DoesNotContain("Unhandled exception", output + error.Result);
        }
    }
}
