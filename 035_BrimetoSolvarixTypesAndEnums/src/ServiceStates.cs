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

        NeedsUpdating,
        // Read by the app (010) under these names, which stood under no name here.
        Unknown = 4,
        UpgradeNeeded = 5,
    }
}
