namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The method a station setup is calculated with. Members are the names the code reads; where it
    /// reads one under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum StationCalcs
    {
        CalcStationKnown = 0,
        CalcStationmapcontrol = 1,
        resa = 2,
        notused = 3,
        Forward = 4,
        Backward = 5,
        IntersectionDE = 6,
        IntersectionEL = 7,
        Hbeacon = 8,
        Vbeacon = 9,
        Defltl = 10,
        Defltr = 11,
        DMD = 12,
        MentorBack = 13,
        MentorFore = 14,
        Resection = 15,
        ResectionCalc = 16,
        Fixed = 17,
        FixedScaled = 18,
        Helmert = 19,
        HelmertScaled = 20,
        HelmertSP = 21,
        LeastSquares = 22,
        LeastSquaresScaled = 23,
        Tienstra = 24,
        Entered = 25,
    }
}
