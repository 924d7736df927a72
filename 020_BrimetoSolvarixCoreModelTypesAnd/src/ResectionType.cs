namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum ResectionType
    {
        /// <summary>
        /// KnownStation is 0 and is the default.
        /// </summary>
        KnownStation, // orientating to station of known coordinates
        Resection, // orientating to stations of known coordinates
        Traverse, // orientating to stations of unknown coordinates
        resaminimal,
        resbfull,
        FastTrans,
        SubSixUnknown,
    }
}
