namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// PolyMode. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum PolyMode
    {
        P_POLYLINE = 0,
        P_CIRCLE = 1,
        P_POLYGON = 2,
        P_RECTANGLE = 3,
        pmOffset = 4,
        MODE_CLOSED = 5,
        MODE_OPEN = 6,
        CLOSED = 7,
        BOUNDED = 8,
    }
}
