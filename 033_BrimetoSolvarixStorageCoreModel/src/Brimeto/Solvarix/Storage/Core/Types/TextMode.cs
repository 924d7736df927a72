namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// TextMode. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum TextMode
    {
        TEXTBYHEIGHT = 0,
        TEXTBYHEIGHTANDWIDTH = 1,
        TEXTBYHEIGHTPOSITION = 2,
        TriBoxFixedGroup = 3,
    }
}
