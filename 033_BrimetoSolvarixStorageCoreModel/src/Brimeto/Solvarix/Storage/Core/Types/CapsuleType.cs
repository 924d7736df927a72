namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The kind of a media file attached to a project. Members are the names the code reads.
    /// </summary>
    public enum CapsuleType
    {
        None = 0,
        Photo = 1,
        Sketch = 2,
        Fingerprint = 3,
        PostProcessing = 4,
        XFile = 5,
        Signature = 6,
        GNSSPhoto = 7,
        StickyNote = 8,
        LaserScan = 9,
    }
}
