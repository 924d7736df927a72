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
        // Read by the app (010) under these names, which stood under no name here.
        Bleep2 = 36,
        Bleep3 = 37,
        Bleep4 = 38,
        Bleep5 = 39,
        Bleep6 = 40,
        Bleep7 = 41,
        Bleep8 = 42,
        Bleep9 = 43,
        Eng_goin = 44,
        Eng_goleft = 45,
        Eng_goright = 46,
        Eng_goout = 47,
        Eng_highrms = 48,
        Eng_obstored = 49,
        Eng_outoftol = 50,
    }
}
