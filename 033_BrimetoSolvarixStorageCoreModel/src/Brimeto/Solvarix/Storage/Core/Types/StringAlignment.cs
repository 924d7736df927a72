namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The alignment of a text. Members are the names the code reads; where it reads one under several
    /// spellings, the other spellings stand for the same value.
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
