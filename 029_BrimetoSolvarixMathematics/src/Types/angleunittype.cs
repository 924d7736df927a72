namespace Brimeto.Solvarix.Mathematics.Types
{
    /// <summary>
    /// The numbers are set explicitly and skip 1 and 2, so stored values must not be renumbered.
    /// </summary>
    public enum angleunittype
    {
        NONE = 0,
        DMS = 3,
        DECIMALDEGREE = 4,
        GONS = 5,
        MILS = 6,
        RADIANS = 7,
        // Read by the engine (015) under these names, which stood under no name here.
        deg = 8,
        // The general settings' degree-minute choice (010), which stood under no name here.
        degreeMinute = 9,
    }
}
