namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// What a list value shows. Members are the names the code reads; where it reads one under several
    /// spellings, the other spellings stand for the same value.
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
