namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// PatternElement. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum PatternElement
    {
        None = 0,
        Move = 1,
        Draw = 2,
        SolidRect = 3,
    }
}
