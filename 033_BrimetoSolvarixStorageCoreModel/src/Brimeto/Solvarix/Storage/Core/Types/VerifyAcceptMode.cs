namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// How a verification measurement is accepted. Members are the names the code reads; where it reads
    /// one under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum VerifyAcceptMode
    {
        Unused = 0,
        // The project file (034 PdnFileWorkerVerifyObject) reads a check's mode byte below 4 as
        // MeasurementNeed with that byte as its include, so a check's other modes are 4 or more.
        accept = 25,
        OverwritePointNorthEastHeight = 26,
        AddNewUpwardPointAtRecordedGNSSPosition = 27,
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
