using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Core.Utils.Logger
{
    /// <summary>
    /// Static entry to the GNSS diagnostics log for code that holds no IDiagnostics of its own.
    /// </summary>
    public static class GeodeticLogger
    {
        public static void GNSSDiagnostics(string comment)
        {
            Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
            try
            {
                diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            }
            catch (System.Exception)
            {
                return;
            }
            diagnostics.GNSSDiagnostics(comment);
        }
    }
}
