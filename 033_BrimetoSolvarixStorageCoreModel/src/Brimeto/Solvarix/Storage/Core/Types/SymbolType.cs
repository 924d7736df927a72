namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The kind of an element of a symbol. Members are the names the code reads; where it reads one
    /// under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum SymbolType
    {
        SYMBOL_LINE = 0,
        SYMBOL_POINT = 1,
        tMultiLine = 2,
        tString = 3,
        LineSymbol = 4,
        CircleSymbol = 5,
        Line = 6,
        Point = 7,
        Arc = 8,
        BezierCurve = 9,
        Circle = 10,
        PolyLine = 11,
        Text = 12,
    }
}
