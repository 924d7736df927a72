namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// The processor that computed a GNSS projection, stored as a byte. Members are the names the code
    /// reads; where it reads one under several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum ProjectionProcessor
    {

    }
}
