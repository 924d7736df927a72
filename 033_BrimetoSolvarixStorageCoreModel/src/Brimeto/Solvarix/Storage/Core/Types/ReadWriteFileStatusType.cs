namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The state of reading or writing a project file. Members are the names the code reads; where it
    /// reads one under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum ReadWriteFileStatusType
    {
        FileIsBeingUsed = 0,
        PdnVersion = 1,
        InvalidVersion = 2,
        IncompatibleVersion = 3,
        ProjectionProperty = 4,
        SymbolModelList = 5,
        StyleLayerModelList = 6,
        NodeList = 7,
        GraphicsList = 8,
        Finish = 9,
        CurruptedFile = 10,
        VersionTooHigh = 11,
    }
}
