namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    /// <summary>
    /// Fixed texts the dialogs hand to the diagnostics log.
    /// </summary>
    internal static class SolvarixLogicConstants
    {
        public const string UNKNOW_EXCEPTION = "Unknown exception";
    }
}
