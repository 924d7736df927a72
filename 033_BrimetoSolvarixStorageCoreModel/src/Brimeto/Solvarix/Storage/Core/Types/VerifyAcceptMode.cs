namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// How a verification measurement is accepted. Members are the names the code reads; where it reads
    /// one under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum VerifyAcceptMode
    {
        Unused = 0,
        accept = 1,
        OverwritePointNorthEastHeight = 2,
        AddNewUpwardPointAtRecordedGNSSPosition = 3,
        OverwritePointNothEast = 4,
        DoNotMakeAnyPointChanges = 5,
        AverageCheckOnly = 6,
        IncludeMeasurementOnly = 7,
        XY = 8,
        XYZ = 9,
        ALWAYS_ACCEPT = 10,
        Normal = 11,
        AutoSet = 12,
        AutoSetWithValidate = 13,
        AutoAccept = 14,
        AngularFitToPoint = 15,
        ThreeDFit = 16,
        TwoDFit = 17,
        autocheck = 18,
        NODE_ACCEPT_SWAP_PN = 19,
        NODE_ACCEPT_FORWARD_3D = 20,
        NODE_ACCEPT_BACKWARD_3D = 21,
        MeasurementNeed = 22,
        ManuallyAccepted = 23,
        TemporalAccepted = 24,
    }
}
