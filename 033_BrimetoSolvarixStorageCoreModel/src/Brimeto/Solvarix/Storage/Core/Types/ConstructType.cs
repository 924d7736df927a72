namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The kind of a construction. Members are the names the code reads; where it reads one under
    /// several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum ConstructType
    {
        None = 0,
        Connect = 1,
        Parallel = 2,
        Bearing = 3,
        Circle = 4,
        ConnectingCircle = 5,
        Tangent3_Arc = 6,
        Hold = 7,
        DirectCoordCircle3 = 8,
        DirectCoordCurvedLine3 = 9,
        DeltaCoordinate = 10,
        Video = 11,
        Audio = 12,
        LongKey = 13,
        ShortKey = 14,
        AssertReplacemtTrigger = 15,
        Comment = 16,
        PreComment = 17,
        Patting = 18,
        RCD = 19,
        VerifyFoot = 20,
        GpsQuality = 21,
        Ptno = 22,
        StationMethod = 23,
        VectorLength = 24,
        Tieline = 25,
        ActiveArc = 26,
        Escode = 27,
        Perpendicular = 28,
        Triangle = 29,
        CtrlPnt = 30,
        Circle1 = 31,
        Circle2 = 32,
        Circle3 = 33,
        Circle4 = 34,
        Normal = 35,
        Oblique = 36,
        ParallelPoint = 37,
        NormalPoint = 38,
        ObliquePoint = 39,
        BearingPoint = 40,
        Point = 41,
    }
}
