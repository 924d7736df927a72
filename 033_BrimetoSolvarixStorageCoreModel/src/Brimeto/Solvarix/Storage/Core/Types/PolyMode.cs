namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// Whether a polyline is open or closed, and its shape. Members are the names the code reads; where
    /// it reads one under several spellings, the other spellings stand for the same value.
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
