namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// StringAlignment. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum StringAlignment
    {
        None = 0,
        Far = 1,
        Center = 2,
        Near = 3,
        Left = 4,
        Top = 5,
    }
}
