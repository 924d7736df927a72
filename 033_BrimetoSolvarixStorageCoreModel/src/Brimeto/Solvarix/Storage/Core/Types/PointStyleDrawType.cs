namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The kind of a drawing element of a point style. Members are the names the code reads; where it
    /// reads one under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum PointStyleDrawType
    {
        None = 0,
        PolyLine = 1,
        Area = 2,
        Ellipse = 3,
        FilledEllipse = 4,
        Text = 5,
        Bitmap = 6,
        Line = 7,
        Poly = 8,
        FilledPoly = 9,
    }
}
