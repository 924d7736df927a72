namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// ListExtDisplayValueType. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum ListExtDisplayValueType
    {
        KeyAndName = 0,
        Key = 1,
        Name = 2,
        Value = 3,
        ValueOnly = 4,
        Description = 5,
        KeyDescription = 6,
    }
}
