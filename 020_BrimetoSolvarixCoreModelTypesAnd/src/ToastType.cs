namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum ToastType
    {
        /// <summary>
        /// Default is 0.
        /// </summary>
        Default = 0,
        SolvarixGreen = 1,
        SolvarixRed = 2,
        Info = 3,
        // Kinds of message the engine asks for.
        Warning = 4,
        Error = 5,
        Success = 6,
        Failure = 7,
        Neutral = 8,
        // Asked for by the receiver driver (018) under these names, which stand under no name here.
        DEBUG = 9,
        LengthShort = 10,
        LengthLong = 11,
    }
}
