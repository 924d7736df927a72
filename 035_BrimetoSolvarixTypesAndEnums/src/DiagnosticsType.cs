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
        SendLoadBackup,
        // Read by the app (010) under these names, which stand under no name here.
        App = 4,
        Data = 5,
        Dsp = 6,
        Gnss = 7,
    }
}
