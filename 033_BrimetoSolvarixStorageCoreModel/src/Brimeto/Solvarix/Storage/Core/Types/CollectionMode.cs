namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The mode a measurement is collected in. Members are the names the code reads; where it reads one
    /// under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum CollectionMode
    {
        LowLatency = 0,
        Rate2Hz = 1,
        Rate1Hz = 2,
        Avg = 3,
        Dist = 4,
        Time = 5,
        Tilt = 6,
        TiltCompensate = 7,
        Fourhz = 8,
        Fourhz2Bye = 9,
        SINGLE_SHOT = 10,
        Angle = 11,
        Codelite = 12,
        TBC = 13,
        MC_None = 14,
        MC_Rover = 15,
        MC_Base = 16,
        MC_Static = 17,
        MC_Panel = 18,
        MC_Continuous = 19,
        CTCtilt = 20,
        Averaging_XY = 21,
        C_STK = 22,
        Continuous_tilted = 23,
        Continuous_point = 24,
        Continuous_staking = 25,
        Stop = 26,
        C_TILT = 27,
        Average = 28,
        AcquiringPosition = 29,
        Base = 30,
        PointOutAzimuth = 31,
        PointOutSetout = 32,
        SurePoint = 33,
    }
}
