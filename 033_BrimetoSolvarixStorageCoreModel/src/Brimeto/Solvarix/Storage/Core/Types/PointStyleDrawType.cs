namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// PointStyleDrawType. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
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
