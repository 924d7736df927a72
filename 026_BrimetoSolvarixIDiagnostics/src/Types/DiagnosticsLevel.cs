namespace Brimeto.Solvarix.IDiagnostics.Types
{
    /// <summary>
    /// Logging detail levels, from least to most detailed; Normal is the default.
    /// </summary>
    public enum DiagnosticsLevel
    {
        Normal,
        Verbose,
        VeryVerbose
    }
}
