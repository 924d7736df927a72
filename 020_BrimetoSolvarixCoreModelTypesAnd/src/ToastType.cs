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
    }
}
