namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// How the size of a text is given. Members are the names the code reads; where it reads one under
    /// several spellings, the other spellings stand for the same value.
    /// </summary>
    public enum TextMode
    {
        TEXTBYHEIGHT = 0,
        TEXTBYHEIGHTANDWIDTH = 1,
        TEXTBYHEIGHTPOSITION = 2,
        TriBoxFixedGroup = 3,
    }
}
