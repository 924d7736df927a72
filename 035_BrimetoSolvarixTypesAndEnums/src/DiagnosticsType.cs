namespace Brimeto.Solvarix.TypesAndEnums
{
    public enum DiagnosticsType
    {
        /// <summary>
        /// The diagnostics version and attributes changed event type
        /// </summary>
        VersionChanged,

        /// <summary>
        /// The crash event is used to deal with crash reports on iOS and Android.
        /// </summary>
        Crash,

        /// <summary>
        /// The send save backup diagnostic is to send very large diagnostics.  
        /// </summary>
        SendSaveBackup,

        /// <summary>
        /// The send load backup is to receive large diagnostics.  
        /// </summary>
        SendLoadBackup
    }
}
