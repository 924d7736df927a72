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
            var output = HostRun.Run(
                "grant CAMERA ACCESS_COARSE_LOCATION ACCESS_FINE_LOCATION BLUETOOTH BLUETOOTH_SCAN BLUETOOTH_CONNECT\n" +
                "click SignIn\nwait 10000\nbutton positive\nwait 15000\n");

            var splash = HostRun.LastScreen(output, "SplashActivity");
            Assert.Contains("TextView #textViewLicense \"No licence available", splash);
            Assert.Contains("Button #SignIn \"Signin\"", splash);
            Assert.DoesNotContain("=== ProjectSelectionActivity", output);
        }
    }
}
