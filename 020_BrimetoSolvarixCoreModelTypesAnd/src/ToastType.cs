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
    }
}
