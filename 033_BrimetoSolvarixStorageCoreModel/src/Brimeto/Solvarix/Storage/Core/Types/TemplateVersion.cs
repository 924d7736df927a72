namespace Brimeto.Solvarix.Storage.Core.Types
{
    /// <summary>
    /// TemplateVersion. Members are the names the code reads; a name the code also reads under another spelling
    /// is kept once with its value and the other spellings stand for the same value.
    /// </summary>
    public enum TemplateVersion
    {
        // No template (read): Unknown, UnknownVersion and NotDefined are one value.
        Unknown = 0,
        UnknownVersion = 0,
        NotDefined = 0,
        // The layer-file templates (V1.0): the template files carry V=10.
        Template10 = 10,
        V1 = 10,
        Version1 = 10,
        Version10 = 10,
        // The lsg-file templates (V1.1): V=11.
        Solvarix11 = 11,
        V2 = 11,
        Version2 = 11,
        Version11 = 11,
        Pdt11 = 11,
    }
}
