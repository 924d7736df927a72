namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public enum TrotterGnssAntenna
    {
        /// <summary>
        /// Intern is 0 and is the default.
        /// </summary>
        Intern = 0,
        ASH111660 = 1,
        ASH111661 = 2,
        SPGARover = 3,
        Zephyr3Rover = 4,
        // Read by the engine (015) under these names, which stood under no name here.
        Ashtech_111660 = 5,
        Ashtech_111661 = 6,
        GnssAntenna_None = 7,
        Integrated = 8,
        Internal = 9,
        NONE = 10,
        // Read by the receiver driver (018) under these names, which stand under no name here.
        ExternalAntenna1 = 11,
        ExternalAntenna2 = 12,
        ExternalAntenna3 = 13,
        ExternalAntenna4 = 14,
    }
}
