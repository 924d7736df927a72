namespace Brimeto.Solvarix.TypesAndEnums
{
    /// <summary>
    /// How severe is the missing/misbehaved hardware.  (version, firmware, degraded gps required, etc.. )
    /// </summary>
    public enum HardwareAlertStates
    {
        /// <summary>
        /// Unknown is the zero value and means not yet assessed, not that there are no issues.
        /// </summary>
        Unknown,
        /// <summary>
        /// No issues
        /// </summary>
        Green,

        /// <summary>
        /// Minor issues
        /// </summary>
        Amber,

        /// <summary>
        /// Major issues
        /// </summary>
        Red,
        // Read by the app (010) under these names, which stood under no name here.
        Undefined = 5,
        Yellow = 6,
    }
}
