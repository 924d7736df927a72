namespace Brimeto.Solvarix.TypesAndEnums
{
    /// <summary>
    /// If these values are stored or matched by name or ordinal, add new sounds only at the end.
    /// </summary>
    public enum SolvarixSoundType
    {
        beep,
        chink,
        whoosh,
        whip,
        click,
        plop,
        zip,
        warble,
        popcork,
        goIn,
        goLeft,
        goRight,
        goOut,
        highRMS,
        obsStored,
        outOffTollerance,
        // Read by the engine (015) under these names, which stood under no name here.
        Alert = 16,
        BEEP_SUCCESS = 17,
    }
}
