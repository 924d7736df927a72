namespace Brimeto.Solvarix.TypesAndEnums
{
    public enum ServiceStates
    {
        /// <summary>
        /// Reachable and all is well
        /// </summary>
        Installed,


        /// <summary>
        /// Only Installed is documented as meaning reachable.
        /// </summary>
        NotInstalled,

        NeedsUpdating
    }
}
