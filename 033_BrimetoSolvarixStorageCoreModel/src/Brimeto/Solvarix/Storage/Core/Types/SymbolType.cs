namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// SymbolType. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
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
