namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// TemplateVersion. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum TemplateVersion
    {
        Unknown = 0,
        V1 = 1,
        V2 = 2,
        NotDefined = 3,
        Version11 = 4,
        Version10 = 5,
        UnknownVersion = 6,
        Pdt11 = 7,
        Version1 = 8,
        Version2 = 9,
        Template10 = 10,
        Solvarix11 = 11,
    }
}
