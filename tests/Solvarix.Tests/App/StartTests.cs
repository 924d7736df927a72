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
            var output = HostRun.Run("wait 3000\n");

            // Unlicensed, the splash ends on its sign-in button.
            Assert.Contains("Button #SignIn", HostRun.LastScreen(output, "SplashActivity"));
        }
    }
}
