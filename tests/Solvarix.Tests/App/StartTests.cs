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
            // The user allows the permissions the splash asks for, signs in and accepts the
            // agreement; the licence server (its stand-in) then refuses.
            var output = HostRun.Run(HostRun.Splash + "wait 2000\n", withLog: true);

            var splash = HostRun.LastScreen(output, "SplashActivity");
            Assert.Contains("TextView #textViewLicense \"No licence available", splash);
            Assert.Contains("Button #SignIn \"Signin\"", splash);
            Assert.DoesNotContain("=== ProjectSelectionActivity", output);
            // The agreement's dialog gets its title coloured (the helper finds the alert's title view).
            Assert.DoesNotContain("ConnectControlHelper", output);
        }
    }
}
