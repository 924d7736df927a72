namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// How residuals are distributed. Members are the names the code reads; where it reads one under
    /// several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum ResidualDistributionType
    {
        None = 0,
    }
}
