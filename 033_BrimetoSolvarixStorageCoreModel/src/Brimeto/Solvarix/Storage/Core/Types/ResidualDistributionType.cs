namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// ResidualDistributionType. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum ResidualDistributionType
    {
        None = 0,
    }
}
