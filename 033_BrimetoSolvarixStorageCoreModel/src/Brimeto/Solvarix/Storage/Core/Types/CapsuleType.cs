namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// CapsuleType. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum CapsuleType
    {
        None = 0,
        Photo = 1,
        Sketch = 2,
        Fingerprint = 3,
        PostProcessing = 4,
        XFile = 5,
        Xfile = XFile,
        Signature = 6,
        GNSSPhoto = 7,
        StickyNote = 8,
        LaserScan = 9,
    }
}
