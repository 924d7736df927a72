namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// A drawing step of a line pattern. Members are the names the code reads; where it reads one under
    /// several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum PatternElement
    {
        None = 0,
        Move = 1,
        Draw = 2,
        SolidRect = 3,
    }
}
